/*
 * Credits screen that alternates between two full-screen backgrounds every five seconds and hides
 * each swap under a fade through black. Update counts down two timers while the screen is active:
 * ScreenTimer decides when Draw switches image, and FadeTimer drives a colour lerp over
 * transparent, black, transparent that Draw lays over the whole 1280x720 view. Its one Back entry
 * closes it through OnCancel.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    class CreditsScreen : MenuScreen
    {
        Texture2D BG;
        Texture2D BG2;
        bool isScreen1;
        TimeSpan ScreenTimer;
        float ScreenTime;

        bool isFade;
        TimeSpan FadeTimer;
        float FadeTime;
        Color FadeColor;
        List<Color> FadeColorList;
        public CreditsScreen(Game1 game) : base("Credits", game)
        {
            isScreen1 = true;
            ScreenTime = 5;

            isFade = false;
            FadeTime = 1;
            FadeColorList = new List<Color>()
            {
                Color.Transparent, Color.Black, Color.Transparent
            };

            MenuEntry back = new MenuEntry("Back");

            back.Selected += OnCancel;

            MenuEntries.Add(back);

            // FadeTimer starts at zero, so the first active Update drives it negative and clears
            // isFade; no fade shows until the window before the first swap.
            isFade = true;
            FadeTimer = TimeSpan.Zero;
            ScreenTimer = TimeSpan.FromSeconds(ScreenTime);

            LoadContent();
        }

        private void LoadContent()
        {
            BG = game.Content.Load<Texture2D>("Menu/CreditsBG");
            BG2 = game.Content.Load<Texture2D>("Menu/CreditsBG2");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Timers advance only while ScreenState is Active; base.Update runs on every call
            // regardless.
            if (ScreenState == ScreenState.Active)
            {
                ScreenTimer -= gameTime.ElapsedGameTime;
                FadeTimer -= gameTime.ElapsedGameTime;

                if (FadeTimer < TimeSpan.Zero)
                {
                    isFade = false;
                }

                // Share of the one-second fade elapsed: FadeTimer 0.75 s gives (1 - 0.75) / 1 =
                // 0.25, and a negative FadeTimer pushes it past 1.
                float interpolationTime = (float)(FadeTime - FadeTimer.TotalSeconds) / FadeTime;
                FadeColor = ColorHelper.getColorLerp(FadeColorList, interpolationTime);

                // While between 1 and 0.5 s remain, the fade is restarted on each frame, so the
                // last restart lands just above 0.5 s; the swap at zero then comes about halfway
                // into the fade, at the black middle of the colour list.
                if (ScreenTimer.TotalSeconds < 1 && ScreenTimer.TotalSeconds > 0.5 && !isFade)
                {
                    FadeTimer = TimeSpan.FromSeconds(FadeTime);
                }

                if (ScreenTimer < TimeSpan.Zero)
                {
                    isScreen1 = !isScreen1;
                    ScreenTimer = TimeSpan.FromSeconds(ScreenTime);
                }
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            if (ScreenState == ScreenState.Active)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                spriteBatch.Begin();

                if (isScreen1)
                {
                    spriteBatch.Draw(BG, new Vector2(0, 0), Color.White);
                }
                else
                {
                    spriteBatch.Draw(BG2, new Vector2(0, 0), Color.White);
                }

                Rectangle rect = new Rectangle(0, 0, 1280, 720);
                DrawPrimitives.DrawRectangle(rect, game.WhitePixel, FadeColor, spriteBatch, true, 1);

                spriteBatch.End();
            }
        }
    }
}
