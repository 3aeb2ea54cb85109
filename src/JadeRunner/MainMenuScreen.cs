/*
 * Builds the main menu's entries, routes each selection to the screen or action it opens, and
 * draws the title, the entries and the selection markers. SetMenu rebuilds the list from scratch.
 * Update keeps the list in step with trial status by dropping the purchase entry once the game
 * leaves trial mode, and advances each entry's animation. Choosing Play hands off to a loading
 * screen and starts the level, while Exit and cancel both go through a confirmation box before the
 * game closes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Initialization

        public TimeSpan Timer;
        /// <summary>
        /// Kept as a field so Update can find and remove this entry when trial mode ends.
        /// </summary>
        public MenuEntry PurchaseMenuEntry;
        public float IntroTime = 1f;
        public float OutroTime = 1f;
        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen(Game1 game) : base("Main Menu",game)
        {
            SetMenu();
        }

        /// <summary>
        /// Clears MenuEntries before adding, so a second call rebuilds the list rather than
        /// duplicating entries. The order of the Add calls is the on-screen order.
        /// </summary>
        public void SetMenu()
        {
            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("Play");
            MenuEntry HowToPlayMenuEntry = new MenuEntry("How to Play");
            MenuEntry storeMenuEntry = new MenuEntry("Store");
            MenuEntry highscoresMenuEntry = new MenuEntry("High Scores");
            MenuEntry achievementsMenuEntry = new MenuEntry("Awardments");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            PurchaseMenuEntry = new MenuEntry("Purchase Game");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            
            playGameMenuEntry.Selected += LevelEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            storeMenuEntry.Selected += UpgradeMenuEntrySelected;
            HowToPlayMenuEntry.Selected += ControlsEntry_Selected;            
            highscoresMenuEntry.Selected += HighScoresSelected;
            achievementsMenuEntry.Selected += AwardmentsSelected;
            creditsMenuEntry.Selected += creditsMenuEntry_Selected;
            PurchaseMenuEntry.Selected += PurchaseSelected;
            // Exit shares the cancel path, so it asks for confirmation instead of quitting at
            // once.
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Clear();

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(HowToPlayMenuEntry);
            MenuEntries.Add(storeMenuEntry);
            MenuEntries.Add(highscoresMenuEntry);
            MenuEntries.Add(achievementsMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            // Purchase is listed only in trial mode with a gamer signed in on gameInput's player
            // index; otherwise Exit follows Credits directly.
            if (game.MyTrialMode && Gamer.SignedInGamers[game.gameInput.gamePlayerIndex] != null)
            {
                MenuEntries.Add(PurchaseMenuEntry);
            }
            MenuEntries.Add(exitMenuEntry);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            
            // Checked on every update, so once trial mode ends the Purchase entry disappears
            // without the menu being rebuilt.
            if (!game.MyTrialMode)
            {
                if (MenuEntries.Contains(PurchaseMenuEntry))
                {
                    MenuEntries.Remove(PurchaseMenuEntry);
                }
            }
            // The shared rotation value advances by 0.1 on each update, independent of elapsed
            // time.
            selectedRotation += 0.1f;
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // An entry counts as selected only while this screen is active, so the highlight
                // stops whenever another screen has focus.
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntries[i].Update(this, isSelected, gameTime);
            }

        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        private void LevelEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The loading screen is queued first; then, in this same call, the state switches to
            // Play and the level starts.
            game.gameAudio.playSound("MenuPlay");
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new GameplayScreen(game));
            
            game.gameState = GameState.Play;
            game.StartLevel();
        }

        private void ControlsEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Each of these handlers pushes its screen on top of this menu and leaves the menu in
            // place underneath.
            ScreenManager.AddScreen(new ControlsScreen(game), e.PlayerIndex);
        }

        void creditsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(game), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the User selects Options in the menu.
        /// </summary>
        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(game), e.PlayerIndex);
        }

        private void UpgradeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new StoreScreen(game, false), e.PlayerIndex);
        }

        private void HighScoresSelected(object sender, PlayerIndexEventArgs e)
        {
            // High scores are opened here with null and false, the same screen type reached from
            // elsewhere with other arguments.
            ScreenManager.AddScreen(new HighScoreScreen(game, null, false), e.PlayerIndex);
        }

        private void AwardmentsSelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new AchievementsScreen(game), e.PlayerIndex);
        }

        private void PurchaseSelected(object sender, PlayerIndexEventArgs e)
        {
            game.PurchaseGame(e.PlayerIndex);
            // The title screen is added with no controlling player, and this menu then exits
            // instead of staying underneath it.
            ScreenManager.AddScreen(new TitleScreen(game), null);
            ExitScreen();
        }


        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the sample.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Only Accepted is subscribed, so declining the box triggers nothing from this menu.
            game.gameAudio.playSound("MenuQuit");
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit the game?");

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        private void ConfirmPurchaseMessageBox(object sender, PlayerIndexEventArgs e)
        {
            game.PurchaseGame(e.PlayerIndex);            
        }

        /// <summary>
        /// Event handler for when the user selects Yes on the "main menu exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Closing goes through the screen manager's Game reference, which ends the whole
            // program.
            ScreenManager.Game.Exit();
        }

        void ConfirmResetMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            
        }

        #endregion

        #region Draw
        /// <summary>
        /// Draws the main menu screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Entry positions are refreshed before drawing so the butterfly markers use this
            // frame's entry Y values.
            UpdateMenuEntryLocations();

            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            spriteBatch.Begin();

            // The title is centred horizontally at a height of 180; a viewport 1280 pixels wide
            // gives an x of 640.
            Vector2 title = new Vector2(graphics.Viewport.Width / 2, 180);

            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(192, 192, 192) * TransitionAlpha;
            Texture2D titleTexture = game.textureLoader.hudTextures.TitleSmall;
            // Entries are drawn before the title texture, so the title appears on top wherever the
            // two overlap.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                bool isSelected = IsActive && (i == selectedEntry);
                if (isSelected)
                {
                    // Markers sit one title-texture width either side of the title's centre line,
                    // at the selected entry's height. The origin (25, 25) centres each marker;
                    // with title.X at 640 and a 400-pixel-wide texture, they land at 240 and 1040,
                    // with the right one mirrored.
                    spriteBatch.Draw(game.textureLoader.hudTextures.ShopBFly, new Vector2(title.X - titleTexture.Width, menuEntry.Position.Y), null, Color.White, 0, new Vector2(25, 25), 1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(game.textureLoader.hudTextures.ShopBFly, new Vector2(title.X + titleTexture.Width, menuEntry.Position.Y), null, Color.White, 0, new Vector2(25, 25), 1f, SpriteEffects.FlipHorizontally, 0); 
                }
                menuEntry.Draw(this, isSelected, gameTime);
            }

            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // The origin is half the texture's size, so the title is centred on (title.X, 180)
            // rather than hanging from its corner.
            spriteBatch.Draw(titleTexture, title,
                             null, Color.White, 0,
                             new Vector2(titleTexture.Width / 2, titleTexture.Height / 2), 1f, SpriteEffects.None, 0);

            // The trial label and the version string use fixed pixel positions, not positions
            // taken from the viewport size.
            if (game.MyTrialMode)
                spriteBatch.DrawString(game.textureLoader.fonts.Hobo14, "Trial Mode",
                                       new Vector2(200, 600), Color.White);

            spriteBatch.DrawString(game.textureLoader.fonts.Hobo14, game.gameVersion,
                                                   new Vector2(1000, 600), Color.White);

            spriteBatch.End();
        }
        #endregion
    }
}
