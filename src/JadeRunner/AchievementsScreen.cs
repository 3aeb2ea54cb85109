using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner
{
    /// <summary>
    /// A horizontally scrolled strip of award panels, each one posOffsetX (600 px) to the right of
    /// the last.
    /// </summary>
    class AchievementsScreen : MenuScreen
    {
        Vector2 drawPos;
        Vector2 posVelocity;

        float minDrawPosX;
        float maxDrawPosX;

        float posOffsetX = 600;

        public AchievementsScreen(Game1 game)
            : base("Awardments",game)
        {
            MenuEntry back = new MenuEntry("Back");
            back.Selected += OnCancel;
            MenuEntries.Add(back);

            drawPos = new Vector2(240, 130);
            minDrawPosX = 0;
            // The strip width is the panel count times 600, e.g. 6 awards give 3600.
            maxDrawPosX = game.achievements.aList.Count * posOffsetX; 
            LoadContent();
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsMenuDown(ControllingPlayer))
            {
            }

            if (input.IsMenuUp(ControllingPlayer))
            {
            }

            //Slow the scrolling down
            posVelocity.X = MathHelper.Lerp(posVelocity.X,0,0.05f);

            // ControllingPlayer must be set, because .Value is read here. Stick deflection gives
            // up to 2000 px/s with its sign reversed, and the arrow keys full speed the same way.
            if (input.CurrentGamePadStates[(int)ControllingPlayer.Value].ThumbSticks.Left.X != 0)
                posVelocity.X = input.CurrentGamePadStates[(int)ControllingPlayer.Value].ThumbSticks.Left.X * -2000;
            else if (input.CurrentKeyboardStates[(int)ControllingPlayer.Value].IsKeyDown(Keys.Left))
                posVelocity.X = 2000;
            else if (input.CurrentKeyboardStates[(int)ControllingPlayer.Value].IsKeyDown(Keys.Right))
                posVelocity.X = -2000;

            PlayerIndex playerIndex;

            // Make the menu cancel like the option screen.
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        /// <summary>
        /// Updates the awardments screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            drawPos += posVelocity * seconds;

            // The first panel cannot scroll further right than X 600.
            if (drawPos.X > minDrawPosX + posOffsetX)
                drawPos.X = minDrawPosX + posOffsetX;

            //Well, one more than before...
            if (drawPos.X < -maxDrawPosX + (posOffsetX*2))
                drawPos.X = -maxDrawPosX + (posOffsetX*2);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #region Draw

        /// <summary>
        /// Draws the awardments screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Nothing is drawn while the screen is transitioning.
            if (ScreenState == ScreenState.Active)
            {
                //Get our base stuff....
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont hobo14 = game.textureLoader.fonts.Hobo14;
                SpriteFont hobo18 = game.textureLoader.fonts.Hobo18;
                SpriteFont hobo28 = game.textureLoader.fonts.Hobo28;

                //Just Start The Draw.....
                spriteBatch.Begin();
                
                //Static BG
                spriteBatch.Draw(game.textureLoader.backgroundTextures.OptionsBG1, new Vector2(0, 0), Color.White);

                //Title
                DrawPrimitives.DrawShadowedString(spriteBatch, hobo28, "Awardments", new Vector2(550, 45), Color.Red, Color.Black, new Vector2(0, 0), 1.0f);

                //Draw Pos
                Vector2 pos = drawPos;
                foreach(Achievement a in game.achievements.aList)
                {
                    //Pop up box off screen
                    spriteBatch.Draw(game.textureLoader.hudTextures.PopUpBox, pos, Color.White);

                    //Common
                    float wOff = game.textureLoader.hudTextures.PopUpBox.Width/2;
                    Color myCol = Color.Black;

                    Color textCol;
                    if (a.earned)
                        textCol = Color.Gold;
                    else
                        textCol = Color.LightGray;

                    //Title
                    Vector2 nameSize = hobo28.MeasureString(a.name);
                    DrawPrimitives.DrawShadowedString(spriteBatch, hobo28, a.name, pos + new Vector2(wOff, 15), textCol, myCol, new Vector2(nameSize.X / 2, 0), 1.0f);

                    //Description
                    Vector2 descriptionSize = hobo18.MeasureString(a.description);
                    DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, a.description, pos + new Vector2(wOff, 100), textCol, myCol, new Vector2(descriptionSize.X / 2, 0), 1.0f);

                    //If completed, draw some cool buttefly graphics.
                    if(a.earned)
                        DrawButterfly(spriteBatch,pos,a.index);

                    //Draw the completion value
                    string value = game.achievements.GetCompletionValue(a.index);
                    Vector2 valueSize = hobo14.MeasureString(value);
                    DrawPrimitives.DrawShadowedString(spriteBatch, hobo14, value, pos + new Vector2(wOff, 225), textCol, myCol, new Vector2(valueSize.X / 2, 0), 1.0f);

                    //Increment the draw position for next aList item.
                    pos.X += posOffsetX;
                }

                spriteBatch.End();
            }
        }

        /*
         * Helper Draw For Achievement Drawing....
         */
        private void DrawButterfly(SpriteBatch spriteBatch, Vector2 pos, int index)
        {
            //index is in [0,5]
            int index1 = index % 3;
            int index2 = 3 + index1;

            //Get the after texture, which is not [0,5]
            Texture2D texAfter = game.textureLoader.spriteTextures.ButterflyList[index1];

            //Get the before texture
            Texture2D texBefore = game.textureLoader.spriteTextures.ButterflyList[index2];

            //Draw the corners
            spriteBatch.Draw(texAfter, pos + new Vector2(20,20), new Rectangle(0, 0, texAfter.Width / 2, texAfter.Height), Color.White);
            spriteBatch.Draw(texAfter, pos + new Vector2(400,20), new Rectangle(0, 0, texAfter.Width / 2, texAfter.Height), Color.White);
            spriteBatch.Draw(texAfter, pos + new Vector2(20,200), new Rectangle(0, 0, texAfter.Width / 2, texAfter.Height), Color.White);
            spriteBatch.Draw(texAfter, pos + new Vector2(400, 200), new Rectangle(0, 0, texAfter.Width / 2, texAfter.Height), Color.White);

            //Draw the centers
            spriteBatch.Draw(texBefore, pos + new Vector2(85, 150), new Rectangle(0, 0, texBefore.Width / 2, texBefore.Height), Color.White);
            spriteBatch.Draw(texBefore, pos + new Vector2(202, 150), new Rectangle(0, 0, texBefore.Width / 2, texBefore.Height), Color.White);
            spriteBatch.Draw(texBefore, pos + new Vector2(319, 150), new Rectangle(0, 0, texBefore.Width / 2, texBefore.Height), Color.White);
        }

        #endregion

    }
}
