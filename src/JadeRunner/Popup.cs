/*
 * Floating level text, such as a score gain, that rises, fades and then removes itself. The
 * constructor sets the text and kind, and LoadContent picks colour, scale and lifetime by kind.
 * Update counts the life timer down, moves the text and sets the fade alpha. Draw renders a
 * shadowed string with that alpha, plus a box for the Awardment kind. Removal goes through the
 * owning Level's DespawnPopup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace JadeRunner
{
    public class Popup
    {
        public Level level;
        /// <summary>
        /// Only the numeric constructor sets value; the text constructor leaves it at 0, which
        /// still matters for ButterflyCount sizing.
        /// </summary>
        int value;
        public string text;
        public PopupType type;

        SpriteFont font;

        public Color color;
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;

        public TimeSpan LifeTimer;
        public float LifeTime;
        float alpha = 1;

        public Color bgColor = Color.White;
        public Color bgBlack = Color.Black;

        public float scale = 1;

        /// <summary>
        /// Text is value with a plus prefix, so 25 becomes +25.
        /// </summary>
        public Popup(Level level, int value, Vector2 position, PopupType type)
        {
            this.value = value;
            this.level = level;
            text = "+" + value;
            this.type = type;

            Position = position;
            Velocity = new Vector2(0, 0);
            // Negative Y acceleration speeds the text upward, because screen Y grows downward.
            Acceleration = new Vector2(0, -100);

            LoadContent();
        }
        public Popup(Level level, string text, Vector2 position, PopupType type)
        {
            this.level = level;
            this.text = text;
            this.type = type;

            Position = position;
            Velocity = new Vector2(0, 0);
            Acceleration = new Vector2(0, -100);

            LoadContent();
        }

        private void LoadContent()
        {
            switch (type)
            {
                case PopupType.ButterflyCount:
                    // Exactly 1 gives the small, half-second style; 2 to 49 doubles the scale for
                    // one second; 50 or more triples it for two seconds. Zero or negative counts
                    // fall in the middle band.
                    if (value == 1)
                    {
                        color = Color.LightGreen;
                        scale = 1;
                        LifeTime = 0.5f;
                    }
                    else if (value < 50)
                    {
                        color = Color.Orange;
                        scale = 2;
                        LifeTime = 1;
                    }
                    else
                    {
                        color = Color.LightBlue;
                        scale = 3;
                        LifeTime = 2;
                    }
                    break;
                case PopupType.PowerupCount:
                    color = Color.LightCyan;
                    scale = 2;
                    LifeTime = 3;
                    break;
                default:
                    color = Color.LightBlue;
                    scale = 1;
                    LifeTime = 5;
                    break;
            }

            // The level's game must already hold a loaded textureLoader, because the font is read
            // during construction.
            font = level.game.textureLoader.fonts.Hobo18;

            LifeTimer = TimeSpan.FromSeconds(LifeTime);
        }
        public void Update(GameTime gameTime)
        {
            LifeTimer -= gameTime.ElapsedGameTime;

            if (LifeTimer < TimeSpan.Zero)
            {
                level.DespawnPopup(this);
            }

            float timeWarp = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if(type != PopupType.Awardment)
            {
                Velocity += Acceleration * timeWarp;
                Position += Velocity * timeWarp;
                // On top of its own motion, the popup shifts left by gameSpeed units per second.
                Position.X += (-level.gameSpeed) * timeWarp;
            }

            // The fade covers the last third of the lifetime. Example: LifeTime 3 gives a 1 s
            // window, and with 0.25 s left, percent = (1 - 0.25) / 1 = 0.75, so alpha is 0.25.
            if (LifeTimer.TotalSeconds < LifeTime / 3)
            {
                // Draw scales the colours by alpha, so the fade does not compound from frame to frame.
                float percent = ((LifeTime/3) - (float)LifeTimer.TotalSeconds) / (LifeTime/3);
                alpha = 1 - percent;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Awardment popups keep the position Update leaves unchanged, draw a box offset up and
            // left of the text, and use a black shadow instead of a white one.
            if (type == PopupType.Awardment)
            {
                spriteBatch.Draw(level.game.textureLoader.hudTextures.AwardmentPopUpBox, Position + new Vector2(-25, -45), bgColor * alpha);
                DrawPrimitives.DrawShadowedString(spriteBatch, font, text, Position , color * alpha, bgBlack * alpha, new Vector2(0, 0), scale);
            }
            else
            {
                DrawPrimitives.DrawShadowedString(spriteBatch, font, text, Position, color * alpha, bgColor * alpha, new Vector2(0, 0), scale);

            }
        }

    }
}
