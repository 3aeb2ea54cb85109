using System.Collections.Generic;

namespace JadeRunner
{
    /// <summary>
    /// One gamer name's saved butterflies, powerups and awardment data.
    /// </summary>
    public class UserData
    {
        public string GamerName;
        public int butterflys;
        public List<PowerupType> powerups;
        public AchievementData achievementsData;

        // XmlSerializer needs a parameterless constructor.
        public UserData() { }

        public UserData(string gamerName, int butterflys, List<PowerupType> powerups, AchievementData achievementsData)
        {
            GamerName = gamerName;
            this.butterflys = butterflys;
            this.powerups = powerups;
            this.achievementsData = achievementsData;
        }
    }
}
