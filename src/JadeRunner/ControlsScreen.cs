/*
 * Shows a fixed full-screen picture of the controls under a menu whose single Back entry closes
 * the screen through OnCancel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    class ControlsScreen : MenuScreen
    {
        Texture2D texture;

        public ControlsScreen(Game1 game)
            : base("Controls", game)
        {
            MenuEntry back = new MenuEntry("Back");
            back.Selected += OnCancel;
            MenuEntries.Add(back);
            // The texture loads in the constructor, so game.Content must be ready when this screen
            // is created.
            LoadContent();
        }

        private void LoadContent()
        {
            texture = game.Content.Load<Texture2D>("Menu/Controls");
        }

        public override void Draw(GameTime gameTime)
        {
            if (ScreenState == ScreenState.Active)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                spriteBatch.Begin();
                spriteBatch.Draw(texture, new Vector2(0, 0), Color.White);
                spriteBatch.End();
            }
        }
    }
}
