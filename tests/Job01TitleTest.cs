/*
 * Drives the title screen through Do commands (clicks on menu paths, a call and a key) and checks
 * which menu parts Example.Host.Find returns and which build index is active: 0 while the title
 * shows and 1 once a game runs. Every test starts from Title(). TitleOverASave first plays and
 * saves a game, so the menu has something to continue from. Runs that end with
 * Assert.Empty(Engine.Errors) also require that nothing logged an error along the way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class Job01TitleTest : GameTest
    {
        /// <summary>
        /// Only whether Find returns something is checked, so a missing object counts as not shown.
        /// </summary>
        static bool Shown(string path) { return Example.Host.Find(path) != null; }

        static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

        [Fact]
        public void TapStartSignsInAndNewStartsTheGame()
        {
            Title();
            Assert.False(Shown("StartSceneMenu/btn_new"));
            Do("click StartSceneMenu/btn_tabStart");
            // With no save, tapping the start tab swaps itself for btn_new and brings no
            // btn_continue.
            Assert.False(Shown("StartSceneMenu/btn_tabStart"));
            Assert.True(Shown("StartSceneMenu/btn_new"));
            Assert.False(Shown("StartSceneMenu/btn_continue"));
            Do("click StartSceneMenu/btn_new");
            Assert.Equal(1, Scene);
            Assert.Equal(300, (int)DataManager.Instance.money);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void StartGameEventLoadsTheGame()
        {
            Title();
            Do("call ChangeScene ChangeScene.startGame");
            Assert.Equal(1, Scene);
        }

        /// <summary>A game with 77 money and a theft done today saved, then the title with the menu shown.</summary>
        void TitleOverASave()
        {
            Game();
            DataManager.Instance.money = 77;
            DataManager.Instance.npcTheft = true;
            // The NPC flag lets the two paths be told apart: continuing keeps it and a confirmed
            // new game clears it.
            NPcManager.Instance.npcList[0].npcState.todayEvent = true;
            DataManager.Instance.SaveData(false);
            Title();
            Do("click StartSceneMenu/btn_tabStart");
        }

        [Fact]
        public void WithASaveContinueShowsAndNewAsksFirst()
        {
            TitleOverASave();
            Assert.True(Shown("StartSceneMenu/btn_continue"));
            Do("click StartSceneMenu/btn_new");
            Assert.True(Shown("StartSceneMenu/popup_newGame"));
            Assert.Equal(0, Scene);
            Do("click StartSceneMenu/popup_newGame/btn_no");
            Assert.False(Shown("StartSceneMenu/popup_newGame"));
            Do("click StartSceneMenu/btn_continue");
            Assert.Equal(1, Scene);
            Assert.Equal(77, (int)DataManager.Instance.money);
            Assert.True(NPcManager.Instance.npcList[0].npcState.todayEvent);

            TitleOverASave();
            Do("click StartSceneMenu/btn_new");
            // Yes on the popup starts over although a save with 77 money exists: money is back to
            // 300 and both flags are false.
            Do("click StartSceneMenu/popup_newGame/btn_yes");
            Assert.Equal(1, Scene);
            Assert.Equal(300, (int)DataManager.Instance.money);
            Assert.False(DataManager.Instance.npcTheft);
            Assert.False(NPcManager.Instance.npcList[0].npcState.todayEvent);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void EscapeClosesThePopups()
        {
            TitleOverASave();
            Do("click StartSceneMenu/btn_new");
            // A second popup goes over the new-game one, so a single Escape must close both and
            // leave the title on scene 0.
            StartSceneMenu.Instance.ShowPopup("로그인이 안됬어요.");
            Assert.True(Shown("StartSceneMenu/popup"));
            Do("key Escape");
            Assert.False(Shown("StartSceneMenu/popup_newGame"));
            Assert.False(Shown("StartSceneMenu/popup"));
            Assert.Equal(0, Scene);
        }
    }
}
