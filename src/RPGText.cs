/*
 * Types out a wrapped string one character at a time inside a display rectangle, with an optional
 * controller-button icon. The constructor wraps the text and loads six button textures. It then
 * swaps a tag such as [A] for a single '[' placeholder and records where the icon goes. Update
 * reveals one more character every LetterTime seconds until the whole string shows or
 * FinishWriting is called. Draw renders the icon and the current prefix.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using JadeRunner;

public class RPGText
{
    private string textSegment = "";
    public string text;
    private TimeSpan LetterTimer;
    private float LetterTime;
    private int LetterCount;
    private bool displayTexure = false;
    public bool isWriting;
    public Rectangle displayRect;
    public SpriteFont font;
    public Color c;
    private int letterWidth;

    private Vector2 texturePos;
    private Texture2D texture;


    private Texture2D AButton;
    private Texture2D BButton;
    private Texture2D XButton;
    private Texture2D YButton;
    private Texture2D RTButton;
    private Texture2D LTButton;
    private Game1 game;

    public RPGText(string text, SpriteFont font, Color c, float displayTime, Rectangle rect, Game1 game)
    {
        this.game = game;
        this.text = text;
        LetterTime = displayTime;
        displayRect = rect;
        this.font = font;
        this.c = c;
        // Icon placement assumes every character is as wide as an 'A'.
        letterWidth = (int)font.MeasureString("A").X;
        isWriting = true;

        // Wrapping runs before tag replacement, so line breaks are measured with the full tag
        // text.
        this.text = WordWrapper.WrapWord(this.text, font, displayRect, 1.0f);

        LoadTextures();
        // Must follow LoadTextures, because it assigns one of the textures loaded there.
        CheckForTexture();
        displayTexure = texture != null;
    }

    /// <summary>
    /// Each found tag overwrites texture and texturePos, so if several tags appear, the last match
    /// in this order wins, though all of them are replaced in the text.
    /// </summary>
    private void CheckForTexture()
    {

        if (CheckForTextureHelper("[A]"))
        {
            texture = AButton;
        }
        if (CheckForTextureHelper("[B]"))
        {
            texture = BButton;
        }
        if (CheckForTextureHelper("[X]"))
        {
            texture = XButton;
        }
        if (CheckForTextureHelper("[Y]"))
        {
            texture = YButton;
        }
        if (CheckForTextureHelper("[RT]"))
        {
            texture = RTButton;
        }
        if (CheckForTextureHelper("[LT]"))
        {
            texture = LTButton;
        }
    }

    private bool CheckForTextureHelper(string segment)
    {

        if (text.Contains(segment))
        {
            int index = text.IndexOf(segment);
            // The y coordinate is always the rectangle top. For example, a tag at index 4 with an
            // 'A' 12 pixels wide puts the icon 48 pixels right of the left edge.
            texturePos = new Vector2(displayRect.X + (index * letterWidth), displayRect.Y);
            // Every occurrence shrinks to one character, so the icon sits over that '['
            // placeholder.
            text = text.Replace(segment, "[");
            return true;
        }
        return false;
    }

    private void LoadTextures()
    {
        AButton = game.Content.Load<Texture2D>("Menu/AButtonBig");
        BButton = game.Content.Load<Texture2D>("Menu/BButtonBig");
        XButton = game.Content.Load<Texture2D>("Menu/XButtonBig");
        YButton = game.Content.Load<Texture2D>("Menu/YButtonBig");
        RTButton = game.Content.Load<Texture2D>("Menu/RightTriggerBig");
        LTButton = game.Content.Load<Texture2D>("Menu/LeftTriggerBig");
    }

    public void FinishWriting()
    {
        isWriting = false;
    }

    public void Update(GameTime gameTime)
    {
        if(isWriting)
        {
            // LetterTimer starts at zero, so the very first Update already passes the check below.
            LetterTimer -= gameTime.ElapsedGameTime;

            if (LetterTimer < TimeSpan.Zero)
            {
                LetterTimer = TimeSpan.FromSeconds(LetterTime);
                // The prefix is taken before LetterCount increments, so the first tick shows an
                // empty string and each later tick shows one more character.
                textSegment = text.Substring(0, LetterCount);

                LetterCount++;

                if (LetterCount >= text.Length)
                    isWriting = false;
            }
        }
        else
        {
            // Once writing ends, by finishing or through FinishWriting, the whole text is shown.
            textSegment = text;
        }
       
    }

    public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
    {
        if(displayTexure)
        {
            // Drawn first, so the text, including the '[' placeholder, renders on top of the icon.
            spriteBatch.Draw(texture, texturePos, Color.White);
        }

        spriteBatch.DrawString(font, textSegment, new Vector2(displayRect.X, displayRect.Y), c);

    }
}
