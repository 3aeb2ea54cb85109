/*
 * Drives a newly created game through its opening screens by advancing frames and pressing keys.
 * It then checks the main menu it lands on: the entry texts in order, a background screen beneath
 * it, the default player name and the splash-completed flag.
 */
using System.Linq;
using JadeRunner;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashMemorialAndTitleLeadToTheMainMenu()
    {
        using (Game1 game = Harness.NewGame())
        {
            // The logo screen is the first one on top.
            Assert.IsType<ValroRaLogoScreen>(game.Top());
            game.Until<MemorialScreen>();
            TitleScreen title = game.Until<TitleScreen>();
            game.Frames(200);   // the title's run-in; presses before it ends are ignored
            game.Press(Keys.Enter);

            MainMenuScreen menu = game.Until<MainMenuScreen>();
            // The menu is not alone on the stack; a background screen is drawn behind it.
            Assert.Contains(game.screenManager.GetScreens(), s => s is BackgroundScreen);
            Assert.Equal(new[] { "Play", "How to Play", "Store", "High Scores", "Awardments", "Options", "Credits", "Exit" },
                menu.menuEntries.Select(e => e.Text));
            Assert.Equal("Player One", game.gameInput.playerName);
            Assert.True(game.CompletedSplashScreen);
        }
    }
}
