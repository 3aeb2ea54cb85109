/*
 * Drives a running game's menus as a player would, choosing entries through Harness and stepping
 * frames until the expected screen is on top. Each test starts a fresh game at the main menu. It
 * then checks what the menus change: the level timer under pause, resume and quit, option values
 * with the sound and music volumes, awardment scrolling and progress, the picture screens, and
 * exit confirmation. StepUntil waits on a condition, and Field reads a screen's private fields by
 * reflection.
 */
using System;
using System.Reflection;
using JadeRunner;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Runs at most maxFrames frames and stops as soon as done holds. The final assert turns a
    /// condition that never came true into a failed test rather than a silent pass.
    /// </summary>
    static void StepUntil(Game1 game, Func<bool> done, int maxFrames = 200)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            game.Frames(1);
        Assert.True(done());
    }

    static T Field<T>(object screen, string name)
    {
        // Only non-public instance fields are searched. A wrong name makes GetField return null
        // and the GetValue call throw, and T must match the field's type or the cast fails.
        return (T)screen.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
    }

    [Fact]
    public void PauseFreezesTheRunResumeRestartsItAndQuitReturnsToTheMainMenu()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            game.Choose("Play");
            game.Until<GameplayScreen>();
            // Escape on the gameplay screen opens the pause menu above it.
            game.Press(Keys.Escape);
            Assert.IsType<PauseMenuScreen>(game.Top());
            // The timer is recorded while paused; ten more frames must leave it unchanged.
            TimeSpan pausedAt = game.level.LevelTimer;
            game.Frames(10);
            Assert.Equal(pausedAt, game.level.LevelTimer);

            // Options opens over the pause menu and Back returns to it.
            game.Choose("Options");
            game.Until<OptionsMenuScreen>();
            game.Choose("Back");
            game.Until<PauseMenuScreen>();

            // Resume: "Get Ready!" shows, and the run goes on as it closes.
            game.Choose("Resume Game");
            // Resume first shows a fade popup and keeps the game in Menu state, so Play returns
            // only after some frames.
            Assert.IsType<FadePopupWindow>(game.Top());
            Assert.Equal(GameState.Menu, game.gameState);
            StepUntil(game, () => game.gameState == GameState.Play);
            game.Frames(5);
            // Once back in Play, five frames must move the timer past its paused value.
            Assert.True(game.level.LevelTimer > pausedAt);
            Assert.DoesNotContain(game.screenManager.GetScreens(), s => s is PauseMenuScreen);

            // Quit asks first; declining stays paused, accepting ends the run.
            game.Until<GameplayScreen>();
            // After the popup has gone, Escape reaches the gameplay screen and pauses again.
            game.Press(Keys.Escape);
            game.Choose("Quit Game");
            Assert.IsType<MessageBoxScreen>(game.Top());
            // Escape declines the question and returns to the pause menu; the later Enter accepts
            // it.
            game.Press(Keys.Escape);
            game.Until<PauseMenuScreen>();
            game.Choose("Quit Game");
            game.Press(Keys.Enter);
            game.Until<MainMenuScreen>();
            // Accepting the quit drops the level and leaves the game in Menu state.
            Assert.Null(game.level);
            Assert.Equal(GameState.Menu, game.gameState);
        }
    }

    [Fact]
    public void OptionsStepEachSettingAndClearSavedDataAfterConfirming()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // A high score and a butterfly count give Clear Saved Data something to remove.
            game.mySaveGame = SaveGame.AddHighScore(game.mySaveGame, new HighScore("Ann", "1/1/2026", 500));
            game.mySaveGame.butterflys = 40;
            game.Choose("Options");
            game.Until<OptionsMenuScreen>();

            // Sound and music switch to Off and back to On.
            game.Choose("Sound: On");
            Assert.Equal(GameOptions.SoundOptions.Off, game.gameOption.soundOption);
            // Each entry's text names its current value, so choosing it switches to the other
            // value and relabels the entry for the next call.
            game.Choose("Sound: Off");
            Assert.Equal(GameOptions.SoundOptions.On, game.gameOption.soundOption);
            game.Choose("Music: On");
            Assert.Equal(GameOptions.MusicOptions.Off, game.gameOption.musicOption);
            game.Choose("Music: Off");
            Assert.Equal(GameOptions.MusicOptions.On, game.gameOption.musicOption);

            // Volumes step Low, Medium, High and wrap to Low; difficulty Easy, Medium, Hard.
            game.Choose("Sound Volume: Medium");
            // Choosing the Medium entry steps to High, asserted as .75. Choosing High then wraps
            // to Low, asserted as .2.
            Assert.Equal(.75f, SoundEffect.MasterVolume);
            game.Choose("Sound Volume: High");
            Assert.Equal(.2f, SoundEffect.MasterVolume);
            game.Choose("Music Volume: Low");
            // Music steps from Low to Medium, asserted as .5 on MediaPlayer.Volume.
            Assert.Equal(.5f, MediaPlayer.Volume);
            game.Choose("Difficulty: Medium");
            game.Choose("Difficulty: Hard");
            // Difficulty steps from Medium to Hard, then wraps from Hard to Easy.
            Assert.Equal(GameOptions.DifficultyOptions.Easy, game.gameOption.difficultyOption);

            // Clear Saved Data keeps the data when declined and empties it when accepted.
            game.Choose("Clear Saved Data");
            // Escape declines the confirmation, so the one high score stays.
            game.Press(Keys.Escape);
            Assert.Single(game.mySaveGame.HighScoreList);
            game.Until<OptionsMenuScreen>();
            game.Choose("Clear Saved Data");
            // Enter accepts, emptying the high scores and setting the butterfly count to zero.
            game.Press(Keys.Enter);
            Assert.Empty(game.mySaveGame.HighScoreList);
            Assert.Equal(0, game.mySaveGame.butterflys);

            // After the message box closes, Back leads from options to the main menu.
            game.Until<OptionsMenuScreen>();
            game.Choose("Back");
            game.Until<MainMenuScreen>();
        }
    }

    [Fact]
    public void MusicOffPausesTheLevelMusicAndOnResumesIt()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            game.Choose("Play");
            game.Until<GameplayScreen>();
            // The running level plays music. The Music entry must pause it rather than stop it,
            // and switching back must resume it.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            game.Press(Keys.Escape);
            game.Choose("Options");
            game.Until<OptionsMenuScreen>();
            game.Choose("Music: On");
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            game.Choose("Music: Off");
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }
    }

    [Fact]
    public void AwardmentsScrollSidewaysWhileAnArrowIsHeldAndShowEarnedAndProgress()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // A 32-character string with a 1 only in the first place; the asserts below expect
            // award 0 earned and award 1 not.
            game.mySaveGame.achievementsData.aString = "1".PadRight(32, '0');
            game.mySaveGame.achievementsData.totalButterflies = 12345;
            game.achievements.SynchAchievements();
            game.Choose("Awardments");
            AchievementsScreen screen = game.Until<AchievementsScreen>();
            Assert.Equal(32, game.achievements.aList.Count);
            Assert.True(game.achievements.aList[0].earned);
            Assert.False(game.achievements.aList[1].earned);
            // Award 6 shows its progress as total butterflies over its goal, here 12345 against
            // 10000.
            Assert.Equal("12345 / 10000", game.achievements.GetCompletionValue(6));

            // Held Right moves the strip on to later awards, held Left back, as the stick does.
            float start = Field<Vector2>(screen, "drawPos").X;
            for (int i = 0; i < 30; i++)
            {
                // Input goes to the screen before each frame, so the scroll can move during that
                // frame.
                screen.HandleInput(Harness.Keys(Keys.Right));
                game.Frames(1);
            }
            float scrolled = Field<Vector2>(screen, "drawPos").X;
            Assert.True(start - scrolled > 600);
            for (int i = 0; i < 30; i++)
            {
                screen.HandleInput(Harness.Keys(Keys.Left));
                game.Frames(1);
            }
            // Left must move the strip back toward where it started.
            Assert.True(Field<Vector2>(screen, "drawPos").X > scrolled);

            // The 31st award earned earns the last one, once.
            game.mySaveGame.achievementsData.aString = "".PadRight(30, '1').PadRight(32, '0');
            // Thirty 1s and two 0s mark awards 0 to 29 earned and 30 and 31 not yet earned.
            game.achievements.SynchAchievements();
            // A high-score check with 10 is expected to earn award 30, and the last award follows
            // from it.
            game.achievements.CheckHighScore(10);
            Assert.True(game.achievements.aList[31].earned);

            // Escape leaves the awardments screen for the main menu.
            game.Press(Keys.Escape);
            game.Until<MainMenuScreen>();
        }
    }

    [Fact]
    public void HowToPlayAndCreditsShowTheirPicturesAndBackLeavesThem()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            game.Choose("How to Play");
            ControlsScreen controls = game.Until<ControlsScreen>();
            // Waits for the screen's transition to end, so the Escape press reaches a screen that
            // is active.
            StepUntil(game, () => controls.ScreenState == ScreenState.Active);
            game.Press(Keys.Escape);
            game.Until<MainMenuScreen>();

            game.Choose("Credits");
            CreditsScreen credits = game.Until<CreditsScreen>();
            StepUntil(game, () => credits.ScreenState == ScreenState.Active);
            // Credits is a menu with a Back entry, which Choose needs; How to Play is left with
            // Escape instead.
            game.Choose("Back");
            game.Until<MainMenuScreen>();
        }
    }

    [Fact]
    public void ExitAsksFirstThenClosesTheGame()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            bool exiting = false;
            // The flag records whether the Exiting event was raised, so the declined path can be
            // told from the accepted one.
            game.Exiting += (s, e) => exiting = true;

            game.Choose("Exit");
            Assert.IsType<MessageBoxScreen>(game.Top());
            // Declining returns to the main menu without raising Exiting.
            game.Press(Keys.Escape);
            game.Until<MainMenuScreen>();
            Assert.False(exiting);

            game.Choose("Exit");
            game.Press(Keys.Enter);
            Assert.True(exiting);
        }
    }
}
