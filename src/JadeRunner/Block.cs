using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;

namespace JadeRunner
{
    /// <summary>
    /// A platform: a kinematic body the size of its texture that scrolls left at level.gameSpeed,
    /// as Floor does, plus the movement its BlockType gives it. It is drawn where its body is.
    /// </summary>
    public class Block
    {
        public Body body;
        private Level level;
        private BlockType type;
        private Texture2D texture;

        /// <summary>
        /// Pixels moved along the type's own path, and the way it goes along it (1 out, -1 back).
        /// </summary>
        private float travel = 0;
        private float direction = 1;

        // Landed on is kept once set; stood on lasts until she leaves.
        private bool isLandedOn = false;
        private bool isStoodOn = false;
        private TimeSpan DissolveTimer = TimeSpan.FromSeconds(0.5);

        /// <summary>
        /// The body's top-left corner in pixels.
        /// </summary>
        private Vector2 Position
        {
            get { return ConvertUnits.ToDisplayUnits(body.Position) - new Vector2(texture.Width / 2f, texture.Height / 2f); }
        }

        public Block(Level level, PlatformData pd)
        {
            this.level = level;
            type = pd.type;
            texture = level.game.textureLoader.platformTextures.getTexture(pd.textureType, pd.type);
            body = BodyFactory.CreateRectangle(level.world, ConvertUnits.ToSimUnits(texture.Width), ConvertUnits.ToSimUnits(texture.Height), 10f);
            body.BodyType = BodyType.Kinematic;
            body.IgnoreGravity = true;
            // startingPos is the top-left corner; the body is placed by its centre.
            body.Position = ConvertUnits.ToSimUnits(pd.startingPos + new Vector2(texture.Width / 2f, texture.Height / 2f));
            body.Friction = 5;
            body.LinearVelocity = new Vector2(ConvertUnits.ToSimUnits(level.gameSpeed * -1), 0);
            body.OnCollision += body_OnCollision;
            body.OnSeparation += body_OnSeparation;
        }

        /// <summary>
        /// The normal points from her to the block, so Bottom means she came down on top of it.
        /// The block never turns a contact off; Player decides that.
        /// </summary>
        bool body_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            if (contact.Direction() == CollisionDirection.Bottom)
            {
                isLandedOn = true;
                isStoodOn = true;
            }
            return true;
        }

        void body_OnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            isStoodOn = false;
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Pixels per second on top of the scroll; negative Y is up.
            Vector2 motion = Vector2.Zero;

            switch (type)
            {
                case BlockType.BigVert:
                    motion = Swing(new Vector2(0, -1), 200, 75, elapsed);
                    break;
                case BlockType.SmallVert:
                    motion = Swing(new Vector2(0, -1), 75, 50, elapsed);
                    break;
                case BlockType.BigHorizontal:
                    motion = Swing(new Vector2(1, 0), 300, 100, elapsed);
                    break;
                case BlockType.SmallHorizontal:
                    motion = Swing(new Vector2(1, 0), 100, 50, elapsed);
                    break;
                case BlockType.ShiftUp:
                case BlockType.ShiftDown:
                    // Moves 100 once she has landed on it, then stays.
                    if (isLandedOn && travel < 100)
                    {
                        travel += 50 * elapsed;
                        motion = new Vector2(0, type == BlockType.ShiftUp ? -50 : 50);
                    }
                    break;
                case BlockType.Dissolve:
                    if (isLandedOn)
                    {
                        DissolveTimer -= gameTime.ElapsedGameTime;
                        if (DissolveTimer <= TimeSpan.Zero)
                        {
                            level.DespawnBlock(this);
                            return;
                        }
                    }
                    break;
                case BlockType.SeeSaw:
                    // Sinks up to 100 while she stands on it and rises back once she leaves.
                    if (isStoodOn && travel < 100)
                    {
                        travel += 50 * elapsed;
                        motion = new Vector2(0, 50);
                    }
                    else if (!isStoodOn && travel > 0)
                    {
                        travel -= 50 * elapsed;
                        motion = new Vector2(0, -50);
                    }
                    break;
            }

            // Set every frame, as Floor does, so changes to gameSpeed take effect at once.
            body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(level.gameSpeed * -1, 0) + motion);

            if (Position.X + texture.Width < 0)
            {
                level.DespawnBlock(this);
            }
        }

        /// <summary>
        /// Goes span pixels along axis at speed and back to the start, over and over.
        /// </summary>
        private Vector2 Swing(Vector2 axis, float span, float speed, float elapsed)
        {
            travel += direction * speed * elapsed;
            if (travel >= span) direction = -1;
            else if (travel <= 0) direction = 1;
            return axis * direction * speed;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, Color.White);
        }
    }
}
