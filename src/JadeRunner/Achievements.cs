/*
 * Tracks 32 achievements and stores their earned flags in the save data as a string of '1' and '0'
 * characters, one per achievement in list order. Gameplay code reports progress through the Check
 * methods. These update running totals and sets held in game.mySaveGame.achievementsData, then
 * grant any achievement whose threshold is met. Every grant goes through SetTrue, which calls
 * SetValue to set the flag, show a popup and rewrite the save string, then CheckAwardments to
 * grant the final achievement once all the others are earned. The save data must exist before
 * construction, because the constructor reads it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JadeRunner
{
    public class Achievements
    {
        Game1 game;
        /// <summary>
        /// Entries sit in the order BuildDefaultList adds them. A list position is both the index
        /// the Check methods pass to SetTrue and the position of its flag in the save string, so
        /// reordering entries would move saved progress onto other achievements.
        /// </summary>
        public List<Achievement> aList = new List<Achievement>();

        public Achievements(Game1 game)
        {
            this.game = game;
            SynchAchievements();
        }

        /// <summary>
        /// Clearing first keeps repeated calls from adding a second set of 32. The defaults must
        /// exist before LoadAList can set flags on them by index, and any flag not marked in the
        /// save string ends up unearned.
        /// </summary>
        public void SynchAchievements()
        {
            aList.Clear();
            BuildDefaultList();
            LoadAList();
        }

        /// <summary>
        /// The first argument matches each entry's list position. The Check methods test their own
        /// literal thresholds, so changing a number here does not change when an achievement is
        /// granted.
        /// </summary>
        void BuildDefaultList()
        {
            //score
            aList.Add(new Achievement(0, "Super Score!", "Get 10,000 Score in a Run", 10000));
            aList.Add(new Achievement(1, "Awesome Score!", "Get 50,000 Score in a Run", 50000));
            aList.Add(new Achievement(2, "Amazing Score!", "Get 100,000 Score in a Run", 100000));
            //butterflies
            aList.Add(new Achievement(3, "Collector", "Collect 100 Butterflies in a Run", 100));
            aList.Add(new Achievement(4, "Super Collector", "Collect 500 Butterflies in a Run", 500));
            aList.Add(new Achievement(5, "Hoarder", "Collect 1000 Butteflies in a Run", 1000));
            aList.Add(new Achievement(6, "Butterfly Lover", "Collect 10,000 Butterflies Total", 10000));
            aList.Add(new Achievement(7, "Butterfly Obsessive", "Collect 50,000 Butterflies Total", 50000));
            aList.Add(new Achievement(8, "Lepidopterologist", "Collect 100,000 Butterflies Total", 100000));
            //distance in feet
            aList.Add(new Achievement(9, "Sprinter", "Run .1 miles without Stopping", 528));
            aList.Add(new Achievement(10, "Jogger", "Run .5 miles without stopping", 2640));
            aList.Add(new Achievement(11, "Runner", "Run 1 mile without stopping", 5280));
            // Distances are in feet at 5,280 per mile, so 31,680 is 6 miles and 528,000 is 100.
            aList.Add(new Achievement(12, "Ten K", "Run 6 miles total", 31680));
            aList.Add(new Achievement(13, "Marathoner", "Run 26 miles total", 137280));
            aList.Add(new Achievement(14, "Ultra-Marathoner", "Run 100 miles total", 528000));
            //survival time in seconds
            aList.Add(new Achievement(15, "Resillient", "Survive for 1 minute", 60));
            aList.Add(new Achievement(16, "Survivalist", "Survive for 2 minutes", 120));
            aList.Add(new Achievement(17, "Unstoppable", "Survive for 5 minutes", 300));
            //seasons and days
            aList.Add(new Achievement(18, "Year Round", "See all four seasons", 4));
            aList.Add(new Achievement(19, "Twenty Four", "Run for an entire day", 1));
            aList.Add(new Achievement(20, "Never Stopping", "Run for an entire season", 1));
            //kills
            aList.Add(new Achievement(21, "Wasp Killer", "Kill 1 Wasp", 1));
            aList.Add(new Achievement(22, "Wasp Exterminator", "Kill 10 Wasps", 10));
            aList.Add(new Achievement(23, "Wasp Genocide", "Kill 100 Wasps", 100));
            aList.Add(new Achievement(24, "Ant Killer", "Kill 1 Ant", 1));
            aList.Add(new Achievement(25, "Ant Exterminator", "Kill 10 Ants", 10));
            aList.Add(new Achievement(26, "Ant Genocide", "Kill 100 Ants", 100));
            //powerups
            aList.Add(new Achievement(27, "Power Up!", "Use Every Powerup", 7));
            aList.Add(new Achievement(28, "Button Masher", "Use All Powerups at Once", 7));
            aList.Add(new Achievement(29, "Filthy Rich", "Buy Every Powerup", 7));
            //meta
            aList.Add(new Achievement(30, "Completionist", "Fill the High Score Board", 10));
            // CheckAwardments grants this one, not a Check method, once 31 flags are set; with 32
            // entries that means every other achievement is earned.
            aList.Add(new Achievement(31, "Perfect Game", "Collect All Awardments", 31));
        }

        void LoadAList()
        {
            string aString = game.mySaveGame.achievementsData.aString;
            // Only a string of exactly 32 characters is applied. Any other length leaves every
            // achievement unearned, rather than setting flags on the wrong entries or indexing
            // past the end of the list.
            if (aString.Length == 32)
            {
                char[] flags = aString.ToCharArray();
                for (int i = 0; i < flags.Length; i++)
                {
                    // Any character other than '1' counts as not earned.
                    if (flags[i] == '1')
                    {
                        aList[i].earned = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the format LoadAList reads back. Example: with only the first and third entries
        /// earned, the string is 101 followed by 29 zeros.
        /// </summary>
        public string GetAString()
        {
            string aString = "";
            foreach (Achievement achievement in aList)
            {
                if (achievement.earned)
                {
                    aString += "1";
                }
                else
                {
                    aString += "0";
                }
            }
            return aString;
        }

        /// <summary>
        /// Runs on every Check that meets a threshold, even for an achievement already earned. In
        /// that case SetValue shows no popup and writes the same flag and save string again, and
        /// CheckAwardments recounts.
        /// </summary>
        void SetTrue(int index)
        {
            SetValue(index, true);
            CheckAwardments();
        }

        void SetValue(int index, bool value)
        {
            // Out-of-range indexes are ignored and leave the save data untouched.
            if (index >= 0 && index < aList.Count)
            {
                // The popup appears only when an achievement goes from unearned to earned, and
                // only while a level exists. A grant made outside a level is silent but still
                // saved.
                if (!aList[index].earned && value)
                {
                    if (game.level != null)
                    {
                        game.level.SpawnAchievementPopup(new Vector2(990f, 85f), aList[index].name);
                    }
                }

                aList[index].earned = value;
                // Rewriting the whole string after each change keeps the save data in step with
                // aList.
                game.mySaveGame.achievementsData.aString = GetAString();
            }
        }

        /// <summary>
        /// Returns "current / target" text for achievements measured by a lifetime total. Returns
        /// an empty string for every other index, including indexes outside 0 to 31.
        /// </summary>
        public string GetCompletionValue(int aIndex)
        {
            switch (aIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                return "";
                case 6:
                return game.mySaveGame.achievementsData.totalButterflies + " / " + aList[aIndex].maxCount;
                case 7:
                return game.mySaveGame.achievementsData.totalButterflies + " / " + aList[aIndex].maxCount;
                case 8:
                return game.mySaveGame.achievementsData.totalButterflies + " / " + aList[aIndex].maxCount;
                case 9:
                case 10:
                case 11:
                return "";
                case 12:
                // The distance total is a float, and the cast to long drops the fraction, so
                // 31679.9 feet shows as 31679 before the slash.
                return (long)game.mySaveGame.achievementsData.totalDist + " / " + aList[aIndex].maxCount;
                case 13:
                return (long)game.mySaveGame.achievementsData.totalDist + " / " + aList[aIndex].maxCount;
                case 14:
                return (long)game.mySaveGame.achievementsData.totalDist + " / " + aList[aIndex].maxCount;
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                return "";
                case 21:
                return game.mySaveGame.achievementsData.waspCount + " / " + aList[aIndex].maxCount;
                case 22:
                return game.mySaveGame.achievementsData.waspCount + " / " + aList[aIndex].maxCount;
                case 23:
                return game.mySaveGame.achievementsData.waspCount + " / " + aList[aIndex].maxCount;
                case 24:
                return game.mySaveGame.achievementsData.antCount + " / " + aList[aIndex].maxCount;
                case 25:
                return game.mySaveGame.achievementsData.antCount + " / " + aList[aIndex].maxCount;
                case 26:
                return game.mySaveGame.achievementsData.antCount + " / " + aList[aIndex].maxCount;
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                return "";
                default:
                return "";
            }
        }

        /// <summary>
        /// currentDist is tested against the per-run thresholds. dist is added to the lifetime
        /// total on every call, so it must be only the distance covered since the previous call.
        /// Example: a total of 31,600 plus a dist of 100 reaches 31,700 and grants index 12.
        /// </summary>
        public void CheckRunDistance(long currentDist, float dist)
        {
            if (currentDist >= 528)
            {
                SetTrue(9);
            }

            if (currentDist >= 2640)
            {
                SetTrue(10);
            }

            if (currentDist >= 5280)
            {
                SetTrue(11);
            }

            game.mySaveGame.achievementsData.totalDist += dist;

            if (game.mySaveGame.achievementsData.totalDist >= 31680f)
            {
                SetTrue(12);
            }

            if (game.mySaveGame.achievementsData.totalDist >= 137280f)
            {
                SetTrue(13);
            }

            if (game.mySaveGame.achievementsData.totalDist >= 528000f)
            {
                SetTrue(14);
            }
        }

        /// <summary>
        /// Each threshold is tested on its own, so one call with 300 seconds grants 15, 16 and 17
        /// together.
        /// </summary>
        public void CheckRunTime(float timeSeconds)
        {
            if (timeSeconds >= 60f)
            {
                SetTrue(15);
            }

            if (timeSeconds >= 120f)
            {
                SetTrue(16);
            }

            if (timeSeconds >= 300f)
            {
                SetTrue(17);
            }
        }

        /// <summary>
        /// Uses the same split as CheckRunDistance. currentCount is this run's count for indexes 3
        /// to 5, while count is added to the lifetime total for 6 to 8 and must not include
        /// butterflies already reported.
        /// </summary>
        public void CheckButterfly(long currentCount, long count)
        {
            if (currentCount >= 100)
            {
                SetTrue(3);
            }

            if (currentCount >= 500)
            {
                SetTrue(4);
            }

            if (currentCount >= 1000)
            {
                SetTrue(5);
            }

            game.mySaveGame.achievementsData.totalButterflies += count;

            if (game.mySaveGame.achievementsData.totalButterflies >= 10000)
            {
                SetTrue(6);
            }

            if (game.mySaveGame.achievementsData.totalButterflies >= 50000)
            {
                SetTrue(7);
            }

            if (game.mySaveGame.achievementsData.totalButterflies >= 100000)
            {
                SetTrue(8);
            }
        }

        /// <summary>
        /// The kills are added to the saved total before the tests, so the thresholds are lifetime
        /// counts, not per-run counts.
        /// </summary>
        public void CheckWaspKill(int count)
        {
            game.mySaveGame.achievementsData.waspCount += count;

            if (game.mySaveGame.achievementsData.waspCount >= 1)
            {
                SetTrue(21);
            }

            if (game.mySaveGame.achievementsData.waspCount >= 10)
            {
                SetTrue(22);
            }

            if (game.mySaveGame.achievementsData.waspCount >= 100)
            {
                SetTrue(23);
            }
        }

        /// <summary>
        /// Works like CheckWaspKill, using the separate ant total.
        /// </summary>
        public void CheckAntKill(int count)
        {
            game.mySaveGame.achievementsData.antCount += count;

            if (game.mySaveGame.achievementsData.antCount >= 1)
            {
                SetTrue(24);
            }

            if (game.mySaveGame.achievementsData.antCount >= 10)
            {
                SetTrue(25);
            }

            if (game.mySaveGame.achievementsData.antCount >= 100)
            {
                SetTrue(26);
            }
        }

        public void CheckScore(long score)
        {
            if (score >= 10000)
            {
                SetTrue(0);
            }

            if (score >= 50000)
            {
                SetTrue(1);
            }

            if (score >= 100000)
            {
                SetTrue(2);
            }
        }

        /// <summary>
        /// usedPowerups never gets a duplicate, so reaching 7 means seven different powerup types
        /// have been used, not seven uses.
        /// </summary>
        public void CheckPowerupUse(PowerupType type)
        {
            if (!game.mySaveGame.achievementsData.usedPowerups.Contains(type))
            {
                game.mySaveGame.achievementsData.usedPowerups.Add(type);
            }
            if (game.mySaveGame.achievementsData.usedPowerups.Count >= 7)
            {
                SetTrue(27);
            }
        }

        /// <summary>
        /// Purchases are kept in boughtPowerups, apart from the usedPowerups of CheckPowerupUse.
        /// </summary>
        public void CheckPowerupPurchase(PowerupType type)
        {
            if (!game.mySaveGame.achievementsData.boughtPowerups.Contains(type))
            {
                game.mySaveGame.achievementsData.boughtPowerups.Add(type);
            }
            if (game.mySaveGame.achievementsData.boughtPowerups.Count >= 7)
            {
                SetTrue(29);
            }
        }

        /// <summary>
        /// Counts only entries whose isActive is set at the moment of the call, so index 28 needs
        /// seven of them active at once.
        /// </summary>
        public void CheckPowerupActive(Dictionary<PowerupType, ActivePowerup> ActivePowerupDictionary)
        {
            int count = 0;
            foreach (ActivePowerup powerup in ActivePowerupDictionary.Values)
            {
                if (powerup.isActive)
                {
                    count++;
                }
            }
            if (count >= 7)
            {
                SetTrue(28);
            }
        }

        public void CheckHighScore(int count)
        {
            if (count >= 10)
            {
                SetTrue(30);
            }
        }

        /// <summary>
        /// Each season type is stored once, so repeated calls with the same season never grant
        /// index 18; four distinct types are needed.
        /// </summary>
        public void CheckSeason(SeasonType type)
        {
            if (!game.mySaveGame.achievementsData.seasons.Contains(type))
            {
                game.mySaveGame.achievementsData.seasons.Add(type);
            }

            if (game.mySaveGame.achievementsData.seasons.Count >= 4)
            {
                SetTrue(18);
            }
        }

        /// <summary>
        /// Grants with no test of its own; the caller decides when the condition is met.
        /// </summary>
        public void CheckDayRun()
        {
            SetTrue(19);
        }

        public void Check3DayRun()
        {
            SetTrue(20);
        }

        public void CheckAwardments()
        {
            // The count includes index 31 itself, so once it is earned the count stays at 31 or
            // more and later calls just set it again.
            int count = 0;
            foreach (Achievement a in aList)
            {
                if (a.earned)
                {
                    count++;
                }
            }
            // SetValue, not SetTrue: a grant through SetTrue would count again and recurse.
            if (count >= 31)
            {
                SetValue(31, true);
            }
        }
    }
}
