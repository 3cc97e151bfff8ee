/*
 * Runs dialogue graphs through IngameDialogue.ShowDialogue and checks what the panel under
 * Canvas/Dialog shows. While one graph is open, further ShowDialogue calls are ignored. Chat nodes
 * show the line for GameSystem.language and place the speaker's name plate on the left or right.
 * Choice nodes build buttons, condition nodes branch on a need's value, and sequence nodes show
 * portraits and call game methods. Leaving the last node clears isDia and removes the chat box.
 */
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

        /// <summary>
        /// The extra frame lets the UI for the first node be built before the assertions read it.
        /// </summary>
        static void Show(DialogueGraph graph)
        {
            IngameDialogue.Instance.ShowDialogue(graph);
            Engine.Frame();
        }

        [Fact]
        public void ChatClickFadeWithHoursAndExit()
        {
            GameWithPlayerFree();
            // The clock is read before the nap so its 60-minute advance can be checked.
            float time = GameSystem.Instance.gameData.Time;
            Show(Dialogues.SofaNap);
            Assert.True(PlayerManager.Instance.isDia);
            Assert.Equal("(소파에서 잠깐 눈을 붙였다.)", ChatLine);
            // one talk at a time
            Show(Dialogues.Bed);
            Assert.Same(Dialogues.SofaNap, IngameDialogue.Instance.dialogueGraph);
            Assert.Equal("(소파에서 잠깐 눈을 붙였다.)", ChatLine);

            TapChat();
            // The tap starts a fade that removes the chat box. Waiting 3.2 seconds lets it finish
            // and lets the hour pass.
            Assert.Null(GameObject.Find(ChatPath));
            Engine.Run(3.2f);
            Assert.Equal(time + 60, GameSystem.Instance.gameData.Time);
            Assert.Equal("(한 시간이 지났다.)", ChatLine);
            TapChat();
            Assert.False(PlayerManager.Instance.isDia);
            Assert.Null(GameObject.Find(ChatPath));
            // Once the first talk has ended, a new graph is accepted again.
            Show(Dialogues.Bed);
            Assert.Same(Dialogues.Bed, IngameDialogue.Instance.dialogueGraph);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TextOfTheChosenLanguageAndTheNamePlateSide()
        {
            GameWithPlayerFree();
            DialogueGraph graph = Graphs.New("test");
            // The final true places this speaker's name plate on the right.
            ChatNode right = Graphs.Chat(graph, "행인", "", true);
            // With the language set to English, the second entry of text is the one shown.
            right.text = new string[] { "안녕", "Hello", "こんにちは", "-" };
            ChatNode left = Graphs.Chat(graph, "지거", "다음");
            Graphs.Link(Graphs.Entry(graph), right);
            Graphs.Link(right, left);
            Graphs.Link(left, Graphs.Exit(graph));
            GameSystem.Instance.language = LANGUAGE.English;

            Show(graph);
            Assert.Equal("Hello", ChatLine);
            Assert.Equal("행인", ShownText(ChatPath + "/img_rightNamebg/txt_name"));
            // Only one name plate exists at a time; the other side's is absent rather than hidden.
            Assert.Null(GameObject.Find(ChatPath + "/img_leftNamebg"));
            TapChat();
            Assert.Equal("다음", ChatLine);
            Assert.Equal("지거", ShownText(ChatPath + "/img_leftNamebg/txt_name"));
            Assert.Null(GameObject.Find(ChatPath + "/img_rightNamebg"));
        }

        [Fact]
        public void ChoiceButtonsAndConditionPassOrFail()
        {
            GameWithPlayerFree();
            string layout = Panel + "DefaultChoiceInterface(Clone)/layout/";
            Show(Dialogues.Bed);
            Assert.Equal("(낡은 침대다. 잘까?)", ChatLine);
            // Choice buttons are addressed by index in the host path, in graph order.
            Assert.Equal("잔다 (8시간)", ShownText(layout + "ChoiceButton(Clone)[0]/Text"));
            Assert.Equal("그만둔다", ShownText(layout + "ChoiceButton(Clone)[1]/Text"));
            // The second choice ends the talk without sleeping and destroys the buttons.
            TapChoice(1);
            Assert.False(PlayerManager.Instance.isDia);
            Assert.Null(GameObject.Find(layout + "ChoiceButton(Clone)"));
            Assert.False(GameSystem.Instance.isSleep);

            // the homeless man's talk checks CheckHunger(80)
            DialogueGraph homeless = Resources.Load<DialogueGraph>("NPCDialouge/4/normal/4_normal0");
            // The check passes at 80 and fails at 79, so 80 itself counts as passing.
            DataManager.Instance.pData.stats["hunger"].SetValue(80);
            Show(homeless);
            Assert.Equal("배고파 보이는군. 일을 해서 뭐라도 사 먹어.", ChatLine);
            TapChat();
            DataManager.Instance.pData.stats["hunger"].SetValue(79);
            Show(homeless);
            Assert.Equal("...추운 밤이야. 오늘도 살아남아야지.", ChatLine);
            TapChat();
            Assert.False(PlayerManager.Instance.isDia);
        }

        [Fact]
        public void SequenceShowsThePortraitAndCallsItsMethod()
        {
            GameWithPlayerFree();
            string portraits = Panel + "DefaultPortraitInterface(Clone)/";
            Show(NPcManager.Instance.dialogList.Q009);
            Image left = GameObject.Find(portraits + "Left/Images/Portrait").GetComponent<Image>();
            Assert.Same(Dialogues.HomelessPortrait, left.sprite);
            // Only the left portrait is filled; the right side has no Images object.
            Assert.Null(GameObject.Find(portraits + "Right/Images"));
            Assert.Equal("노숙자", ShownText(ChatPath + "/img_leftNamebg/txt_name"));
            TapChat();
            Assert.NotNull(GameObject.Find(portraits));
            // q009Clear is set only after the second tap, when the sequence calls its method; the
            // portrait panel goes at the same time.
            Assert.False(DataManager.Instance.q009Clear);
            TapChat();
            Assert.True(DataManager.Instance.q009Clear);
            Assert.Null(GameObject.Find(portraits));
            Assert.False(PlayerManager.Instance.isDia);
        }
    }
}
