/*
 * Shows the shop where powerups are bought with the butterflies recorded in the save game. Input
 * moves a selection index across a fixed list of eight items. Accepting opens a message box whose
 * Accepted handler makes the actual purchase, so nothing is spent until the player confirms. In
 * trial mode the same accept instead offers to buy the full game or to sign in. Purchases change
 * the save game in memory and set a flag that requests a save on leaving; leaving either restarts
 * gameplay through a loading screen or just exits, depending on how the screen was opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    /// <summary>
    /// Shop screen listing the purchasable powerups. The user can move left and
    /// right to select an item, buy it, or cancel to back out of the screen.
    /// </summary>
    public class StoreScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Chosen by the caller: true makes cancelling start a new gameplay screen and level, and
        /// false makes cancelling only exit.
        /// </summary>
        bool inLevel;
        /// <summary>
        /// Filled once by LoadItems; its order is the left-to-right order drawn on screen and the
        /// order selectedEntry walks through.
        /// </summary>
        public List<ShopItem> itemList = new List<ShopItem>();
        /// <summary>
        /// Kept within 0 to itemList.Count-1 by the wraparound in HandleInput; Draw indexes
        /// itemList with it without a range check.
        /// </summary>
        public int selectedEntry = 0;
        /// <summary>
        /// Set by a confirmed purchase and not cleared here; OnCancel reads it to decide whether to
        /// request a save.
        /// </summary>
        private bool didBuy = false;


        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public StoreScreen(Game1 game, bool inLevel)
        {
            // game must be assigned before LoadItems runs, because building each item fetches its
            // icon through game's texture loader.
            this.game = game;
            LoadItems();
            this.inLevel = inLevel;
        }

        Texture2D GetIcon(PowerupType type)
        {
            return game.textureLoader.hudTextures.GetPowerupIcon(type);
        }

        /// <summary>
        /// Prices are in butterflies and run from 50 for Wasp Repellant up to 1000 for Fairy Ally.
        /// Each icon is resolved once here, when the screen is constructed.
        /// </summary>
        void LoadItems()
        {
            itemList.Add(new ShopItem(PowerupType.ButterflyWings, "Butterfly Wings", "Float through the air with butterfly wings!", GetIcon(PowerupType.ButterflyWings), 500));
            itemList.Add(new ShopItem(PowerupType.SideKick, "Side Kick", "Your trusty Side Kick will beat those mean wasps up! ", GetIcon(PowerupType.SideKick), 250));
            itemList.Add(new ShopItem(PowerupType.DoubleScore, "Double Score", "Double your score!", GetIcon(PowerupType.DoubleScore), 100));
            itemList.Add(new ShopItem(PowerupType.FairyAlly, "Fairy Ally", "Summon your guardian ally for a second chance!", GetIcon(PowerupType.FairyAlly), 1000));
            itemList.Add(new ShopItem(PowerupType.MonarchSong, "Monarch Song", "Butterflys will be magically drawn to you.", GetIcon(PowerupType.MonarchSong), 250));
            itemList.Add(new ShopItem(PowerupType.SpeedBoost, "Speed Boost", "An extra boost of speed to go twice the distance.", GetIcon(PowerupType.SpeedBoost), 100));
            itemList.Add(new ShopItem(PowerupType.PowerSwatter, "Power Swatter", "Smack down those meany wasps and ants!", GetIcon(PowerupType.PowerSwatter), 250));
            itemList.Add(new ShopItem(PowerupType.WaspRepellant, "Wasp Repellant", "Spray says: Keep away!", GetIcon(PowerupType.WaspRepellant), 50));
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {

            // Left and right wrap around: with eight items, pressing left on index 0 gives -1,
            // which becomes 7, and pressing right on 7 gives 8, which becomes 0.
            if (input.IsMenuLeft(ControllingPlayer))
            {
                game.gameAudio.playSound("MenuSwitch");
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = itemList.Count - 1;
            }

            if (input.IsMenuRight(ControllingPlayer))
            {
                game.gameAudio.playSound("MenuSwitch");
                selectedEntry++;

                if (selectedEntry >= itemList.Count)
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
                // The purchase sound plays on every accept, before any prompt decides whether
                // anything is bought, including in trial mode and when funds are short.
                game.gameAudio.playSound("MenuPurchase");
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Cancel is checked only when select was not pressed in the same update, so accept
                // wins if both arrive together.
                OnCancel(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // A save is requested only if something was bought during this visit; browsing and
            // then leaving does not save.
            if (didBuy)
            {
                game.GameSaveRequested = true;
            }
            // Returning to play builds a new GameplayScreen behind a loading screen, then switches
            // the game state to Play and starts the level.
            if (inLevel)
            {
                game.gameAudio.playSound("MenuPlay");
                LoadingScreen.Load(ScreenManager, true, playerIndex, new GameplayScreen(game));
                game.gameState = GameState.Play;
                game.StartLevel();      
            }
            else
            {
                // When the shop was opened outside a level, leaving only closes it.
                ExitScreen();                
            }
        }

        /// <summary>
        /// Spends nothing itself: each branch only pushes a MessageBoxScreen for the player who
        /// pressed accept, and any effect comes from a handler attached to that box's Accepted
        /// event.
        /// </summary>
        private void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {

            string message;

            // In trial mode the shop is locked. The prompt depends on whether a gamer is signed in
            // at the pressing player's index: if so it offers the full-game purchase, and
            // otherwise it offers a sign-in.
            if (game.MyTrialMode)
            {
                if (Gamer.SignedInGamers[playerIndex] != null)
                {
                    message = "Shop available in the full game. Purchase now?";
                    var confirmPurchaseMessageBox = new MessageBoxScreen(message);
                    confirmPurchaseMessageBox.Accepted += ConfirmPurchaseMessageBox;
                    ScreenManager.AddScreen(confirmPurchaseMessageBox, playerIndex);
                }
                else
                {
                    message = "You must log in to access shop.  Log in now?";
                    var confirmSignInMessageBox = new MessageBoxScreen(message);
                    confirmSignInMessageBox.Accepted += ConfirmSignIn;
                    ScreenManager.AddScreen(confirmSignInMessageBox, playerIndex);
                }
            }
            else
            {
                // An exact balance is enough: with 250 butterflies, Side Kick at 250 gets the
                // confirmation prompt, while Butterfly Wings at 500 gets the not-enough message.
                if (game.mySaveGame.butterflys >= itemList[entryIndex].cost)
                {
                    message = String.Format("Do you want to buy {0} for {1} butterflys?", itemList[entryIndex].name, itemList[entryIndex].cost.ToString());
                    var confirmPurchaseMessageBox = new MessageBoxScreen(message);
                    confirmPurchaseMessageBox.Accepted += ConfirmSelection;
                    ScreenManager.AddScreen(confirmPurchaseMessageBox, playerIndex);
                }
                else
                {
                    message = String.Format("You don't have enough butterflys to buy {0}", itemList[entryIndex].name);
                    // This box gets no Accepted handler, so accepting it buys nothing.
                    var confirmPurchaseMessageBox = new MessageBoxScreen(message);
                    ScreenManager.AddScreen(confirmPurchaseMessageBox, playerIndex);
                }
            }
        }

        /// <summary>
        /// Runs only after the player accepts the confirmation box, and buys whichever item
        /// selectedEntry points at when the box is accepted.
        /// </summary>
        private void ConfirmSelection(object sender, PlayerIndexEventArgs e)
        {
            BuyItem(selectedEntry);
        }

        /// <summary>
        /// Does not recheck the balance, because affordability was tested in OnSelectEntry before
        /// the confirmation was shown. The achievement check runs first, then the cost is
        /// subtracted and one entry of the powerup type is appended, so owning three of an item
        /// means three equal entries in the list.
        /// </summary>
        private void BuyItem(int index)
        {
            didBuy = true;
            game.achievements.CheckPowerupPurchase(itemList[selectedEntry].type);
            game.mySaveGame.butterflys -= itemList[selectedEntry].cost;
            game.mySaveGame.powerups.Add(itemList[selectedEntry].type);
            // Sorting keeps entries of the same powerup type next to each other, in the enum's
            // numeric order.
            game.mySaveGame.powerups.Sort();
        }

        private void displayWarningPopup(string text)
        {
            var confirmPurchaseMessageBox = new MessageBoxScreen(text);
            // Passing null as the controlling player lets input from any player handle the box, as
            // the comment in HandleInput describes for null.
            ScreenManager.AddScreen(confirmPurchaseMessageBox, null);
        }

        /// <summary>
        /// Event handler for when the purchase prompt is accepted.
        /// </summary>
        private void ConfirmPurchaseMessageBox(object sender, PlayerIndexEventArgs e)
        {
            // Forwards the player who accepted the box, so the full-game purchase is started for
            // that player.
            game.PurchaseGame(e.PlayerIndex);
        }

        private void ConfirmSignIn(object sender, PlayerIndexEventArgs e)
        {
            game.GamerSignIn();
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            // In any state other than Active, nothing is drawn, not even the background.
            if (ScreenState == ScreenState.Active)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                spriteBatch.Begin();

                SpriteFont hobo14 = game.textureLoader.fonts.Hobo14;

                SpriteFont hobo18 = game.textureLoader.fonts.Hobo18;

                spriteBatch.Draw(game.textureLoader.backgroundTextures.ShopBG1, new Vector2(0, 0), Color.White);

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "Fairy Shop", new Vector2(570, 40), Color.White, Color.Black, new Vector2(0, 0));

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "Purchase", new Vector2(100, 80), Color.White, Color.Black, new Vector2(0, 0));

                //Draw butterfly counter
                spriteBatch.Draw(game.textureLoader.hudTextures.ShopBFly, new Vector2(955, 70), Color.White);

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, game.mySaveGame.butterflys.ToString(), new Vector2(955 + 55, 80), Color.White, Color.Black, new Vector2(0, 0));

                // Icons are laid out in one row that starts at X=150 and steps 140 pixels, so
                // eight items sit at X 150, 290, and so on up to 1130.
                Vector2 vectorPosition = new Vector2(150, 200);

                for (int i = 0; i < itemList.Count; i++)
                {
                    // Icons and the selector frame use origins (25,25) and (62.5,62.5), so both
                    // are placed relative to the same point rather than from their top-left
                    // corners.
                    spriteBatch.Draw(game.textureLoader.hudTextures.GetPowerupIcon(itemList[i].type), vectorPosition, null, Color.White, 0, new Vector2(25, 25), 1, SpriteEffects.None, 0.0f);
                    if (selectedEntry == i)
                    {
                        spriteBatch.Draw(game.textureLoader.hudTextures.ShopSelector, vectorPosition, null, Color.White, 0, new Vector2(62.5f, 62.5f), 1, SpriteEffects.None, 0.0f);
                    }
                    vectorPosition.X += 140;
                }
                
                // The detail area below the row describes only the selected item, read through
                // selectedEntry.
                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, itemList[selectedEntry].name, new Vector2(400, 315), Color.Red, Color.Black, new Vector2(0, 0));

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, itemList[selectedEntry].cost.ToString(), new Vector2(750, 315), Color.Red, Color.Black, new Vector2(0, 0));

                spriteBatch.Draw(game.textureLoader.hudTextures.ShopBFly, new Vector2(700, 305), Color.White);

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "Qty", new Vector2(980, 315), Color.White, Color.Black, new Vector2(0, 0));

                DrawPrimitives.DrawShadowedString(spriteBatch, hobo18, "Cost", new Vector2(1105, 315), Color.White, Color.Black, new Vector2(0, 0));

                spriteBatch.DrawString(hobo14, itemList[selectedEntry].description, new Vector2(270, 440), Color.Black);

                // The quantity owned is the number of matching entries in the save game's powerup
                // list, since each purchase appends one entry.
                int numOwned = game.mySaveGame.powerups.Count(item => item == itemList[selectedEntry].type);

                spriteBatch.DrawString(hobo14, numOwned.ToString(), new Vector2(1000, 440), Color.Black);

                spriteBatch.DrawString(hobo14, itemList[selectedEntry].cost.ToString(), new Vector2(1110, 440), Color.Black);
                               
                spriteBatch.Draw(game.textureLoader.hudTextures.AButton, new Vector2(800, 595), Color.White);

                spriteBatch.DrawString(hobo14, "Accept", new Vector2(850, 600), Color.Black);

                spriteBatch.Draw(game.textureLoader.hudTextures.BButton, new Vector2(970, 595), Color.White);

                spriteBatch.DrawString(hobo14, "Exit", new Vector2(1010, 600), Color.Black);                

                spriteBatch.End();
            }            
        }

        /// <summary>
        /// Draws an alternative layout: the butterfly total at (100,100), then one row per item
        /// instead of details for the selected item only.
        /// </summary>
        public void Draw2(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            Vector2 itemPos = new Vector2(100, 100);
            float xOffset = 0;
            float yOffset = 0;

            DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo28, game.mySaveGame.butterflys.ToString(), itemPos + new Vector2(xOffset, yOffset), Color.Gold, Color.Black, new Vector2(0, 0));
            itemPos = new Vector2(200, 100);

            // Rows start at (100,200) and step down 55 pixels. Within a row, the icon, name,
            // word-wrapped description and cost sit 0, 50, 350 and 750 pixels to the right of the
            // row start.
            itemPos = new Vector2(100, 200);
            for (int i = 0; i < itemList.Count; i++)
            { 
                if (selectedEntry == i)
                {
                    // The selected row gets a 1000 by 55 red outline, matching the 55-pixel row
                    // step.
                    Rectangle rect = new Rectangle((int)itemPos.X + (int)(xOffset), (int)itemPos.Y + (int)yOffset, 1000, 55);
                    DrawPrimitives.DrawRectangle(rect, game.WhitePixel, Color.Red, spriteBatch, false, 2);
                    
                }
                spriteBatch.Draw(itemList[i].icon, itemPos + new Vector2(xOffset, yOffset), Color.White);
                xOffset += 50;
                DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo28, itemList[i].name, itemPos + new Vector2(xOffset, yOffset), Color.White, Color.Black, new Vector2(0, 0));
                xOffset += 300;
                DrawPrimitives.DrawStringWordWrap(spriteBatch, game.textureLoader.fonts.Hobo14, itemList[i].description, itemPos + new Vector2(xOffset, yOffset), Color.Black, 400);
                xOffset += 400;
                DrawPrimitives.DrawShadowedString(spriteBatch, game.textureLoader.fonts.Hobo28, itemList[i].cost.ToString(), itemPos + new Vector2(xOffset, yOffset), Color.Gold, Color.Black, new Vector2(0, 0));
                xOffset += 100;
                yOffset += 55;
                // xOffset returns to 0 for the next row, so only yOffset builds up across rows.
                xOffset = 0;
            }
            // The footer lands just below the last row: with eight items, yOffset is 440, so the
            // text starts at Y 640.
            spriteBatch.DrawString(game.textureLoader.fonts.Hobo28, "Enter - Buy, Esc - Play Game", itemPos + new Vector2(xOffset, yOffset), Color.Red);
            
            spriteBatch.End();

        }

        #endregion
    }
}
