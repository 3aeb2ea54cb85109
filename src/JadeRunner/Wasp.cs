/*
 * An enemy that flies at the player in one of two patterns and either kills the player on contact
 * or gets swatted. While the wasp is alive, Update picks the movement routine by type and then
 * tests for overlap with the player. Once dead, it falls under gravity and asks the level to
 * despawn it after a two-second timer. Chase wasps bob and advance or retreat depending on the
 * level's attack flag, while Random wasps hover and then charge left. Each frame reads the level's
 * player, powerups, input and timer.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    public enum WaspType
    {
        Chase = 0,
        Random
    }
    public class Wasp
    {
        public Level level;
        public WaspType type;
        public Vector2 Position;
        public Vector2 Velocity;
        public Animation FlyAnimation;
        public AnimationPlayer sprite;
        public Texture2D texture;
        public Vector2 origin;
        /// <summary>
        /// Set from DeathTime by Die and counted down only while the wasp is dead.
        /// </summary>
        private TimeSpan DeathTimer;
        private float DeathTime = 2.0f;
        private SpriteEffects flip;
        /// <summary>
        /// Set only for Random wasps: the time left before the charge begins.
        /// </summary>
        private TimeSpan RandomTimer;

        public bool isDead;

        /// <summary>
        /// The box is 0.35 of a frame and starts at Position.Y, with no vertical origin shift. With
        /// a texture 100 pixels high, the origin is (50, 50) and or.X is 17.5, so a wasp at (300,
        /// 200) with 100-pixel frames gives a box of (282, 200, 35, 35).
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                Vector2 or = new Vector2(origin.X * 0.35f, origin.Y * 0.35f);
                return new Rectangle((int)(Position.X - or.X), (int)Position.Y, (int)(FlyAnimation.FrameWidth*0.35f),(int)(FlyAnimation.FrameHeight*0.35f));
            }
        }

        public Wasp(Level level, Vector2 pos, Vector2 velocity, WaspType type)
        {
            this.level = level;
            this.type = type;
            this.Position = pos;
            Velocity = velocity;
            
            if (type == WaspType.Random)
            {
                RandomTimer = TimeSpan.FromSeconds(3);
            }
            LoadContent();
        }

        private void LoadContent()
        {
            texture = level.game.textureLoader.spriteTextures.WaspTexture;
            // Both origin coordinates are half the texture height, so the origin is centred on a
            // square of that height.
            origin = new Vector2(texture.Height / 2, texture.Height / 2);
            FlyAnimation = new Animation(texture, 0.1f, true);
            sprite.PlayAnimation(FlyAnimation);
        }

        /// <summary>
        /// Guarded by isDead, so repeated hits give only one rumble and never restart the death
        /// timer.
        /// </summary>
        public void Die()
        {
            if (!isDead)
            {
                level.game.rumble.Rumble_EnemyHit(level.game.gameInput.gamePlayerIndex);
                isDead = true;
                DeathTimer = TimeSpan.FromSeconds(DeathTime);
            }
        }

        public void Update(GameTime gameTime)
        {
            if (!isDead)
            {
                switch (type)
                {
                    case WaspType.Chase:
                        UpdateChase(gameTime);
                        break;
                    case WaspType.Random:
                        UpdateRandom(gameTime);
                        break;
                    default:
                        break;
                }
                
                if (BoundingRectangle.Intersects(level.player.BoundingRectangle))
                {
                    // Only Random wasps can be swatted: a Chase wasp kills the player even with
                    // PowerSwatter active.
                    if(type == WaspType.Random && level.player.playerPowerup.ActivePowerupDictionary[PowerupType.PowerSwatter].isActive)
                    {
                        level.score.AddScore(25);
                        level.game.gameAudio.playSound("PowerSwat");
                        level.particles.SpawnBang(Position);
                        level.game.achievements.CheckWaspKill(1);
                        Die();
                    }
                    else
                    {
                        level.player.Die(false);                        
                    }
                }
            }
            else
            {
                DeathTimer -= gameTime.ElapsedGameTime;
                // Despawn waits until the timer drops below zero. Until then the wasp falls, its
                // downward speed growing by GravityY (1000) every second while horizontal motion
                // stays at zero.
                if (DeathTimer < TimeSpan.Zero)
                {
                    level.DespawnWasp(this);
                }
                Velocity.Y += GameConstants.GravityY * (float)gameTime.ElapsedGameTime.TotalSeconds;
                Velocity.X = 0;
                Position += Velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        private void UpdateChase(GameTime gameTime)
        {
            float Time = (float)gameTime.ElapsedGameTime.TotalSeconds;
            
            // Vertical speed follows a sine of the level timer with an amplitude of 200 pixels per
            // second, repeating about every 1.57 seconds.
            Velocity.Y = (float)Math.Sin(level.LevelTimer.TotalSeconds * 4) * 200;
            Position.Y += Velocity.Y * Time;

            if (level.isWaspAttacking)
            {
                // While the wasp is attacking, it advances at 150 pixels per second up to x 500.
                // Beyond that it advances only while the player is not pushing right.
                if (Position.X > GameConstants.RightFixedWall)
                {
                    if (level.game.gameInput.HMovement <= 0)
                    {
                        Velocity.X = 150;
                        Position.X += Velocity.X * Time;
                    }
                }
                else
                {
                    Velocity.X = 150;
                    Position.X += Velocity.X * Time;
                }
            }
            else
            {
                // While not attacking, the wasp drifts back at 50 pixels per second, or at 200
                // while the player has SpeedBoost, and never goes further left than -200.
                if(level.player.playerPowerup.ActivePowerupDictionary[PowerupType.SpeedBoost].isActive)
                {
                    Velocity.X = -200;
                }
                else
                {
                    Velocity.X = -50;
                }
                Position.X += Velocity.X * Time;

                if (Position.X < -200)
                {
                    Position.X = -200;
                }
            }
        }

        private void UpdateRandom(GameTime gameTime)
        {
            float Time = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // With WaspRepellant active and the wasp ahead of the player, it flees vertically at
            // 300 pixels per second. Below y 350 it moves down; otherwise it moves up.
            if (Position.X > level.player.Position.X && level.player.playerPowerup.CheckActive(PowerupType.WaspRepellant))
            {
                if(Position.Y > 350)
                {
                    Velocity.Y = 300;
                }
                else
                {
                    Velocity.Y = -300;
                }
                Position.Y += Velocity.Y * Time;
            }
            else
            {
                Velocity.Y = (float)Math.Sin(level.LevelTimer.TotalSeconds * 4) * 200;
                Position.Y += Velocity.Y * Time;
                
            }
            // Height is clamped to the 100 to 650 band after either kind of movement.
            if (Position.Y < 100) Position.Y = 100;
            if (Position.Y > 650) Position.Y = 650;
            RandomTimer -= gameTime.ElapsedGameTime;
            // The wasp charges left at 700 once its 3-second timer runs out, and also while it is
            // right of 1100; in between it hovers. A wasp spawned at x 1300 moves in for about
            // 0.29 seconds, waits, and then charges 3 seconds after spawning.
            if (RandomTimer < TimeSpan.Zero)
            {
                Velocity.X = -700;
            }
            else if(Position.X > GameConstants.RightWall + 400)
            {
                Velocity.X = -700;
            }
            else
            {
                Velocity.X = 0;
            }
            Position.X += Velocity.X * Time;
            
        }


        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Live Random wasps face the other way. Death overrides this with a vertical flip, and
            // flip keeps its last value between draws.
            if(type == WaspType.Random)
            {
                flip = SpriteEffects.FlipHorizontally;
            }
            if(isDead)
            {
                flip = SpriteEffects.FlipVertically;
            }
            sprite.Draw(gameTime,spriteBatch,Position, flip);
        }
    }
}
