/*
 * Shows a message in the middle of the screen for a set number of seconds, then closes itself and
 * returns the game to the Play state. The countdown runs in Draw, taking off one frame's elapsed
 * time per call, and all input is ignored. During the first half of the time the text grows from
 * nothing to full size along a curve, and for the second half it stays at full size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    class FadePopupWindow : GameScreen
    {
        string message;
        float seconds;
        TimeSpan displayTimer;
        private Curve growCurve;

        public FadePopupWindow(string message, float seconds, Game1 game)
            : this(message, seconds, false, game)
        {
        }

        public FadePopupWindow(string message, float seconds, bool includeUsageText, Game1 game)
        {
            this.message = message;
            this.seconds = seconds;
            // The timer counts down from the full time, and getScale compares what is left with
            // half of seconds.
            displayTimer = TimeSpan.FromSeconds(seconds);

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(.2);
            TransitionOffTime = TimeSpan.FromSeconds(.2);
            this.game = game;
            this.growCurve = GetGrowCurve();
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
        }

        /// <summary>
        /// Rises steeply and then levels off: a tenth of the way in, the text is already at half
        /// size.
        /// </summary>
        private Curve GetGrowCurve()
        {
            Curve curve = new Curve();
            curve.Keys.Add(new CurveKey(0.0f, 0f));
            curve.Keys.Add(new CurveKey(0.1f, .5f));
            curve.Keys.Add(new CurveKey(.5f, .9f));
            curve.Keys.Add(new CurveKey(1f, 1f));
            return curve;
        }

        /// <summary>
        /// Maps remaining time to scale. Example: with seconds = 2, half is 1. At 1.5 seconds left
        /// the input is (1 - 0.5) / 1 = 0.5, which gives 0.9. At 2 seconds left the input is 0, at
        /// 1 second left it is 1, and after that the scale is held at 1.
        /// </summary>
        private float getScale()
        {
            if (displayTimer.TotalSeconds < seconds / 2f)
            {
                return 1f;
            }
            float t = seconds / 2f;
            float linear = (t - ((float)displayTimer.TotalSeconds - t)) / t;
            return growCurve.Evaluate(linear);
        }

        /// <summary>
        /// Ignores input; the popup closes by itself.
        /// </summary>
        public override void HandleInput(InputState input)
        {
        }

        /// <summary>
        /// Returns the game to play and closes the popup.
        /// </summary>
        public void ExitScreen()
        {
            // This method hides the base method rather than overriding it, so the Play state is
            // set only when it is called through a FadePopupWindow reference, as Draw does.
            if (this.game != null)
            {
                game.gameState = GameState.Play;
            }
            base.ExitScreen();
        }

        /// <summary>
        /// Draws the message.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            displayTimer -= gameTime.ElapsedGameTime;
            if (displayTimer < TimeSpan.Zero)
            {
                // The frame that closes the popup still draws it one last time below.
                ExitScreen();
            }
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = game.textureLoader.fonts.Hobo28.MeasureString(message);
            float scale = getScale();
            textSize *= scale;
            // The text is drawn with a zero origin, so centering uses the scaled size; the
            // top-left corner moves as the text grows while its middle stays put.
            Vector2 textPosition = (viewportSize - textSize) / 2;

            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32,
                                                          (int)textPosition.Y - 16,
                                                          (int)textSize.X + 64,
                                                          (int)textSize.Y + 32);
            Color color = new Color(255f,255f,255f, base.TransitionAlpha);
            Color shadowColor = new Color(127, 127, 127, 127);
            spriteBatch.Begin();
            //there's no pulse color
            DrawFadeString(spriteBatch, game.textureLoader.fonts.Hobo28, message, textPosition, Color.LightGreen, Color.Black, new Vector2(0, 0), scale);
            spriteBatch.End();
        }

        public void DrawFadeString(SpriteBatch spriteBatch, SpriteFont font, string value,
            Vector2 position, Color frontColor, Color backColor, Vector2 origin, float scale)
        {
            value = DrawPrimitives.CleanString(value);
            // The back copy is drawn first, 5 pixels right and down, so the front copy lands on
            // top and the back one shows as a drop shadow.
            spriteBatch.DrawString(font, value, position + new Vector2(5f, 5f), backColor, 0f, origin, scale, SpriteEffects.None, 0f);

            spriteBatch.DrawString(font, value, position, frontColor, 0f, origin, scale, SpriteEffects.None, 0f);
        }
    }
}
