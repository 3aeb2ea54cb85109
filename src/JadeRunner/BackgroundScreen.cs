/*
 * Draws a fixed title backdrop with the player and sidekick idle sprites on top of it, and keeps
 * its transitions updating through the base screen logic.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    class BackgroundScreen : GameScreen
    {
        public BackgroundScreen(Game1 game)
        {
            this.game = game;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        public override void Update(GameTime gameTime,
                bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
            // This passes false for coveredByOtherScreen whatever the caller says, so the base
            // update always treats this screen as uncovered.
            base.Update(gameTime, otherScreenHasFocus, false);
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width,
                                                    viewport.Height);
            Texture2D playerTexture = game.textureLoader.spriteTextures.PlayerIdleTexture;
            Texture2D sidekickTexture = game.textureLoader.spriteTextures.SidekickIdleTexture;
            spriteBatch.Begin();
            spriteBatch.Draw(game.textureLoader.backgroundTextures.TitleBG2, new Vector2(0,0), Color.White);

            // The origin is the texture's center, so (960, 420) and (320, 450) are where each
            // sprite's center lands.
            spriteBatch.Draw(playerTexture, new Vector2(960, 420), null, Color.White, 0.0f, new Vector2(playerTexture.Width/2, playerTexture.Height/2), 1, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(sidekickTexture, new Vector2(320, 450), null, Color.White, 0.0f, new Vector2(sidekickTexture.Width / 2, sidekickTexture.Height / 2), 1, SpriteEffects.None, 0.0f);
            spriteBatch.End();
        }
    }
}
