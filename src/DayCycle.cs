/*
 * Runs a repeating day, sunset, night and sunrise sequence on a countdown timer and gives a tint
 * color for the current moment. Update subtracts frame time from gameTimer and calls
 * IncrementCycle when the timer runs out, which switches phase and refills the timer. Update then
 * turns the time spent in the current phase into a fraction from 0 to 1 and blends across that
 * phase's three colors. Each finished night advances dayCount, every third day moves the season
 * on, and achievements are checked along the way.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using JadeRunner;

public class DayCycle
{
    public Level level;
    public int dayCount;
    public SeasonType season;
    Random r;

    public Color currentColor;

    /// <summary>
    /// Each phase blends from the first entry of its list to the last, and each list starts on the
    /// color the previous phase ended on, so the tint carries across phase changes (sunset ends on
    /// Navy and night starts on Navy).
    /// </summary>
    public List<Color> dayColorList = new List<Color>
    {
        Color.LightYellow,
        Color.White,
        Color.LightYellow
    }, sunsetColorList = new List<Color>
    {
        Color.LightYellow,
        Color.OrangeRed,
        Color.Navy,
    }, sunriseColorList = new List<Color>
    {
        Color.Navy,
        Color.LightPink,
        Color.LightYellow
    }, nightColorList = new List<Color>
    {
        Color.Navy,
        Color.Black,
        Color.Navy,
    };

    public Cycle cycle; // what cycle are we doing
    public TimeSpan gameTimer; // how long the current cycle has left to run.
    
    /// <summary>
    /// Phase lengths in seconds are read only when the timer is refilled, so changing one takes
    /// effect the next time that phase begins.
    /// </summary>
    public float DayTime = 20.0f;
    public float NightTime = 10.0f;
    public float SunsetTime = 10.0f;
    public float SunriseTime = 10.0f;


    public DayCycle(Level level)
    {
        this.level = level;
        gameTimer = TimeSpan.FromSeconds(DayTime);
        cycle = Cycle.Day; // by default its day. it should always start at day.

        r = new Random();
        // Next(4) yields 0 to 3, the same range AddDayCount wraps within.
        season = (SeasonType)r.Next(4);
        level.game.achievements.CheckSeason(season);
    }

    /// <summary>
    /// Current Time of day
    /// </summary>
    /// <param name="gameTime"></param>
    public void Update(GameTime gameTime)
    {
        gameTimer -= gameTime.ElapsedGameTime;

        if (gameTimer <= TimeSpan.Zero)
            IncrementCycle();

        switch (cycle)
        {
            case Cycle.Day:
                {
                    // This is the fraction of the phase already spent: with DayTime 20 and 15
                    // seconds left, (20 - 15) / 20 = 0.25, a quarter of the way through the day
                    // colors.
                    float lerpValue = (float)(DayTime - gameTimer.TotalSeconds) / DayTime;
                    currentColor = ColorHelper.getColorLerp(dayColorList, lerpValue);
                    break;
                }
            case Cycle.Night:
                {
                    float lerpValue = (float)(NightTime - gameTimer.TotalSeconds) / NightTime;
                    currentColor = ColorHelper.getColorLerp(nightColorList, lerpValue);
                    break;
                }
            case Cycle.Sunrise:
                {
                    float lerpValue = (float)(SunriseTime - gameTimer.TotalSeconds) / SunriseTime;
                    currentColor = ColorHelper.getColorLerp(sunriseColorList, lerpValue);
                    break;
                }
            case Cycle.Sunset:
                {
                    float lerpValue = (float)(SunsetTime - gameTimer.TotalSeconds) / SunsetTime;
                    currentColor = ColorHelper.getColorLerp(sunsetColorList, lerpValue);
                    break;
                }
        }
    }

    //Cycle manager
    private void IncrementCycle()
    {
        // The order is Day, Sunset, Night, Sunrise and then Day again; the refilled timer drops
        // any time the previous phase ran past zero.
        switch (cycle)
        {
            //Nightcall
            case Cycle.Day:
                cycle = Cycle.Sunset;
                gameTimer = TimeSpan.FromSeconds(SunsetTime);
                level.game.gameAudio.playSound("EnvNight");
                break;
            //Morning call
            case Cycle.Night:
                AddDayCount();
                cycle = Cycle.Sunrise;
                gameTimer = TimeSpan.FromSeconds(SunriseTime);
                level.game.gameAudio.playSound("EnvMorning");
                break;
            case Cycle.Sunrise:
                cycle = Cycle.Day;
                gameTimer = TimeSpan.FromSeconds(DayTime);
                break;
            case Cycle.Sunset:
                cycle = Cycle.Night;
                gameTimer = TimeSpan.FromSeconds(NightTime);
                break;
        }
    }

    private void AddDayCount()
    {
        dayCount++;
        level.game.achievements.CheckDayRun();

        // With days counted from zero, days 3, 6, 9 and so on move the season forward one step,
        // and a value past 3 wraps back to Summer.
        if (dayCount%3 == 0)
        {
            season += 1;
            level.game.achievements.Check3DayRun();
        }
        if ((int)season > 3) season = SeasonType.Summer;
    }
}
