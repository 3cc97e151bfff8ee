/*
 * Serializable game state holding weekday, weather, season, day number and time; a new instance
 * starts on day 1, Monday, sunny, at time 600, and SeasonCheck derives the season from Day.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GameDataClass
{
    public Week weekDay;
    public Temper Temp;
    public Weather weather;
    public Season season;
    public Day TimeDay;

    
    public int Day;
    public float Time;

    public GameDataClass()
    {
        weekDay = Week.MON;
        weather = Weather.Sunny;
        TimeDay = global::Day.NULL;
        Day = 1;
        Time = 600;
    }

    public void SeasonCheck()
    {
        // Days 0–60 give Fall, 61–100 Winter and 101–180 Summer; for any other Day the season
        // keeps its previous value.
        if (Day >= 0 && Day < 61)
            season = Season.Fall;
        else if (Day >= 61 && Day < 101)
            season = Season.Winter;
        else if (Day >= 101 && Day < 181)
            season = Season.Summer;
    }
}
