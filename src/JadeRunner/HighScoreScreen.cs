/*
 * Shows the top ten saved high scores and, when a score was just earned, lets the player sign it
 * with the system on-screen keyboard. HandleInput sets KeyboardRequested on the menu X input. Each
 * Update then calls UpdateKeyboard, which opens the keyboard and, on a later frame, reads the
 * finished result, cleans the name, stores it through SaveGame.UpdateHighScore and asks the game
 * to save. Draw highlights the row matching the new score. Backing out either starts gameplay
 * again or just closes the screen, depending on the inLevel flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;


namespace JadeRunner
{
    internal class HighScoreScreen : MenuScreen
    {
        // For Keyboard Input
        IAsyncResult KeyboardResult;
        /// <summary>
        /// Set by HandleInput and cleared once the keyboard result is stored; while true,
        /// UpdateKeyboard drives the prompt every frame.
        /// </summary>
        public bool KeyboardRequested;

        /// <summary>
        /// The score just earned, or null when the table is only being viewed; null disables
        /// signing and hides the prompt line.
        /// </summary>
        HighScore newHS;

        /// <summary>
        /// True when opened from a level, so backing out starts a fresh gameplay session instead of
        /// returning to the screen underneath.
        /// </summary>
        bool inLevel;

        public HighScoreScreen(Game1 game, HighScore newHS, bool inLevel)
            : base("High Scores", game)
        {
            this.newHS = newHS;
            this.inLevel = inLevel;

            // Back.
            MenuEntry backMenuEntry = new MenuEntry("Back");
            // Selecting Back runs the same OnCancel override as the cancel button, so both paths
            // behave alike.
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(backMenuEntry);

        }


        protected override void OnCancel(PlayerIndex playerIndex)
        {
            if(inLevel)
            {
                game.gameAudio.playSound("MenuPlay");
                // Instead of exiting to the screen below, this loads a new GameplayScreen through
                // the loading screen, sets the state to Play and starts the level.
                LoadingScreen.Load(ScreenManager, true, playerIndex,

                                new GameScreen[] { new GameplayScreen(game) });
                game.gameState = GameState.Play;
                   
                game.StartLevel();
            }
            else
            {
                ExitScreen();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Runs every frame so the asynchronous keyboard prompt can be opened once and its
            // result collected when it completes.
            UpdateKeyboard(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuX(ControllingPlayer, out playerIndex))
            {
                // Only a freshly earned score can be signed; when the table is only being viewed,
                // X does nothing.
                if(newHS != null)
                {
                    KeyboardRequested = true;
                }
            }
             
            // Base handling still runs, so navigation and select/cancel keep working alongside the
            // X check.
            base.HandleInput(input);
        }
        
        /// <summary>
        /// Two-step asynchronous flow: with a request pending, the prompt opens only if none is
        /// outstanding and the Guide is hidden. Later calls wait until the result reports
        /// completion and then end the prompt. While the prompt stays open, nothing happens.
        /// </summary>
        private void UpdateKeyboard(GameTime gameTime)
        {

            // We won't do this update, until we've handled a trigger action
            if (KeyboardRequested)
            {

                // No keyboard prompt and no keyboard input yet?
                if (this.KeyboardResult == null && !Guide.IsVisible)
                {
                    // Guide values
                    string title = "Name";
                    string description = "Sign your high score";
                    string defaultString = "";

                    // Request display of the keyboard
                    KeyboardResult = Guide.BeginShowKeyboardInput(
                        game.gameInput.gamePlayerIndex, title, description, defaultString, null, null);   
                }

                // Otherwise, keyboard option we have a keyboard request and 
                // we have a "result", check for the response
                else if (this.KeyboardResult != null && this.KeyboardResult.IsCompleted)
                {
                    // Obtain the result of the gamer tag entry
                    newHS.GamerName = DrawPrimitives.CleanNameString(Guide.EndShowKeyboardInput(this.KeyboardResult));
                    // The cleaned name goes into newHS before the update, so the saved list holds
                    // the signed entry; the write itself waits for whatever reads
                    // GameSaveRequested.
                    game.mySaveGame = SaveGame.UpdateHighScore(game.mySaveGame, newHS);
                    game.GameSaveRequested = true;
                    // Clearing both fields returns to idle; newHS stays set, so pressing X again
                    // opens a new prompt to rename the same score.
                    KeyboardResult = null;
                    KeyboardRequested = false;
                }

            }


        }

        public override void Draw(GameTime gameTime)
        {
            // Draws only while fully active; during transitions on or off this screen draws
            // nothing of its own.
            if(ScreenState == ScreenState.Active)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont hobo14 = game.textureLoader.fonts.Hobo14;
                SpriteFont hobo18 = game.textureLoader.fonts.Hobo18;

                spriteBatch.Begin();

                spriteBatch.Draw(game.textureLoader.backgroundTextures.HighScoreBG1, new Vector2(0, 0), Color.White);

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "High Scores", new Vector2(550, 45),
                       Color.Red, Color.Black, new Vector2(0, 0), 1f);

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "Name", new Vector2(330, 100),
                    Color.Red, Color.Black, new Vector2(0, 0), 1f);
                                
                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "Time", new Vector2(570, 100),
                       Color.Red, Color.Black, new Vector2(0, 0), 1f);

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "Score", new Vector2(800, 100),
                       Color.Red, Color.Black, new Vector2(0, 0), 1f);

                // Rows start here and step down 40 pixels each; every column is an offset from
                // this row position.
                Vector2 position = new Vector2(240, 130);

                int count = 1;
                Color color;
                foreach (HighScore hs in game.mySaveGame.HighScoreList)
                {
                    // Only the first ten entries are drawn; count stops at 11, and the loop walks
                    // the rest of the list without output.
                    if (count <= 10)
                    {
                        color = Color.White;
                        // The row that compares equal to newHS gets the selection bar and gold
                        // text; a new score below tenth place is never shown, so nothing is
                        // highlighted.
                        if (SaveGame.CompareHighScores(hs, newHS) == 0)
                        {
                            spriteBatch.Draw(game.textureLoader.hudTextures.HighScoreSelectionBar, position + new Vector2(0, 10), Color.White);
                            color = Color.Gold;
                        }

                        DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, count.ToString() + ".", position + new Vector2(25, 15), color, Color.Black, new Vector2(0, 0), 1f);
                        DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, hs.GamerName, position + new Vector2(90, 15), color, Color.Black, new Vector2(0, 0), 1f);
                        DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, hs.DateTime, position + new Vector2(330, 15), color, Color.Black, new Vector2(0, 0), 1f);
                        DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, hs.Score.ToString(), position + new Vector2(560, 15), color, Color.Black, new Vector2(0, 0), 1f);

                        position.Y += 40;
                        count++;
                    }
                }
                // The signing hint appears only when there is a new score to sign.
                if (newHS != null)
                {
                    DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "X - Custom Name A - Confirm", 
                        new Vector2(500, 550), Color.LightBlue, Color.Black, new Vector2(0, 0), 1f);
                }

                spriteBatch.End();

            }
        }



    }
}
