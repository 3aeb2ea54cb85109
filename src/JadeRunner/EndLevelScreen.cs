using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    /// <summary>
    /// The end level screen comes up over the top of the game,
    /// showing the results and giving the player options to retry, shop or quit.
    /// </summary>
    class EndLevelScreen : MenuScreen
    {
        Game1 game;
        bool isHighScore;
        HighScore newHS;
        int score;
        int bFly;
        int dist;

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public EndLevelScreen(Game1 game, HighScore newHS)
            : base("End Game", game)
        {
            this.game = game;
            this.newHS = newHS;

            // These values are copied now because game.level is set to null by EndGame when any
            // menu option is chosen. Draw reads only these copies.
            score = game.level.score.score;
            bFly = game.level.score.BFly;
            dist = game.level.score.dist;

            //Check for a new high score. So simple now that everything is handled in the savegame...
            isHighScore = SaveGame.CheckHighScore(game.mySaveGame, newHS);
            if (isHighScore)
            {
                game.gameAudio.playSound("MenuHighScore");
            }

            // Create our menu entries.
            MenuEntry RetryGameMenuEntry = new MenuEntry("Retry");
            MenuEntry Store = new MenuEntry("Store");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit");

            // Hook up menu event handlers.
            RetryGameMenuEntry.Selected += RetryEntry_Selected;
            Store.Selected += StoreEntry_Selected;
            quitGameMenuEntry.Selected += QuitEntry_Selected;

            // Add entries to the menu.
            MenuEntries.Add(RetryGameMenuEntry);
            MenuEntries.Add(Store);
            MenuEntries.Add(quitGameMenuEntry);
        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // With a high score, the HighScoreScreen is loaded last so it sits above the main
            // menu. Retry passes true instead of false.
            if (isHighScore)
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new BackgroundScreen(game), new MainMenuScreen(game), new HighScoreScreen(game, newHS, false));
            else
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new BackgroundScreen(game), new MainMenuScreen(game));

            // This clears the level after the next screens are queued. gameState is already Menu
            // from ShowEndLevel.
            game.EndGame();
        }

        /// <summary>
        /// Event handler for when the Store menu entry is selected.
        /// </summary>
        void StoreEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Only the high-score path stacks the main menu under the store.
            if (isHighScore)
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new BackgroundScreen(game), new MainMenuScreen(game), new StoreScreen(game,true), new HighScoreScreen(game, newHS, false));
            else
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new BackgroundScreen(game), new StoreScreen(game,true));

            game.EndGame();
        }

        /// <summary>
        /// Event handler for when the Retry menu entry is selected.
        /// </summary>
        void RetryEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // With a high score, neither gameState nor the level is reset here. Without one, the
            // level restarts at once, without StartLevel's music call.
            if (isHighScore)
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new HighScoreScreen(game, newHS, true));
            else
            {
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(game));
                // Game1.Update only feeds input and updates the level while the state is Play.
                game.gameState = GameState.Play;
                game.RetryLevel();
            }
        }

        /// <summary>
        /// Responds to user pressing the back button by returning to the main menu.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Back behaves like Quit but never shows the high score screen.
            LoadingScreen.Load(ScreenManager, true, playerIndex, new BackgroundScreen(game), new MainMenuScreen(game));
            game.EndGame();
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the end game screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Update menu entry locations.
            if (IsActive)
            {
                //Get our base stuff....
                UpdateMenuEntryLocations();
                GraphicsDevice graphics = ScreenManager.GraphicsDevice;
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                // Positions are absolute pixels on the 1280x720 back buffer.
                Vector2 pos = new Vector2(530,230);

                spriteBatch.Begin();

                //Primitive Texture
                spriteBatch.Draw(game.textureLoader.hudTextures.PopUpBox, new Vector2(400,220), Color.White);

                DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo28, "Game Over", pos, Color.White, Color.Black, new Vector2(0, 0), 1.0f);
                pos.Y += game.textureLoader.fonts.Hobo28.LineSpacing;

                //Calculates and displays your final score
                Color myColor = Color.White;

                if (isHighScore)
                    myColor = Color.Gold;

                DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo18, "Final Score: " + score, pos, myColor, Color.Black, new Vector2(0, 0), 1.0f);
                pos.Y += game.textureLoader.fonts.Hobo18.LineSpacing;

                DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo14, dist.ToString() + " ft.", pos, Color.LightGreen, Color.Black, new Vector2(0, 0), 1.0f);
                Vector2 sizeDist = game.textureLoader.fonts.Hobo14.MeasureString(dist.ToString() + " ft.");

                //Primitive Texture
                spriteBatch.Draw(game.textureLoader.hudTextures.ShopBFly, new Vector2(pos.X + sizeDist.X + 10, pos.Y - 15), Color.White);
                DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo14, bFly.ToString(), new Vector2(pos.X + sizeDist.X + 60, pos.Y), Color.LightPink, Color.Black, new Vector2(0, 0), 1.0f);

                pos.Y += game.textureLoader.fonts.Hobo18.LineSpacing;

                //set it back to normal
                pos.X = 630;
                Vector2 menuPos = pos + new Vector2(0, 25);
                for (int i = 0; i < menuEntries.Count; i++)
                {
                    MenuEntry menuEntry = menuEntries[i];

                    bool isSelected = IsActive && (i == selectedEntry);

                    if (isSelected)
                        spriteBatch.Draw(game.textureLoader.hudTextures.SelectionBar, menuPos, null, Color.White, 0, new Vector2(game.textureLoader.hudTextures.SelectionBar.Width / 2, game.textureLoader.hudTextures.SelectionBar.Height / 2), 1, SpriteEffects.None, 0);

                    Vector2 size = game.textureLoader.fonts.Hobo18.MeasureString(menuEntry.Text);
                    Vector2 origin = new Vector2(size.X / 2, size.Y / 2);
                    DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo18, menuEntry.Text, menuPos, Color.White, Color.Black, origin, 1.0f);

                    // Each entry is spaced by the selection bar height, so the bar covers exactly
                    // one entry.
                    menuPos.Y += game.textureLoader.hudTextures.SelectionBar.Height;
                }

                spriteBatch.End();
            }
        }

        #endregion
    }
}
