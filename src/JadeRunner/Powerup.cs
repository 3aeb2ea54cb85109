/*
 * A collectible icon that scrolls toward the player and is picked up on contact. Each Update moves
 * it left by the powerup speed plus the level's game speed while it bobs vertically, then tests
 * its bounds against the player's. On contact it shows a name popup, rumbles, adds 50 points,
 * plays a sound and records the type in the save game. It then refreshes the player's powerup list
 * and asks the level to remove it. GetRandomType picks which type to spawn by weighted chance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    public class Powerup
    {
        public Level level;
        public PowerupType type;
        public Vector2 Position;
        public Vector2 Velocity;
        public Texture2D texture;
        Vector2 origin;

        /// <summary>
        /// Uses Position as the top-left corner at the texture's full size, matching where Draw
        /// places the sprite.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                return new Rectangle((int)Position.X, (int)Position.Y, texture.Width, texture.Height);
            }
        }

        public Powerup(Level level, Vector2 position, PowerupType type)
        {
            this.level = level;

            Position = position;

            this.type = type;


            // Needs level set first, since the texture is reached through level.game.
            LoadContent();
        }

        private void LoadContent()
        {
            texture = level.game.textureLoader.hudTextures.GetPowerupIcon(type);
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The negated sum keeps motion leftward, and a higher game speed makes the powerup
            // scroll faster.
            Velocity.X = -GameConstants.PowerupSpeed + (level.gameSpeed * -1);
            // Vertical velocity swings with amplitude 600 at 4 radians per second. Position
            // therefore moves about 600 / 4 = 150 units either side of its path, with a period of
            // about 1.57 seconds. The phase comes from the level timer, so every powerup bobs in
            // step.
            Velocity.Y = (float)Math.Sin(level.LevelTimer.TotalSeconds * 4) * 600;

            Position += Velocity * elapsed;

            // Checked after moving, so the test uses this frame's position.
            if(BoundingRectangle.Intersects(level.player.BoundingRectangle))
            {
                //show powerup name popup
                level.SpawnPopup(Position, getDisplayString(type));


                // collect effect
                level.game.rumble.Rumble_Collect(level.game.gameInput.gamePlayerIndex, 50);
                level.score.AddScore(50);
                level.game.gameAudio.playSound("PowerCollect");
                // Added even if the type is already present, so repeats accumulate; Sort then
                // orders the list by the enum's underlying values.
                level.game.mySaveGame.powerups.Add(type);
                level.game.mySaveGame.powerups.Sort();

                // Runs after the save-game list changes so the player picks up the new entry.
                level.player.playerPowerup.SetPowerupList();
                // Despawn comes last, and the method touches nothing on this powerup after it.
                level.DespawnPowerup(this);
            }
        }

        private string getDisplayString(PowerupType type)
        {
            switch (type)
            {
                case PowerupType.ButterflyWings:
                    {
                        return "Butterfly Wings";
                    }
                case PowerupType.DoubleScore:
                    {
                        return "Double Score";
                    }
                case PowerupType.FairyAlly:
                    {
                        return "Fairy Ally";
                    }
                case PowerupType.MonarchSong:
                    {
                        return "Monarch Song";
                    }
                case PowerupType.PowerSwatter:
                    {
                        return "Power Swatter";
                    }
                case PowerupType.SideKick:
                    {
                        return "Side Kick";
                    }
                case PowerupType.SpeedBoost:
                    {
                        return "Speed Boost";
                    }
                case PowerupType.WaspRepellant:
                    {
                        return "Wasp Repellant";
                    }
                // Types not listed above get an empty popup text.
                default:
                    {
                        return "";
                    }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, Color.White);
        }

        /// <summary>
        /// gets a random type of powerup: .5 split among WaspRepellant, SpeedBoost and DoubleScore,
        /// .25 among MonarchSong and PowerSwatter, .2 among SideKick and ButterflyWings, .05 FairyAlly
        /// </summary>
        /// <param name="r">A Random object</param>
        /// <returns></returns>
        public static PowerupType GetRandomType(Random r)
        {
            // roll runs from 0 to 99, so each bracket's width is its percentage.
            int roll = r.Next(100);

            // Rolls 0 to 49 give 50 percent, split evenly so each of the three types gets about
            // 16.7 percent.
            if (roll < 50)
            {

                switch (r.Next(3))
                {
                    case 0:
                        {
                            return PowerupType.WaspRepellant;
                        }
                    case 1:
                        {
                            return PowerupType.SpeedBoost;
                        }
                    case 2:
                        {
                            return PowerupType.DoubleScore;
                        }
                    // Unreachable, since Next(3) only returns 0, 1 or 2.
                    default:
                        {
                            return PowerupType.WaspRepellant;
                        }
                }
            }
            else if (roll < 75)
            {
                // Rolls 50 to 74 give 25 percent, so each of these two types gets 12.5 percent.
                switch (r.Next(2))
                {
                    case 0:
                        {
                            return PowerupType.MonarchSong;
                        }
                    case 1:
                        {
                            return PowerupType.PowerSwatter;
                        }
                    default:
                        {
                            return PowerupType.MonarchSong;
                        }
                }
            }
            else if (roll < 95)
            {
                // Rolls 75 to 94 give 20 percent, so each of these two types gets 10 percent.
                switch (r.Next(2))
                {
                    case 0:
                        {
                            return PowerupType.SideKick;
                        }
                    case 1:
                        {
                            return PowerupType.ButterflyWings;
                        }
                    default:
                        {
                            return PowerupType.ButterflyWings;
                        }
                }
            }
            else
            {
                // Rolls 95 to 99, the remaining 5 percent.
                return PowerupType.FairyAlly;
            }
        }

    }
}
