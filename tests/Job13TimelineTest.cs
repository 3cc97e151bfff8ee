/*
 * Tests timelines: the opening of a new game, one director at a time, the checks that pick a quest
 * timeline, and run clips that move the player. Director indexes TimelineManager's director array,
 * and PlayerX reads the player's x. PlayOut waits for the timeline's talk and clicks through it,
 * then requires that the timeline has ended. Tests start a timeline by a command or a check, then
 * use PlayOut or frame runs to drive it to its end.
 */
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

namespace Tests
{
    public class Job13TimelineTest : GameTest
    {
        static TimelineManager Timelines { get { return TimelineManager.Instance; } }

        static PlayableDirector Director(int i) { return Timelines.directors[i]; }

        static float PlayerX { get { return PlayerManager.Instance.Player.transform.position.x; } }

        /// <summary>Clicks through the talk of the playing timeline until it has stopped.</summary>
        static void PlayOut()
        {
            // Waits up to five seconds for the first talk line, then clicks until no talk is left.
            Assert.True(Engine.RunUntil(() => ChatLine != null, 5));
            ClickThroughTalk();
            Assert.False(Timelines.isTimeline);
        }

        [Fact]
        public void ANewGameWalksThroughTheOpeningAndItsTalkPausesTheDirector()
        {
            // Game alone starts a new game, in which timeline 0 plays and the player cannot
            // interact.
            Game();
            Assert.True(Timelines.isTimeline);
            Assert.Equal(0, Timelines.currentIndex);
            Assert.Equal(PlayState.Playing, Director(0).state);
            Assert.False(PlayerMovement.Instance.CanInteraction());
            Engine.Run(0.3f);
            // The player moves along x during the opening and is at 3 (to three decimals) by 0.6
            // seconds.
            Assert.InRange(PlayerX, 2.3f, 2.9f);
            Engine.Run(0.3f);
            Assert.Equal(3f, PlayerX, 3);
            Assert.Equal(-1f, PlayerManager.Instance.Player.transform.position.z);

            Assert.True(Engine.RunUntil(() => ChatLine != null, 1));
            Assert.Equal("(...여긴 어디지? 우주선이 추락했다.)", ChatLine);
            // A talk line pauses the director. A further second does not resume it, and only
            // tapping through the talk sets it playing again.
            Assert.Equal(PlayState.Paused, Director(0).state);
            Engine.Run(1);
            Assert.True(Timelines.isTimeline);
            TapChat();
            Assert.Equal("(살아남으려면 돈을 벌어야 한다. 밖으로 나가 보자.)", ChatLine);
            TapChat();
            Assert.Equal(PlayState.Playing, Director(0).state);
            Assert.True(Engine.RunUntil(() => !Timelines.isTimeline, 2));
            // A finished director's object is turned off and control goes back to the player.
            Assert.False(Director(0).gameObject.activeSelf);
            Assert.True(PlayerMovement.Instance.CanInteraction());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AContinuedGameWithTheDoorOpenedPlaysNoOpening()
        {
            GameWithPlayerFree();
            Do("call MethodCaller MethodCaller.SetMap01");
            // The game is saved with SetMap01 applied, so the reloaded game counts as continued
            // and skips the opening.
            DataManager.Instance.SaveData(false);
            Game();
            Assert.False(Timelines.isTimeline);
            Assert.False(Director(0).gameObject.activeSelf);
            Assert.True(PlayerMovement.Instance.CanInteraction());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void OneDirectorPlaysAtATime()
        {
            GameWithPlayerFree();
            Do("call TimelineCaller TimelineCaller.Calltimeline 2");
            Assert.True(Director(2).gameObject.activeSelf);
            // Calling 5 while 2 is active pauses and hides 2.
            Do("call TimelineCaller TimelineCaller.Calltimeline 5");
            Assert.False(Director(2).gameObject.activeSelf);
            Assert.Equal(PlayState.Paused, Director(2).state);
            Assert.True(Director(5).gameObject.activeSelf);
            // Calling 10 while 5 plays is ignored, and the current index stays 5.
            Do("call TimelineCaller TimelineCaller.Calltimeline 10");
            Assert.Equal(5, Timelines.currentIndex);
            Assert.True(Director(5).gameObject.activeSelf);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RentFirstJobAndQ006ChecksPickTheirTimelines()
        {
            GameWithPlayerFree();
            // With the starting 300, CheckQ003 picks timeline 7 and locks the house.
            Do("call TimelineManager TimelineManager.CheckQ003");
            Assert.Equal(7, Timelines.currentIndex);
            PlayOut();
            Assert.True(DataManager.Instance.playerHouseLock);

            DataManager.Instance.money = 500;
            // With 500 it picks timeline 4 instead, which takes all the money and sets housePayday
            // to 8.
            Do("call TimelineManager TimelineManager.CheckQ003");
            Assert.Equal(4, Timelines.currentIndex);
            PlayOut();
            Assert.Equal(0, (int)DataManager.Instance.money);
            Assert.Equal(8, (int)DataManager.Instance.housePayday);

            Do("call TimelineManager TimelineManager.CheckQ002");
            Assert.Equal(3, Timelines.currentIndex);
            // Hunger is already 80 while timeline 3 is starting. A second CheckQ002 plays nothing.
            Assert.Equal(80, DataManager.Instance.pData.stats["hunger"].value);
            PlayOut();
            Do("call TimelineManager TimelineManager.CheckQ002");
            Assert.False(Timelines.isTimeline);

            Do("call TimelineCaller TimelineCaller.MapChange 0");
            Assert.True(Engine.RunUntil(() => !MapManager.Instance.isMapChange, 5));
            // Entering map 0 plays no timeline until result 1 is stored. After that the same entry
            // plays timeline 9.
            Assert.False(Timelines.isTimeline);
            Do("call TimelineCaller TimelineCaller.MapChange 1");
            Assert.True(Engine.RunUntil(() => !MapManager.Instance.isMapChange, 5));
            DataManager.Instance.suddenResultList.Add(new SuddenResultclass { id = 1, count = 1 });
            Do("call TimelineCaller TimelineCaller.MapChange 0");
            Assert.True(Engine.RunUntil(() => !MapManager.Instance.isMapChange, 5));
            Assert.True(Timelines.isTimeline);
            Assert.Equal(9, Timelines.currentIndex);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ARunClipRunsThePlayerToItsXAtSpdWhileTheDirectorWaits()
        {
            GameWithPlayerFree();
            Do("call TimelineCaller TimelineCaller.Calltimeline 1");
            // The director waits paused while the player runs left.
            Assert.Equal(PlayState.Paused, Director(1).state);
            Assert.Equal(playerDirection.left, PlayerMovement.Instance.pWay);
            float start = PlayerX;
            Engine.Run(1);
            float spd = DataManager.Instance.pData.SPD;
            // The distance covered in one second is within 10% of SPD, so SPD is in x units per
            // second.
            Assert.InRange(start - PlayerX, spd * 0.9f, spd * 1.1f);
            Assert.Equal(PlayState.Paused, Director(1).state);
            // The director resumes once the player reaches the stop band near 0, and the player is
            // left facing idle.
            Assert.True(Engine.RunUntil(() => Director(1).state == PlayState.Playing, 2));
            Assert.InRange(PlayerX, 0f, 0.5f);
            Assert.Equal(playerDirection.idle, PlayerMovement.Instance.pWay);
            PlayOut();
            Assert.True(PlayerMovement.Instance.CanInteraction());

            // a step of 2 jumps over the stop band at x 0: the run stops past it
            DataManager.Instance.pData.SPD = 40;
            // From 3 the steps land on 1 and then on -1, so no step falls inside the band and the
            // run ends at -1.
            PlayerManager.Instance.Player.transform.position = new Vector3(3f, -0.77f, -1f);
            Do("call TimelineCaller TimelineCaller.Calltimeline 1");
            Assert.True(Engine.RunUntil(() => Director(1).state == PlayState.Playing, 1));
            Assert.Equal(-1f, PlayerX, 3);
            Assert.Empty(Engine.Errors);
        }
    }
}
