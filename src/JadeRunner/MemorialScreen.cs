/*
 * Shows one centered picture for a fixed span: it fades in from black, fades back to black, then
 * replaces itself with the title screen. Update adds up time only while the screen has focus and
 * is uncovered. It asks for the fade-out after four seconds and ends the screen after five and a
 * half. UpdateFade turns the fade timer into an overlay color, which Draw paints over the whole
 * picture. Pressing select skips straight to the title screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    class MemorialScreen : MenuScreen
    {
        #region Fields
        Texture2D memorialTexture;

        /// <summary>
        /// Time this screen has spent active and uncovered, compared in seconds against fadeOutTime
        /// and endScreenTime.
        /// </summary>
        TimeSpan ScreenTimer;
        /// <summary>
        /// Counts down from FadeTime, and while it is above zero SetFade refuses a new mode.
        /// </summary>
        TimeSpan FadeTimer;
        float fadeInTime = 0;
        float fadeOutTime = 4;
        float endScreenTime = 5.5f;
        Color FadeColor = Color.Black;
        /// <summary>
        /// Starts at 1 so the overlay is opaque black before the first fade step.
        /// </summary>
        float FadeAlpha = 1;
        float FadeTime = 1.5f;

        FadeMode fadeMode = FadeMode.None;
        
        #endregion

        public MemorialScreen(Game1 game)
            : base("",game)
        {

            ScreenTimer = TimeSpan.Zero;

        }

        public override void LoadContent()
        {
            this.memorialTexture = game.Content.Load<Texture2D>("Menu/Memorial1");

            // Starting the fade-in here makes the first frames solid black rather than the bare
            // picture.
            SetFade(FadeMode.FadeIn);
        }

        #region Handle Input

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            EndScreen();
        }

        /// <summary>
        /// Left empty, so cancel input does not leave this screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        private void EndScreen()
        {
            // The title screen is queued before this one exits, so the replacement is added first.
            ScreenManager.AddScreen(new TitleScreen(game), null);
            ExitScreen();
        }

        #endregion




        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (!otherScreenHasFocus && !coveredByOtherScreen)
            {
                ScreenTimer += gameTime.ElapsedGameTime;

                if (ScreenTimer.TotalSeconds > endScreenTime)
                {
                    EndScreen();
                }
                else if (ScreenTimer.TotalSeconds > fadeOutTime)
                {
                    // This is called every frame past four seconds, but SetFade only takes effect
                    // once the 1.5 second fade-in timer has run out, which it has by then. The
                    // fade-out therefore spans 4.0 to 5.5 seconds, matching endScreenTime.
                    SetFade(FadeMode.FadeOut);
                }
            // Sits inside the focus check, so fades pause along with ScreenTimer.
            UpdateFade(gameTime);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #region fade


        private void SetFade(FadeMode mode)
        {  
            //only set if no fade has time left to go
            if (FadeTimer <= TimeSpan.Zero)
            {
                fadeMode = mode;

                FadeTimer = TimeSpan.FromSeconds(FadeTime);
            }
        }

        private void UpdateFade(GameTime gameTime)
        {
            switch (fadeMode)
            {
                case FadeMode.None:

                    break;
                
                case FadeMode.FadeIn:
                    FadeTimer -= gameTime.ElapsedGameTime;
                    if (FadeTimer <= TimeSpan.Zero)
                    {
                        fadeMode = FadeMode.None;
                    }

                    // Alpha falls from 1 toward 0 as the timer runs down; with 0.75 s left, 0.75 /
                    // 1.5 gives 0.5.
                    FadeAlpha = (float)FadeTimer.TotalSeconds / FadeTime;
                    // RGB are scaled by alpha as well as the A channel.
                    FadeColor = new Color(FadeColor.R / 255f * FadeAlpha, FadeColor.G / 255f * FadeAlpha,
                                            FadeColor.B / 255f * FadeAlpha, FadeAlpha);

                    break;

                case FadeMode.FadeOut:
                    FadeTimer -= gameTime.ElapsedGameTime;
                    if (FadeTimer <= TimeSpan.Zero)
                    {
                        fadeMode = FadeMode.None;
                    }

                    // Mirror of the fade-in, with alpha climbing toward 1; with 0.75 s left, (1.5
                    // - 0.75) / 1.5 gives 0.5.
                    FadeAlpha = (FadeTime - (float)FadeTimer.TotalSeconds) / FadeTime;
                    FadeColor = new Color(FadeColor.R / 255f * FadeAlpha, FadeColor.G / 255f * FadeAlpha,
                                            FadeColor.B / 255f * FadeAlpha, FadeAlpha);

                    break;
            }

        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // Draw the memorial picture and the fade overlay.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            Vector2 pos;
            // Origin at the texture's center, so pos below marks where the picture's middle lands.
            Vector2 origin = new Vector2(memorialTexture.Width / 2, memorialTexture.Height / 2);
            
                // Center of the title-safe area, which keeps the picture inside the region a
                // television is expected to show.
                pos = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X,
                    spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);


                spriteBatch.Draw(memorialTexture, pos, null,
                    Color.White, 0f, origin, 1f,
                    SpriteEffects.None, 0);

              

                // Filled rectangle over a fixed 1280 by 720 area in the current fade color, drawn
                // after the picture so it covers it.
                DrawPrimitives.DrawRectangle(new Rectangle(0, 0, 1280, 720),
                                    game.WhitePixel,
                                    FadeColor,
                                    spriteBatch, true, 1);

                spriteBatch.End();

            
        }
        #endregion
    }
}
