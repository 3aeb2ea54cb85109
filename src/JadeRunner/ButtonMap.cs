using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    /// <summary>
    /// One game action mapped to a key, a gamepad button and optionally a mouse button. GameInput
    /// calls exactly one of NewPress, Press or Release on it every frame.
    /// </summary>
    public class ButtonMap
    {
        public string name;
        public Keys K;
        public Buttons B;
        public MouseButton M;

        public bool isNewPress;
        public bool isPressed;

        public ButtonMap(string name, Keys k, Buttons b, MouseButton m = MouseButton.None)
        {
            this.name = name;
            K = k;
            B = b;
            M = m;
        }

        public void NewPress(GameTime GT)
        {
            isNewPress = true;
            isPressed = true;
        }

        public void Press(GameTime GT)
        {
            isNewPress = false;
            isPressed = true;
        }

        public void Release(GameTime GT)
        {
            isNewPress = false;
            isPressed = false;
        }
    }
}
