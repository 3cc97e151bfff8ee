/*
 * Drives the sleep timeline through console commands, then checks the clock, fatigue, the sleep
 * and fade images, player interaction, where the next game starts and the interstitial count.
 * Sleep starts a TimelineCaller method by name and blocks until GameSystem.isSleep clears, so
 * tests can chain sleeps and read the settled state afterwards.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job15SleepTest : GameTest
    {
        static GameSystem System { get { return GameSystem.Instance; } }

        /// <summary>
        /// The how argument is a TimelineCaller method name. The test fails if sleep is still
        /// running after 10 seconds of engine time.
        /// </summary>
        static void Sleep(string how, int hours)
        {
            Do("call TimelineCaller TimelineCaller." + how + " " + hours);
            Assert.True(Engine.RunUntil(() => !System.isSleep, 10));
        }

        [Fact]
        public void SleepPassesTheHoursAndRests()
        {
            GameWithPlayerFree();
            Engine.Run(1f); // the fade-in of the start ends
            PlayerStat fatigue = DataManager.Instance.pData.stats["fatigue"];
            // Fatigue starts at 150 so the drop to the 0..5 range after waking shows the rest was
            // applied.
            fatigue.SetValue(150);
            Do("call TimelineCaller TimelineCaller.DoSleep 8");
            Assert.True(Engine.RunUntil(() => UImanager.Instance.img_sleep.gameObject.activeSelf, 3));
            Assert.True(UImanager.Instance.img_fade.gameObject.activeSelf);
            // While the sleep image is up the clock still reads 600. Eight hours then add 480, so
            // it reads 1080 on waking (60 per hour).
            Assert.Equal(600, System.gameData.Time);
            Assert.False(PlayerMovement.Instance.CanInteraction());

            Assert.True(Engine.RunUntil(() => !System.isSleep, 10));
            Assert.Equal(1080, System.gameData.Time);
            Assert.InRange(fatigue.value, 0f, 5f);
            Assert.False(UImanager.Instance.img_sleep.gameObject.activeSelf);
            Assert.False(TimelineManager.Instance.isTimeline);
            Assert.True(PlayerMovement.Instance.CanInteraction());
            Assert.Empty(Engine.Errors);

            // Reloading the game scene must keep the 1080 reached by sleeping.
            Game();
            Assert.Equal(1080, System.gameData.Time);
        }

        [Fact]
        public void SleepingOutsideWakesTheNextGameInThePark()
        {
            GameWithPlayerFree();
            Sleep("DoSleepOutSide", 6);
            // Sleeping outside for 6 hours gives 600 + 360 = 960.
            Assert.Equal(960, System.gameData.Time);
            Engine.LoadScene(Example.Scenes.Game);
            Assert.Equal(11, MapManager.Instance.currentMapNum);
            Assert.Equal(10.75f, PlayerMovement.Instance.transform.position.x);

            // One frame runs and the talk is clicked through so the player is free again before
            // the indoor sleep.
            Engine.Frame();
            ClickThroughTalk();
            Sleep("DoSleep", 8);
            Game();
            Assert.Equal(1, MapManager.Instance.currentMapNum);
        }

        [Fact]
        public void EveryThirdSleepShowsAnInterstitial()
        {
            GameWithPlayerFree();
            // Console output is captured before the sleeps because the ad layer reports each shown
            // interstitial there.
            StringWriter output = CaptureConsoleOut();
            Sleep("DoSleep", 8);
            Sleep("DoSleep", 8);
            Assert.DoesNotContain("interstitial shown", output.ToString());
            Sleep("DoSleep", 8);
            Assert.Contains("interstitial shown", output.ToString());
        }
    }
}
