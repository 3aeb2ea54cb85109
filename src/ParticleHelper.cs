#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

/// <summary>
/// Class that holds some static utility functions for particle effects
/// </summary>
public class ParticleHelper
{
    /// <summary>
    /// The current graph for changine particle alpha over time
    /// </summary>
    public static Curve SinCurve;
    

    /// <summary>
    /// Random number generation object
    /// </summary>
    public static Random r = new Random();

    // Returns a random value between min and max
    public static float RandomBetween(float min, float max)
    {
        // The result lies in [min, max) because NextDouble is below 1. For example, min 500 and
        // max 600 with a roll of 0.25 gives 525.
        return min + (float)r.NextDouble() * (max - min);
    }

    /// <summary>
    /// Given a time on a AlphaCurve, get the color with appropriate alpha
    /// </summary>
    /// <param name="timeRatio">The time as a ratio on the AlphaCurve</param>
    /// <returns>The a color with appropriate alpha time</returns>
    public static Color EvaluateColor(float timeRatio, Curve AlphaCurve, Color c)
    {
        float alpha = AlphaCurve.Evaluate(timeRatio);
        // The colour is premultiplied by alpha, as XNA's default blending expects. For example, c
        // = (255, 128, 0) at alpha 0.5 gives roughly (0.5, 0.25, 0, 0.5).
        return new Color((c.R / 255f) * alpha, (c.G / 255f) * alpha, (c.B / 255f) * alpha, alpha);
    }

    /// <summary>
    /// Generates a random position in screen space
    /// </summary>
    /// <returns></returns>
    public static Vector2 RandomPosition()
    {
        return new Vector2(
            RandomBetween(500f, 600f),
            RandomBetween(300, 400));
    }

    /// <summary>
    /// Creates a curve based on a list of floats
    /// </summary>
    /// <param name="floatList">A list of floats that determine the curve</param>
    /// <returns>The curve that is determined by the float list</returns>
    public static Curve CreateCurve(List<float> floatList)
    {
        Curve currentCurve = new Curve();

        float timeSegment = 0.0f;
        // Keys are spaced evenly from 0, and the last one falls short of 1. For example, four
        // values give keys at 0, 0.25, 0.5 and 0.75. An empty list yields an empty curve.
        float TimeInternval = 1.0f / floatList.Count;

        foreach (float f in floatList)
        {
            currentCurve.Keys.Add(new CurveKey(timeSegment, f));
            timeSegment += TimeInternval;
        }
        return currentCurve;
    }
}
