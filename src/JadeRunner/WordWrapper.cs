using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    public static class WordWrapper
    {
        /// <summary>
        /// Breaks the text into lines that fit rect's width when drawn at scale, turning the space
        /// before each word that would overflow into a line break (so the text keeps its length).
        /// Existing line breaks stay; a word wider than the rect gets a line of its own.
        /// </summary>
        public static string WrapWord(string text, SpriteFont font, Rectangle rect, float scale)
        {
            StringBuilder wrapped = new StringBuilder(text.Length);
            string[] lines = text.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    wrapped.Append('\n');

                string line = "";
                string[] words = lines[i].Split(' ');

                for (int j = 0; j < words.Length; j++)
                {
                    if (j == 0)
                    {
                        line = words[j];
                    }
                    else if (font.MeasureString(line + " " + words[j]).X * scale > rect.Width)
                    {
                        wrapped.Append(line).Append('\n');
                        line = words[j];
                    }
                    else
                    {
                        line += " " + words[j];
                    }
                }

                wrapped.Append(line);
            }

            return wrapped.ToString();
        }
    }
}
