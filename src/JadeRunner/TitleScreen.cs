/*
 * Runs the title screen. For one second after it becomes active, the two characters slide in from
 * opposite sides and the title drops in from above. Then both characters switch to idle
 * animations, the title sound plays once and a flashing "Press Start!" appears. Selecting an entry
 * does nothing until that intro is over; after that it records the player, asks the game to load
 * and opens the background and main menu screens. Update advances both timers and the positions,
 * and Draw only reads them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace JadeRunner
{
    class TitleScreen : MenuScreen
    {
        /// <summary>
        /// Counts down from flashTime. It starts at zero, so the first Update resets it to one
        /// second.
        /// </summary>
        private TimeSpan FlashTimer;
        private float flashTime;

        private TimeSpan IntroTimer;
        private float introTime = 1f;
        /// <summary>
        /// Makes the end-of-intro step run only once, so the idle switch and title sound do not
        /// repeat.
        /// </summary>
        private bool isIntroDone = false;

        Animation SidekickRun;
        Animation SidekickIdle;
        AnimationPlayer SidekickSprite;
        private Vector2 SidekickStartPos = new Vector2(-100, 450);
        private Vector2 SidekickPos = new Vector2(-100, 450);
        private Vector2 SidekickEndPos = new Vector2(320, 450);

        Animation JadeRun;
        Animation JadeIdle;
        AnimationPlayer JadeSprite;
        private Vector2 JadeStartPos = new Vector2(1380, 420);
        private Vector2 JadePos = new Vector2(1380, 420);
        private Vector2 JadeEndPos = new Vector2(960, 420);

        public TitleScreen(Game1 game)
            : base("", game)
        {
            //Menu Item Properties
            flashTime = 1.0f;

            // The intro timer starts full and counts down only while the screen is active.
            IntroTimer = TimeSpan.FromSeconds(introTime);

            game.gameAudio.playSound("EnvMorning");
            LoadContent();
        }

        public override void LoadContent()
        {
            SidekickRun = new Animation(game.textureLoader.spriteTextures.SidekickRunTexture, 0.1f, true);
            SidekickIdle = new Animation(game.textureLoader.spriteTextures.SidekickIdleTexture, 0.1f, false);
            SidekickSprite.PlayAnimation(SidekickRun);

            JadeRun = new Animation(game.textureLoader.spriteTextures.PlayerRunTexture, 0.1f, true);
            JadeIdle = new Animation(game.textureLoader.spriteTextures.PlayerIdleTexture, 0.1f, false);
            JadeSprite.PlayAnimation(JadeRun);

            base.LoadContent();
        }

        /// <summary>
        /// Once the intro is done, starts the game and opens the main menu.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Presses are ignored while the intro timer is still above zero.
            if (IntroTimer < TimeSpan.Zero)
            {
                game.CompletedSplashScreen = true;
                game.gameInput.gamePlayerIndex = playerIndex;
                game.SaveGamerTag(playerIndex);
                game.GameLoadRequested = true;
                base.ScreenManager.AddScreen(new BackgroundScreen(game), playerIndex);
                base.ScreenManager.AddScreen(new MainMenuScreen(game), playerIndex);
            }
        }

        /// <summary>
        /// Left empty, so cancel cannot leave the title screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            //menu flash update
            FlashTimer -= gameTime.ElapsedGameTime;
            if (FlashTimer < TimeSpan.Zero)
            {
                FlashTimer = TimeSpan.FromSeconds(flashTime);
            }

            // base logic.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            //animation after loadup
            if (IsActive)
            {
                IntroTimer -= gameTime.ElapsedGameTime;
                if (IntroTimer > TimeSpan.Zero)
                {
                    // This is the fraction of the intro that has passed. Example: with 0.25
                    // seconds left, lerp is 0.75 and the sidekick's X is -100 + 0.75 × 420 = 215.
                    float lerp = (introTime - (float)IntroTimer.TotalSeconds) / introTime;
                    SidekickPos.X = MathHelper.Lerp(SidekickStartPos.X, SidekickEndPos.X, lerp);
                    JadePos.X = MathHelper.Lerp(JadeStartPos.X, JadeEndPos.X, lerp);
                }
                else
                {
                    if (!isIntroDone)
                    {
                        // Positions are snapped to their end points, because the last sliding
                        // frame can stop short of them.
                        isIntroDone = true;
                        SidekickPos = SidekickEndPos;
                        JadePos = JadeEndPos;
                        SidekickSprite.PlayAnimation(SidekickIdle);
                        JadeSprite.PlayAnimation(JadeIdle);
                        game.gameAudio.playSound("Title");
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (IsActive)
            {
                Texture2D TitleTexture = game.textureLoader.hudTextures.Title;
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                spriteBatch.Begin();

                //backdrop
                spriteBatch.Draw(game.textureLoader.backgroundTextures.TitleBG2, new Vector2(0f, 0f), Color.White);

                Vector2 TitleOrigin = new Vector2(TitleTexture.Width / 2,TitleTexture.Height / 2);
                Vector2 TitlePosition;

                // Uses the same fraction as Update, so the title drops from Y = -500 to 100 pixels
                // above the centre of the title-safe area in step with the characters.
                float lerp = (introTime - (float)IntroTimer.TotalSeconds) / introTime;
                if (IntroTimer > TimeSpan.Zero)
                {
                    TitlePosition = new Vector2((float)spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X, -500);
                    TitlePosition.Y = MathHelper.Lerp(-500, (float)spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y - 100, lerp);
                }
                else
                {
                    TitlePosition = new Vector2((float)spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X, (float)spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y - 100);
                }

                spriteBatch.Draw(TitleTexture, TitlePosition, null, Color.White, 0f, TitleOrigin, 1, SpriteEffects.None, 0);

                Vector2 textSize = game.textureLoader.fonts.Hobo36.MeasureString("Press Start!");
                Vector2 FlashTextOrigin = new Vector2(textSize.X / 2, textSize.Y / 2);

                //sine lerp for rotate
                var rotation = MathHelper.Lerp(-.1f, .2f, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 10));
                // The arm is drawn only during the run animation and before the body, so it
                // appears behind Jade.
                if (JadeSprite.Animation == JadeRun)
                {
                    var pos = JadePos + new Vector2(-25, 25);
                    spriteBatch.Draw(game.textureLoader.spriteTextures.PlayerArm, pos, null,
                        Color.White, rotation, new Vector2(100, 100), 1f, SpriteEffects.None, 0f);
                }
                JadeSprite.Draw(gameTime, spriteBatch, JadePos, SpriteEffects.None);
                SidekickSprite.Draw(gameTime, spriteBatch, SidekickPos, SpriteEffects.FlipHorizontally);

                if (IntroTimer < TimeSpan.Zero)
                {
                    // With flashTime at 1, the text shows while more than a third of a second
                    // remains, so it is visible for two-thirds of each second and hidden for the
                    // rest.
                    if(FlashTimer.TotalSeconds > flashTime/3f)
                    {
                        DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo36, "Press Start!",
                            TitlePosition + new Vector2(0f, 200f), 
                            Color.White, Color.Black, FlashTextOrigin, 1f);
                    }
                }
                
                spriteBatch.End();
            }
        }
    }
}
