using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace JadeRunner
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {

        //These are the required variables of every game that uses its own graphics
        //Specifically, it is based on the technique of having a specific source bufer being projected on the screen every 30 Hz.
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        //These variables take care of the different screens of the game.
        public ScreenManager screenManager;	//The screen manager is used everywhere pretty much.
        public Loader textureLoader;		//This class houses all of the game textures.
        public GameState gameState;			//This takes care of either the menu or actually playing the game.

        //These are the essential classes that are needed EVERYWHERE in the game.
        public GameInput gameInput;		//Anywhere that needs to know about inputs (from any input device) uses this class. The button status is set in Game1.Update.
        public GameAudio gameAudio;		//Anywhere that needs sound uses this class. The sfx and music are loaded in via Game1.LoadContent
        public GameOptions gameOption;	//The game options: music volume, sfx volume, vibrate levels, etc. are found here. These settings are carried across the entire game!

        //These are currently debugging/testing vars.
        public Texture2D WhitePixel;
        public Texture2D BlockTexture;
        public Texture2D SquareTexture;

        public Achievements achievements;	//These are the achievements. Straightforward checking and setting
        public Level level;					//Where all of the active gameplay going on belongs here.

        public SaveGame.SaveGameData mySaveGame;

        //These are the required vars for the save device
        public string gameVersion = "v1.1";
        private IAsyncResult result;
        private StorageDevice device;

        //This takes care of vibrate commands.
        //It is a class instance that houses the ongoing vibrations in the game. If there are no ongoing vibrations, then it does not check GamePads in this class's Update function. Come check this out.
        public Rumble rumble;

        //A Random class instance, bc RNJesus loves random too. Seeded by default.
        public Random r = new Random();

        //Are we on the final splash screen?
        public bool CompletedSplashScreen = false;

        /*
         * These will be common between every project that uses save data!
         */
        public bool GameSaveRequested = false;
        public bool GameLoadRequested = false;

        //These are trial mode vars
        public bool MyTrialMode;
        private TrialModeCounter trialModeCounter;

        public Game1(string[] args)
        {
            // The argument is compared case-insensitively. Only this path creates
            // trialModeCounter, and Update then prefers it over Guide.IsTrialMode.
            if (args != null && args.Length > 0 && args[0].ToLower() == "trial")
            {
                // For this DEMO we activate trial mode simulation. To test simulation mode put "trial" in the command line when running this game from the Windows/XNA IDE.
                Guide.SimulateTrialMode = true;
                Components.Add(trialModeCounter = new TrialModeCounter(this));
            }

            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // This allows us to get gamer services....
            // Sometimes the below pops up an error dialog (when signed out and out of network range)
            // Even if we catche it, it still pops up the dialog error.
            Components.Add(new GamerServicesComponent(this));

            gameInput = new GameInput(this);
            gameOption = new GameOptions();
            // The audio takes the options by reference, so volume changes made through gameOption
            // reach it.
            gameAudio = new GameAudio(Services, ref gameOption);

            gameState = GameState.Menu;
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Start with empty save data so every screen has lists to read before storage is
            // chosen. GameLoadRequested makes the first completed storage selection load rather
            // than only save.
            mySaveGame = new SaveGame.SaveGameData(new List<HighScore>(),new List<UserData>(),0,new List<PowerupType>(),new AchievementData());
            GameLoadRequested = true;

            //Start with this always.
            rumble = new Rumble();

            achievements = new Achievements(this);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //test this shit out yo.
            WhitePixel = Content.Load<Texture2D>("Test/WhitePixel");
            BlockTexture = Content.Load<Texture2D>("Test/Block");
            SquareTexture = Content.Load<Texture2D>("Test/square");

            textureLoader = new Loader(this);

            //Get into the splash screens as soon as the content is loaded.
            screenManager.AddScreen(new ValroRaLogoScreen(this), null);
        }

        /*
         * This function starts the level. It is called in the LoadingScreen class.....
         */
        public void StartLevel()
        {
            gameAudio.playLevelMusic();
            level = new Level(this);
        }

        /*
         * This function retries the level. It is called in the loadingscreen class.....
         */
        public void RetryLevel()
        {
            level = new Level(this);
        }

        /*
         * This function opens the EndLevelScreen and checks for a high score...
         */
        public void ShowEndLevel()
        {
            // This must run while level is still set. EndLevelScreen reads game.level in its
            // constructor, so ShowEndLevel has to come before EndGame.
            HighScore newHS = new HighScore(gameInput.playerName, DateTime.Now.ToShortDateString(),level.score.score);
            // The screen checks for a high score in its constructor, against a list that does not
            // yet hold this run's score. Moving AddHighScore above this line would make it compare
            // against a list that already contains the score.
            screenManager.AddScreen(new EndLevelScreen(this,newHS), null);

            // Butterflies collected in the run add to the saved total, which persists across runs.
            mySaveGame.butterflys += level.score.BFly;
            mySaveGame = SaveGame.AddHighScore(mySaveGame, newHS);

            achievements.CheckHighScore(mySaveGame.HighScoreList.Count);

            // The write happens later, in UpdateSaveGame, and only once the splash screens are
            // done.
            GameSaveRequested = true;

            gameState = GameState.Menu;
        }

        /*
         * This function goes to the menu....
         */
        public void EndGame()
        {
            level = null;
            gameState = GameState.Menu;
        }

        /*
         * This sets the gametag of the player
         */
        public void SaveGamerTag(PlayerIndex playerIndex)
        {
            //Get my signed in gamer....
            SignedInGamer signedInGamer = Gamer.SignedInGamers[playerIndex];

            // There is no signed-in gamer at that index when no profile is signed in there. The
            // name then falls back to "Player " plus the index, and that name also keys the saved
            // gamer data.
            if (signedInGamer != null)
            {
                GamerProfile myProfile = signedInGamer.GetProfile();

                gameInput.playerName = signedInGamer.Gamertag;
            }
            else
            {
                gameInput.playerName = "Player " + gameInput.gamePlayerIndex;
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /*
         * This is what happens when a player actually purchases the game....
         */
        public void PurchaseGame(PlayerIndex playerIndex)
        {
            if (MyTrialMode)
            {
                try
                {
                    // If the player is not signed in to Live, the sign-in guide is opened before
                    // the marketplace. Any exception from either Guide call is swallowed, so the
                    // game keeps running and no store opens.
                    if (Gamer.SignedInGamers[playerIndex] == null || !Gamer.SignedInGamers[playerIndex].IsSignedInToLive)
                        GamerSignIn();

                    Guide.ShowMarketplace(playerIndex);
                }
                catch (Exception e) { }
            }
        }

        /*
         * This is for gamer sign-in in situations where we need it.....
         */
        public void GamerSignIn()
        {
            try
            {
                // One sign-in pane, online profiles only.
                Guide.ShowSignIn(1, true);
            }
            catch (Exception e) { }
        }

        /*
         * This function clears all of the save data....
         */
        public void ClearSaveData()
        {
            // Replace the data with empty lists and zero butterflies. Achievements are resynced
            // from the empty data, and a save is requested so storage gets overwritten too.
            mySaveGame = new SaveGame.SaveGameData(new List<HighScore>(),new List<UserData>(),0, new List<PowerupType>(),new AchievementData());
            achievements.SynchAchievements();
            GameSaveRequested = true;
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // For testing
            if (trialModeCounter != null)
                MyTrialMode = trialModeCounter.IsTrialMode;
            else
                MyTrialMode = Guide.IsTrialMode;
            
            // Rumble, audio, input and the save logic run in every game state. The level only
            // runs in Play.
            rumble.Update(gameTime,gameInput.gamePlayerIndex);

            gameAudio.Update(gameTime);

            // Storage work waits for the splash screens, so the device selector never opens over
            // them.
            if (CompletedSplashScreen)
                UpdateSaveGame(gameTime);
            
            // Input is read in every state, so a key still held from a menu is no new press when
            // play starts. The level only runs in Play.
            gameInput.getInput(gameTime);
            if (gameState == GameState.Play)
            {
                if (level != null)
                    level.Update(gameTime);
            }

            // This updates the components, including the ScreenManager, which handles menu input
            // itself.
            base.Update(gameTime);
        }

        /*
         * Updates the game saving depending on conditions 
         */
        private void UpdateSaveGame(GameTime gameTime)
        {
            //If the Save Game device is not ready, and the guide is not up, and we are not saving......
            //Open the guide to handle this....
            if (result == null && !Guide.IsVisible && !GameSaveRequested)
            {
                try
                {
                    GameSaveRequested = true;
                    // If starting the selector throws, both values are reset, so it is tried again
                    // on the next frame.
                    result = StorageDevice.BeginShowSelector(null, null);
                }
                catch
                {
                    result = null;
                    GameSaveRequested = false;
                }
            }

            try
            {
                //If we have a result, we are either attempting to save or load......
                if (result != null)
                {
                    //Load the game data.....
                    if (GameLoadRequested && result.IsCompleted)
                    {
                        // EndShowSelector is called only once per result. After that the stored
                        // device is reused.
                        if (device == null)
                            device = StorageDevice.EndShowSelector(result);

                        // With no device or a disconnected one, the load is skipped. The flag is
                        // still cleared, so it is not retried.
                        if (device != null && device.IsConnected)
                        {
                            //Load game from memory....
                            mySaveGame = SaveGame.LoadGameFromMemory(device);
                            // The loaded data is narrowed to the current playerName. When a load
                            // and a save are both pending, the load runs first in the same pass,
                            // so the save writes loaded data instead of the empty initial data.
                            mySaveGame = SaveGame.GetGamerTagData(mySaveGame, gameInput.playerName);

                            achievements.SynchAchievements();
                        }

                        GameLoadRequested = false;
                        // A cancelled selector gives no device: the result is dropped, so it is not
                        // ended twice, and the selector opens again for the save.
                        if (device == null)
                        {
                            result = null;
                            GameSaveRequested = false;
                        }
                    }

                    if (GameSaveRequested && result.IsCompleted)
                    {
                        if (device == null)
                            device = StorageDevice.EndShowSelector(result);

                        if (device != null && device.IsConnected)
                        {
                            //Save Game to memory
                            mySaveGame = SaveGame.AddGamerTagData(mySaveGame, gameInput.playerName);
                            SaveGame.SaveGameToMemory(device, mySaveGame);
                        }

                        // The request is cleared even when nothing was written, so a save without
                        // a connected device is dropped. Without a device the selector opens again.
                        GameSaveRequested = false;
                        if (device == null)
                            result = null;
                    }
                }
            }
            //Exception caught here to prevent the game from crashing. If there is some kind of odd exception, reset the result and attempt to save later.
            //This caused an unhandled exception on my 360. I don't know what happened but it needs to NOT crash here.
            catch (Exception e)
            {
                // Both pending requests are dropped. result and device stay set, so the selector
                // is not reopened, and the next request reuses them.
                GameLoadRequested = false;
                GameSaveRequested = false;
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The level is drawn in its own batch before base.Draw, so screens from the
            // ScreenManager draw on top of it.
            GraphicsDevice.Clear(Color.White);

            spriteBatch.Begin();

            if (level != null)
                level.Draw(gameTime,spriteBatch);

            spriteBatch.End();
            base.Draw(gameTime);
        }

    }
}
