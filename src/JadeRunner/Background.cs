/*
 * Draws and scrolls a layered parallax background with a sky, hills and trees, each moving left at
 * its own fraction of the level's gameSpeed and tinted by the day cycle. Update scrolls and wraps
 * the layers, spawns and culls trees, and runs random seasonal weather. That weather sends
 * particles at an intensity taken from a rise-and-fall curve and can start with a lightning flash.
 * Draw paints the layers back to front, ending with any lightning.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using JadeRunner;

namespace JadeRunner
{
    public class Background
    {
        public Level level;
        public Texture2D HillTexture1;
        public Texture2D HillTexture2;
        public DayCycle dayCycle;
        public Texture2D treeTexture;
        public bool isWeather;
        public TimeSpan WeatherTimer;
        public float weatherTime;
        public Curve WeatherCurve;
        public bool isLightning;
        public TimeSpan LightningTimer;
        public List<BGTree> trees = new List<BGTree>();

        /// <summary>
        /// Distance left to scroll before the next tree spawns; it starts at 0, so the first Update
        /// spawns one.
        /// </summary>
        public float spawnTreeX = 0;
        public float spawnTreeDiffX = 500;

        public Vector2 SkyPos = new Vector2(0f, 0f);
        /// <summary>
        /// Y 720 is the bottom edge the hills stand on, because Draw lifts each hill by its own
        /// height.
        /// </summary>
        public Vector2 HillPos = new Vector2(0f, 720);

        /// <summary>
        /// Each rate scales gameSpeed, so the sky moves at a tenth of the ground speed and the
        /// hills and trees at half.
        /// </summary>
        public float SkyRate = 0.1f;
        public float HillRate = 0.5f;
        public float TreeRate = 0.5f;
        public float GrassRate = 1.0f;

        /// <summary>
        /// Length in seconds of the full-screen lightning flash.
        /// </summary>
        public float LightningTime = 0.2f;

        public Background(Level level)
        {
            this.level = level;
            dayCycle = new DayCycle(level);

            SetWeatherCurve();

            // Two hill textures are drawn side by side, 1280 apart, so the strip covers the screen
            // while it scrolls.
            HillTexture1 = level.game.textureLoader.backgroundTextures.GetHill(dayCycle.season, level.game.r);
            HillTexture2 = level.game.textureLoader.backgroundTextures.GetHill(dayCycle.season, level.game.r);

            trees.Add(new BGTree(level.game.textureLoader.backgroundTextures.GetTree(dayCycle.season, level.game.r), new Vector2(0, 700)));
            trees.Add(new BGTree(level.game.textureLoader.backgroundTextures.GetTree(dayCycle.season, level.game.r), new Vector2(300, 700)));
            trees.Add(new BGTree(level.game.textureLoader.backgroundTextures.GetTree(dayCycle.season, level.game.r), new Vector2(900, 700)));
        }


        /// <summary>
        /// The curve goes 0 at 0, 1 at 0.5 and 0 at 1. It is evaluated at remaining/total weather
        /// time, so intensity starts at 0, peaks halfway and fades out; with 8 s total and 4 s left
        /// it gives 1.
        /// </summary>
        private void SetWeatherCurve()
        {
            WeatherCurve = new Curve();
            WeatherCurve.Keys.Add(new CurveKey(0.0f, 0));
            WeatherCurve.Keys.Add(new CurveKey(0.5f, 1));
            WeatherCurve.Keys.Add(new CurveKey(1.0f, 0));
        }


        public void Update(GameTime gameTime)
        {
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The timer counts down every frame; the flash shows only while it stays at or above
            // zero.
            LightningTimer -= gameTime.ElapsedGameTime;

            if (LightningTimer < TimeSpan.Zero) isLightning = false;

            SkyPos.X -= deltaTime * SkyRate * level.gameSpeed;

            // The sky is drawn twice, 1280 apart, so snapping back to 0 after one full width hides
            // the seam.
            if (SkyPos.X < -1280)
            {
                SkyPos.X = 0;
            }

            HillPos.X -= deltaTime * HillRate * level.gameSpeed;

            // On each wrap the second hill becomes the first and a new random hill takes the
            // second slot, so the hill already on screen keeps its place.
            if (HillPos.X < -1280)
            {
                HillPos.X = 0;
                SetHillTextures();
            }

            UpdateTrees(gameTime);
            UpdateWeather(gameTime);

            dayCycle.Update(gameTime);
        }


        private void UpdateWeather(GameTime gameTime)
        {
            if (isWeather)
            {
                // Once the timer passes zero, weather is switched off, but the particle spawn
                // below still runs for this frame.
                WeatherTimer -= gameTime.ElapsedGameTime;
                if (WeatherTimer < TimeSpan.Zero)
                {
                    isWeather = false;
                }

                switch (dayCycle.season)
                {
                    case SeasonType.Fall:
                        level.particles.SpawnLeaf(gameTime, WeatherCurve.Evaluate((float)WeatherTimer.TotalSeconds / weatherTime));
                        break;
                    case SeasonType.Spring:
                        level.particles.SpawnSeed(gameTime, WeatherCurve.Evaluate((float)WeatherTimer.TotalSeconds / weatherTime));
                        break;
                    case SeasonType.Summer:
                        level.particles.SpawnRain(gameTime, WeatherCurve.Evaluate((float)WeatherTimer.TotalSeconds / weatherTime));
                        break;
                    case SeasonType.Winter:
                        level.particles.SpawnSnow(gameTime, WeatherCurve.Evaluate((float)WeatherTimer.TotalSeconds / weatherTime));
                        break;
                }
            }
            else
            {
                // A 10 in 10000 chance on each Update of starting weather.
                if (level.game.r.Next(0, 10000) < 10)
                {
                    isWeather = true;
                    // Random.Next excludes its upper bound, so weather lasts 5 to 9 whole seconds;
                    // it is kept as a float for the curve fraction.
                    weatherTime = level.game.r.Next(5, 10);
                    WeatherTimer = TimeSpan.FromSeconds(weatherTime);

                    switch (dayCycle.season)
                    {
                        // Only summer rain starts with a lightning flash.
                        case SeasonType.Summer:
                            level.game.gameAudio.playSound("EnvRain");
                            LightningTimer = TimeSpan.FromSeconds(LightningTime);
                            isLightning = true;
                            break;

                        case SeasonType.Spring:
                            level.game.gameAudio.playSound("EnvWindy");
                            break;

                        case SeasonType.Fall:
                            level.game.gameAudio.playSound("EnvWindy");
                            break;

                        case SeasonType.Winter:
                            level.game.gameAudio.playSound("EnvWindy");
                            break;
                    }
                }
            }
        }


        private void SetHillTextures()
        {
            HillTexture1 = HillTexture2;
            HillTexture2 = level.game.textureLoader.backgroundTextures.GetHill(dayCycle.season, level.game.r);
        }


        private void UpdateTrees(GameTime gameTime)
        {
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            spawnTreeX -= deltaTime * TreeRate * level.gameSpeed;

            if (spawnTreeX <= 0)
            {
                // The next gap is random in the range 100 to 1100, and the new tree appears at x
                // 1400, right of the 1280-wide screen.
                spawnTreeX = (float)level.game.r.NextDouble() * spawnTreeDiffX * 2 + 100;
                trees.Add(new BGTree(level.game.textureLoader.backgroundTextures.GetTree(dayCycle.season, level.game.r), new Vector2(1400, 700)));
            }

            // Iterating backwards lets RemoveAt drop a tree without skipping the next one.
            for (int i = trees.Count - 1; i >= 0; i--)
            {
                trees[i].position.X -= deltaTime * TreeRate * level.gameSpeed;

                // Trees are dropped once they are well past the left edge.
                if (trees[i].position.X < -1000) trees.RemoveAt(i);
            }
        }


        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(level.game.textureLoader.backgroundTextures.Backdrop, new Vector2(0, 0), dayCycle.currentColor);

            if (dayCycle.season == SeasonType.Summer || dayCycle.season == SeasonType.Spring)
            {
                spriteBatch.Draw(level.game.textureLoader.backgroundTextures.SummerClouds, SkyPos, dayCycle.currentColor);
                spriteBatch.Draw(level.game.textureLoader.backgroundTextures.SummerClouds, SkyPos + new Vector2(1280, 0), dayCycle.currentColor);
            }
            else
            {
                spriteBatch.Draw(level.game.textureLoader.backgroundTextures.WinterClouds, SkyPos, dayCycle.currentColor);
                spriteBatch.Draw(level.game.textureLoader.backgroundTextures.WinterClouds, SkyPos + new Vector2(1280, 0), dayCycle.currentColor);
            }

            // Each hill is lifted by its own height, so its bottom rests on HillPos.Y.
            spriteBatch.Draw(HillTexture1, HillPos + new Vector2(0, -HillTexture1.Height), Color.White);
            spriteBatch.Draw(HillTexture2, HillPos + new Vector2(1280, -HillTexture2.Height), Color.White);

            foreach (BGTree tree in trees)
            {
                // Trees are drawn at 0.75 scale and tinted by the day cycle; hills stay untinted. The
                // quarter of the height that the scale takes off is added back, so the base stays put.
                spriteBatch.Draw(tree.treeTexture, tree.position + new Vector2(0, tree.treeTexture.Height * 0.25f), null, dayCycle.currentColor, 0, new Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
            }

            // Drawn last, the white rectangle covers the whole 1280x720 screen for the flash.
            if (isLightning)
                DrawPrimitives.DrawRectangle(new Rectangle(0, 0, 1280, 720), level.game.WhitePixel, Color.White, spriteBatch, true, 1);
        }
    }
}
