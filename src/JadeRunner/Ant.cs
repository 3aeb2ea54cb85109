/*
 * An ant enemy that walks left at the level's current speed with a looping walk animation. The
 * constructor loads its texture and starts the animation. Update moves it and checks it against
 * the player: with the PowerSwatter powerup active the ant is swatted for score and despawned,
 * otherwise the player dies. Draw renders it and also advances the animation frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using JadeRunner;

/// <summary>
/// Description: The Enemy/Threat that is an Ant
/// </summary>
namespace JadeRunner
{
    public class Ant
    {
        public Level level;
        public Vector2 Position;
        public Vector2 Velocity;

        public Animation WalkAnimation;
        /// <summary>
        /// AnimationPlayer is a mutable struct, so its frame progress is kept only because Draw is
        /// called directly on this field.
        /// </summary>
        public AnimationPlayer sprite;
        public Texture2D texture;
        public Vector2 origin;

        /// <summary>
        /// The hitbox is 35% of a frame in each dimension, with its left edge 0.35 origin left of
        /// Position and its top 0.35 origin below it; a 100-pixel-high texture gives origin 50, so
        /// the box starts about 17 pixels left of and below Position.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                Vector2 TempOrigin = new Vector2(origin.X * .35f, origin.Y * .35f);
                return new Rectangle((int)(Position.X - TempOrigin.X), (int)(Position.Y + TempOrigin.Y), (int)(WalkAnimation.FrameWidth * .35f), (int)(WalkAnimation.FrameHeight * .35f));
            }
        }


        public Ant(Level level, Vector2 pos)
        {
            this.level = level;
            Position = pos + new Vector2(0, -50.0f);
            Velocity = new Vector2(level.gameSpeed*-1.0f, 0);
            LoadContent();
        }


        private void LoadContent()
        {
            texture = level.game.textureLoader.spriteTextures.AntTexture;
            origin = new Vector2(texture.Height / 2, texture.Height / 2);
            WalkAnimation = new Animation(texture, 0.1f, true);
            sprite.PlayAnimation(WalkAnimation);
        }


        public void Update(GameTime gameTime)
        {
            // Velocity is rebuilt every frame so changes to gameSpeed take effect at once.
            Velocity = new Vector2(level.gameSpeed * -1.0f, 0);
            Position += (Velocity * (float)gameTime.ElapsedGameTime.TotalSeconds);

            if (BoundingRectangle.Intersects(level.player.BoundingRectangle))
            {
                if (level.player.playerPowerup.CheckActive(PowerupType.PowerSwatter))
                {
                    level.game.rumble.Rumble_EnemyHit(level.game.gameInput.gamePlayerIndex);
                    level.score.AddScore(25);
                    level.game.gameAudio.playSound("PowerSwat");
                    level.particles.SpawnBang(Position);
                    level.game.achievements.CheckAntKill(1);
                    level.DespawnAnt(this);
                }
                else level.player.Die(false);
            }
        }


        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
