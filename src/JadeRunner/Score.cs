/*
 * Keeps a level's distance, butterfly total and points. Every point, whether from distance or from
 * butterflies, goes through AddScore, which applies a multiplier from the difficulty setting and
 * DoubleScore.
 */
using System;
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    public class Score
    {
        private Level level;

        private float feetTraveled;
        public int dist;

        public int score;

        public int BFly;

        /// <summary>
        /// Easy 1, Medium 2, Hard 4, doubled while DoubleScore is active, so Hard with DoubleScore
        /// gives 8.
        /// </summary>
        public int Multiplier
        {
            get
            {
                int mult = 1;
                if (level.game.gameOption.difficultyOption == GameOptions.DifficultyOptions.Medium)
                {
                    mult = 2;
                }
                else if (level.game.gameOption.difficultyOption == GameOptions.DifficultyOptions.Hard)
                {
                    mult = 4;
                }

                // Check Double Score
                if (level.player.playerPowerup.ActivePowerupDictionary[PowerupType.DoubleScore].isActive)
                {
                    mult *= 2;
                }

                return mult;
            }

        }

        public Score(Level level)
        {
            this.level = level;
        }

        /// <summary>
        /// Fractional distance builds up in feetTraveled, and only newly reached whole units are
        /// scored. Two steps of 0.3 make 0.6, which rounds to 1, so 1 point times the multiplier is
        /// awarded and dist becomes 1.
        /// </summary>
        public void AddDistance(float dist)
        {
            
          
            feetTraveled += dist;
            int intDist = (int)Math.Round(feetTraveled);
            
            if (intDist > this.dist)
            {
                AddScore(intDist - this.dist);

                this.dist = intDist;
            }
        }

        public void AddButterfly(Butterfly b)
        {
            BFly += b.value;

            // The powerup spawns only when the running total lands exactly on a multiple of 50;
            // going from 45 to 55 with a value-10 butterfly passes 50 without one.
            if (BFly % 50 == 0)
            {
                level.SpawnRandomPowerup();
            }

            AddScore(b.value);
        }

        public void AddScore(int amount)
        {
            score += amount * Multiplier;
        }
    }
}
