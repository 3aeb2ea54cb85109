/*
 * Hosts gameplay as a screen in the screen manager and watches for pause requests, opening a pause
 * menu over itself and switching the game state to Menu when one arrives.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    class GameplayScreen : GameScreen
    {
        public Game1 game;

        public GameplayScreen(Game1 game)
        {
            this.game = game;
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // Resets the game's elapsed time after loading, so the time spent loading is not
            // treated as one long frame that the game loop must catch up on.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up the input values for the active player.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // They pressed pause, so toggle the pause menu.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // A controller that was connected last frame and is disconnected now counts as a pause
            // request, just like the pause input itself.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(game), ControllingPlayer);
                game.gameState = GameState.Menu;
            }
        }
    }
}
