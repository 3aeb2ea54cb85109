/*
 * Exercises the store from the main menu in both trial and paid states. Guide.IsTrialMode and the
 * signed-in gamer collection are changed around each game and restored in finally blocks, so later
 * tests again see trial mode with nobody signed in. Message box text is read through a private
 * field. Each Enter press answers the box on top, and Until then waits for the store screen to
 * return.
 */
using System.Reflection;
using JadeRunner;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class StoreTests
{
    /// <summary>The text of the message box on top.</summary>
    static string Message(Game1 game)
    {
        // Reads the private message field by reflection from whatever screen is on top; if that
        // screen is not a MessageBoxScreen, GetValue throws instead of returning text.
        return (string)typeof(MessageBoxScreen).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.Top());
    }

    [Fact]
    public void TrialStoreAsksToSignInThenOffersTheFullGame()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            game.Choose("Store");
            Assert.IsType<StoreScreen>(game.Top());
            game.Press(Keys.Enter);
            Assert.StartsWith("You must log in to access shop.", Message(game));
            game.Press(Keys.Enter);     // ShowSignIn signs nobody in
            game.Until<StoreScreen>();
            Assert.Null(Gamer.SignedInGamers[PlayerIndex.One]);

            try
            {
                // Puts a gamer signed in to Live in slot One, which moves the store past the
                // sign-in prompt to the purchase offer.
                Gamer.SignedInGamers.gamers[PlayerIndex.One] = new SignedInGamer { Gamertag = "Jade", IsSignedInToLive = true };
                game.Press(Keys.Enter);
                Assert.StartsWith("Shop available in the full game. Purchase now?", Message(game));
                game.Press(Keys.Enter);     // the marketplace answers unpaid
                game.Until<StoreScreen>();
                // Declining the purchase leaves trial mode on and buys no powerups.
                Assert.True(game.MyTrialMode);
                Assert.Empty(game.mySaveGame.powerups);
            }
            finally
            {
                Gamer.SignedInGamers.gamers.Clear();
            }
            game.Press(Keys.Escape);
            game.Until<MainMenuScreen>();
        }
    }

    [Fact]
    public void FullGameStoreSellsWhatThePlayerCanAfford()
    {
        // Set before the game is built; the MyTrialMode assertion just after checks that the game
        // picked it up.
        Guide.IsTrialMode = false;
        try
        {
            using (Game1 game = Harness.AtMainMenu())
            {
                Assert.False(game.MyTrialMode);
                // 150 covers the 100 that Double Score costs and leaves 50, which is checked after
                // the purchase.
                game.mySaveGame.butterflys = 150;
                game.Choose("Store");
                // Two Right presses move the selection from the first item to Double Score, as the
                // message below confirms.
                game.Press(Keys.Right);
                game.Press(Keys.Right);
                game.Press(Keys.Enter);
                Assert.Equal("Do you want to buy Double Score for 100 butterflys?\n[A] = ok\n[B] = cancel", Message(game));
                game.Press(Keys.Enter);
                Assert.Equal(50, game.mySaveGame.butterflys);
                Assert.Equal(new[] { PowerupType.DoubleScore }, game.mySaveGame.powerups);
                Assert.Contains(PowerupType.DoubleScore, game.mySaveGame.achievementsData.boughtPowerups);

                game.Until<StoreScreen>();
                // Two Left presses return to the first item, Butterfly Wings, which the remaining
                // 50 cannot pay for.
                game.Press(Keys.Left);
                game.Press(Keys.Left);
                game.Press(Keys.Enter);
                Assert.StartsWith("You don't have enough butterflys to buy Butterfly Wings", Message(game));
                game.Press(Keys.Enter);
                Assert.Equal(50, game.mySaveGame.butterflys);
                // The refused purchase changes neither the balance nor the powerup list.
                Assert.Single(game.mySaveGame.powerups);
            }
        }
        finally
        {
            Guide.IsTrialMode = true;
        }
    }
}
