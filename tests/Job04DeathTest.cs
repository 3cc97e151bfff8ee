/*
 * Drives three kinds of death through the test engine and checks what each one leaves behind. A
 * need held at its limit first opens a warning talk, and the death is decided only at a recheck
 * 300 game minutes later, which DayReckoning reaches by advancing the clock. If the need has
 * recovered by then, the player is spared. Cold, heat and shock deaths come at once on the
 * periodic tick. Every death enables the ending canvas with a child named after the DeadState and
 * counts it both in DataManager.deadNum and in a stored preference. The counts carry into the next
 * game, which otherwise starts over with 300 money.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class Job04DeathTest : GameTest
    {
        /// <summary>
        /// Shared game clock; the tests write Day and Time directly to place a death at a chosen
        /// hour.
        /// </summary>
        static GameDataClass Clock { get { return GameSystem.Instance.gameData; } }

        static PlayerStat Stat(string key) { return DataManager.Instance.pData.stats[key]; }

        /// <summary>
        /// Resolves a slash path from the scene root and yields null when nothing is there, which
        /// the Assert.Null checks depend on.
        /// </summary>
        static GameObject Find(string path) { return Example.Host.Find(path); }

        [Fact]
        public void StarvationEndsAfterTheRecheckAndTheEndingLeadsBackToTheTitle()
        {
            GameWithPlayerFree();
            Stat("hunger").SetValue(200);
            // Once hunger is set to 200, the warning talk opens within 6 seconds of engine time,
            // but the death is not yet decided.
            Assert.True(Engine.RunUntil(() => PlayerManager.Instance.isDia, 6));
            Assert.Equal("(배가 너무 고파서 눈앞이 캄캄하다...)", ChatLine);
            // Two taps close the warning; Dead stays none because the recheck has not come yet.
            TapChat();
            TapChat();
            Assert.False(PlayerManager.Instance.isDia);
            Assert.Equal(DeadState.none, PlayerManager.Instance.Dead);

            // The game minutes that passed while the warning ran, plus these 290, reach the
            // 300-minute recheck. Hunger is still 200 there, so starvation is recorded.
            GameSystem.Instance.DayReckoning(290);
            Assert.True(Engine.RunUntil(() => UImanager.Instance.endingCanvas.enabled, 10));
            Assert.Equal(DeadState.starvation, PlayerManager.Instance.Dead);
            Assert.NotNull(Find("Canvas/Ending/starvation"));
            Assert.Null(Find("Canvas/Ending/frozen"));
            // Both the in-memory counter and the saved preference read 1, so the test relies on a
            // fresh count when the game starts.
            Assert.Equal(1, (int)DataManager.Instance.deadNum[(int)DeadState.starvation]);
            Assert.Equal(1, ObscuredPrefs.GetInt("deadNum" + (int)DeadState.starvation, 0));

            // the text types out; a click shows it whole, the next goes back to the title
            string text = Find("Canvas/Ending/starvation").GetComponent<EndingSetText>().endingText;
            // Half a second is mid-way through the typing, so the shown text is a non-empty strict
            // prefix of endingText.
            Engine.Run(0.5f);
            string typed = ShownText("Canvas/Ending/starvation/txt_Dead");
            Assert.True(typed.Length > 0 && typed.Length < text.Length && text.StartsWith(typed), typed);
            // The first click completes the text and brings up the Tab child. The second leaves
            // for build index 0, where StartSceneMenu lives.
            Do("click Canvas/Ending/starvation");
            Assert.Equal(text, ShownText("Canvas/Ending/starvation/txt_Dead"));
            Assert.NotNull(Find("Canvas/Ending/Tab"));
            Do("click Canvas/Ending/starvation");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(Find("StartSceneMenu"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheRecheckComes300MinutesLaterOverMidnightAndSparesARecoveredNeed()
        {
            GameWithPlayerFree();
            PlayerManager player = PlayerManager.Instance;
            Stat("hunger").SetValue(200);
            // AllsetData brings up the warning at once, without running the engine.
            player.AllsetData();
            Assert.True(player.isDia);
            // Hunger is brought back from the limit before the recheck, so the 300-minute
            // reckoning finds no death and isDead stays false.
            Stat("hunger").usedItem(-150);
            GameSystem.Instance.DayReckoning(300);
            Engine.Frame();
            Assert.Equal(DeadState.none, player.Dead);
            Assert.False(GameSystem.Instance.isDead);

            // dying at 21:40 on day 4: the recheck is at 2:40 on day 5
            Clock.Day = 4;
            // 1300 minutes is 21:40. Adding 290 gives 1590, which wraps past 1440 into day 5 at
            // 150 minutes, ten short of the recheck at 160.
            Clock.Time = 1300;
            Stat("hunger").SetValue(200);
            player.AllsetData();
            GameSystem.Instance.DayReckoning(290);
            Engine.Frame();
            Assert.Equal(5, Clock.Day);
            Assert.Equal(DeadState.none, player.Dead);
            // The last 10 minutes reach 2:40, and the still-full hunger kills.
            GameSystem.Instance.DayReckoning(10);
            Engine.Frame();
            Assert.Equal(DeadState.starvation, player.Dead);
            Assert.True(GameSystem.Instance.isDead);
            // the ending waits for the open talk
            Engine.Run(2);
            // isDead is already true, but the ending stays hidden while the warning talk is still
            // open.
            Assert.False(UImanager.Instance.endingCanvas.enabled);
            TapChat();
            TapChat();
            Assert.True(Engine.RunUntil(() => UImanager.Instance.endingCanvas.enabled, 3));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ColdHeatAndShockEndAtOnceAndTheNextStartIsANewGameKeepingTheDeaths()
        {
            // Parallel arrays: pass i holds stats[i] at values[i] and expects deaths[i].
            string[] stats = { "temp", "temp", "hurt" };
            float[] values = { 26, 44, 100 };
            DeadState[] deaths = { DeadState.frozen, DeadState.heatstroke, DeadState.shock };
            for (int i = 0; i < deaths.Length; i++)
            {
                GameWithPlayerFree();
                // Each new game starts at 300 money. Raising it to 999 lets the end of the test
                // show that money is not carried over.
                Assert.Equal(300, (int)DataManager.Instance.money);
                DataManager.Instance.money = 999;
                // the value held when each tick comes; shock comes on a 30% roll
                for (int tick = 0; tick < 40 && PlayerManager.Instance.Dead == DeadState.none; tick++)
                {
                    // The stat is set again before every tick because the game may change it in
                    // between. Forty ticks leave room for the 30% shock roll.
                    Stat(stats[i]).SetValue(values[i]);
                    Engine.Run(GameSystem.TICK_SECOND);
                }
                Assert.Equal(deaths[i], PlayerManager.Instance.Dead);
                Assert.True(GameSystem.Instance.isDead);
                // These deaths open no warning talk, unlike starvation.
                Assert.False(PlayerManager.Instance.isDia);
                Assert.True(Engine.RunUntil(() => UImanager.Instance.endingCanvas.enabled, 5));
                Assert.NotNull(Find("Canvas/Ending/" + deaths[i]));
            }
            // The fresh game resets money to 300, yet totalDeadNum and each deadNum entry keep the
            // three deaths from the passes above.
            Game();
            Assert.Equal(300, (int)DataManager.Instance.money);
            Assert.Equal(3, (int)DataManager.Instance.totalDeadNum);
            foreach (DeadState dead in deaths)
                Assert.Equal(1, (int)DataManager.Instance.deadNum[(int)dead]);
            Assert.Empty(Engine.Errors);
        }
    }
}
