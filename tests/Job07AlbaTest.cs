/*
 * Exercises part-time jobs: MethodCaller.AlbaStart(n) starts the job of the NPC at index n of
 * GameSystem.albaNpcs. Start shows an accept, refusal, closed or quest talk. Tapping an accepted
 * talk sets isAlba and applies the roll's money, needs, stats, clock and like at once. It then
 * swaps the dialogue canvas for the Alba panel for about four seconds. An end talk showing the
 * outcome follows, and the reward panel comes up after that talk is tapped. Talks are indexed in
 * Dialogues.AlbaAccept and AlbaEnd by NPC, then level, then variant.
 */
using Example;
using TAO.Dialogue;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 7: part-time jobs started by MethodCaller.AlbaStart(n) as the NPCs' talks call it.</summary>
    public class Job07AlbaTest : GameTest
    {
        static AlbaNPC Npc(int n) { return GameSystem.Instance.albaNpcs[n]; }
        static DialogueGraph Shown { get { return IngameDialogue.Instance.dialogueGraph; } }
        static float Need(string key) { return DataManager.Instance.pData.stats[key].value; }

        /// <summary>
        /// Goes through the same call command the NPCs' talks use.
        /// </summary>
        static void Start(int n) { Do("call MethodCaller MethodCaller.AlbaStart " + n); }

        /// <summary>The accept talk clicked on, the job panel played out, the end talk clicked on.</summary>
        static void Work(int n)
        {
            Start(n);
            TapChat();
            Engine.Run(4f);
            TapChat();
            Engine.Run(1.2f);
        }

        [Fact]
        public void AcceptedJobPlaysItsPanelPaysAndShowsTheReward()
        {
            GameWithPlayerFree();
            Start(0);
            // Variant 0 at level 0 is the accept talk.
            Assert.Same(Dialogues.AlbaAccept[0][0].dialogues[0], Shown);
            TapChat();
            Assert.True(GameSystem.Instance.isAlba);
            Assert.True(Alba.Instance.GetComponent<Canvas>().enabled);
            Assert.NotNull(GameObject.Find("Canvas/Alba/BlackPanel/MoneybegAlba"));
            Assert.False(UImanager.Instance.DialogueCanvas.enabled);
            Engine.Run(4f);
            Assert.False(GameSystem.Instance.isAlba);
            Assert.False(Alba.Instance.GetComponent<Canvas>().enabled);
            Assert.True(UImanager.Instance.DialogueCanvas.enabled);
            // The outcome is random, so the test reads which end talk appeared and expects money
            // of 300+30 on success or 300+5 on failure.
            bool success = Shown == Dialogues.AlbaEnd[0][0].dialogues[0];
            Assert.Same(Dialogues.AlbaEnd[0][0].dialogues[success ? 0 : 1], Shown);
            TapChat();
            Engine.Run(1.2f);

            Assert.Equal(success ? 330 : 305, (int)DataManager.Instance.money);
            // The job took two hours from the 10:00 start, ending at 12:00.
            Assert.Equal(12 * 60, GameSystem.Instance.gameData.Time);
            Assert.True(UImanager.Instance.txt_reward.activeSelf);
            Assert.Equal(success ? "아르바이트 성공" : "아르바이트 실패", UImanager.Instance.txt_rewardSucces.text);
            Assert.Equal("소모 시간 : 2", UImanager.Instance.txt_rewardTime.text);
            Assert.StartsWith("보상 : \n돈 + " + (success ? 30 : 5), UImanager.Instance.txt_rewardText.text);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RefusedStaysRefusedForTheDayAndClosedHours()
        {
            GameWithPlayerFree();
            AlbaNPC npc = Npc(0);
            npc.albaState.levelCount = 1;
            npc.albaData.acceptChance[0] = -1f; // LUK adds 0.01 a point
            Start(0);
            Assert.Same(Dialogues.AlbaAccept[0][0].dialogues[1], Shown);
            TapChat();
            // Once refused, the job stays refused for the day even when acceptance is made
            // certain.
            npc.albaData.acceptChance[0] = 1f;
            Start(0);
            Assert.Same(Dialogues.AlbaAccept[0][0].dialogues[1], Shown);
            TapChat();
            Assert.False(GameSystem.Instance.isAlba);

            // 21:00 is past the begging hours (8 to 20)
            GameSystem.Instance.gameData.Time = 21 * 60;
            // AllCheck re-evaluates the jobs after the clock is changed by hand; without it the
            // old opening state would remain.
            Alba.Instance.AllCheck();
            Start(0);
            Assert.Same(Dialogues.AlbaNotActive[0], Shown);
            TapChat();

            // the next morning the same job is taken
            GameSystem.Instance.gameData.Day += 1;
            GameSystem.Instance.gameData.Time = 10 * 60;
            Alba.Instance.AllCheck();
            Start(0);
            Assert.Same(Dialogues.AlbaAccept[0][0].dialogues[0], Shown);
            Assert.True(GameSystem.Instance.isAlba);
        }

        [Fact]
        public void QuestLockedJobsShowTheirQuestTalk()
        {
            GameWithPlayerFree();
            NpcDialogList quests = NPcManager.Instance.dialogList;
            // The first start shows Q010 and sets q010_2Clear. The second shows Q010_3 and sets
            // q010Clear, which unlocks isQuest[0].
            Start(2);
            Assert.Same(quests.Q010, Shown);
            TapChat();
            Assert.True(DataManager.Instance.q010_2Clear);
            Start(2);
            Assert.Same(quests.Q010_3, Shown);
            TapChat();
            Assert.True(DataManager.Instance.q010Clear);
            Assert.False(Npc(2).albaState.isQuest[0]);

            // NPC 4 stays behind Q011 until it is cleared, so no job starts.
            Start(4);
            Assert.Same(quests.Q011, Shown);
            TapChat();
            Assert.False(GameSystem.Instance.isAlba);
        }

        [Fact]
        public void EndAppliesItsValuesBySuccessOrFailureAndTheDailyLimit()
        {
            GameWithPlayerFree();
            DataManager.Instance.q002FirstMoneyAlba = true;
            PlayerData p = DataManager.Instance.pData;
            int fri = p.FRI, str = p.STR;

            // academy, level 0, a sure success that is the sixth: money 50, needs, FRI 1, 3 hours, like 2, level up
            AlbaNPC academy = Npc(1);
            // A levelCount of 5 makes this the sixth shift, which raises the level from 0 to 1 as
            // it is paid.
            academy.albaState.levelCount = 5;
            // Chance and acceptChance of 1 make both the acceptance and the success certain.
            academy.albaData.chance[0] = 1f;
            academy.albaData.acceptChance[0] = 1f;
            Start(1);
            TapChat();
            // Applied at the tap: 300 + 50 money, and 10:00 + 3 hours = 13:00.
            Assert.Equal(350, (int)DataManager.Instance.money);
            Assert.Equal(new float[] { 20, 20, 20, 15 }, new[] { Need("hunger"), Need("thirsty"), Need("fatigue"), Need("stress") });
            Assert.Equal(fri + 1, p.FRI);
            Assert.Equal(13 * 60, GameSystem.Instance.gameData.Time);
            Assert.Equal(2, NpcLike(10));
            Assert.Equal(1, academy.albaState.currentLevel);
            Engine.Run(4f);
            // The end talk already comes from the new level 1 entries.
            Assert.Same(Dialogues.AlbaEnd[1][1].dialogues[2], Shown);
            TapChat();
            // one academy shift a day
            Start(1);
            // A second academy start the same day shows variant 2 of the level-1 accept talks
            // instead of the job.
            Assert.Same(Dialogues.AlbaAccept[1][1].dialogues[2], Shown);
            TapChat();

            // grocery (once its quest is cleared), a sure failure: money 20, stress 20, STR 1, no like
            Do("call MethodCaller MethodCaller.ClearQ011");
            Alba.Instance.AllCheck();
            Npc(4).albaData.chance[0] = -1f; // STR 10 adds 0.1
            Work(4);
            // 350 + 20 = 370. Stress goes from 15 to 35, and the clock from 13:00 to 16:00.
            Assert.Equal(370, (int)DataManager.Instance.money);
            Assert.Equal(35f, Need("stress"));
            Assert.Equal(str + 1, p.STR);
            Assert.Equal(0, NpcLike(11));
            Assert.Equal(16 * 60, GameSystem.Instance.gameData.Time);
            Assert.Equal("아르바이트 실패", UImanager.Instance.txt_rewardSucces.text);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LevelUpTalkAndNoLevelPastTheLast()
        {
            GameWithPlayerFree();
            AlbaNPC academy = Npc(1);
            // currentAlba selects which NPC IsAlbaLeveup examines.
            Alba.Instance.currentAlba = 1;
            // Six shifts at level 0 reach the threshold, so the level rises and variant 3, the
            // level-up talk, opens.
            academy.albaState.levelCount = 6;
            Do("call MethodCaller MethodCaller.IsAlbaLeveup");
            Assert.Equal(1, academy.albaState.currentLevel);
            Assert.Same(Dialogues.AlbaAccept[1][1].dialogues[3], Shown);
            TapChat();

            // At level 2 even 100 shifts raise nothing and open no talk.
            academy.albaState.currentLevel = 2;
            academy.albaState.levelCount = 100;
            Do("call MethodCaller MethodCaller.IsAlbaLeveup");
            Assert.Equal(2, academy.albaState.currentLevel);
            Assert.False(PlayerManager.Instance.isDia);
            Npc(0).albaState.levelCount = 100;
            // NPC 0 likewise stays at level 0 however many shifts it has.
            Assert.False(Npc(0).isLeveUP());
            Assert.Equal(0, Npc(0).albaState.currentLevel);
        }
    }
}
