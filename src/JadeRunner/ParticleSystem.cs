/*
 * Keeps a fixed pool of particles and a queue of the inactive ones. Spawn methods build
 * ParticleData from ParticleLibrary with a texture from the game's loader and hand it to the next
 * free particle. Update advances only active particles and puts each one back in the queue on the
 * frame it expires, while Draw renders the active ones. Construction also rebuilds the shared sine
 * curve in ParticleHelper that the sine-sway particle motions read.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    public class ParticleSystem
    {
        public Game1 game;
        public Particle[] particlePool;

        public Queue<Particle> freeParticles;

        public ParticleSystem(Game1 game, int count)
        {
            this.game = game;
            particlePool = new Particle[count];
     
            InitConstants();
            InitParticles();
        }


        void InitConstants()
        {
            ParticleHelper.SinCurve = new Curve();
            // Places a key every quarter period from 0 up to 24π, twelve full sine periods. Smooth
            // continuity makes values between keys follow a curve rather than straight segments.
            // Particle evaluates this curve at the remaining life in seconds, so a lifetime longer
            // than about 75 seconds falls past the last key.
            for (double f = 0; f < Math.PI * 24; f += Math.PI / 4)
            {
                ParticleHelper.SinCurve.Keys.Add(new CurveKey((float)f, (float)Math.Sin(f)));
                ParticleHelper.SinCurve.Keys[ParticleHelper.SinCurve.Keys.Count - 1].Continuity = CurveContinuity.Smooth;
            }
        }

        void InitParticles()
        {
            // Every particle starts out free, and the queue's capacity matches the pool so it does
            // not grow.
            freeParticles = new Queue<Particle>(particlePool.Length);
            for (int i = 0; i < particlePool.Length; ++i)
            {
                particlePool[i] = new Particle(game);

                freeParticles.Enqueue(particlePool[i]);
            }
        }

       
        public void AddParticle(ParticleData data)
        {
            // When the pool is used up, the request is dropped silently instead of recycling an
            // active particle.
            if (freeParticles.Count > 0)
            {
                Particle newParticle = freeParticles.Dequeue();
                newParticle.Initialize(data);
            }
        }

        
        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < particlePool.Length; i++)
            {
                if (particlePool[i].isActive)
                {
                    particlePool[i].Update(gameTime);

                    // A particle only turns inactive inside its own Update, and only active
                    // particles are updated here, so each one is queued once per lifetime.
                    if (!particlePool[i].isActive)
                    {
                        freeParticles.Enqueue(particlePool[i]);
                    }
                }
            }
        }
       
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Particle particle in particlePool)
            {
                if (particle.isActive)
                {
                    particle.Draw(gameTime, spriteBatch);
                }
            }
        }



        public void SpawnFire()
        {
            for (int count = 0; count < 10; count++)
            {
                AddParticle(ParticleLibrary.FireData(ParticleHelper.RandomPosition(), 

                    game.textureLoader.particleTextures.WhiteDot));
            }
        }

        public void SpawnRain(GameTime gameTime, float val)
        {
            // Weather spawns are skipped on frames the game reports as running slowly, which cuts
            // load while it is behind.
            if (gameTime.IsRunningSlowly) return;
            // The count scales with val: 1.0 gives 20 drops per call and 0.5 gives 10. Math.Round
            // rounds halves to even, so 0.125 gives 2, not 3.
            for (int count = (int)Math.Round(20 * val); count > 0; count--)
            {
                Vector2 pos = new Vector2(ParticleHelper.RandomBetween(0, 1500), ParticleHelper.RandomBetween(-200, 100));
                AddParticle(ParticleLibrary.RainData(pos,

                    game.textureLoader.particleTextures.RainTexture));
            }
        }
        public void SpawnSnow(GameTime gameTime, float val)
        {
            if (gameTime.IsRunningSlowly) return;
            for (int count = (int)Math.Round(10 * val); count > 0; count--)
            {
                Vector2 pos = new Vector2(ParticleHelper.RandomBetween(0, 1500), ParticleHelper.RandomBetween(-200, 400));
                AddParticle(ParticleLibrary.SnowData(pos, game.textureLoader.particleTextures.SnowTexture));
            }
        }

        public void SpawnSeed(GameTime gameTime, float val)
        {
            if (gameTime.IsRunningSlowly) return;
            // The loop runs down to 0 inclusive, so it spawns round(3 × val) + 1 seeds: 1 even
            // when val is 0, and 4 when val is 1.
            for (int count = (int)Math.Round(3 * val); count > -1; count--)
            {
                Vector2 pos = new Vector2(ParticleHelper.RandomBetween(1200, 1300), ParticleHelper.RandomBetween(0, 700));
                AddParticle(ParticleLibrary.SeedData(pos, game.textureLoader.particleTextures.WhiteDot));
            }
        }

        public void SpawnLeaf(GameTime gameTime, float val)
        {
            if (gameTime.IsRunningSlowly) return;
            for (int count = (int)Math.Round(5 * val); count > 0; count--)
            {
                Vector2 pos = new Vector2(ParticleHelper.RandomBetween(0, 1500), ParticleHelper.RandomBetween(-200, 100));
                AddParticle(ParticleLibrary.LeafData(pos, game.textureLoader.particleTextures.LeafTexture));
            }
        }


        public void SpawnFireworks(Vector2 pos, float val)
        {
            // This is not skipped when running slowly, and it emits 50 × val particles from one
            // point in a single call.
            for (int count = (int)Math.Round(50 * val); count > 0; count--)
            {
                AddParticle(ParticleLibrary.FireworksData(pos, game.textureLoader.particleTextures.WhiteDot));
            }
        }

        public void SpawnBang(Vector2 pos)
        {
            AddParticle(ParticleLibrary.BangData(pos, game.textureLoader.particleTextures.BangTexture));
        }

        public void SpawnMusicNotes(Vector2 pos)
        {
            // r.Next(100) returns 0 to 99, so about one call in ten spawns a note, shifted up to
            // 10 left or right.
            if (ParticleHelper.r.Next(100) < 10)
            {
                pos += new Vector2(ParticleHelper.RandomBetween(-10, 10), 0);
                AddParticle(ParticleLibrary.MusicNoteData(pos, game.textureLoader.particleTextures.GetNote(ParticleHelper.r)));
            }
        }

        public void SpawnRunBlast(Vector2 pos)
        {
            // About one call in five emits a blast.
            if (ParticleHelper.r.Next(100) < 20)
            {
                AddParticle(ParticleLibrary.RunBlastData(pos, game.textureLoader.particleTextures.RunBlastTexture));
            }
        }

       
    }
}
