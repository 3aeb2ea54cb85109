/*
 * Checks saved data: the high score board reached after a run and from the main menu, saving and
 * reloading through a shared folder, and the static SaveGame helpers on hand-built data. RowMarked
 * draws the top screen into a 1280×720 target. It then compares one pixel of a board row with the
 * first pixel of the selection bar texture, which is how the tests see which row is highlighted.
 * Tests that need persistence pass one folder to Harness.AtMainMenu, so each new game loads what
 * the previous one saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JadeRunner;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

public class SavedDataTests
{
    static SaveGame.SaveGameData Empty()
    {
        // An empty SaveGameData with zero butterflies, the starting point for the board rules.
        return new SaveGame.SaveGameData(new List<HighScore>(), new List<UserData>(), 0, new List<PowerupType>(), new AchievementData());
    }

    /// <summary>Whether the high score screen on top draws the selection bar on that board row.</summary>
    static bool RowMarked(Game1 game, int row)
    {
        // The bar's top-left pixel is the reference colour looked for in a row.
        Color[] bar = new Color[1], pixel = new Color[1];
        game.textureLoader.hudTextures.HighScoreSelectionBar.GetData(0, new Rectangle(0, 0, 1, 1), bar, 0, 1);
        using (RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, 1280, 720))
        {
            game.GraphicsDevice.SetRenderTarget(target);
            // Draw is called directly with a blank GameTime, so only the top screen is drawn, and
            // it goes into the target.
            game.Top().Draw(new GameTime());
            game.GraphicsDevice.SetRenderTarget(null);
            // Rows are 40 px apart starting at y 145 and are sampled at x 245; row 1, for example,
            // is read at y 185.
            target.GetData(0, new Rectangle(245, 145 + 40 * row, 1, 1), pixel, 0, 1);
        }
        // Matching colours mean the selection bar lies under that pixel.
        return pixel[0] == bar[0];
    }

    [Fact]
    public void EndOfRunOpensTheBoardWithTheNewRowMarkedAndSignsIt()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // An earlier 900 makes the run's 500 land in the second row.
            game.mySaveGame = SaveGame.AddHighScore(game.mySaveGame, new HighScore("Old", "1/1/2026", 900));
            game.Choose("Play");
            game.Until<GameplayScreen>();
            game.level.score.score = 500;
            game.level.score.BFly = 7;
            // The score and butterflies are set before the death so the end of the run records
            // them.
            game.level.player.Die(true);

            game.Until<EndLevelScreen>();
            // The run's 500 goes below 900, and seven butterflies are added to a count that began
            // at zero in a fresh folder.
            Assert.Equal(new[] { 900, 500 }, game.mySaveGame.HighScoreList.Select(hs => hs.Score));
            Assert.Equal(7, game.mySaveGame.butterflys);

            game.Choose("Quit");
            HighScoreScreen board = game.Until<HighScoreScreen>();
            // Forty frames let the board finish its transition before it is drawn.
            game.Frames(40);
            Assert.False(RowMarked(game, 0));
            Assert.True(RowMarked(game, 1));

            // X asks for a name; standard input is given one line so the request can complete.
            System.Console.SetIn(new StringReader("Ana\n"));
            game.Press(Keys.X);
            // Steps until the request ends, at most 100 frames; only the new row takes the name.
            for (int i = 0; i < 100 && board.KeyboardRequested; i++)
                game.RunOneFrame();
            Assert.Equal(new[] { "Old", "Ana" }, game.mySaveGame.HighScoreList.Select(hs => hs.GamerName));

            // Enter leaves the board for the main menu.
            game.Press(Keys.Enter);
            game.Until<MainMenuScreen>();
        }
    }

    [Fact]
    public void BoardFromTheMainMenuMarksNoRowAndTakesNoName()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // A board opened from the main menu has no new row, so no row is marked and no name is
            // asked.
            game.mySaveGame = SaveGame.AddHighScore(game.mySaveGame, new HighScore("Ana", "1/1/2026", 300));
            game.Choose("High Scores");
            HighScoreScreen board = game.Until<HighScoreScreen>();
            game.Frames(40);
            Assert.False(RowMarked(game, 0));
            game.Press(Keys.X);
            // X opens no name request here.
            Assert.False(board.KeyboardRequested);
            game.Press(Keys.Escape);
            game.Until<MainMenuScreen>();
        }
    }

    [Fact]
    public void SavedDataSurvivesANewGameAndClearingEmptiesIt()
    {
        // One folder is shared by three games in turn, to check what the disk keeps between them.
        string folder = Directory.CreateTempSubdirectory("jade").FullName;
        using (Game1 game = Harness.AtMainMenu(folder))
        {
            game.mySaveGame.butterflys = 42;
            game.mySaveGame.powerups.Add(PowerupType.SpeedBoost);
            // A score of 10000 earns the first award, which is checked after reload.
            game.achievements.CheckScore(10000);
            game.mySaveGame = SaveGame.AddHighScore(game.mySaveGame, new HighScore("Ana", "1/1/2026", 300));
            // The save is requested here and carried out in the next frames, before the game is
            // disposed.
            game.GameSaveRequested = true;
            game.Frames(2);
        }
        using (Game1 game = Harness.AtMainMenu(folder))
        {
            Assert.Equal(42, game.mySaveGame.butterflys);
            Assert.Equal(new[] { PowerupType.SpeedBoost }, game.mySaveGame.powerups);
            Assert.True(game.achievements.aList[0].earned);
            Assert.Equal("Ana", game.mySaveGame.HighScoreList.Single().GamerName);

            game.Choose("Options");
            game.Choose("Clear Saved Data");
            // The confirmation is awaited so that Enter reaches the message box.
            game.Until<MessageBoxScreen>();
            game.Press(Keys.Enter);
            // Accepting clears the board, the butterflies and the awards in memory.
            Assert.Empty(game.mySaveGame.HighScoreList);
            Assert.Equal(0, game.mySaveGame.butterflys);
            Assert.False(game.achievements.aList[0].earned);
        }
        using (Game1 game = Harness.AtMainMenu(folder))
        {
            // A third game on the same folder finds the cleared data, so clearing also reached the
            // disk.
            Assert.Empty(game.mySaveGame.HighScoreList);
            Assert.Equal(0, game.mySaveGame.butterflys);
            Assert.Empty(game.mySaveGame.powerups);
            Assert.False(game.achievements.aList[0].earned);
        }
    }

    [Fact]
    public void BoardKeepsTheBestTenChecksBeforeAddingAndSignsOnlyTheNewRow()
    {
        SaveGame.SaveGameData data = Empty();
        // An empty board accepts even a zero score, because a row is free.
        Assert.True(SaveGame.CheckHighScore(data, new HighScore("P", "d", 0)));     // a free row
        HighScore first30 = new HighScore("P", "d", 30), second30 = new HighScore("P", "d", 30);
        foreach (HighScore hs in new[] { 50, 10, 100 }.Select(s => new HighScore("P", "d", s)))
            data = SaveGame.AddHighScore(data, hs);
        // Two separate objects, both scoring 30, are added in this order to show where a tie
        // lands.
        data = SaveGame.AddHighScore(data, first30);
        data = SaveGame.AddHighScore(data, second30);
        foreach (HighScore hs in new[] { 70, 90, 20, 60, 80, 40 }.Select(s => new HighScore("P", "d", s)))
            data = SaveGame.AddHighScore(data, hs);

        // Eleven scores went in and the best ten remain; 10, the lowest, dropped out.
        Assert.Equal(new[] { 100, 90, 80, 70, 60, 50, 40, 30, 30, 20 }, data.HighScoreList.Select(hs => hs.Score));
        Assert.Same(first30, data.HighScoreList[7]);    // a tie goes below the score already there
        // A full board refuses a score equal to its lowest, 20, and accepts 21.
        Assert.False(SaveGame.CheckHighScore(data, new HighScore("P", "d", 20)));
        Assert.True(SaveGame.CheckHighScore(data, new HighScore("P", "d", 21)));

        second30.GamerName = "Ana";
        data = SaveGame.UpdateHighScore(data, second30);
        // The name reaches only row 8, second30's row; the tied row above it keeps its name.
        Assert.Equal("P", data.HighScoreList[7].GamerName);
        Assert.Equal("Ana", data.HighScoreList[8].GamerName);
        Assert.DoesNotContain(data.HighScoreList, hs => SaveGame.CompareHighScores(hs, null) == 0);
    }

    [Fact]
    public void GamerDataIsNarrowedToOneNameStoredInPlaceAndStartsEmpty()
    {
        // A fresh folder makes the loaded data empty.
        StorageDevice.RootFolder = Directory.CreateTempSubdirectory("jade").FullName;
        // The storage device comes from the selector's Begin/End pair and is loaded directly, with
        // no game running.
        SaveGame.SaveGameData data = SaveGame.LoadGameFromMemory(StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(null, null)));
        Assert.Empty(data.HighScoreList);
        Assert.Empty(data.UserDataList);

        AchievementData anas = new AchievementData { aString = "1" };
        data.UserDataList.Add(new UserData("Ana", 5, new List<PowerupType> { PowerupType.DoubleScore }, anas));
        data.UserDataList.Add(new UserData("Bo", 9, new List<PowerupType>(), new AchievementData()));

        // Copies that user's butterflies and powerups into the top-level fields; the achievement
        // object is shared, not copied.
        data = SaveGame.GetGamerTagData(data, "Ana");
        Assert.Equal(5, data.butterflys);
        Assert.Equal(new[] { PowerupType.DoubleScore }, data.powerups);
        Assert.Same(anas, data.achievementsData);

        data.butterflys = 12;
        // Stores the top-level values back under the name, and that user's entry now comes last in
        // the list.
        data = SaveGame.AddGamerTagData(data, "Ana");
        Assert.Equal(new[] { "Bo", "Ana" }, data.UserDataList.Select(u => u.GamerName));
        Assert.Equal(12, data.UserDataList[1].butterflys);

        // An unknown name yields zero butterflies, no powerups and an empty achievement string.
        data = SaveGame.GetGamerTagData(data, "New");
        Assert.Equal(0, data.butterflys);
        Assert.Empty(data.powerups);
        Assert.Equal("", data.achievementsData.aString);
    }

    [Fact]
    public void PurchasesCountTowardBuyingEveryPowerupNotUsingThem()
    {
        using (Game1 game = Harness.NewGame())
        {
            PowerupType[] seven = { PowerupType.ButterflyWings, PowerupType.DoubleScore, PowerupType.MonarchSong,
                PowerupType.PowerSwatter, PowerupType.SideKick, PowerupType.SpeedBoost, PowerupType.WaspRepellant };
            // Each of the seven types is bought twice, yet the record lists each once, in the
            // order first bought.
            foreach (PowerupType type in seven.Concat(seven))
                game.achievements.CheckPowerupPurchase(type);
            Assert.Equal(seven, game.mySaveGame.achievementsData.boughtPowerups);
            Assert.True(game.achievements.aList[29].earned);    // Buy Every Powerup

            // Use is tracked apart from purchase, so a single use does not earn award 27.
            game.achievements.CheckPowerupUse(PowerupType.SpeedBoost);
            Assert.Equal(new[] { PowerupType.SpeedBoost }, game.mySaveGame.achievementsData.usedPowerups);
            Assert.False(game.achievements.aList[27].earned);   // Use Every Powerup
        }
    }
}
