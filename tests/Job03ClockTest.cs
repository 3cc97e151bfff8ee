/*
 * Checks the game clock and the player's needs. Each timer tick moves the clock and the stats,
 * weather and temperature add their own changes, danger bands switch at fixed values, and midnight
 * moves the day, weekday, weather, season and rent. Stats are read from
 * DataManager.Instance.pData.stats and compared to four decimals where they come from rates.
 * Engine.RunUntil runs the game until the clock reaches the wanted time.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job03ClockTest : GameTest
    {
        static GameDataClass Clock { get { return GameSystem.Instance.gameData; } }

        static PlayerStat Stat(string key) { return DataManager.Instance.pData.stats[key]; }

        [Fact]
        public void EachTickMovesTheClockAndTheNeeds()
        {
            GameWithPlayerFree();
            Assert.Equal(600f, Clock.Time);
            Engine.RunUntil(() => Clock.Time >= 610, 6);
            Assert.Equal(610f, Clock.Time);
            // the first band's rate plus its build-up, then a sunny day's -2 stress
            Assert.Equal(0.302f, Stat("hunger").value, 4);
            Assert.Equal(0.402f, Stat("thirsty").value, 4);
            Assert.Equal(0.401f, Stat("fatigue").value, 4);
            // Stress ends at 0, so the sunny-day cut outweighs the band rate and does not take
            // stress below zero.
            Assert.Equal(0f, Stat("stress").value);
            Assert.Equal(36f, Stat("temp").value);
            Assert.Equal("1 MON", ShownText("Canvas/Top/txt_day"));
            // Time 610 shows as "10 : 10", so the display splits minutes into hours and minutes.
            Assert.Equal("10 : 10", ShownText("Canvas/Top/txt_time"));
            Engine.RunUntil(() => Clock.Time >= 620, 6);
            // From 610 to 620 hunger gains 0.304 against 0.302 in the first ten minutes, so the
            // build-up grows with each tick.
            Assert.Equal(0.606f, Stat("hunger").value, 4);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BlizzardAndFrostAddToTheTick()
        {
            Game();
            Clock.weather = Weather.Blizzard;
            Clock.Temp = Temper.Frost;
            // One call is one tick. Temp goes 36 - 0.3 - 0.7 = 35, stress 0.2 + 5 + 5 = 10.2, and
            // fatigue 0.401 + 5 + 5 = 10.401.
            GameSystem.Instance.gameTimer();
            // the band rates, then blizzard (-0.3 temp, +5 stress and fatigue) and frost (-0.7, +5, +5)
            Assert.Equal(35f, Stat("temp").value, 4);
            Assert.Equal(10.2f, Stat("stress").value, 4);
            Assert.Equal(10.401f, Stat("fatigue").value, 4);
        }

        [Fact]
        public void BandsTakeTheirMinAndLeaveTheirMax()
        {
            Game();
            PlayerManager player = PlayerManager.Instance;
            PlayerData data = DataManager.Instance.pData;
            Stat("hunger").SetValue(79.9f);
            player.setData("hunger");
            // Hunger at 79.9 is band 0 and at 80 is band 1, so a band includes its lower bound.
            Assert.Equal(0, Stat("hunger").Danager);
            Stat("hunger").SetValue(80);
            player.setData("hunger");
            Assert.Equal(1, Stat("hunger").Danager);
            Assert.Equal(PlayerState.Hungry, data.playerState);
            Assert.Equal("배고픔", ShownText("Canvas/StateView/img_back/Panel/hunger/Text"));
            Stat("temp").SetValue(35);
            player.setData("temp");
            // Temp bands run downward. At 35 it is still band 0 with no change; at 34.9 it is band
            // 1 with changeValue 0.3, so 35 lies outside that band.
            Assert.Equal(0, Stat("temp").Danager);
            Assert.Equal(0f, Stat("temp").changeValue);
            Stat("temp").SetValue(34.9f);
            player.setData("temp");
            Assert.Equal(1, Stat("temp").Danager);
            Assert.Equal(0.3f, Stat("temp").changeValue);

            // each state's stat changes hold while it lasts: Starving STR -2 SPD -0.2, Lively (fatigue 0)
            // SPD +0.2, Hypothermic SPD -0.2
            Stat("hunger").SetValue(130);
            player.AllsetData();
            Assert.Equal(PlayerState.Starving, data.playerState);
            Assert.Equal(8, data.STR);
            // SPD 1.3 is the base plus -0.2 + 0.2 - 0.2, and Hypothermic still holds because temp
            // is 34.9.
            Assert.Equal(1.3f, data.SPD, 4);
            // A second AllsetData call leaves STR and SPD unchanged, so a lasting state's changes
            // are not stacked per call.
            player.AllsetData();
            Assert.Equal(8, data.STR);
            Assert.Equal(1.3f, data.SPD, 4);
            // with no danger left the state is Normal again
            Stat("hunger").SetValue(50);
            Stat("temp").SetValue(36);
            player.AllsetData();
            Assert.Equal(PlayerState.Normal, data.playerState);
        }

        [Fact]
        public void MidnightMovesDayWeatherSeasonAndRent()
        {
            GameWithPlayerFree();
            // values fall can't draw, so a new draw shows
            Clock.weather = Weather.Blizzard;
            Clock.Temp = Temper.Frost;
            Clock.Time = 1435;
            // 1435 plus a 10-minute tick passes 1440 and wraps to 5 on day 2, a Tuesday.
            Engine.RunUntil(() => Clock.Day == 2, 6);
            Assert.Equal(5f, Clock.Time);
            Assert.Equal(Week.TUE, Clock.weekDay);
            Assert.NotEqual(Weather.Blizzard, Clock.weather);
            Assert.NotEqual(Temper.Frost, Clock.Temp);
            // day 2 is rent day: 300 money is short, so the unpaid-rent timeline plays
            Assert.True(TimelineManager.Instance.isTimeline);
            Assert.NotNull(Example.Host.Find("TimelineManager/Timeline_007"));

            Clock.Day = 60;
            // With Day set to 60, one DayReckoning call turns the season to Winter and shows the
            // hint, which is gone after 3.1 seconds of running.
            GameSystem.Instance.DayReckoning(1440);
            Assert.Equal(Season.Winter, Clock.season);
            Assert.Equal("이 행성의 겨울은 몹시 혹독합니다..", ShownText("Canvas/inGame/txt_seasonHelper/Text"));
            Engine.Run(3.1f);
            Assert.Null(Example.Host.Find("Canvas/inGame/txt_seasonHelper"));
            // the next winter day is no change: no hint
            GameSystem.Instance.DayReckoning(1440);
            Assert.Null(Example.Host.Find("Canvas/inGame/txt_seasonHelper"));
            Assert.Empty(Engine.Errors);
        }
    }
}
