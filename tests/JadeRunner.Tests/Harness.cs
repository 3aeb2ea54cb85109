using System;
using System.IO;
using System.Linq;
using JadeRunner;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

// One game window at a time: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as Program does and steps it frame by frame; menu keys reach the top screen
/// through its own HandleInput.
/// </summary>
static class Harness
{
    /// <summary>A game with its saved data in a fresh folder, after its first frame.</summary>
    public static Game1 NewGame(string saveFolder = null, params string[] args)
    {
        StorageDevice.RootFolder = saveFolder ?? Directory.CreateTempSubdirectory("jade").FullName;
        Game1 game = new Game1(args);
        game.RunOneFrame();
        return game;
    }

    /// <summary>The game at the main menu, as the title screen leaves it.</summary>
    public static Game1 AtMainMenu(string saveFolder = null, params string[] args)
    {
        Game1 game = NewGame(saveFolder, args);
        game.CompletedSplashScreen = true;
        game.SaveGamerTag(Microsoft.Xna.Framework.PlayerIndex.One);
        game.GameLoadRequested = true;
        game.screenManager.AddScreen(new BackgroundScreen(game), Microsoft.Xna.Framework.PlayerIndex.One);
        game.screenManager.AddScreen(new MainMenuScreen(game), Microsoft.Xna.Framework.PlayerIndex.One);
        game.Frames(40);
        return game;
    }

    public static void Frames(this Game1 game, int count)
    {
        for (int i = 0; i < count; i++)
            game.RunOneFrame();
    }

    public static GameScreen Top(this Game1 game)
    {
        return game.screenManager.GetScreens().Last();
    }

    /// <summary>Steps until the top screen is a T, at most maxFrames.</summary>
    public static T Until<T>(this Game1 game, int maxFrames = 600) where T : GameScreen
    {
        for (int i = 0; i < maxFrames && !(game.Top() is T); i++)
            game.RunOneFrame();
        Assert.IsType<T>(game.Top());
        return (T)game.Top();
    }

    /// <summary>A fresh press of the keys, as InputState reads it.</summary>
    public static InputState Keys(params Keys[] keys)
    {
        InputState input = new InputState();
        for (int i = 0; i < 4; i++)
            input.CurrentKeyboardStates[i] = new KeyboardState(keys);
        return input;
    }

    /// <summary>Presses the keys on the top screen, then lets a few frames run.</summary>
    public static void Press(this Game1 game, params Keys[] keys)
    {
        game.Top().HandleInput(Keys(keys));
        game.Frames(3);
    }

    /// <summary>Moves the top menu to its entry of that text and selects it.</summary>
    public static void Choose(this Game1 game, string entry)
    {
        MenuScreen menu = (MenuScreen)game.Top();
        menu.selectedEntry = menu.menuEntries.FindIndex(e => e.Text == entry);
        Assert.True(menu.selectedEntry >= 0, entry + " is not on " + menu.GetType().Name);
        game.Press(Microsoft.Xna.Framework.Input.Keys.Enter);
    }
}
