using System;
using System.Linq;
using JadeRunner;
using Microsoft.Xna.Framework;
using Xunit;

/// <summary>
/// Steps the level as Game1 does in Play, at 60 frames a second, with the player's input held
/// (Game1's own frame would read the real keyboard); it stops once the run has ended.
/// </summary>
static class LevelSteps
{
    static TimeSpan total;

    public static Level StartRun(this Game1 game)
    {
        game.Choose("Play");
        game.Until<GameplayScreen>();
        return game.level;
    }

    public static void Step(this Level level, int frames, float right = 0, bool jump = false)
    {
        TimeSpan dt = TimeSpan.FromSeconds(1 / 60.0);
        ButtonMap jumpButton = level.game.gameInput.JumpButton;
        for (int i = 0; i < frames && level.game.gameState == GameState.Play; i++)
        {
            level.game.gameInput.HMovement = right;
            if (!jump) jumpButton.Release(null);
            else if (jumpButton.isPressed) jumpButton.Press(null);
            else jumpButton.NewPress(null);
            total += dt;
            level.Update(new GameTime(total, dt));
        }
    }

    /// <summary>One frame with the button newly pressed.</summary>
    public static void Tap(this Level level, ButtonMap button)
    {
        button.NewPress(null);
        level.Step(1);
        button.Release(null);
    }
}

public class RunTests
{
    // Standing on the floor (top at 675) her 10 px body's centre is at 670.
    const float OnFloor = 670;

    [Fact]
    public void PlayScrollsAtTheWallJumpsAndTheSwarmEndsTheRun()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            Level level = game.StartRun();
            level.RandomTimer = TimeSpan.FromMinutes(10);   // no random wasps in this run
            level.randomWasps.Clear();
            level.Step(60);
            Assert.Equal(OnFloor, level.player.Position.Y, 0);

            float floorX = level.Floors[0].Position.X;
            level.Step(120, right: 1);   // a second to the wall, then the level scrolls
            Assert.Equal(GameConstants.RightWall, level.player.Position.X);
            Assert.True(level.gameSpeed >= 400);
            Assert.True(level.Floors[0].Position.X < floorX - 300);
            Assert.True(level.score.dist > 0);

            float top = OnFloor;
            for (int i = 0; i < 90; i++)
            {
                level.Step(1, jump: i < 20);
                top = Math.Min(top, level.player.Position.Y);
            }
            Assert.InRange(top, 450, 500);
            Assert.Equal(OnFloor, level.player.Position.Y, 0);

            // Standing still fills the wasp counter; the swarm comes and stings her.
            level.Step(900);
            Assert.Equal(level.waspCounterMax, level.waspCounter);
            Assert.True(level.isWaspAttacking);
            Assert.True(level.player.isDead);
            game.Until<EndLevelScreen>();
        }
    }

    [Fact]
    public void APlatformIsPassedFromBelowAndStoodOnAndAGapInTheFloorIsAPit()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            Level level = game.StartRun();
            level.Step(60);
            // A 20 px plank whose underside is 60 px above her head.
            level.Blocks.Add(new Block(level, new PlatformData(BlockType.Normal, BlockTextureType.LongPlatform, new Vector2(0, 585))));
            level.Step(90, jump: true);
            Assert.Equal(580, level.player.Position.Y, 0);

            foreach (Block b in level.Blocks.ToList()) level.DespawnBlock(b);
            foreach (Floor f in level.Floors.ToList()) level.DespawnFloor(f);
            level.Floors.Add(new Floor(level, new Vector2(-500, 700), false));
            level.Step(30);
            Assert.True(level.player.Position.Y > 700);
            Assert.False(level.player.isDead);
            level.Step(60);
            Assert.True(level.player.isDead);
            game.Until<EndLevelScreen>();
        }
    }

    [Fact]
    public void BlocksMoveByTheirType()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            Level level = game.StartRun();
            level.Step(60);
            Block shiftUp = new Block(level, new PlatformData(BlockType.ShiftUp, BlockTextureType.MedBlock, new Vector2(200, 585)));
            Block dissolve = new Block(level, new PlatformData(BlockType.Dissolve, BlockTextureType.MedBlock, new Vector2(600, 585)));
            Block bigVert = new Block(level, new PlatformData(BlockType.BigVert, BlockTextureType.MedBlock, new Vector2(900, 300)));
            level.Blocks.AddRange(new[] { shiftUp, dissolve, bigVert });
            level.Step(60);
            Assert.Equal(605, shiftUp.body.Position.Y * 100, 0);
            Assert.Equal(605, dissolve.body.Position.Y * 100, 0);
            Assert.True(bigVert.body.Position.Y * 100 < 300);

            // She lands on the ShiftUp block: it rises 100 and stays.
            level.Step(90, jump: true);
            level.Step(180);
            Assert.InRange(shiftUp.body.Position.Y * 100, 500, 506);
            Assert.Equal(shiftUp.body.Position.Y * 100 - 25, level.player.Position.Y, 0);

            // The Dissolve block goes soon after she lands on it.
            level.player.Body.Position = new Vector2(7, 5.5f);
            level.Step(20);
            Assert.Contains(dissolve, level.Blocks);
            level.Step(40);
            Assert.DoesNotContain(dissolve, level.Blocks);
        }
    }

    [Fact]
    public void AfterSpringTheSeasonsStartAgainWithSummer()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            Level level = game.StartRun();
            DayCycle day = level.background.dayCycle;
            day.season = SeasonType.Spring;
            day.dayCount = 2;
            day.cycle = Cycle.Night;
            day.gameTimer = TimeSpan.Zero;
            level.Step(1);   // the night ends the third day of Spring
            Assert.Equal(Cycle.Sunrise, day.cycle);
            Assert.Equal(SeasonType.Summer, day.season);
        }
    }

    [Fact]
    public void ADeadRandomWaspIsDespawned()
    {
        using (Game1 game = Harness.AtMainMenu())
        {
            Level level = game.StartRun();
            level.SpawnWasp(new Vector2(1000, 200), Vector2.Zero, WaspType.Random);
            Wasp wasp = level.randomWasps.Last();
            wasp.Die();
            level.Step(130);
            Assert.DoesNotContain(wasp, level.randomWasps);
        }
    }
}
