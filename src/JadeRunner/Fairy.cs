/*
 * A helper that flies along a scripted path for three seconds, then covers the screen with a
 * one-second white fade during which the level's enemies are reset. One timer serves both phases:
 * Update counts it down, reloads it with fadeTime when the flight ends, and on the second expiry
 * plays a sound, resets the player and asks the level to despawn the fairy. In flight UpdateFly
 * samples the two curves built by SetCurveKeys; in the fade UpdateFade advances the overlay
 * colour, and Draw shows the sprite or the overlay to match.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    public class Fairy
    {
        public Level level;
        public Vector2 Position;

        public Curve PosXCurve;
        public Curve PosYCurve;

        public Texture2D texture;

        public Color FadeColor;
        public List<Color> FadeColorList;

        public Vector2 origin;

        public TimeSpan timer;
        public float fadeTime;
        public float flyTime;
        private bool isFade;
        private bool isReset;

        public Fairy(Level level)
        {
            FadeColorList = new List<Color>()
            {
                Color.Transparent, Color.White, Color.White, Color.Transparent
            };

            fadeTime = 1;
            flyTime = 3;
            isFade = false;
            isReset = false;

            this.level = level;
            timer = TimeSpan.FromSeconds(flyTime);
            level.game.gameAudio.playSound("PowerAllyHarp");
            LoadContent();
        }

        private void LoadContent()
        {
            texture = level.game.textureLoader.hudTextures.Fairy;
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            SetCurveKeys();
        }

        /// <summary>
        /// Curve times are fractions of the flight, 0 to 1: enter from (900, -100), reach (800,
        /// 300) at 0.25, circle, then leave toward (300, -100) at 1.
        /// </summary>
        private void SetCurveKeys()
        {
            PosXCurve = new Curve();
            PosYCurve = new Curve();

            PosXCurve.Keys.Add(new CurveKey(0f, 900));
            PosYCurve.Keys.Add(new CurveKey(0f, -100));

            PosXCurve.Keys.Add(new CurveKey(0.25f, 800));
            PosYCurve.Keys.Add(new CurveKey(0.25f, 300));

            // Each circle key is 1/60 of the flight apart, which is 0.05 s of the three seconds.
            float increment = 1f / 60f;

            float time = 0.25f + increment;


            // Steps of pi/10 up to 3 pi trace one and a half turns of radius 200 around (600,
            // 300); angle 0 gives (800, 300), the same point as the 0.25 key.
            for (double angle = 0; angle < 3 * Math.PI; angle += (Math.PI / 10))
            {
                PosXCurve.Keys.Add(new CurveKey(time, (600 + (float)Math.Cos(angle) * 200)));
                PosYCurve.Keys.Add(new CurveKey(time, (300 + (float)Math.Sin(angle) * 200)));
                time += increment;
            }

            PosXCurve.Keys.Add(new CurveKey(1f, 300));
            PosYCurve.Keys.Add(new CurveKey(1f, -100));
        }

        public void Update(GameTime gameTime)
        {
            timer -= gameTime.ElapsedGameTime;

            if (timer < TimeSpan.Zero)
            {
                if (isFade)
                {
                    // Second expiry: the fade has ended, so the player is reset and the level
                    // drops this fairy; UpdateFade still runs once more this frame.
                    level.game.gameAudio.playSound("PowerAllyThanks");
                    level.player.Reset();
                    level.DespawnFairy();
                }
                else
                {
                    isFade = true;
                    timer = TimeSpan.FromSeconds(fadeTime);
                }
            }

            if (isFade)
            {
                UpdateFade(gameTime);
            }
            else
            {
                UpdateFly(gameTime);
            }


        }

        private void UpdateFade(GameTime gameTime)
        {
            float interpolationTime = (float)(fadeTime - timer.TotalSeconds) / fadeTime;
            FadeColor = ColorHelper.getColorLerp(FadeColorList, interpolationTime);

            // isReset limits the enemy reset and wasp counter removal to a single call, made once
            // the fade passes halfway through its colour list.
            if(interpolationTime > 0.5f && !isReset)
            {
                isReset = true;
                level.ResetEnemies();
                level.RemoveWaspCounter();
            }
        }

        private void UpdateFly(GameTime gameTime)
        {
            // Example: 1.5 s left of 3 gives (3 - 1.5) / 3 = 0.5 on the curves.
            float interpolationTime = (flyTime - (float)timer.TotalSeconds) / flyTime;
            Position.X = PosXCurve.Evaluate(interpolationTime);
            Position.Y = PosYCurve.Evaluate(interpolationTime);
        }

        public void Draw(GameTime gametime, SpriteBatch spriteBatch)
        {
            if (isFade)
            {
                Rectangle rect = new Rectangle(0, 0, 1280, 720);
                DrawPrimitives.DrawRectangle(rect, level.game.WhitePixel, FadeColor, spriteBatch, true, 1);
            }
            else
            {
                spriteBatch.Draw(texture, Position, Color.White);
            }


        }
    }
}
