/*
 * Plain container of running totals for achievement checks: distance, butterfly, wasp and ant
 * counts, a string, and lists of seasons and of bought and used powerups, all starting empty or
 * zero.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    public class AchievementData
    {
        public float totalDist;
        public long totalButterflies;
        public long waspCount;
        public long antCount;
        public string aString = "";
        public List<SeasonType> seasons = new List<SeasonType>();
        public List<PowerupType> boughtPowerups = new List<PowerupType>();
        public List<PowerupType> usedPowerups = new List<PowerupType>();

        public AchievementData()
        {
            
        }
    }
}
