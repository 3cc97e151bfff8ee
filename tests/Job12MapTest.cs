/*
 * Tests map changes, whether started by a command or by a gate the player walks into, and what
 * each map switches on or off: camera bounds and size, weather, titles, greetings, closed hours,
 * the dream map's season and objects that depend on the hour. Go starts a change and waits up to
 * five seconds for MapManager's isMapChange flag to clear, because the change runs over several
 * frames behind a fade. AssertOn checks that only the target map is active, that the camera
 * confiner uses that map's own collider, and that the lens size is right. Weathers is true only
 * when all three weather objects are found.
 */
using Cinemachine;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job12MapTest : GameTest
    {
        static MapManager Maps { get { return MapManager.Instance; } }

        static void Go(int map)
        {
            Do("call TimelineCaller TimelineCaller.MapChange " + map);
            Assert.True(Engine.RunUntil(() => !Maps.isMapChange, 5));
        }

        static void AssertOn(int map, float cameraSize)
        {
            Assert.Equal(map, Maps.currentMapNum);
            for (int i = 0; i < Maps.mapList.Count; i++)
                Assert.Equal(i == map, Maps.mapList[i].activeSelf);
            // Same, not Equal: the confiner has to point at this exact collider, not just an equal
            // one.
            Assert.Same(Maps.mapList[map].GetComponent<PolygonCollider2D>(), Object.FindObjectOfType<CinemachineConfiner>().m_BoundingShape2D);
            Assert.Equal(cameraSize, Object.FindObjectOfType<CinemachineVirtualCamera>().m_Lens.OrthographicSize);
        }

        static string MapTitle { get { return ShownText("Canvas/inGame/mapTitle"); } }

        static bool Weathers { get { return Host.Find("WeatherParticle/Rain2D") != null && Host.Find("WeatherParticle/Snow2D") != null && Host.Find("WeatherParticle/Clouds2D") != null; } }

        [Fact]
        public void MapChangeAndGateSwapMapsAndFitTheCamera()
        {
            GameWithPlayerFree();
            AssertOn(1, 1.5f);
            Assert.Null(Host.Find("WeatherParticle/Clouds2D"));
            // On map 1 the rain renders at sorting order 1 and there are no clouds. On map 0 the
            // order becomes 22 and all three weathers show.
            Assert.Equal(1, Host.Find("WeatherParticle/Rain2D/rain0").GetComponent<ParticleSystemRenderer>().sortingOrder);
            Do("call TimelineCaller TimelineCaller.MapChange 0");
            Assert.True(Maps.isMapChange);
            Assert.True(Host.Find("Canvas/Top/img_fade") != null);
            Assert.True(Engine.RunUntil(() => !Maps.isMapChange, 5));
            AssertOn(0, 3f);
            Assert.True(Weathers);
            Assert.Equal(22, Host.Find("WeatherParticle/Rain2D/rain0").GetComponent<ParticleSystemRenderer>().sortingOrder);

            // Putting the player at this spot sets off a gate within a second, and the change ends
            // on map 9 with the player able to interact.
            PlayerManager.Instance.Player.transform.position = new Vector3(23.3f, -0.77f, -1f);
            Assert.True(Engine.RunUntil(() => Maps.isMapChange, 1));
            Assert.True(Engine.RunUntil(() => !Maps.isMapChange, 5));
            AssertOn(9, 3f);
            Assert.True(PlayerMovement.Instance.CanInteraction());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void InteriorsGreetByNpcOrEntranceDialogueShowTheirTitleAndHideWeather()
        {
            GameWithPlayerFree();
            Go(4);
            AssertOn(4, 1.5f);
            // Entering map 4 starts its greeting at once, shows the shop title and hides both the
            // weather and the day/night image.
            Assert.Equal("어서 오세요. 싱싱한 재료가 많아요.", ChatLine);
            Assert.Equal("식료품점", MapTitle);
            Assert.False(Weathers);
            Assert.Null(Host.Find("Canvas/Top/img_dayNight"));

            // Choice 3 leaves the shop. The title disappears and the day/night image comes back
            // even before the exit change has finished.
            TapChoice(3);
            Assert.Equal("(밖으로 나왔다.)", ChatLine);
            Assert.Null(MapTitle);
            Assert.NotNull(Host.Find("Canvas/Top/img_dayNight"));
            TapChat();
            Assert.True(Engine.RunUntil(() => !Maps.isMapChange, 5));
            AssertOn(0, 3f);
            Assert.True(Weathers);

            Go(6);
            Assert.Equal("어서 오세요! 편의점입니다.", ChatLine);
            Assert.Equal("편의점", MapTitle);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ClosedDaysAndHoursAndTheLockedGamblingHouseShowTheClosedDialogue()
        {
            GameWithPlayerFree();
            GameDataClass data = GameSystem.Instance.gameData;
            // Time is kept in minutes, so hour 8.9 becomes 534. No change may start, and the
            // closed line has to show.
            void Closed(Week day, float hour, int map)
            {
                data.weekDay = day;
                data.Time = hour * 60;
                Do("call TimelineCaller TimelineCaller.MapChange " + map);
                Assert.False(Maps.isMapChange);
                Assert.Equal("(문이 닫혀 있다. 지금은 들어갈 수 없다.)", ChatLine);
                TapChat();
            }
            // Map 2 is closed on Sunday, at 8.9 and at 18 on Monday. Map 3 is closed at 3:00, and
            // map 8 is closed at 13:00 until q012Clear is set.
            Closed(Week.SUN, 10, 2);
            Closed(Week.MON, 8.9f, 2);
            Closed(Week.MON, 18, 2);
            Closed(Week.MON, 3, 3);
            Closed(Week.MON, 13, 8);
            Assert.Equal(1, Maps.currentMapNum);

            DataManager.Instance.q012Clear = true;
            Go(8);
            AssertOn(8, 1.5f);
            // The greeting in map 8 has to be closed before the next change.
            TapChat();
            // At 1:00 map 3 is open, although it was closed at 3:00.
            data.Time = 60;
            Go(3);
            AssertOn(3, 1.5f);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheDreamMapIsAMildFallAndLeavingItDrawsTheSeasonAgain()
        {
            GameWithPlayerFree();
            GameDataClass data = GameSystem.Instance.gameData;
            data.Day = 70;
            // SeasonCheck works out the season from Day 70, which is winter according to the check
            // after leaving.
            data.SeasonCheck();
            data.weather = Weather.Blizzard;
            data.Temp = Temper.Frost;
            // The dream map forces fall, sunny weather and a clear temperature, whatever was set
            // before.
            Go(10);
            Assert.Equal(Season.Fall, data.season);
            Assert.Equal(Weather.Sunny, data.weather);
            Assert.Equal(Temper.Clear, data.Temp);
            Go(0);
            Assert.Equal(Season.Winter, data.season);
            // Leaving draws the weather again for winter. The check relies on the Temper order, in
            // which every winter value is at or below Frost.
            Assert.NotEqual(Weather.Rainy, data.weather);
            Assert.True(data.Temp <= Temper.Frost);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ObjectsShowOnlyInTheirHoursAndDays()
        {
            GameWithPlayerFree();
            GameDataClass data = GameSystem.Instance.gameData;
            Transform street = Maps.mapList[0].transform;
            // The test sets day and time directly, so CheckActivatedObjects has to be called
            // before the objects show the new hour.
            void At(Week day, int hour, bool npc, bool stall, bool stand)
            {
                data.weekDay = day;
                data.Time = hour * 60;
                Maps.CheckActivatedObjects();
                Assert.Equal(npc, street.Find("npc_3").gameObject.activeSelf);
                Assert.Equal(stall, street.Find("nightStall").gameObject.activeSelf);
                Assert.Equal(stand, street.Find("fruitStand").gameObject.activeSelf);
            }
            // The npc shows from 10 to 19 and is gone at 20, 1 and 2. The stall shows from 19
            // through 1. The fruit stand shows only on Monday at 10.
            At(Week.MON, 10, true, false, true);
            At(Week.MON, 19, true, true, false);
            At(Week.MON, 1, false, true, false);
            At(Week.MON, 2, false, false, false);
            At(Week.SUN, 10, true, false, false);
            At(Week.MON, 20, false, true, false);
            Assert.Empty(Engine.Errors);
        }
    }
}
