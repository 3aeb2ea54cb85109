using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace JadeRunner
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen(Game1 game) : base("Paused",game)
        {
            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry UpgradeGameMenuEntry = new MenuEntry("Upgrade");
            MenuEntry optionsGameMenuEntry = new MenuEntry("Options");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");
            
            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            UpgradeGameMenuEntry.Selected += UpgradeMenuEntrySelected;
            optionsGameMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            
            
            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(optionsGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        /// <summary>
        /// Options opens on top of the pause menu, which stays underneath and resumes when Options
        /// closes.
        /// </summary>
        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(game), e.PlayerIndex);
        }


        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(
                              "Are you sure you want to quit this game?");
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;
            // The confirmation is tied to ControllingPlayer, not to e.PlayerIndex of the entry
            // that was chosen.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The sound plays first. Then the background and main menu are queued on the loading
            // screen, and only after that is the running game ended.
            game.gameAudio.playSound("MenuExitPause");
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new BackgroundScreen(game),
                               new MainMenuScreen(game));
            game.EndGame();


            // Same loading procedure as used in many other places,
            // but here we can also specify e.PlayerIndex to tell
            // the loading screen which player triggered the loading
            // process, so it can display a "Waiting For Players" UI.
            
        }

        /// <summary>
        /// Resume closes the pause menu; the popup puts the game back in Play as it closes.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.AddScreen(new FadePopupWindow("Get Ready!", 1f, game), playerIndex);
            ExitScreen();
        }

        void UpgradeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }

        #endregion
    }
}
