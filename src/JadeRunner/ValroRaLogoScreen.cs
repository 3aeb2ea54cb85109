/*
 * Splash screen that shows a centred logo, fades it in from black and back out to black, then
 * replaces itself with a MemorialScreen. Update advances a screen timer only while the screen has
 * focus and is uncovered. After fadeOutTime it asks for a fade-out, and after endScreenTime it
 * ends the screen. The fade logic turns a countdown into the alpha of a black overlay, which Draw
 * paints over a 1280x720 area after the logo. Selecting an entry skips ahead, and cancel does
 * nothing.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace JadeRunner
{
    class ValroRaLogoScreen : MenuScreen
    {
        Texture2D logoTexture;

        TimeSpan ScreenTimer;
        float fadeInTime = 0;
        float fadeOutTime = 2f;
        /// <summary>
        /// Fade-out is requested after 2 s and the screen ends after 3.5 s, which leaves room for
        /// the 1.5 s fade-out to finish.
        /// </summary>
        float endScreenTime = 3.5f;

        TimeSpan FadeTimer;

        Color FadeColor = Color.Black;
        float FadeAlpha = 1;
        float FadeTime = 1.5f;
        FadeMode fadeMode = FadeMode.None;

        public ValroRaLogoScreen(Game1 game)
            : base("", game)
        {
            ScreenTimer = TimeSpan.Zero;
        }

        public override void LoadContent()
        {
            logoTexture = game.Content.Load<Texture2D>("Menu/ValroRaLogo");
            SetFade(FadeMode.FadeIn);
        }

        /// <summary>
        /// Any menu selection ends the splash early.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            EndScreen();
        }
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        private void EndScreen()
        {
            // Queues MemorialScreen first, then exits this screen.
            ScreenManager.AddScreen(new MemorialScreen(game), null);
            ExitScreen();
        }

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
                    // This is requested on every frame past fadeOutTime, but SetFade only acts
                    // once the previous fade's timer has run out, so the fade-out is not restarted
                    // while it runs.
                    SetFade(FadeMode.FadeOut);
                }
                UpdateFade(gameTime);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        private void SetFade(FadeMode mode)
        {
            // A new fade starts only after the current one has finished. FadeTimer starts at zero,
            // so the first call from LoadContent takes effect.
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
                    {
                        FadeTimer -= gameTime.ElapsedGameTime;
                        if (FadeTimer <= TimeSpan.Zero)
                        {
                            fadeMode = FadeMode.None;
                        }
                        // Alpha falls from 1 to 0 as the timer counts down; with FadeTime 1.5 and
                        // 0.5 s left, it is 0.333. Black keeps its RGB at 0, so only alpha
                        // changes.
                        FadeAlpha = (float)FadeTimer.TotalSeconds / FadeTime;
                        FadeColor = new Color((FadeColor.R / 255f) * FadeAlpha, (FadeColor.G / 255f) * FadeAlpha, (FadeColor.B / 255f) * FadeAlpha, FadeAlpha);
                        break;
                    }
                case FadeMode.FadeOut:
                    {
                        FadeTimer -= gameTime.ElapsedGameTime;
                        if (FadeTimer <= TimeSpan.Zero)
                        {
                            fadeMode = FadeMode.None;
                        }
                        // The mirror of the fade-in: alpha rises from 0 to 1, and with 0.5 s left
                        // it is (1.5 - 0.5) / 1.5 = 0.667.
                        FadeAlpha = (FadeTime - (float)FadeTimer.TotalSeconds) / FadeTime;
                        FadeColor = new Color((FadeColor.R / 255f) * FadeAlpha, (FadeColor.G / 255f) * FadeAlpha, (FadeColor.B / 255f) * FadeAlpha, FadeAlpha);
                        break;
                    }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // A centred origin placed at the title-safe area's centre puts the logo in the middle
            // of that area.
            Vector2 origin = new Vector2(logoTexture.Width/2,  logoTexture.Height/2);
            Vector2 loc = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X,
                                    spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);

            spriteBatch.Draw(logoTexture, loc, null,
                              Color.White, 0f, origin, 1.0f, SpriteEffects.None, 0f);

            // The overlay is drawn after the logo so the fade colour covers it.
            DrawPrimitives.DrawRectangle(new Rectangle(0, 0, 1280, 720), game.WhitePixel, FadeColor, spriteBatch, true, 1);

            spriteBatch.End();
        }
    }
}
