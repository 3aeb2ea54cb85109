using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    /// <summary>
    /// Drawing helpers shared by the screens and the level. They draw into a batch the caller has
    /// already begun.
    /// </summary>
    public static class DrawPrimitives
    {
        /// <summary>
        /// Longest name a signed high score keeps, as long as a gamertag.
        /// </summary>
        const int MaxNameLength = 15;

        /// <summary>
        /// Draws the text in backColor 2 px down and right (scaled), then in frontColor on top.
        /// </summary>
        public static void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font, string value,
            Vector2 position, Color frontColor, Color backColor, Vector2 origin, float scale)
        {
            value = CleanString(value);

            spriteBatch.DrawString(font, value, position + new Vector2(2f, 2f) * scale, backColor, 0f, origin, scale, SpriteEffects.None, 0f);
            spriteBatch.DrawString(font, value, position, frontColor, 0f, origin, scale, SpriteEffects.None, 0f);
        }

        public static void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font, string value,
            Vector2 position, Color frontColor, Color backColor, Vector2 origin)
        {
            DrawShadowedString(spriteBatch, font, value, position, frontColor, backColor, origin, 1f);
        }

        /// <summary>
        /// Filled, the rectangle in color; otherwise its outline, lineWidth px wide inside its
        /// edges. pixel is a 1x1 white texture.
        /// </summary>
        public static void DrawRectangle(Rectangle rect, Texture2D pixel, Color color, SpriteBatch spriteBatch,
            bool filled, int lineWidth)
        {
            if (filled)
            {
                spriteBatch.Draw(pixel, rect, color);
            }
            else
            {
                spriteBatch.Draw(pixel, new Rectangle(rect.X, rect.Y, rect.Width, lineWidth), color);
                spriteBatch.Draw(pixel, new Rectangle(rect.X, rect.Bottom - lineWidth, rect.Width, lineWidth), color);
                spriteBatch.Draw(pixel, new Rectangle(rect.X, rect.Y, lineWidth, rect.Height), color);
                spriteBatch.Draw(pixel, new Rectangle(rect.Right - lineWidth, rect.Y, lineWidth, rect.Height), color);
            }
        }

        /// <summary>
        /// Draws the text broken into lines no wider than width.
        /// </summary>
        public static void DrawStringWordWrap(SpriteBatch spriteBatch, SpriteFont font, string text,
            Vector2 position, Color color, int width)
        {
            Rectangle rect = new Rectangle((int)position.X, (int)position.Y, width, 0);

            spriteBatch.DrawString(font, WordWrapper.WrapWord(CleanString(text), font, rect, 1f), position, color);
        }

        /// <summary>
        /// Keeps only what the sprite fonts can draw (printable ASCII) and line breaks, so that
        /// DrawString does not throw on other characters.
        /// </summary>
        public static string CleanString(string value)
        {
            StringBuilder clean = new StringBuilder(value.Length);

            foreach (char c in value)
            {
                if (c == '\n' || (c >= ' ' && c <= '~'))
                    clean.Append(c);
            }

            return clean.ToString();
        }

        /// <summary>
        /// A typed name made fit for the high score board: one line of printable ASCII, trimmed, at
        /// most 15 characters.
        /// </summary>
        public static string CleanNameString(string value)
        {
            string name = CleanString(value).Replace("\n", "").Trim();

            if (name.Length > MaxNameLength)
                name = name.Substring(0, MaxNameLength).TrimEnd();

            return name;
        }
    }
}
