using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    /// <summary>
    /// The Side Kick powerup: runs beside the heroine and beats up the wasps that come near her.
    /// Level spawns it when the powerup starts and despawns it when it ends.
    /// </summary>
    public class Sidekick
    {
        public Level level;
        public Vector2 Position;

        public Animation RunAnimation;
        public Animation IdleAnimation;
        public AnimationPlayer sprite;
        private SpriteEffects flip = SpriteEffects.FlipHorizontally;

        /// <summary>
        /// Her place from the heroine's body centre: behind her, with her centre 30 px below the
        /// heroine's sprite centre, as on the title screen.
        /// </summary>
        private Vector2 Offset = new Vector2(-120, -55);
        private float Speed = 1000f;
        /// <summary>
        /// A wasp this close to the heroine is chased; one this close to the sidekick is beaten.
        /// </summary>
        private float AttackRange = 300f;
        private float HitRange = 60f;

        public Sidekick(Level level, Vector2 position)
        {
            this.level = level;
            Position = position + Offset;
            LoadContent();
        }

        private void LoadContent()
        {
            RunAnimation = new Animation(level.game.textureLoader.spriteTextures.SidekickRunTexture, 0.1f, true);
            IdleAnimation = new Animation(level.game.textureLoader.spriteTextures.SidekickIdleTexture, 0.1f, false);
            sprite.PlayAnimation(RunAnimation);
        }

        public void Update(GameTime gameTime)
        {
            Wasp target = FindWasp();
            Vector2 goal = target != null ? target.Position : level.player.Position + Offset;

            // Moves toward the goal at Speed, stopping on it.
            Vector2 move = goal - Position;
            float step = Speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (move.Length() > step)
            {
                move.Normalize();
                move *= step;
            }
            Position += move;

            // Art faces left like the heroine's, so FlipHorizontally faces right.
            if (Math.Abs(move.X) > 1)
                flip = move.X > 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            else
                flip = level.player.flip;

            // She runs while she moves or the level scrolls under her.
            if (move.Length() > 1 || level.gameSpeed > 0)
                sprite.PlayAnimation(RunAnimation);
            else
                sprite.PlayAnimation(IdleAnimation);

            if (target != null && Vector2.Distance(Position, target.Position) < HitRange)
            {
                level.game.gameAudio.playSound("PowerSidekickAttack");
                level.particles.SpawnBang(target.Position);
                level.game.achievements.CheckWaspKill(1);
                target.Die();
            }
        }

        /// <summary>
        /// The nearest live wasp, chasing or random, within AttackRange of the heroine, or null.
        /// </summary>
        private Wasp FindWasp()
        {
            Wasp nearest = null;
            float nearestDistance = AttackRange;
            foreach (Wasp w in level.wasps.Concat(level.randomWasps))
            {
                float distance = Vector2.Distance(w.Position, level.player.Position);
                if (!w.isDead && distance < nearestDistance)
                {
                    nearest = w;
                    nearestDistance = distance;
                }
            }
            return nearest;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, flip);
        }
    }
}
