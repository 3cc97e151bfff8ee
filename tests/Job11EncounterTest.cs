/*
 * Tests sudden encounters: how one is started and shown, which encounters are eligible at the
 * current map, day, hour, stats and stored results, which answers appear, and how an answer's
 * weighted result is applied. Answers reads the answer buttons under the Buttons path, AnswerTexts
 * reads their labels, and Answer clicks one of them by index. Pool refreshes the list of eligible
 * encounters and returns it. An encounter has to be showing before Answer is used. Exit has to
 * follow each result, so the next encounter starts on an empty choice panel.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Job11EncounterTest : GameTest
    {
        /// <summary>
        /// The answer buttons are created under this path, and both Answers and Answer depend on
        /// it.
        /// </summary>
        const string Buttons = "Canvas/SuddenEvent/ChoiceImg/Rightpanel/ButtonPanel";

        /// <summary>
        /// The tests treat an index into this array and the index that Answer clicks as the same
        /// button.
        /// </summary>
        static SuddenButton[] Answers { get { return Host.Find(Buttons).GetComponentsInChildren<SuddenButton>(); } }

        /// <summary>
        /// Each label is the first Text component found under its button.
        /// </summary>
        static string[] AnswerTexts { get { return Answers.Select(b => b.GetComponentInChildren<Text>().text).ToArray(); } }

        static string Text(string path) { return ShownText("Canvas/SuddenEvent/" + path); }

        static void Answer(int i) { Do("click " + Buttons + "/SuddenButton(Clone)[" + i + "]"); }

        static void Exit() { Do("click Canvas/SuddenEvent/ResultImg/Btn_Exit"); }

        /// <summary>The encounters whose conditions hold now.</summary>
        static List<int> Pool() { SuddenEvent_Get.Instance.getUsedSuddenEvent(); return SuddenEvent_Get.Instance.usedSuddenEvent; }

        [Fact]
        public void SuddenStartShowsAHoldingEncounterAndAnAnswerAppliesItsResult()
        {
            GameWithPlayerFree();
            // Saturday is set before the start. With that day the test expects the wallet
            // encounter.
            GameSystem.Instance.gameData.weekDay = Week.SAT;
            Do("call SuddenEvent SuddenEvent.SuddenStart");
            // A marker first appears on the player. The encounter panel only opens about a second
            // later, so the test runs 1.1 seconds before checking.
            Assert.True(Host.Find("Player/interactionSudden") != null);
            Engine.Run(1.1f);
            Assert.Null(Host.Find("Player/interactionSudden"));
            Assert.True(UImanager.Instance.suddenEvent.enabled);
            Assert.True(GameSystem.Instance.isSuddenEvent);
            Assert.Equal("길에서 지갑을 주웠다.", Text("ChoiceImg/Leftpanel/txt_Quest"));
            Assert.Equal(new[] { "챙긴다", "주인을 찾아준다" }, AnswerTexts);

            Answer(0);
            // Answering swaps the choice panel for the result panel. Exit swaps them back and
            // removes the answer buttons.
            Assert.Null(Host.Find("Canvas/SuddenEvent/ChoiceImg"));
            Assert.Equal("지갑을 챙겼다.", Text("ResultImg/Leftpanel/txt_Quest"));
            // Each reward is appended with its own bold marker, so money and notoriety arrive as
            // one string.
            Assert.Equal("<b>돈 +30<b>악명 +3", Text("ResultImg/Rightpanel/SuddenReuslt"));
            // The starting 300 plus the 30 reward.
            Assert.Equal(330, (int)DataManager.Instance.money);
            Assert.Equal(3, DataManager.Instance.pData.karma);

            Exit();
            Assert.False(UImanager.Instance.suddenEvent.enabled);
            Assert.NotNull(Host.Find("Canvas/SuddenEvent/ChoiceImg"));
            Assert.Null(Host.Find("Canvas/SuddenEvent/ResultImg"));
            Assert.Empty(Answers);
            Assert.False(GameSystem.Instance.isSuddenEvent);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void OnlyEncountersWhoseConditionsHoldNowArePicked()
        {
            GameWithPlayerFree();
            GameDataClass data = GameSystem.Instance.gameData;

            // map 1, MON 10:00
            Assert.Equal(new[] { 2, 3 }, Pool());
            // Hunger 150 takes encounter 3 out of the pool, so 3 carries a hunger condition.
            DataManager.Instance.pData.stats["hunger"].SetValue(150);
            Assert.Equal(new[] { 2 }, Pool());
            MapManager.Instance.currentMapNum = 0;
            data.weekDay = Week.SAT;
            data.Time = 19 * 60;
            // Map 0 on Saturday at 19:00 adds encounters 0 and 1. At 17:59 encounter 1 drops
            // again, so its hour window covers 19:00 but not 17:59.
            Assert.Equal(new[] { 0, 1, 2 }, Pool());
            data.Time = 18 * 60 - 1;
            Assert.Equal(new[] { 0, 2 }, Pool());
            // 4 needs result 0 stored at least once
            DataManager.Instance.suddenResultList.Add(new SuddenResultclass { id = 1, count = 1 });
            // A stored result with id 1 does not count. Encounter 4 only appears once id 0 has
            // been stored.
            Assert.Equal(new[] { 0, 2 }, Pool());
            DataManager.Instance.suddenResultList.Add(new SuddenResultclass { id = 0, count = 2 });
            Assert.Equal(new[] { 0, 2, 4 }, Pool());

            // none while the player is held by a talk
            Do("call NPcManager NPcManager.DialogueStart 5 false");
            // A sudden start while a talk holds the player shows nothing: no encounter flag and no
            // panel.
            Do("call SuddenEvent SuddenEvent.SuddenStart");
            Engine.Run(1.1f);
            Assert.False(GameSystem.Instance.isSuddenEvent);
            Assert.False(UImanager.Instance.suddenEvent.enabled);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RowsWithEmptyOrPartFieldsLoadAndEveryStateConditionMustHold()
        {
            // The scene is loaded without GameWithPlayerFree, so the encounter rows can be edited
            // before the first frame reads them.
            Engine.LoadScene(Scenes.Game);
            List<ChoiceClass> rows = SuddenEvent.Instance.data.list;
            rows[1].startTime = string.Empty;
            rows[3].playerState = "fatigue>50|hunger<150";
            rows[4].needResult = "0";
            // One frame lets the scene start with the edited rows. ClickThroughTalk then clears
            // any talk so the player is free.
            Engine.Frame();
            ClickThroughTalk();

            // map 1, MON 10:00, fatigue 0: 1 has no hour window, 3 fails its first condition
            Assert.Equal(new[] { 1, 2 }, Pool());
            DataManager.Instance.pData.stats["fatigue"].SetValue(60);
            // Fatigue 60 meets fatigue>50 while hunger stays under 150, so both parts joined by
            // the bar hold and encounter 3 enters the pool.
            Assert.Equal(new[] { 1, 2, 3 }, Pool());
            MapManager.Instance.currentMapNum = 0;
            DataManager.Instance.suddenResultList.Add(new SuddenResultclass { id = 0, count = 1 });
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Pool());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnswersShowOnlyWhereTheirRequirementHolds()
        {
            GameWithPlayerFree();
            // testSud shows the given encounter at once, without the delay and without the pool.
            Do("call SuddenEvent SuddenEvent.testSud 1");
            Assert.Equal(new[] { "돈을 준다", "도망친다" }, AnswerTexts);
            // number holds each answer's position in the row. Answer 1 is left out until strength
            // is raised by 3.
            Assert.Equal(new[] { 0, 2 }, Answers.Select(b => b.number));
            Answer(0);
            Exit();

            DataManager.Instance.pData.UsedStatItem("str", 3);
            Do("call SuddenEvent SuddenEvent.testSud 1");
            Assert.Equal(new[] { "돈을 준다", "맞서 싸운다", "도망친다" }, AnswerTexts);
            Answer(0);
            Exit();

            Do("call SuddenEvent SuddenEvent.testSud 3");
            Assert.Equal(new[] { "지나친다" }, AnswerTexts);
            Answer(0);
            Exit();
            // Having item 5001 reveals the food answer for encounter 3.
            Inventory.Instance.AddItem(5001);
            Do("call SuddenEvent SuddenEvent.testSud 3");
            Assert.Equal(new[] { "먹을 것을 준다", "지나친다" }, AnswerTexts);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AClickRollsTheWeightedResultAndAppliesItsRewards()
        {
            GameWithPlayerFree();
            PlayerData p = DataManager.Instance.pData;
            float fatigue = p.stats["fatigue"].value;
            Do("call SuddenEvent SuddenEvent.testSud 0");
            Answer(0);
            // This answer adds 10 fatigue, lowers karma by 1 and stores result 0.
            Assert.Equal(fatigue + 10, p.stats["fatigue"].value);
            Assert.Equal(-1, p.karma);
            Assert.True(DataManager.Instance.isSuddenResult(0));
            Exit();

            Do("call SuddenEvent SuddenEvent.testSud 1");
            Answer(0);
            // -20% of 300
            Assert.Equal(240, (int)DataManager.Instance.money);
            Exit();

            int luk = p.LUK, fri = p.FRI;
            Do("call SuddenEvent SuddenEvent.testSud 2");
            Answer(1);
            Assert.Equal(luk + 1, p.LUK);
            Assert.Equal(fri + 1, p.FRI);
            // The reward fills the first inventory slot, which the test expects to be empty at the
            // start.
            Assert.Equal(5001, Inventory.Instance.items[0].ID);
            Exit();

            Do("call SuddenEvent SuddenEvent.testSud 1");
            // Each pair is a result index and its weight. Weight 0 means result 5 is never rolled,
            // so result 6 always comes up.
            Answers[1].values = new List<int[]> { new[] { 5, 0 }, new[] { 6, 100 } };
            Answer(1);
            Assert.Equal("붙잡히고 말았다...", Text("ResultImg/Leftpanel/txt_Quest"));
            // The result set the ending cast from 12 and marked the player dead.
            Assert.Equal((DeadState)12, PlayerManager.Instance.Dead);
            Assert.True(GameSystem.Instance.isDead);
            Assert.Empty(Engine.Errors);
        }
    }
}
