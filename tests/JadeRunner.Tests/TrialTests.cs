/*
 * Starts the game with a trial argument while Guide reports a paid game, and checks that trial
 * mode still holds. It then signs a gamer in, rebuilds the menu to reveal the purchase entry and
 * chooses it; the game stays in trial.
 */
using System.Linq;
using JadeRunner;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

public class TrialTests
{
    [Fact]
    public void TrialArgumentKeepsTrialAndPurchaseShowsOnlyWhenSignedIn()
    {
        // Even with the stand-in paid, the trial argument's counter keeps the game in trial.
        Guide.IsTrialMode = false;
        try
        {
            using (Game1 game = Harness.AtMainMenu(null, "trial"))
            {
                // The argument adds a TrialModeCounter component.
                Assert.Contains(game.Components, c => c is TrialModeCounter);
                Assert.True(game.MyTrialMode);
                MainMenuScreen menu = (MainMenuScreen)game.Top();
                Assert.DoesNotContain(menu.menuEntries, e => e.Text == "Purchase Game");

                // Signs a gamer in at the game's own player index; the menu was built without the
                // purchase entry, so SetMenu rebuilds it.
                Gamer.SignedInGamers.gamers[game.gameInput.gamePlayerIndex] = new SignedInGamer { Gamertag = "Jade" };
                menu.SetMenu();
                // The purchase entry sits just before the last entry.
                Assert.Equal("Purchase Game", menu.menuEntries[menu.menuEntries.Count - 2].Text);
                game.Choose("Purchase Game");   // the marketplace answers unpaid
                game.Until<TitleScreen>();
                Assert.True(game.MyTrialMode);
            }
        }
        finally
        {
            // All three shared statics are restored so later tests start in trial, unsimulated and
            // signed out.
            Guide.IsTrialMode = true;
            Guide.SimulateTrialMode = false;
            Gamer.SignedInGamers.gamers.Clear();
        }
    }
}
