/*
 * Tests quest steps run through MethodCaller, with Call putting the method name and its arguments
 * after the class prefix. Each test calls a quest or a clear. It then checks which dialogue graph
 * is showing and clicks through it, and finally compares money, karma, flags and the message bar
 * against entries of QuestClearMessage.str. CallQuest 14 picks its lesson graph from money and
 * learnSteelNum, and ChangeMoney shows its full amount even when the money stops at zero.
 */
using System;
using Example;
using TAO.Dialogue;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job14QuestTest : GameTest
    {
        static DataManager Data { get { return DataManager.Instance; } }

        /// <summary>The graph the current talk runs.</summary>
        static string Showing { get { return IngameDialogue.Instance.dialogueGraph.name; } }

        static void Call(string method)
        {
            Do("call MethodCaller MethodCaller." + method);
        }

        [Fact]
        public void StealingLessonTalkClearsItsStep()
        {
            GameWithPlayerFree();
            // With the starting 300 and no steps learnt, the lesson graph is Q014_2. It costs 100,
            // adds 5 karma and records step 1.
            Call("CallQuest 14");
            Assert.Equal("Q014_2", Showing);
            ClickThroughTalk();

            Assert.Equal(200, (int)Data.money);
            Assert.Equal(5, Data.pData.karma);
            Assert.Equal(1, (int)Data.learnSteelNum);
            Assert.Equal(QuestClearMessage.str[12], MessageBarText);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LessonPickedByMoneyThenByStepsLearnt()
        {
            GameWithPlayerFree();
            int like = NpcLike(3);
            // Under 100 money the refusal graph shows whatever the step, and the money stays as it
            // was.
            Data.money = 99;
            Data.learnSteelNum = 2;
            Call("CallQuest 14");
            Assert.Equal("Q014_1", Showing);
            ClickThroughTalk();
            Assert.Equal(99, (int)Data.money);

            // With 100 and step 1, Q014_3 spends everything, records step 2 and adds 5 karma and
            // 10 like.
            Data.money = 100;
            Data.learnSteelNum = 1;
            Call("CallQuest 14");
            Assert.Equal("Q014_3", Showing);
            ClickThroughTalk();
            Assert.Equal(new[] { 0, 2, 5, like + 10 }, new[] { (int)Data.money, (int)Data.learnSteelNum, Data.pData.karma, NpcLike(3) });

            // At step 2 the graph is Q014_4, which enables NPC theft.
            Data.money = 100;
            Call("CallQuest 14");
            Assert.Equal("Q014_4", Showing);
            ClickThroughTalk();
            Assert.True(Data.npcTheft);
            Assert.Equal(QuestClearMessage.str[15], MessageBarText);

            // At step 3 the graph is Q014_5, which takes 100 and brings the like gain to 20. The
            // message shows the amount taken.
            Data.learnSteelNum = 3;
            Call("CallQuest 14");
            Assert.Equal("Q014_5", Showing);
            ClickThroughTalk();
            Assert.Equal(new[] { 0, like + 20 }, new[] { (int)Data.money, NpcLike(3) });
            Assert.Equal("-100$", MessageBarText);
        }

        [Fact]
        public void ClearQuestMatchesItsIdsOnly()
        {
            GameWithPlayerFree();
            // ClearQuest 14 sets q014Clear with message 10, and ClearQuest 2 sets the first-job
            // flag.
            Call("ClearQuest 14");
            Assert.True(Data.q014Clear);
            Assert.Equal(QuestClearMessage.str[10], MessageBarText);
            Call("ClearQuest 2");
            Assert.True(Data.q002FirstMoneyAlba);
            // Ids 14_1 and 15 and CallQuest 13 leave money, steps and karma at 300, 0 and 0, and
            // the player stays free.
            Call("ClearQuest 14_1");
            Call("ClearQuest 15");
            Call("CallQuest 13");
            Assert.Equal(new[] { 300, 0, 0 }, new[] { (int)Data.money, (int)Data.learnSteelNum, Data.pData.karma });
            Assert.True(PlayerMovement.Instance.CanInteraction());
        }

        static bool JobLocked(AlbaName job)
        {
            // The first isQuest entry of the job's NPC, found at the job's enum index. The checks
            // below expect it to be false once the job has been unlocked.
            return GameSystem.Instance.albaNpcs[(int)job].albaState.isQuest[0];
        }

        [Fact]
        public void StoryClearsSetTheirFlagsAndMessages()
        {
            GameWithPlayerFree();
            Data.money = 600;
            Data.playerHouseLock = true;
            // ClearQ003_1 takes 500 of the 600, sets payday 8, unlocks the house and shows message
            // 0.
            Call("ClearQ003_1");
            Assert.Equal(new[] { 100, 8 }, new[] { (int)Data.money, (int)Data.housePayday });
            Assert.False(Data.playerHouseLock);
            Assert.Equal(QuestClearMessage.str[0], MessageBarText);

            var clears = new (string call, Func<bool> done, int message)[] {
                ("ClearQ003_2ANDQ004", () => Data.playerHouseLock, 1),
                ("ClearQ006_11", () => Data.q006Clear && Data.pData.stats["stress"].value == 10, 3),
                ("ClearQ009", () => Data.q009Clear, 5),
                ("ClearQ010", () => Data.q010Clear && !JobLocked(AlbaName.HopeAlba), 6),
                ("ClearQ011", () => Data.q011Clear && !JobLocked(AlbaName.GroceryAlba), 7),
                ("ClearQ012", () => Data.q012Clear, 8),
                ("ClearQ013", () => Data.q013Clear && !JobLocked(AlbaName.GambleAlba), 9) };
            foreach (var clear in clears)
            {
                // Each check has to be false before its call, so the flag is shown to come from
                // that call. The call name labels any failure.
                Assert.False(clear.done(), clear.call);
                Call(clear.call);
                Assert.True(clear.done(), clear.call);
                Assert.Equal(QuestClearMessage.str[clear.message], MessageBarText);
            }
            // ClearQ006_12 takes all the money and shows message 4.
            Call("ClearQ006_12");
            Assert.Equal(0, (int)Data.money);
            Assert.Equal(QuestClearMessage.str[4], MessageBarText);
            Call("ClearQ010_2");
            Call("ClearQ011_2");
            Assert.True(Data.q010_2Clear && Data.q011_2Clear);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ChangeMoneyShowsItsAmountAndStopsAtZero()
        {
            GameWithPlayerFree();
            Call("ChangeMoney 50");
            Assert.Equal(350, (int)Data.money);
            Assert.Equal("+50$", MessageBarText);
            // The money stops at zero, but the message still shows the full -400.
            Call("ChangeMoney -400");
            Assert.Equal(0, (int)Data.money);
            Assert.Equal("-400$", MessageBarText);
        }

        [Fact]
        public void SetDeadStartsThatEnding()
        {
            GameWithPlayerFree();
            // The ending is picked by its int value. Only the Puppy ending appears, and its death
            // count goes to 1.
            Call("SetDead " + (int)DeadState.Puppy);
            Assert.True(Engine.RunUntil(() => UImanager.Instance.endingCanvas.enabled, 5));
            Assert.NotNull(Host.Find("Canvas/Ending/Puppy"));
            Assert.Null(Host.Find("Canvas/Ending/starvation"));
            Assert.Equal(1, (int)Data.deadNum[(int)DeadState.Puppy]);
        }
    }
}
