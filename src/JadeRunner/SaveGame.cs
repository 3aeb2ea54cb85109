using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace JadeRunner
{
    /// <summary>
    /// The saved data and what is done with it: the high score board, each gamer name's data, and
    /// reading and writing it all on the storage device as XML.
    /// </summary>
    public static class SaveGame
    {
        const string ContainerName = "SaveData";
        const string FileName = "SaveGame.xml";
        const int BoardSize = 10;

        /// <summary>
        /// The board and every gamer name's data, and the current gamer's butterflies, powerups
        /// and awardment data.
        /// </summary>
        public class SaveGameData
        {
            public List<HighScore> HighScoreList;
            public List<UserData> UserDataList;
            public int butterflys;
            public List<PowerupType> powerups;
            public AchievementData achievementsData;

            // XmlSerializer needs a parameterless constructor.
            public SaveGameData() { }

            public SaveGameData(List<HighScore> highScores, List<UserData> userData, int butterflys, List<PowerupType> powerups, AchievementData achievementsData)
            {
                HighScoreList = highScores;
                UserDataList = userData;
                this.butterflys = butterflys;
                this.powerups = powerups;
                this.achievementsData = achievementsData;
            }
        }

        /// <summary>
        /// Puts the score on the board, best first, and keeps the top ten. A score that ties one
        /// already there goes below it.
        /// </summary>
        public static SaveGameData AddHighScore(SaveGameData data, HighScore newHS)
        {
            data.HighScoreList.Add(newHS);
            data.HighScoreList = data.HighScoreList.OrderByDescending(hs => hs.Score).Take(BoardSize).ToList();
            return data;
        }

        /// <summary>
        /// Whether the score would make the board: it has a free row, or the score beats its last.
        /// </summary>
        public static bool CheckHighScore(SaveGameData data, HighScore newHS)
        {
            return data.HighScoreList.Count < BoardSize || newHS.Score > data.HighScoreList.Min(hs => hs.Score);
        }

        /// <summary>
        /// Puts the name signed on the new score into that score's row.
        /// </summary>
        public static SaveGameData UpdateHighScore(SaveGameData data, HighScore newHS)
        {
            foreach (HighScore hs in data.HighScoreList)
            {
                if (CompareHighScores(hs, newHS) == 0)
                    hs.GamerName = newHS.GamerName;
            }
            return data;
        }

        /// <summary>
        /// 0 when the row is the new score's own entry; otherwise less than 0 when the row ranks
        /// above it and more than 0 when below. A null new score matches no row.
        /// </summary>
        public static int CompareHighScores(HighScore hs, HighScore newHS)
        {
            if (newHS == null)
                return -1;
            if (hs == newHS)
                return 0;
            return hs.Score >= newHS.Score ? -1 : 1;
        }

        /// <summary>
        /// Narrows the loaded data to that gamer name's butterflies, powerups and awardment data;
        /// a name with nothing saved starts empty.
        /// </summary>
        public static SaveGameData GetGamerTagData(SaveGameData data, string gamerName)
        {
            UserData user = data.UserDataList.Find(u => u.GamerName == gamerName);
            if (user == null)
                user = new UserData(gamerName, 0, new List<PowerupType>(), new AchievementData());

            data.butterflys = user.butterflys;
            data.powerups = user.powerups;
            data.achievementsData = user.achievementsData;
            return data;
        }

        /// <summary>
        /// Stores the current butterflies, powerups and awardment data under that gamer name,
        /// in place of what was stored there before.
        /// </summary>
        public static SaveGameData AddGamerTagData(SaveGameData data, string gamerName)
        {
            data.UserDataList.RemoveAll(u => u.GamerName == gamerName);
            data.UserDataList.Add(new UserData(gamerName, data.butterflys, data.powerups, data.achievementsData));
            return data;
        }

        /// <summary>
        /// Reads the saved data from the device; empty data when nothing has been saved yet.
        /// </summary>
        public static SaveGameData LoadGameFromMemory(StorageDevice device)
        {
            StorageContainer container = device.EndOpenContainer(device.BeginOpenContainer(ContainerName, null, null));
            if (!container.FileExists(FileName))
                return new SaveGameData(new List<HighScore>(), new List<UserData>(), 0, new List<PowerupType>(), new AchievementData());

            using (Stream stream = container.OpenFile(FileName, FileMode.Open))
                return (SaveGameData)new XmlSerializer(typeof(SaveGameData)).Deserialize(stream);
        }

        /// <summary>
        /// Writes the data to the device, over what was saved before.
        /// </summary>
        public static void SaveGameToMemory(StorageDevice device, SaveGameData data)
        {
            StorageContainer container = device.EndOpenContainer(device.BeginOpenContainer(ContainerName, null, null));
            using (Stream stream = container.CreateFile(FileName))
                new XmlSerializer(typeof(SaveGameData)).Serialize(stream, data);
        }
    }
}
