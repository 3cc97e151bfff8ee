/*
 * Checks the stat view. The state button opens it only while the player is free, and Escape or its
 * close button hides it. After a clock tick, its texts, sliders, icons, box sprites, bar colours
 * and the hunger badge must match the stored stats. Views refresh on GameSystem ticks, so each
 * check first runs at least TICK_SECOND of engine time.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job17StatViewTest : GameTest
    {
        /// <summary>
        /// Visibility comes from the view's enabled flag.
        /// </summary>
        static bool ViewShown { get { return UImanager.Instance.stateView.enabled; } }

        [Fact]
        public void StateButtonShowsTheStats()
        {
            GameWithPlayerFree();
            // The extra 0.1 seconds makes sure the first tick has fired before the views are read.
            Engine.Run(GameSystem.TICK_SECOND + 0.1f); // a clock tick refreshes the views
            Do("click Canvas/inGame/btn_state");
            Assert.True(ViewShown);
            Assert.Equal(MenuState.stat, UImanager.Instance.currentMenu);

            // a new game: STR 10; content (stress) gives LUK 1 and FRI 2; lively (fatigue) gives SPD 1.7
            Assert.Equal(new[] { "10", "1", "2", "17", "0" },
                StateViewChange.Instance.stat.ConvertAll(s => s.statText.text).ToArray());
            // SPD 1.7 shows as the text "17" and as slider value 17.
            Assert.Equal(17f, StateViewChange.Instance.stat[3].statSlider.value);

            Do("key Escape");
            Assert.False(ViewShown);
            Assert.Equal(MenuState.none, UImanager.Instance.currentMenu);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void OpensOnlyWhileThePlayerIsFree()
        {
            GameWithPlayerFree();
            // With this talk running, the state button does nothing. After ClickThroughTalk it
            // opens the view.
            Do("call MethodCaller MethodCaller.CallQ010_1");
            Do("click Canvas/inGame/btn_state");
            Assert.False(ViewShown);

            ClickThroughTalk();
            Do("click Canvas/inGame/btn_state");
            Assert.True(ViewShown);
            Do("call MethodCaller MethodCaller.CallQ010_2");
            Do("click Canvas/StateView/img_back/btn_close");
            Assert.False(ViewShown);
        }

        [Fact]
        public void IconsAndColoursFollowTheDangerBand()
        {
            GameWithPlayerFree();
            StateViewIcon view = GameObject.Find("Canvas/StateView/img_back/Panel/hunger").GetComponent<StateViewIcon>();
            GameObject badge = UImanager.Instance.transform.Find("inGame/MainState/hunger").gameObject;
            Color orange = new Color(1f, 0.64f, 0f);
            // Each row gives a hunger value, the expected danger level, the two colours the bar
            // blends between, and the hunger range of that band. For example, 100 in the 80..130
            // band gives t = 20 / 50 = 0.4 from gray toward orange. Hunger 0 gives t = 0, pure
            // green.
            var bands = new (int hunger, int danger, Color from, Color to, int min, int max)[] {
                (150, 2, orange, Color.red, 130, 170),
                (100, 1, Color.gray, orange, 80, 130),
                (10, 0, Color.green, Color.gray, 0, 30),
                (0, 0, Color.green, Color.gray, 0, 30) };
            foreach (var band in bands)
            {
                DataManager.Instance.pData.stats["hunger"].SetValue(band.hunger);
                Engine.Run(GameSystem.TICK_SECOND);
                Assert.Equal(band.hunger, view.statSlider.value);
                Assert.Equal("hunger_" + band.danger, view.ImgIcon.sprite.name);
                Assert.Equal("box_" + band.danger, view.ImgBox.sprite.name);
                // The in-game badge is active only at danger 2.
                Assert.Equal(band.danger > 1, badge.activeSelf);
                Color expected = Color.Lerp(band.from, band.to, (band.hunger - band.min) / (float)(band.max - band.min));
                // Unity's Color == allows a small tolerance, so float rounding in the blend does
                // not fail the check. The message reports the actual colour.
                Assert.True(expected == view.sliderImg.color, band.hunger + ": " + view.sliderImg.color);
            }
            // After the low bands hide the badge, its image still holds the box_2 sprite from the
            // danger-2 band.
            Assert.Equal("box_2", badge.GetComponent<UnityEngine.UI.Image>().sprite.name);
        }
    }
}
