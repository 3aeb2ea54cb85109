using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace JadeRunner
{

    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    internal abstract class MenuScreen : GameScreen
    {
        public string menuTitle;

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            // Returns the same list as the public menuEntries field, so changes through either are
            // visible to the other.
            get { return menuEntries; }
        }

        public List<MenuEntry> menuEntries = new List<MenuEntry>();

        public int selectedEntry = 0;
        public float selectedRotation = 0f;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle, Game1 game)
        {
            this.menuTitle = menuTitle;
            this.game = game;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                game.gameAudio.playSound("MenuSwitch");
                // Up and down are checked separately, so pressing both in one update moves up and
                // then back down.
                selectedEntry--;

                // Wraps from the first entry to the last. With no entries this leaves -1, so a
                // menu needs at least one entry before a select can be handled.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {

                game.gameAudio.playSound("MenuSwitch");
                selectedEntry++;

                // Wraps from the last entry back to the first.
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

          
            PlayerIndex playerIndex;

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Select is tested before cancel, so if both arrive in the same update only the
                // select runs.
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        /// <summary>
        /// Allows the screen the chance to position the menu entries. By default
        /// all menu entries are lined up in a vertical list, centered on the screen.
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            // Entries stack downward from y = 275. Each one is centred horizontally on the
            // viewport using its own width.
            Vector2 position = new Vector2(0f, 275);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                position.X = ScreenManager.GraphicsDevice.Viewport.Width / 2 - menuEntry.GetWidth(this) / 2;
                // The squared offset eases the slide. For example, a TransitionPosition of 0.5
                // gives 0.25, which puts entries 64 px to the left while transitioning on, or 128
                // px to the right in any other state.
                if (ScreenState == ScreenState.TransitionOn)
                    position.X -= transitionOffset * 256;
                else
                    position.X += transitionOffset * 512;

                // set the entry's position
                menuEntry.Position = position;

                // move down for the next entry the size of this entry
                position.Y += menuEntry.GetHeight(this);
            }
        }

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // This grows by 0.1 per update regardless of elapsed time, and it is never wrapped.
            selectedRotation += .1f;

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Requiring IsActive means no entry shows as selected while another screen has
                // focus.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // make sure our entries are in the right place before we draw them
            UpdateMenuEntryLocations();

            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            // UpdateMenuEntryLocations runs first so entries are drawn at this frame's slide
            // offset rather than the previous one.
            spriteBatch.Begin();

            // Draw each menu entry in turn.
            Vector2 titlePosition = new Vector2(graphics.Viewport.Width / 2, 180);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(192, 192, 192) * TransitionAlpha;
            Texture2D menuBanner = game.textureLoader.hudTextures.TitleSmall;
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                // The same IsActive check as in Update keeps the butterflies and the entry
                // highlight in agreement.
                if (isSelected)
                {
                    //adding the butterflis for the selection
                    spriteBatch.Draw(game.textureLoader.hudTextures.ShopBFly, new Vector2(titlePosition.X - menuBanner.Width, menuEntry.Position.Y), null, Color.White, 0f, new Vector2(25, 25), 1f, SpriteEffects.None, 0f);
                    // This places a mirrored copy one banner width to the right of centre,
                    // matching the one on the left. The origin of (25, 25) puts each sprite's
                    // offset point on the entry's Y.
                    spriteBatch.Draw(game.textureLoader.hudTextures.ShopBFly, new Vector2(titlePosition.X + menuBanner.Width, menuEntry.Position.Y), null, Color.White, 0f, new Vector2(25, 25), 1f, SpriteEffects.FlipHorizontally, 0f);
                }

                menuEntry.Draw(this, isSelected, gameTime);
            }

            //Adding the banner behind the menu items
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            spriteBatch.Draw(menuBanner, titlePosition, null, Color.White, 0f,
                   new Vector2(menuBanner.Width / 2, menuBanner.Height / 2), 1f, SpriteEffects.None, 0f);

          
            if(game.MyTrialMode)
            {
                spriteBatch.DrawString(game.textureLoader.fonts.Hobo14, "Trial Mode", new Vector2(200, 600), Color.White);
            }

            // The version string is always drawn, whether or not trial mode is on.
            spriteBatch.DrawString(game.textureLoader.fonts.Hobo14, game.gameVersion , new Vector2(1000, 600), Color.White);
            spriteBatch.End();
        }
    }
}
