using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D gradientTexture;
        Texture2D whitePixel;
        
        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization
        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        /// <param name="message"></param>
        public MessageBoxScreen(string message)
            : this(message, true)
        { }


        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="includeUsageText"></param>
        public MessageBoxScreen(string message, bool includeUsageText)
        {
            // The prompt lines are appended before the text is measured in Draw, so the box and
            // centring always cover them.
            if (includeUsageText)
                this.message = message + "\n" + "[A] = ok" +"\n" + "[B] = cancel";
            else
                this.message = message;

            // Marks this screen as a popup; Draw darkens, rather than replaces, whatever lies
            // beneath it.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);



        }
     

        /// <summary>
        /// Loads background graphics for the confirmation dialog.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            gradientTexture = content.Load<Texture2D>("Test/GrayPixel");
            whitePixel = content.Load<Texture2D>("Test/WhitePixel");
        }


        #endregion

        #region Handle Input
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            // Select is tested before cancel, so if both register in the same frame only Accepted
            // is raised.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // The handler runs before ExitScreen, while this box is still on the screen stack.
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            SpriteFont font = ScreenManager.largeFont;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself.

            Rectangle border = new Rectangle();
                // Padding is 32 px left and right and 16 px top and bottom. For example, 200x60
                // text at (540,330) gives a border at (508,314) sized 264x92.
                border.X = (int)textPosition.X - 32;
                border.Y = (int)textPosition.Y - 16;
                border.Width = (int)textSize.X + 64;
                border.Height = (int)textSize.Y + 32;

            Color color = Color.White * TransitionAlpha;

            spriteBatch.Begin();

            Color bgc = new Color(255, 213, 139);

            // fill interior
            DrawPrimitives.DrawRectangle(border, whitePixel,
                    bgc, spriteBatch, true, 1);
                    // border around rectangle
                    DrawPrimitives.DrawRectangle(border, whitePixel,
                        Color.Black, spriteBatch, false, 2);

            // Text is drawn last so it sits above both the fill and the outline.
            DrawPrimitives.DrawShadowedString(spriteBatch, font, message,
                textPosition, Color.White, Color.Black,
                new Vector2(0, 0), 1);

            spriteBatch.End();
        }
        #endregion
    }
}
