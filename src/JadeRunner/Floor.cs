/*
 * A scrolling floor segment that pairs a kinematic physics body with a separately tracked draw
 * position. The body handles collisions and drawPosition drives rendering. Update moves both
 * leftward at the level's gameSpeed every frame and asks the level to despawn the segment once it
 * has scrolled far enough. Solid segments also own a background tree and draw grass in front,
 * while non-solid ones let bodies pass through.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision;

namespace JadeRunner
{
    public class Floor
    {
       /// <summary>
       /// Top-left of the floor in display units, lifted 200 pixels above the physics box; with the
       /// body centred at (640, 600), X = 640 - 690 = -50 and Y = 600 - 25 - 200 = 375.
       /// </summary>
       public Vector2 Position
        {
            get
            {
                Vector2 p = ConvertUnits.ToDisplayUnits(body.Position);
                return new Vector2((int)(p.X-GameConstants.FloorWidth/2),(int)(p.Y-GameConstants.FloorHeight/2)-200);
            }
        }
       /// <summary>
       /// Same top-left as the physics box, without the 200-pixel lift that Position applies, sized
       /// FloorWidth by FloorHeight (1380 by 50).
       /// </summary>
       public Rectangle BoundingRectangle
        {
            get
            {
                Vector2 p = ConvertUnits.ToDisplayUnits(body.Position);
                return new Rectangle((int)(p.X - GameConstants.FloorWidth / 2), (int)(p.Y - GameConstants.FloorHeight / 2), GameConstants.FloorWidth, GameConstants.FloorHeight);
            }
        }
       public bool isSolid;
       public Level level;
       public Body body;
       public Vector2 drawPosition;

       public BGTree tree;

       public Floor(Level level, Vector2 pos, bool isSolid)
        {
            this.level = level;
            this.isSolid = isSolid;
            // Art is drawn 150 pixels above the spawn point, while the body stays at pos.Y.
            drawPosition = pos + new Vector2(0, -150);
            body = BodyFactory.CreateRectangle(level.world, ConvertUnits.ToSimUnits(GameConstants.FloorWidth), ConvertUnits.ToSimUnits(GameConstants.FloorHeight), 10f);
            body.BodyType = BodyType.Kinematic;
            body.IgnoreGravity = true;
            // The body centre sits 640 pixels right of pos.X, so with a half-width of 690 its left
            // edge lies 50 pixels left of pos.X.
            body.Position = ConvertUnits.ToSimUnits(new Vector2(pos.X + 640, pos.Y));
            body.Friction = 5;
            body.Restitution = 0;
            body.LinearVelocity = new Vector2(ConvertUnits.ToSimUnits(level.gameSpeed * -1), 0);
            if (!isSolid)
            {
                // Returning false from the handler cancels every contact, so a non-solid floor
                // blocks nothing.
                body.OnCollision += body_OnCollision;
            }
            else
            {
                // The tree starts a random 100 to 800 pixels right of the floor art and 100 pixels
                // lower.
                tree = new BGTree(level.game.textureLoader.backgroundTextures.GetTree(level.background.dayCycle.season, level.game.r), new Vector2(drawPosition.X + level.game.r.Next(100, 800), drawPosition.Y + 100));
            }
        }

        bool body_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            return false;
        }

        public void Update(GameTime gameTime)
        {
            // Set again every frame so a change to gameSpeed reaches the body; drawPosition is
            // moved by hand below and is not read from the body.
            body.LinearVelocity = new Vector2(ConvertUnits.ToSimUnits(level.gameSpeed * -1), 0);
            drawPosition.X -= (float)gameTime.ElapsedGameTime.TotalSeconds * level.gameSpeed;
            // Despawn is driven by the drawn position, not by the body, once the art is more than
            // 1280 pixels left of zero.
            if (drawPosition.X < -1280)
            {
                level.DespawnFloor(this);
            }
            if (tree != null)
            {
                // The tree scrolls at the same rate as the floor art, so the two stay aligned.
                tree.position.X -= (float)gameTime.ElapsedGameTime.TotalSeconds * level.gameSpeed;
            }
        }


        public void Draw(GameTime gametime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(level.game.textureLoader.backgroundTextures.GetFloorTexture(level.getFloorType(this),level.background.dayCycle.season), drawPosition, Color.White);
            if (tree != null)
            {
                spriteBatch.Draw(tree.treeTexture, tree.position, Color.White);
            }
        }

        public void DrawForeground(GameTime gameTime, SpriteBatch spriteBatch)
        {
            
            if (isSolid)
            {
                // Spring and summer use the summer grass, and every other season uses the winter
                // grass, drawn 80 pixels below the floor art.
                if(level.background.dayCycle.season == SeasonType.Summer || level.background.dayCycle.season == SeasonType.Spring)
                {
                    spriteBatch.Draw(level.game.textureLoader.backgroundTextures.SummerGrass, drawPosition + new Vector2(0, 80), Color.White);
                }
                else
                {
                    spriteBatch.Draw(level.game.textureLoader.backgroundTextures.WinterGrass, drawPosition + new Vector2(0, 80), Color.White);
                }
            }
        }
    }
}
