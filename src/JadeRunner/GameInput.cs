/*
 * Polls gamepad, keyboard and mouse and turns them into two movement axes and four named button
 * actions. getInput must run once per frame: it copies the current states into the Last fields
 * before reading new ones, so the new-press checks compare against the previous call. Each
 * ButtonMap is then told whether it was newly pressed, held or released. GameConstants, also in
 * this file, holds shared static layout and tuning values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    public class GameInput
    {
        private const float MoveStickScale = 1.0f;
        public Game1 game;
        /// <summary>
        /// Pad read by getInput through gamePlayerIndex; the keyboard and mouse are read without
        /// it.
        /// </summary>
        private PlayerIndex playerIndex;
        public PlayerIndex gamePlayerIndex
        {
           get
           {
               return playerIndex;
           }
           set
           {
               playerIndex = value;
           }
        }
        public string playerName;
        
        public GamePadState currentGamePadState;
        public KeyboardState currentKeyboardState;
        
        KeyboardState LastKeyboardStates;
        GamePadState LastGamePadStates;
        
        public MouseState currentMouseState;
        MouseState LastMouseState;
        public Vector2 mousePos;
        
        /// <summary>
        /// Ranges from -1 to 1; these hold stick values unless an arrow key overrides them.
        /// </summary>
        public float HMovement;
        public float VMovement;

        public ButtonMap JumpButton;
        public ButtonMap SelectLeftButton;
        public ButtonMap SelectRightButton;
        public ButtonMap ActivateButton;

        public GameInput(Game1 game)
        {
            this.game = game;
            MapButtons1();
        }
        
        /// <summary>
        /// Default bindings: each action gets one key and one pad button.
        /// </summary>
        public void MapButtons1()
        {
            JumpButton = new ButtonMap("Jump", Keys.Space, Buttons.A);
            SelectLeftButton = new ButtonMap("SelectLeft", Keys.Z, Buttons.LeftShoulder);
            SelectRightButton = new ButtonMap("SelectRight", Keys.X, Buttons.RightShoulder);
            ActivateButton = new ButtonMap("Activate", Keys.Enter, Buttons.Start);
        }

        /// <summary>
        /// Order matters here: the Last states are copied before the new reads, so a press counts
        /// as new only on the first frame it appears. A second call in the same frame would make
        /// every held input look old.
        /// </summary>
        public void getInput(GameTime GT)
        {
            //setting previous input
            LastKeyboardStates = currentKeyboardState;
            LastGamePadStates = currentGamePadState;
            LastMouseState = currentMouseState;
            
            //getting current input
            currentGamePadState = GamePad.GetState(gamePlayerIndex);
            currentKeyboardState = Keyboard.GetState();
            currentMouseState = Mouse.GetState();
            
            //horizontal/vertical controls
            HMovement = currentGamePadState.ThumbSticks.Left.X * MoveStickScale;
            // Stick Y is negated so that down is positive. The arrow keys then override the stick:
            // if Up and Down are both held, Up wins because it is checked later, and Right wins
            // over Left for the same reason.
            VMovement = currentGamePadState.ThumbSticks.Left.Y * -1 * MoveStickScale;
            if (currentKeyboardState.IsKeyDown(Keys.Down)) VMovement = 1.0f;
            if (currentKeyboardState.IsKeyDown(Keys.Up)) VMovement = -1.0f;
            if (currentKeyboardState.IsKeyDown(Keys.Left)) HMovement = -1.0f;
            if (currentKeyboardState.IsKeyDown(Keys.Right)) HMovement = 1.0f;

            //defined buttons
            updateButton(JumpButton,GT);
            // Every mapped action is refreshed on every poll, including ones not used this frame,
            // so none is left holding a stale state.
            updateButton(SelectLeftButton,GT);
            updateButton(SelectRightButton,GT);
            updateButton(ActivateButton,GT);
            
        }

        /// <summary>
        /// A new press on any device takes priority. Otherwise a hold on any device counts as
        /// Press, and Release is sent only when nothing is down.
        /// </summary>
        public void updateButton(ButtonMap butt, GameTime GT)
        {
            if (IsNewButtonPress(butt.B) || IsNewKeyPress(butt.K) || IsNewMouseButtonPress(butt.M)) { butt.NewPress(GT); }
            else if (currentGamePadState.IsButtonDown(butt.B) || currentKeyboardState.IsKeyDown(butt.K) || IsMouseButtonPress(butt.M)) { butt.Press(GT); }
            else { butt.Release(GT); }
        }

        public bool IsNewKeyPress(Keys key)
        {
            return (currentKeyboardState.IsKeyDown(key) && LastKeyboardStates.IsKeyUp(key));
        }

        public bool IsNewButtonPress(Buttons button)
        {
            return (currentGamePadState.IsButtonDown(button) && LastGamePadStates.IsButtonUp(button));
        }

        /// <summary>
        /// Only the left and right buttons are tracked; None and any other value never count as
        /// pressed.
        /// </summary>
        public bool IsNewMouseButtonPress(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.None:
                    return false;
                case MouseButton.LeftButton:
                    return (currentMouseState.LeftButton == ButtonState.Pressed && LastMouseState.LeftButton == ButtonState.Released);
                case MouseButton.RightButton:
                    return (currentMouseState.RightButton == ButtonState.Pressed && LastMouseState.RightButton == ButtonState.Released);
                default:
                    return false;
            }
        }
        public bool IsMouseButtonPress(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.None:
                    return false;
                case MouseButton.LeftButton:
                    return currentMouseState.LeftButton == ButtonState.Pressed;
                case MouseButton.RightButton:
                    return currentMouseState.RightButton == ButtonState.Pressed;
                default:
                    return false;
            }
        }

    }
    /// <summary>
    /// These are plain public static fields rather than constants, so any code can change them at
    /// run time.
    /// </summary>
    public class GameConstants
    {
        public static int LeftWall = 200;
        public static int RightWall = 700;
        public static int RightFixedWall = 500;
        public static int RightRunWall = 400;
        public static int FloorWidth = 1380;
        public static int FloorHeight = 50;
        public static int PitDepth = 1000;
        public static int PlatformSetWidth = 3840;
        public static int PlatformSetHeight = 250;
        public static float LevelSpeedtimer = 30f;
        public static float LevelDifficultyTimer = 120f;
        public static float GravityY = 1000.0f;
        public static float PowerupSpeed = 100f;
    }
}
