/*
 * Checks the in-run powerups. Each test puts chosen powerups in the save data, starts a run from
 * the main menu, and steps the level directly through LevelSteps. Buttons are driven with Tap: one
 * frame newly pressed, then released. Wasps and ants are spawned beside the player to trigger
 * effects. The tests then read PlayerPowerup, the level and the saved list to see what was spent,
 * what is active and for how long.
 */
using System;
using System.Linq;
using JadeRunner;
using Microsoft.Xna.Framework;
using Xunit;

public class PowerupTests
{
    [Fact]
    public void XSelectsEnterActivatesAndTheSidekickBeatsAWaspThenLeaves()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // Easy: no swarm within these 11 seconds.
            game.gameOption.difficultyOption = GameOptions.DifficultyOptions.Easy;
            // The powerups are saved before the run starts, and the run's selectable list is built
            // from them.
            game.mySaveGame.powerups.AddRange(new[] { PowerupType.DoubleScore, PowerupType.SideKick, PowerupType.SpeedBoost });
            Level level = game.StartRun();
            level.RandomTimer = TimeSpan.FromMinutes(10);   // no random wasps
            PlayerPowerup powerups = level.player.playerPowerup;
            // Thirty frames at 60 a second let the run settle before any input.
            level.Step(30);

            // Selecting right moves from the first entry, DoubleScore, to SideKick.
            level.Tap(game.gameInput.SelectRightButton);
            Assert.Equal(PowerupType.SideKick, powerups.powerupList[powerups.selectedPowerup]);
            // Activation removes SideKick from the saved list and places a sidekick in the level.
            level.Tap(game.gameInput.ActivateButton);
            Assert.True(powerups.CheckActive(PowerupType.SideKick));
            Assert.DoesNotContain(PowerupType.SideKick, game.mySaveGame.powerups);
            Assert.NotNull(level.sideKick);

            // A still wasp 250 px ahead and 60 px up is the sidekick's target.
            level.SpawnWasp(level.player.Position + new Vector2(250, -60), Vector2.Zero, WaspType.Random);
            Wasp wasp = level.randomWasps.Last();
            level.Step(30);
            Assert.True(wasp.isDead);
            Assert.False(level.player.isDead);

            // Frames since activation now total 300, five seconds, and the timer is asserted near
            // 5 s. A further 330 frames, 5.5 s, must see the sidekick end.
            level.Step(270);
            Assert.InRange(powerups.ActivePowerupDictionary[PowerupType.SideKick].activeTimer.TotalSeconds, 4.5, 5.5);
            level.Step(330);
            Assert.False(powerups.CheckActive(PowerupType.SideKick));
            Assert.Null(level.sideKick);
        }
    }

    [Fact]
    public void SelectionWrapsAndDoubleScoreSpendsOneAndDoublesButterflies()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // Two DoubleScore, a FairyAlly and a WaspRepellant go in, but the list holds only
            // DoubleScore and WaspRepellant: the duplicate appears once and FairyAlly is not
            // listed.
            game.mySaveGame.powerups.AddRange(new[] { PowerupType.DoubleScore, PowerupType.DoubleScore, PowerupType.FairyAlly, PowerupType.WaspRepellant });
            Level level = game.StartRun();
            PlayerPowerup powerups = level.player.playerPowerup;
            Assert.Equal(new[] { PowerupType.DoubleScore, PowerupType.WaspRepellant }, powerups.powerupList);
            // Left from entry 0 wraps to the last entry, 1, and Right from 1 wraps back to 0.
            level.Tap(game.gameInput.SelectLeftButton);
            Assert.Equal(1, powerups.selectedPowerup);
            level.Tap(game.gameInput.SelectRightButton);
            Assert.Equal(0, powerups.selectedPowerup);

            int before = level.score.score;
            level.CollectButterfly(new Butterfly(level, Vector2.Zero, 10));
            Assert.Equal(20, level.score.score - before);   // Medium scores twice

            level.Tap(game.gameInput.ActivateButton);
            level.Tap(game.gameInput.ActivateButton);   // already active: nothing more is spent
            // Only one of the two DoubleScore copies is spent, and the remaining copy keeps
            // DoubleScore selectable.
            Assert.Single(game.mySaveGame.powerups, PowerupType.DoubleScore);
            Assert.Equal(PowerupType.DoubleScore, powerups.powerupList[powerups.selectedPowerup]);
            before = level.score.score;
            level.CollectButterfly(new Butterfly(level, Vector2.Zero, 10));
            // A butterfly worth 10 now adds 40: Medium's double, doubled again by the powerup.
            Assert.Equal(40, level.score.score - before);
        }
    }

    [Fact]
    public void SpeedWingsAndSwatterDoWhatTheySay()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // With three powerups, three taps of Activate (one per powerup) must empty the list.
            game.mySaveGame.powerups.AddRange(new[] { PowerupType.ButterflyWings, PowerupType.PowerSwatter, PowerupType.SpeedBoost });
            Level level = game.StartRun();
            level.Step(60);
            // The speed before SpeedBoost is kept for the ratio below.
            float speed = level.MaxGameSpeed;
            for (int i = 0; i < 3; i++)
                level.Tap(game.gameInput.ActivateButton);
            Assert.Empty(level.player.playerPowerup.powerupList);
            // SpeedBoost must double the maximum game speed, within about 1%.
            Assert.InRange(level.MaxGameSpeed / speed, 1.99, 2.01);

            // An ant at this spot kills her without a powerup, as in the fairy test below. With
            // the swatter, one frame removes the ant, kills the wasp and leaves her alive.
            level.SpawnAnt(level.player.Position + new Vector2(0, -30));
            Ant ant = level.ants.Last();
            level.SpawnWasp(level.player.Position + new Vector2(0, -60), Vector2.Zero, WaspType.Random);
            Wasp wasp = level.randomWasps.Last();
            level.Step(1);
            Assert.DoesNotContain(ant, level.ants);
            Assert.True(wasp.isDead);
            Assert.False(level.player.isDead);

            // With wings, holding Space keeps her up after the jump.
            level.Step(120, jump: true);
            // 600 is above her standing height of 670, so she is still aloft after two seconds of
            // holding jump.
            Assert.True(level.player.Position.Y < 600);
        }
    }

    [Fact]
    public void AFairyAllyBringsHerBackOnceThenDyingEndsTheRun()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            // FairyAlly is never tapped here; the death alone brings the fairy.
            game.mySaveGame.powerups.Add(PowerupType.FairyAlly);
            Level level = game.StartRun();
            level.Step(60);
            level.SpawnAnt(level.player.Position + new Vector2(0, -30));
            // One frame with an ant 30 px above her is enough to kill her.
            level.Step(1);
            Assert.True(level.player.isDead);

            // About two seconds after the death, the fairy is present and the saved FairyAlly has
            // been used up.
            level.Step(125);
            Assert.NotNull(level.fairy);
            Assert.Empty(game.mySaveGame.powerups);
            // Five seconds later the fairy is gone, she is alive, and the run is still in Play.
            level.Step(300);
            Assert.Null(level.fairy);
            Assert.False(level.player.isDead);
            Assert.Equal(GameState.Play, game.gameState);

            level.Step(60);
            // With no FairyAlly left, this second death ends the run and the end screen follows.
            level.SpawnAnt(level.player.Position + new Vector2(0, -30));
            level.Step(200);
            Assert.True(level.player.isDead);
            game.Until<EndLevelScreen>();
        }
    }
}
