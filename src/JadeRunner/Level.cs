/*
 * Runs one play session of an endless side-scroller: a Farseer physics world, the player,
 * scrolling floors and platform blocks, and lists of butterflies, ants, wasps, powerups and
 * popups, plus an optional sidekick and fairy. Update steps physics, scrolls by gameSpeed and
 * spawns a new platform set whenever LeftX runs out, rolls random spawns on a timer, and drives a
 * wasp counter that starts a swarm when the player stops running. Entity lists are updated back to
 * front, so an entity that removes itself through a Despawn method mid-loop does not make the loop
 * skip another. Score receives distance and butterfly values, and Draw layers the scene under the
 * HUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using JadeRunner;

namespace JadeRunner
{
    public class Level
    {
        #region Data
        /// <summary>
        /// Shared host object; this class reads its random generator r, options, audio, input,
        /// rumble, achievements, textures and save game through it.
        /// </summary>
        public Game1 game;

        /// <summary>
        /// Blocks and solid floors own bodies in this world, so their Despawn methods must remove
        /// those bodies as well as the list entries.
        /// </summary>
        public World world;
        public ParticleSystem particles;

        public Background background;

        public List<Block> Blocks = new List<Block>();
        public List<Floor> Floors = new List<Floor>();
        public Player player;
        public Sidekick sideKick;
        public Fairy fairy;
        

        /// <summary>
        /// Only Chase wasps go here, and SetWaspAttack spawns a new swarm only when this list is
        /// empty.
        /// </summary>
        public List<Wasp> wasps = new List<Wasp>();
        /// <summary>
        /// Every non-Chase wasp, such as those from SpawnRandom.
        /// </summary>
        public List<Wasp> randomWasps = new List<Wasp>();

        public List<Ant> ants = new List<Ant>();

        public List<Powerup> powerups = new List<Powerup>();

        public List<Popup> popups = new List<Popup>();


        /// <summary>
        /// Scroll distance left before the current platform set runs out. It starts at 0, so the
        /// first Update spawns a platform set straight away.
        /// </summary>
        public float LeftX;
        
        /// <summary>
        /// Scroll speed in units per second, recomputed at the end of every Update by
        /// UpdateGamespeed; it is 0 unless the player pushes against the right wall.
        /// </summary>
        public float gameSpeed = 0;

        public List<Butterfly> butterflies = new List<Butterfly>();

        public Score score;

        public bool isWaspAttacking = false;
        /// <summary>
        /// Kept between 0 and waspCounterMax; the HUD draws one arrow per filled slot.
        /// </summary>
        public int waspCounter = 0;
        public int waspCounterMax = 5;

        public PlatformSet platformSet;

        /// <summary>
        /// Seconds per wasp counter step: Easy 3, Medium 1, Hard 0.5. While the swarm attacks,
        /// removing a step takes more than twice this.
        /// </summary>
        public float WaspTime
        {
            get
            {
                switch (game.gameOption.difficultyOption)
                {
                    case GameOptions.DifficultyOptions.Easy:
                        return 3;
                    case GameOptions.DifficultyOptions.Medium:
                        return 1;
                    case GameOptions.DifficultyOptions.Hard:
                        return 0.5f;

                    default:
                        return 1;
                }
            }
        }
        public TimeSpan WaspTimer;
        /// <summary>
        /// Total time played, which drives MaxGameSpeed, Difficulty, run-time achievements and the
        /// HUD clock.
        /// </summary>
        public TimeSpan LevelTimer;

        /// <summary>
        /// Starts at zero, so the first Update already rolls SpawnRandom; after that it is reset to
        /// RandomTime (5 s) on each roll.
        /// </summary>
        public TimeSpan RandomTimer;
        public float RandomTime = 5;

        #region GameSpeedandGameDifficulty
        /// <summary>
        /// Ramps from 400 to 800 over GameConstants.LevelSpeedtimer seconds, then holds at 800.
        /// Halfway through, the value is Lerp(400, 800, 0.5) = 600, and SpeedBoost doubles that to
        /// 1200.
        /// </summary>
        public float MaxGameSpeed 
        { 
            get 
            {
                float currentValue = (float)this.LevelTimer.TotalSeconds / GameConstants.LevelSpeedtimer;

                if (currentValue > 1) currentValue = 1;

                float newSpeed = MathHelper.Lerp(400, 800, currentValue);

                if (player.playerPowerup.CheckActive(PowerupType.SpeedBoost))
                {
                    return newSpeed * 2;
                }
                else
                {
                    return newSpeed;
                }
            } 
        }

        /// <summary>
        /// Spawn difficulty ramp over GameConstants.LevelDifficultyTimer seconds: Easy 1 to 5,
        /// Medium 1 to 10, Hard 5 to 10. On Medium at the halfway mark, Lerp gives 5.5, which
        /// Math.Round's default to-even rounding turns into 6. SpawnRandom uses this as a
        /// tens-of-percent chance.
        /// </summary>
        public int Difficulty
        {
            get
            {
                float currentValue = (float)this.LevelTimer.TotalSeconds / GameConstants.LevelDifficultyTimer;

                if (currentValue > 1) currentValue = 1;

                switch (game.gameOption.difficultyOption)
                {
                    case GameOptions.DifficultyOptions.Easy:
                        return (int)Math.Round(MathHelper.Lerp(1, 5, currentValue));

                    case GameOptions.DifficultyOptions.Medium:
                        return (int)Math.Round(MathHelper.Lerp(1, 10, currentValue));

                    case GameOptions.DifficultyOptions.Hard:
                        return (int)Math.Round(MathHelper.Lerp(5, 10, currentValue));

                    default:
                        return (int)Math.Round(MathHelper.Lerp(1, 10, currentValue));
                }
            }
        }
        #endregion

               
        public string strTestOut;
        #endregion

        #region Constructor
        /// <summary>
        /// Score is created first. The world exists before Player, and Player before Background,
        /// since each of these takes this level. WaspTimer is then read from WaspTime, which needs
        /// game.gameOption already set.
        /// </summary>
        public Level(Game1 game)
        {
            this.game = game;
            score = new Score(this);

            #region Farseer Related
            world = new World
                        (Vector2.UnitY * 15);

            particles = new ParticleSystem(game, 1000);
            #endregion
            player = new Player(this);

           
            background = new Background(this);

            WaspTimer = TimeSpan.FromSeconds(WaspTime);


                       
            // Lets start with some floor
            SpawnFloor(new Vector2(0,700), true); 
            // Two solid floors at x 0 and 1280 give the opening ground before any platform set is
            // spawned.
            SpawnFloor(new Vector2(1280,700), true);

            List<Vector2> bList = PlatformSet.GetStartingButterflies(this, new Vector2(250,550));
            foreach (Vector2 pos in bList)
            {
                // Next(100) yields 0 to 99, so values below 10 give a 10% chance of a value-10
                // butterfly; otherwise the value is 1.
                if (game.r.Next(100) < 10)
                {
                    SpawnButterfly(pos, 10);
                }
                else
                {
                    SpawnButterfly(pos, 1);
                }
            }

        }

        #endregion

        #region ResetEnemies
        /// <summary>
        /// Clears butterflies, ants and both wasp lists only. waspCounter and isWaspAttacking are
        /// left unchanged.
        /// </summary>
        public void ResetEnemies()
        {
            butterflies.Clear();
            ants.Clear();
            wasps.Clear();
            randomWasps.Clear();
        }
        #endregion

        #region PlatformSet

        /// <summary>
        /// Takes the next set from PlatformSet.GetPlatformSet and spawns its blocks, butterflies
        /// (with the same 10% value-10 rule), floors and ants. Update calls it whenever LeftX
        /// reaches zero.
        /// </summary>
        private void SpawnPlatformSet()
        {
            platformSet = PlatformSet.GetPlatformSet(this);

            foreach (PlatformData pd in platformSet.platformList)
            {
                SpawnBlock(pd);
            }

            foreach (Vector2 pos in platformSet.butterflyList)
            {
                if (game.r.Next(100) < 10)
                {
                    SpawnButterfly(pos, 10);
                }
                else
                {
                    SpawnButterfly(pos, 1);
                }
            }

            foreach (FloorData fd in platformSet.floorList)
            {
                SpawnFloor(fd.pos, fd.isSolid);
            }

            foreach (Vector2 pos in platformSet.antList)
            {
                SpawnAnt(pos);
            }
        }

        #endregion

        #region Block
        private void SpawnBlock(PlatformData pd)
        {
            Blocks.Add(new Block(this, pd));
        }

        public void DespawnBlock(Block b)
        {
            world.RemoveBody(b.body);
            Blocks.Remove(b);
        }
        #endregion

        #region Floor

        private void SpawnFloor(Vector2 pos, bool isSolid)
        {
            Floors.Add(new Floor(this, pos, isSolid));
        }

        /// <summary>
        /// Returns the list index of the first floor whose X lies strictly between -1280 and 0,
        /// that is, the floor crossing the left screen edge. It falls back to 0 when no floor
        /// matches.
        /// </summary>
        public int getFloorIndexAtZero()
        {
            int index = 0;
            foreach (Floor f in Floors)
            {
                if (f.Position.X < 0 && f.Position.X > -1280)
                {
                    return index;
                }
                index++;
            }

            return 0;

        }

        /// <summary>
        /// Matches by reference and returns 0 when f is not in the list, so an unknown floor is
        /// treated as the first one.
        /// </summary>
        private int FindFloorIndex(Floor f)
        {
            for (int i = 0; i < Floors.Count; i++)
            {
                if (f == Floors[i]) return i;
            }

            return 0;
        }

        /// <summary>
        /// A solid floor is Solid. For a gap, the result says which of its list neighbours are
        /// solid, with a missing neighbour at either end counting as not solid. For example, a gap
        /// at index 2 with Floors[1] solid and Floors[3] not gives Left. This treats list order as
        /// left-to-right adjacency, the order in which floors are appended.
        /// </summary>
        public FloorType getFloorType(Floor f)
        {

            if(f.isSolid)
            {
                return FloorType.Solid;
            }

            int index = FindFloorIndex(f);

            // Get the floor element next to the floor
            bool left, right;
            if (index > 0)
            {
                left = Floors[index - 1].isSolid;
            }
            else
            {
                //Default
                left = false;
            }
                
                
            if (index < Floors.Count - 1)
            {
                right = Floors[index + 1].isSolid;
            }
            else
            {
                right = false;
            }

            if (left && right)
            {
                return FloorType.Both;
            }
            else if (left && !right)
            {
                return FloorType.Left;
            }
            else if (!left && right)
            {
                return FloorType.Right;
            }
            else
            {
                return FloorType.None;
            }

        }

        /// <summary>
        /// Only solid floors have a physics body to remove.
        /// </summary>
        public void DespawnFloor(Floor f)
        {
            if (f.isSolid)
            {
                world.RemoveBody(f.body);
            }
            Floors.Remove(f);
        }
        #endregion

        #region Butterfly

        private void SpawnButterfly(Vector2 pos, int value)
        {
            butterflies.Add(new Butterfly(this, pos, value));
        }

        public void DespawnButterfly(Butterfly b)
        {
            
            butterflies.Remove(b);
        }

        /// <summary>
        /// Order of effects: sound, score (which may spawn a powerup on a multiple of 50), net
        /// swing, count popup at the butterfly, rumble scaled by value, and an achievement check
        /// with the new total. Only then is the butterfly removed.
        /// </summary>
        public void CollectButterfly(Butterfly b)
        {
            game.gameAudio.playBFlyCollect(b.value);
            score.AddButterfly(b);

            //Swing Net
            player.SwingNet();
            SpawnCountPopups(b.Position, b.value);
            game.rumble.Rumble_Collect(game.gameInput.gamePlayerIndex, b.value);

            //Achievements
            game.achievements.CheckButterfly(score.BFly, b.value);

            DespawnButterfly(b);
        }

        #endregion

        #region Wasp

        /// <summary>
        /// Chase wasps go in wasps and count toward the swarm check in SetWaspAttack; all other
        /// types go in randomWasps and play a sound.
        /// </summary>
        public void SpawnWasp(Vector2 pos, Vector2 vel, WaspType type)
        {

            // Random wasps announce themselves with a sound; the five chase wasps of a swarm share
            // the alert played by SetWaspAttack instead.
            if (type == WaspType.Chase) 
            {
                wasps.Add(new Wasp(this, pos, vel, type));
            }
            else
            {
                game.gameAudio.playSound("WaspSingle");
                randomWasps.Add(new Wasp(this, pos, vel, type));
            }
        }

        /// <summary>
        /// Removes from both lists, so callers need not know the wasp's type; List.Remove on an
        /// absent item just returns false.
        /// </summary>
        public void DespawnWasp(Wasp w)
        {

            wasps.Remove(w);
            randomWasps.Remove(w);
        }

        #endregion

        #region Sidekick

        /// <summary>
        /// Replaces any current sidekick with a new one placed at the player's position.
        /// </summary>
        public void SpawnSidekick()
        {
            game.gameAudio.playSound("PowerSidekickHelp");
            sideKick = new Sidekick(this, player.Position);
        }

        /// <summary>
        /// The thanks sound plays only when a sidekick existed, so a second call stays silent.
        /// </summary>
        public void DespawnSidekick()
        {
            if (sideKick != null)
            {
                game.gameAudio.playSound("PowerSidekickThanks");
            }
            sideKick = null;
        }

        #endregion

        #region Fairy

        public void SpawnFairy()
        {
            fairy = new Fairy(this);
        }

        public void DespawnFairy()
        {
            fairy = null;
        }

        #endregion

        #region Powerup

        /// <summary>
        /// Called from SpawnRandom and from Score.AddButterfly on every multiple of 50 butterflies.
        /// </summary>
        public void SpawnRandomPowerup()
        {
            PowerupType newPowerup = Powerup.GetRandomType(game.r);
            powerups.Add(new Powerup(this, new Vector2(1300, game.r.Next(300, 500)), newPowerup));
            //World x 1300 (show just off screen)
            //World y rand(300-500)
        }

        public void DespawnPowerup(Powerup p)
        {
            powerups.Remove(p);
        }

        #endregion

        #region popup

        public void SpawnAchievementPopup(Vector2 position, string text)
        {
            game.gameAudio.playSound("Achievement");
            popups.Add(new Popup(this, text, position, PopupType.Awardment));
        }

        public void SpawnPopup(Vector2 position, string text)
        {
            popups.Add(new Popup(this, text, position, PopupType.PowerupCount));
        }

        /// <summary>
        /// Shows the butterfly value as a floating count; CollectButterfly calls it at the
        /// butterfly's position.
        /// </summary>
        public void SpawnCountPopups(Vector2 position, int value)
        {
            popups.Add(new Popup(this, value, position, PopupType.ButterflyCount));
        }

        public void DespawnPopup(Popup p)
        {
            popups.Remove(p);
        }

        #endregion

        #region Ant

        public void SpawnAnt(Vector2 pos)
        {
            ants.Add(new Ant(this, pos));
        }

        public void DespawnAnt(Ant a)
        {
            ants.Remove(a);
        }

        #endregion

        #region Random Graphics

        /// <summary>
        /// Spawns something with a chance of Difficulty times 10 percent, so 60% at Difficulty 6
        /// and always at 10. Of those spawns, rolls below 50 give a random wasp flying left at
        /// MaxGameSpeed, 50 to 84 a value-50 butterfly, and 85 to 99 a powerup, a 50/35/15 split.
        /// </summary>
        public void SpawnRandom()
        {
            if (game.r.Next(100) < (Difficulty*10))
            {
                int randomItem = game.r.Next(100);

                if (randomItem < 50)
                {
                    SpawnWasp(new Vector2(1300, game.r.Next(200, 600)),
                        new Vector2(MaxGameSpeed * -1, 0), WaspType.Random);

                    
                }
                else if (randomItem < 85)
                {
                    SpawnButterfly(new Vector2(1300, game.r.Next(200, 600)), 50);
                }
                else
                {
                    SpawnRandomPowerup();
                }
            }
        }

        #endregion        

        #region WaspCounter

        /// <summary>
        /// Clamps at waspCounterMax. Reaching or passing the maximum calls SetWaspAttack.
        /// </summary>
        public void AddWaspCounter()
        {

            waspCounter++;

            if (waspCounter >= waspCounterMax)
            {
                waspCounter = waspCounterMax;
                SetWaspAttack();
            }       
        }

        /// <summary>
        /// Dropping to zero ends the attack.
        /// </summary>
        public void RemoveWaspCounter()
        {
            waspCounter--;

            if (waspCounter <= 0)
            {
                waspCounter = 0;
                SetWaspRetreat();
            }
        }

        /// <summary>
        /// Empties the counter and ends any attack in one step.
        /// </summary>
        public void ResetWaspCounter()
        {
            waspCounter = 0;
            SetWaspRetreat();
        }

        #endregion WaspCounter

        #region WaspAttackRetreat

        /// <summary>
        /// Spawns five chase wasps off the left edge only if none remain from an earlier swarm. The
        /// alert sounds and the attack flag are set every time.
        /// </summary>
        private void SetWaspAttack()
        {
            if (wasps.Count == 0)
            {
                SpawnWasp(new Vector2(-100, 100), new Vector2(0,0), WaspType.Chase);
                SpawnWasp(new Vector2(-150, 250), new Vector2(0, 0), WaspType.Chase);
                SpawnWasp(new Vector2(-100, 400), new Vector2(0, 0), WaspType.Chase);
                SpawnWasp(new Vector2(-150, 600), new Vector2(0, 0), WaspType.Chase);
                SpawnWasp(new Vector2(-100, 700), new Vector2(0, 0), WaspType.Chase);
            }
            game.gameAudio.playSound("WaspAlert");
            game.gameAudio.playSound("WaspSwarm");
            isWaspAttacking = true;
        }

        public void SetWaspRetreat()
        {
            isWaspAttacking = false;
        }

        #endregion

       #region End level
       // returns to score screen
        public void EndLevel()
        {
            game.ShowEndLevel();
        }
        #endregion

        #region Update

        /// <summary>
        /// The player is updated before UpdateGamespeed runs at the end, so scrolling and distance
        /// in this frame use the speed worked out in the previous frame.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            //arbitrary cap on the maximum simulation step, otherwise
            //bodies could pass through walls and such.
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                        
            world.Step(Math.Min(elapsed, (1f / 30f)));

            // At gameSpeed 600 and 1/60 s per frame, LeftX drops by 10 per frame.
            LeftX -= gameSpeed * elapsed;

            if (LeftX <= 0)
            {
                //When Ground set finishes shift this under with overage
                SpawnPlatformSet();
                // Keeps the overshoot. If LeftX reached -5, the next set starts with
                // PlatformSetWidth - 5 left, so the sets stay seamless.
                LeftX = GameConstants.PlatformSetWidth + LeftX;
            }

            particles.Update(gameTime);

            // Because the level timer check is off I have to do this here
            RandomTimer -= gameTime.ElapsedGameTime;
            if (RandomTimer <= TimeSpan.Zero)
            {
                RandomTimer = TimeSpan.FromSeconds(RandomTime);
                SpawnRandom();
            }

            LevelTimer += gameTime.ElapsedGameTime;

            // Achievement Popups
            game.achievements.CheckRunTime((float)LevelTimer.TotalSeconds);
                        

            player.Update(gameTime);

            //Distance
            float dist = ((gameSpeed * elapsed) / 100) * 3;

            score.AddDistance(dist);

            // Achievement Popups
            game.achievements.CheckRunDistance(score.dist, dist);
            

            background.Update(gameTime);


            // Each entity list is walked from the end, so an entity removed during its own Update
            // does not shift an unvisited one into its slot.
            for (int i = Blocks.Count - 1; i >= 0; i--)
            {
                Blocks[i].Update(gameTime);
            }

            for (int i = Floors.Count - 1; i >= 0; i--)
            {
                Floors[i].Update(gameTime);
            }

            for (int i = butterflies.Count - 1; i >= 0; i--)
            {
                butterflies[i].Update(gameTime);
            }

            for (int i = ants.Count - 1; i >= 0; i--)
            {
                ants[i].Update(gameTime);
            }

            for (int i = powerups.Count - 1; i >= 0; i--)
            {
                powerups[i].Update(gameTime);
            }

            for (int i = popups.Count - 1; i >= 0; i--)
            {
                popups[i].Update(gameTime);
            }

            UpdateWasps(gameTime);
            UpdateWaspCounter(gameTime);

            if (sideKick != null) sideKick.Update(gameTime);

            if (fairy != null) fairy.Update(gameTime);

            UpdateGamespeed(gameTime);

            // Achievement Points
            game.achievements.CheckScore(score.score);
        }

        /// <summary>
        /// Scrolls only while the player is alive, within 20 units of GameConstants.RightWall, and
        /// pushing right. Speed scales with the analog input, so HMovement 0.5 at MaxGameSpeed 600
        /// gives 300.
        /// </summary>
        private void UpdateGamespeed(GameTime gameTime)
        {
            if (player.Position.X >= GameConstants.RightWall-20 &&
                game.gameInput.HMovement > 0 && !player.isDead)
            {
                gameSpeed = MaxGameSpeed * game.gameInput.HMovement;
            }
            else
            {
                gameSpeed = 0;
            }
        }

        /// <summary>
        /// While the swarm is not attacking and the player is not moving right, WaspTimer counts
        /// down and adds a step each time it expires. On Medium, 5 s of standing still fills all 5
        /// steps and starts the swarm. While attacking and moving right, it counts up (three times
        /// as fast with SpeedBoost) and removes a step each time it passes 2 × WaspTime. Any other
        /// combination leaves the timer unchanged.
        /// </summary>
        private void UpdateWaspCounter(GameTime gameTime)
        {
            if (!isWaspAttacking && game.gameInput.HMovement <= 0)
            {
                WaspTimer -= gameTime.ElapsedGameTime;
                if (WaspTimer <= TimeSpan.Zero)
                {
                    AddWaspCounter();
                    // The reload to WaspTime also seeds the count-up once an attack begins. On
                    // Medium the timer starts at 1 s, so the first step comes off after just over
                    // 1 s of running.
                    WaspTimer = TimeSpan.FromSeconds(WaspTime);
                }
            }
            else if (isWaspAttacking && game.gameInput.HMovement > 0)
            {
                if (player.playerPowerup.ActivePowerupDictionary[PowerupType.SpeedBoost].isActive)
                {
                    WaspTimer += TimeSpan.FromTicks(gameTime.ElapsedGameTime.Ticks * 3);
                }
                else
                {
                    WaspTimer += gameTime.ElapsedGameTime;
                }

                if (WaspTimer.TotalSeconds > WaspTime * 2)
                {
                    RemoveWaspCounter();
                    // Restarting at 0.1 s means each later step needs just over 1.9 s of running
                    // on Medium, or about a third of that with SpeedBoost.
                    WaspTimer = TimeSpan.FromSeconds(0.1);
                }
            }
                
        }

        private void UpdateWasps(GameTime gameTime)
        {
            for (int i = wasps.Count - 1; i >= 0; i--)
            {
                wasps[i].Update(gameTime);
            }

            for (int i = randomWasps.Count - 1; i >= 0; i--)
            {
                randomWasps[i].Update(gameTime);
            }
        }

        #endregion

        #region Draw


        /// <summary>
        /// Draw order sets the layering. Floors are drawn from the back of the list, then blocks,
        /// pickups, enemies, popups, sidekick and player. Floor foregrounds then overlap all of
        /// these, followed by particles and the HUD. The fairy comes last, so it sits above the
        /// HUD.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            background.Draw(gameTime, spriteBatch);

            for (int i = Floors.Count - 1; i >= 0; i--)
            {
                Floors[i].Draw(gameTime, spriteBatch);
            }

            foreach (Block b in Blocks)
            {
                b.Draw(gameTime, spriteBatch);
            }

            foreach (Butterfly b in butterflies)
            {
                b.Draw(gameTime, spriteBatch);
            }

            foreach (Wasp w in wasps)
            {
                w.Draw(gameTime, spriteBatch);
            }

            foreach (Wasp w in randomWasps)
            {
                w.Draw(gameTime, spriteBatch);
            }

            foreach (Ant a in ants)
            {
                a.Draw(gameTime, spriteBatch);
            }

            foreach (Powerup p in powerups)
            {
                p.Draw(gameTime, spriteBatch);
            }

            foreach (Popup p in popups)
            {
                p.Draw(gameTime, spriteBatch);
            }

            //After All Generated Enemies and Objects
            if (sideKick != null) sideKick.Draw(gameTime, spriteBatch);


            player.Draw(gameTime, spriteBatch);

            //After all enemies get drawn, floors are drawn
            foreach (Floor f in Floors)
            {
                f.DrawForeground(gameTime, spriteBatch);
            }

            particles.Draw(gameTime, spriteBatch);

            DrawHUD(gameTime, spriteBatch);

            if (fairy != null) fairy.Draw(gameTime, spriteBatch);



        }

        /// <summary>
        /// Draws the wasp counter slots 18 px apart starting at x 172, the level clock, score,
        /// butterfly total, the number of fairy allies in the save game, and the powerup row.
        /// Seconds are not zero-padded, so 65 s shows as 1:5.
        /// </summary>
        public void DrawHUD(GameTime gameTime, SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(game.textureLoader.hudTextures.HUDWaspCounter, new Vector2(130, 35) , Color.White);

            Vector2 pos = new Vector2(172,45);
            for (int i = 0; i < waspCounterMax; i++)
			{
                DrawWaspCounter(gameTime, spriteBatch, pos, i);
                pos += new Vector2(18,0);
			}

            spriteBatch.Draw(game.textureLoader.hudTextures.HUDTimeBar, new Vector2(320,40) , Color.White);
            spriteBatch.DrawString(game.textureLoader.fonts.Hobo14,
                                string.Format("{0}:{1}", (int)LevelTimer.TotalMinutes, LevelTimer.Seconds),
                                new Vector2(360,45), Color.Green);

            spriteBatch.Draw(game.textureLoader.hudTextures.HUDBar, new Vector2(440, 40), Color.White);

            spriteBatch.DrawString(game.textureLoader.fonts.Hobo18,
                                    score.score.ToString(),
                                    new Vector2(565,45), Color.Black);

            spriteBatch.DrawString(game.textureLoader.fonts.Hobo18,
                        score.BFly.ToString(),
                        new Vector2(765, 45), Color.Black);

            int count = game.mySaveGame.powerups.Count(item => item == PowerupType.FairyAlly);

            spriteBatch.DrawString(game.textureLoader.fonts.Hobo18,
                        count.ToString(),
                        new Vector2(900, 45), Color.Black);

            DrawPowerups(gameTime, spriteBatch, new Vector2(450, 100));

           
        }

        /// <summary>
        /// Skips FairyAlly, which has its own HUD count. The selector ring marks the powerup
        /// currently selected in the player's list. An icon is drawn when the powerup is active or
        /// owned, and only drawn icons move the next slot 75 px right.
        /// </summary>
        private void DrawPowerups(GameTime gameTime, SpriteBatch spriteBatch, Vector2 pos)
        {
            foreach (ActivePowerup ap in player.playerPowerup.ActivePowerupDictionary.Values)
            {
                if (ap.type != PowerupType.FairyAlly)
                {
                    if (player.playerPowerup.powerupList.Count > 0)
                    {
                        if (player.playerPowerup.powerupList[player.playerPowerup.selectedPowerup] == ap.type)
                        {
                            spriteBatch.Draw(game.textureLoader.hudTextures.ShopSelector, pos, null, Color.White, 0, new Vector2(25, 25), 0.75f, SpriteEffects.None, 0);
                        }
                    }

                    int count = game.mySaveGame.powerups.Count(item => item == ap.type);


                    if (ap.isActive || count > 0)
                    {
                        DrawPowerup(gameTime, spriteBatch, ap.type, pos, count);
                        pos.X = pos.X + 75;
                    }
                }
            }
        }

        /// <summary>
        /// The icon is dimmed to dark gray when none are owned (so it is shown only because it is
        /// active); otherwise the owned count is drawn below it in red with a shadow. Active
        /// powerups also get the fade overlay.
        /// </summary>
        private void DrawPowerup(GameTime gameTime, SpriteBatch spriteBatch, PowerupType type, Vector2 pos, int count)
        {
            Color c = Color.White;

            if (count <= 0)
            {
                c = Color.DarkGray;
            }
            

            spriteBatch.Draw(game.textureLoader.hudTextures.GetPowerupIcon(type), pos, c);

            if (count > 0)
            {
                DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo14,
                                    count.ToString(),
                                    pos + new Vector2(25, 50), 
                                    Color.Red, Color.Black,
                                    new Vector2(0, 0), 1);

            }

            ActivePowerup ap = player.playerPowerup.ActivePowerupDictionary[type];

            if (ap.isActive)
            {
                DrawFadeIcon(gameTime, spriteBatch, pos, ap.activeTimer, ap.activeTime);
            }
        }

        /// <summary>
        /// The fraction per = (FadeTime - FadeTimer) / FadeTime sets how much of the gray icon is
        /// cut from the top. The rest is drawn shifted down by the same amount. For a 48 px icon at
        /// per 0.25, the overlay starts 12 px down and is 36 px tall. The tint is half-strength red
        /// at half alpha.
        /// </summary>
        private void DrawFadeIcon(GameTime gameTime, SpriteBatch spriteBatch, Vector2 pos,
                                 TimeSpan FadeTimer, float FadeTime)
        {
           


            Color col = new Color(Color.Red.R * 0.5f, Color.Red.G * 0.5f, Color.Red.B * 0.5f, 0.5f);

            Texture2D texBackground = game.textureLoader.hudTextures.IconGray;


            float per = (FadeTime - (float)FadeTimer.TotalSeconds)/FadeTime;

            float offset = MathHelper.Lerp(0, texBackground.Height, per);

            float remainingHeight = MathHelper.Lerp(texBackground.Height, 0, per);

            Rectangle source = new Rectangle(0, (int)offset, texBackground.Width, (int)Math.Round(remainingHeight));

            spriteBatch.Draw(texBackground, new Vector2(pos.X, pos.Y + offset), source, col);


        }

        /// <summary>
        /// Slot counter gets an arrow only while it is below waspCounter, so a counter of 3 lights
        /// slots 0, 1 and 2.
        /// </summary>
        private void DrawWaspCounter(GameTime gameTime, SpriteBatch spriteBatch, Vector2 pos, int counter)
        {
            if (counter < waspCounter)
            {
                spriteBatch.Draw(game.textureLoader.hudTextures.HUDRedArrow, pos , Color.White);
            }
        }
        #endregion



    }
}
