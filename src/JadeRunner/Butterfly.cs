/*
 * Moves a collectable butterfly left with the level scroll while it bobs up and down, or steers it
 * toward a point above the player while the MonarchSong powerup is active. It hands itself back to
 * the level when it touches the player or goes off screen. The constructor loads its texture by
 * value and starts its looping animation, so Update and Draw rely on the constructor having run.
 */
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace JadeRunner
{
    public class Butterfly
    {
        public Level level;
        public int value;

        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;
        public TimeSpan MoveTimer;
        public float MoveTime;


        public Animation FlyAnimation;
        public AnimationPlayer sprite;

        public Texture2D texture;
        public Vector2 origin;


        /// <summary>
        /// The box is centred on Position through origin. Its width and height come from the
        /// animation's frame width and height, and Animation returns the texture height for both,
        /// so a strip 64 pixels high gives a 64×64 box whose corner is at Position minus (32, 32).
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                return new Rectangle((int)(Position.X - origin.X),
                    (int)(Position.Y - origin.Y), 
                    FlyAnimation.FrameWidth, FlyAnimation.FrameHeight);
            }
        }


        public Butterfly(Level level, Vector2 pos, int value)
        {
            this.level = level;
            Position = pos;
            this.value = value;
            LoadContent();
            // The X velocity is a unit direction, and Update scales it by the level's gameSpeed,
            // so the butterfly drifts left at the scroll speed.
            Velocity = new Vector2(-1, 0);
        }


        private void LoadContent()
        {
            texture = level.game.textureLoader.spriteTextures.GetButterfly(value, level.game.r);
            origin = new Vector2(texture.Height / 2, texture.Height / 2);

            FlyAnimation = new Animation(texture, 0.1f, true);
            sprite.PlayAnimation(FlyAnimation);
        }


        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (level.player.playerPowerup.CheckActive(PowerupType.MonarchSong))
            {
                UpdateMonarchSong(gameTime);
                Position.Y += Velocity.Y * level.MaxGameSpeed * elapsed;
            }
            else
            {
                // Sine bob: the velocity peaks at 100 per second and repeats every 2π/4, about
                // 1.57 seconds, which gives a vertical swing of 25 either side of the centre line.
                Velocity.Y = (float)(Math.Sin(level.LevelTimer.TotalSeconds * 4)) * 100;
                Position.Y += Velocity.Y * elapsed;
            }
            

            Position.X += Velocity.X * level.gameSpeed * elapsed;

        
            if (level.player.BoundingRectangle.Intersects(BoundingRectangle))
            {
                level.CollectButterfly(this);
            }
            if (Position.X < -200)
            {
                level.DespawnButterfly(this);
            }
            
        }

        private void UpdateMonarchSong(GameTime gameTime)
        {
            // Clears any leftover sine-mode speed, which can reach 100, so the blend below works
            // in the unit range of a normalised direction.
            if (Math.Abs(Velocity.Y) > 1)
            {
                Velocity.Y = 0;
            }
            Vector2 dir = level.player.Position + new Vector2(0, -50) - Position;
            // Normalised unless the butterfly is already on the target, where there is no direction.
            if (dir.X != 0 || dir.Y != 0) dir.Normalize();
            // Closes half the gap each frame: starting at 0 and heading for a dir.Y of 1, it goes
            // to 0.5, then 0.75. Update then multiplies the result by MaxGameSpeed.
            Velocity.Y = MathHelper.Lerp(Velocity.Y, dir.Y, 0.5f);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }

}
