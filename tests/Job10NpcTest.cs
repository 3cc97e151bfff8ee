/*
 * Drives NPC conversations through the game's command channel and checks what they change: the
 * chat line shown, like levels, quest flags, money, karma and jail. Npc finds an NPC's data by ID
 * in the manager's list, and Meet starts a dialogue with that NPC through a "call" command. Each
 * test starts from GameWithPlayerFree, then uses Meet, choice taps and chat taps in the order the
 * dialogue needs. Each test ends by requiring that the engine logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job10NpcTest : GameTest
    {
        /// <summary>
        /// First throws when no NPC has the ID, so a wrong ID fails the test here, not at a later
        /// assertion.
        /// </summary>
        static NpcData Npc(int id) { return NPcManager.Instance.npcList.First(n => n.npcState.ID == id); }

        /// <summary>
        /// The command is the target object, then the method, then space-separated arguments, so
        /// the ID and false reach DialogueStart as its two arguments.
        /// </summary>
        static void Meet(int id) { Do("call NPcManager NPcManager.DialogueStart " + id + " false"); }

        [Fact]
        public void TalkShowsNormalDialogueAndLikeDialogueFollowsTheLikeLevel()
        {
            GameWithPlayerFree();
            string[] lines = { "흠, 넌 누구지? 처음 보는 얼굴인데.", "요즘 자주 보는군. 밥은 먹고 다니냐?", "이제 친구라고 해도 되겠어. 훔치는 법을 알려 줄까?" };
            // The like is never reset between passes, so the totals after each pass are 9, 10 and
            // 30. The test expects levels 0, 1 and 2 from these totals, with level 2 asserted at
            // the end.
            int[] likes = { 9, 1, 20 };
            for (int level = 0; level < 3; level++)
            {
                NPcManager.Instance.ADDlike(3, likes[level]);
                Meet(3);
                // The greeting is the same at every level. Only the reply to choice 1 follows the
                // like level.
                Assert.Equal("어이, 꼬마 외계인. 무슨 일이야?", ChatLine);
                TapChoice(1);
                Assert.Equal(lines[level], ChatLine);
                // The talk is closed before the next Meet, because the loop opens a new dialogue
                // on each pass.
                TapChat();
            }
            Assert.Equal(2, Npc(3).npcState.like.getLevel());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void QuestDialoguesComeBeforeNormalOnes()
        {
            GameWithPlayerFree();
            Meet(4);
            Assert.Equal("처음 보는 얼굴이군. 이 도시는 처음인가?", ChatLine);
            // It takes two taps to finish the first-meeting quest talk. Finishing it sets
            // q009Clear, and after that the same NPC gives its normal line.
            TapChat();
            TapChat();
            Assert.True(DataManager.Instance.q009Clear);
            Meet(4);
            Assert.Equal("...추운 밤이야. 오늘도 살아남아야지.", ChatLine);
            TapChat();

            Meet(16);
            Assert.Equal("호프집 사장 소개로 왔나? 좋아, 여기서 일해 봐.", ChatLine);
            TapChat();
            Assert.True(DataManager.Instance.q013Clear);
            Meet(16);
            Assert.Equal("한 판 하러 왔나? 아니면 일하러?", ChatLine);
            TapChoice(1);
            TapChat();

            // Setting the flag directly skips playing quest 14, so NPC 3 opens with the greeting
            // it uses once that quest is done.
            DataManager.Instance.q014Clear = true;
            Meet(3);
            Assert.Equal("또 왔군. 뭘 하고 싶어?", ChatLine);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheftNeedsLearningRunsOnceADayAndWinsMoneyOrLosesLike()
        {
            GameWithPlayerFree();
            Meet(11);
            TapChoice(2);
            Assert.Equal("(아직 훔치는 법을 모른다.)", ChatLine);
            TapChat();

            // Before this step clears, the theft choice only says that stealing is unknown.
            Do("call MethodCaller MethodCaller.ClearQuest 14_4");
            // The test relies on chance 1 making the theft succeed and, further down, on chance 0
            // making it fail.
            Npc(11).npcState.setChance(1);
            Meet(11);
            TapChoice(2);
            Assert.Equal("(아무도 모르게 돈을 슬쩍했다!)", ChatLine);
            // Money starts at 300, so this range means the theft took between 20 and 60.
            Assert.InRange((int)DataManager.Instance.money, 320, 360);
            Assert.Equal(2, DataManager.Instance.pData.karma);
            TapChat();

            Meet(11);
            TapChoice(2);
            Assert.Equal("(오늘은 이미 훔쳤다. 더 하면 들킬 것 같다.)", ChatLine);
            TapChat();

            // DayReckoning with 1440 minutes (24 × 60) rolls over to the next day, which lifts the
            // once-a-day theft lock.
            GameSystem.Instance.DayReckoning(1440);
            Npc(11).npcState.setChance(0);
            int money = (int)DataManager.Instance.money;
            Meet(11);
            TapChoice(2);
            Assert.Equal("이 도둑놈! 딱 걸렸어!", ChatLine);
            Assert.Equal(-5, Npc(11).npcState.like.like);
            TapChat();
            // A caught theft costs 5 like. Two more seconds show that it does not jail the player
            // for this NPC and leaves money and karma unchanged.
            Engine.Run(2);
            Assert.False(GameSystem.Instance.isimprisonment);
            Assert.Equal(money, (int)DataManager.Instance.money);
            Assert.Equal(2, DataManager.Instance.pData.karma);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void FailedTheftOfAnNpcWithAnEndingSendsThePlayerToJail()
        {
            GameWithPlayerFree();
            // The flags are set directly instead of playing the quests, so NPC 16 offers theft as
            // choice 1.
            DataManager.Instance.npcTheft = true;
            DataManager.Instance.q013Clear = true;
            Npc(16).npcState.setChance(0);
            Meet(16);
            TapChoice(1);
            TapChat();
            Assert.True(GameSystem.Instance.isimprisonment);
            // Jail has to end within 15 seconds. After that the player is on map 0 at x 12.5 with
            // no money, and NPC 16's like is 10 lower.
            Assert.True(Engine.RunUntil(() => !GameSystem.Instance.isimprisonment, 15));
            Assert.Equal(0, (int)DataManager.Instance.money);
            Assert.Equal(0, MapManager.Instance.currentMapNum);
            Assert.True(MapManager.Instance.mapList[0].activeSelf);
            Assert.Equal(12.5f, PlayerManager.Instance.Player.transform.position.x);
            Assert.Equal(-10, Npc(16).npcState.like.like);
            Assert.Empty(Engine.Errors);
        }
    }
}
