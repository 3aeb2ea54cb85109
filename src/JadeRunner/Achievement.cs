/*
 * Holds one achievement's record: its name, description, target count and progress count, plus
 * whether it has been earned.
 */
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    public class Achievement
    {
        public int index; // corresponds to their position in the list of possible achievements.
        public bool earned;
        public string name;
        public string description;
        public long maxCount;
        public long currentCount;

        /// <summary>
        /// Starts unearned, and currentCount keeps its default of zero.
        /// </summary>
        public Achievement(int index, string name, string description, long maxCount)
        {
            this.index = index;
            this.earned = false;
            this.name = name;
            this.description = description;
            this.maxCount = maxCount;
        }
    }
}
