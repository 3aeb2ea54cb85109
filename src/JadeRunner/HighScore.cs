namespace JadeRunner
{
    /// <summary>
    /// One row of the high score board: who, on which date (as text) and how much.
    /// </summary>
    public class HighScore
    {
        public string GamerName;
        public string DateTime;
        public int Score;

        // XmlSerializer needs a parameterless constructor.
        public HighScore() { }

        public HighScore(string gamerName, string dateText, int score)
        {
            GamerName = gamerName;
            DateTime = dateText;
            Score = score;
        }
    }
}
