using System.Collections.Generic;
using Microsoft.Xna.Framework;

public class ColorHelper	
{
    /// <summary>
    /// Spreads val from 0 to 1 evenly across the stops. With 3 colours the step is 0.5, so val 0.75
    /// gives index=1 and t=0.5, halfway between colours 1 and 2. val of 1 or more returns the last
    /// colour, and an empty list returns white.
    /// </summary>
    public static Color getColorLerp(List<Color> colorList, float val)
    {
        if (colorList.Count > 0)
        {
            float baseTime = 1.0f / (colorList.Count - 1);
            int index = (int)((colorList.Count - 1) * val);
            float t = (val - baseTime * index) / baseTime;

            if (index < 0)
            {
                return (colorList[0]);
            }
            else if (index < colorList.Count - 1)
            {
                return Color.Lerp(colorList[index], colorList[index + 1], t);
            }
            else
            {
                return colorList[colorList.Count - 1];
            }
        }
        else
        {
            return Color.White;
        }
    }
}
