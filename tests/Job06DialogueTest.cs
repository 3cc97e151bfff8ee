using Example;
using TAO.Dialogue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Job 6: dialogue graphs run by IngameDialogue.ShowDialogue.</summary>
    public class Job06DialogueTest : GameTest
    {
        const string Panel = "Canvas/Dialog/DialoguePanel/";
        const string Chat = Panel + "DefaultChatInterface(Clone)";

        void Free()
        {
            Game();
            Engine.Run(2f);
            Do("click " + Chat);
            Do("click " + Chat);
            Engine.Run(1f);
        }

        static void Show(DialogueGraph graph)
        {
            IngameDialogue.Instance.ShowDialogue(graph);
            Engine.Frame();
        }

        static string Text(string path)
        {
            GameObject go = Host.Find(path);
            return go == null ? null : go.GetComponent<Text>().text;
        }

        static string Line { get { return Text(Chat + "/txt_dialog"); } }

        [Fact]
        public void ChatClickFadeWithHoursAndExit()
        {
            Free();
            float time = GameSystem.Instance.gameData.Time;
            Show(Dialogues.SofaNap);
            Assert.True(PlayerManager.Instance.isDia);
            Assert.Equal("(소파에서 잠깐 눈을 붙였다.)", Line);
            // one talk at a time
            Show(Dialogues.Bed);
            Assert.Same(Dialogues.SofaNap, IngameDialogue.Instance.dialogueGraph);
            Assert.Equal("(소파에서 잠깐 눈을 붙였다.)", Line);

            Do("click " + Chat);
            Assert.Null(GameObject.Find(Chat));
            Engine.Run(3.2f);
            Assert.Equal(time + 60, GameSystem.Instance.gameData.Time);
            Assert.Equal("(한 시간이 지났다.)", Line);
            Do("click " + Chat);
            Assert.False(PlayerManager.Instance.isDia);
            Assert.Null(GameObject.Find(Chat));
            Show(Dialogues.Bed);
            Assert.Same(Dialogues.Bed, IngameDialogue.Instance.dialogueGraph);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TextOfTheChosenLanguageAndTheNamePlateSide()
        {
            Free();
            DialogueGraph graph = Graphs.New("test");
            ChatNode right = Graphs.Chat(graph, "행인", "", true);
            right.text = new string[] { "안녕", "Hello", "こんにちは", "-" };
            ChatNode left = Graphs.Chat(graph, "지거", "다음");
            Graphs.Link(Graphs.Entry(graph), right);
            Graphs.Link(right, left);
            Graphs.Link(left, Graphs.Exit(graph));
            GameSystem.Instance.language = LANGUAGE.English;

            Show(graph);
            Assert.Equal("Hello", Line);
            Assert.Equal("행인", Text(Chat + "/img_rightNamebg/txt_name"));
            Assert.Null(GameObject.Find(Chat + "/img_leftNamebg"));
            Do("click " + Chat);
            Assert.Equal("다음", Line);
            Assert.Equal("지거", Text(Chat + "/img_leftNamebg/txt_name"));
            Assert.Null(GameObject.Find(Chat + "/img_rightNamebg"));
        }

        [Fact]
        public void ChoiceButtonsAndConditionPassOrFail()
        {
            Free();
            string layout = Panel + "DefaultChoiceInterface(Clone)/layout/";
            Show(Dialogues.Bed);
            Assert.Equal("(낡은 침대다. 잘까?)", Line);
            Assert.Equal("잔다 (8시간)", Text(layout + "ChoiceButton(Clone)[0]/Text"));
            Assert.Equal("그만둔다", Text(layout + "ChoiceButton(Clone)[1]/Text"));
            Do("click " + layout + "ChoiceButton(Clone)[1]");
            Assert.False(PlayerManager.Instance.isDia);
            Assert.Null(GameObject.Find(layout + "ChoiceButton(Clone)"));
            Assert.False(GameSystem.Instance.isSleep);

            // the homeless man's talk checks CheckHunger(80)
            DialogueGraph homeless = Resources.Load<DialogueGraph>("NPCDialouge/4/normal/4_normal0");
            DataManager.Instance.pData.stats["hunger"].SetValue(80);
            Show(homeless);
            Assert.Equal("배고파 보이는군. 일을 해서 뭐라도 사 먹어.", Line);
            Do("click " + Chat);
            DataManager.Instance.pData.stats["hunger"].SetValue(79);
            Show(homeless);
            Assert.Equal("...추운 밤이야. 오늘도 살아남아야지.", Line);
            Do("click " + Chat);
            Assert.False(PlayerManager.Instance.isDia);
        }

        [Fact]
        public void SequenceShowsThePortraitAndCallsItsMethod()
        {
            Free();
            string portraits = Panel + "DefaultPortraitInterface(Clone)/";
            Show(NPcManager.Instance.dialogList.Q009);
            Image left = GameObject.Find(portraits + "Left/Images/Portrait").GetComponent<Image>();
            Assert.Same(Dialogues.HomelessPortrait, left.sprite);
            Assert.Null(GameObject.Find(portraits + "Right/Images"));
            Assert.Equal("노숙자", Text(Chat + "/img_leftNamebg/txt_name"));
            Do("click " + Chat);
            Assert.NotNull(GameObject.Find(portraits));
            Assert.False(DataManager.Instance.q009Clear);
            Do("click " + Chat);
            Assert.True(DataManager.Instance.q009Clear);
            Assert.Null(GameObject.Find(portraits));
            Assert.False(PlayerManager.Instance.isDia);
        }
    }
}
