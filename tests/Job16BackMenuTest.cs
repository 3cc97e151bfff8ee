/*
 * Exercises the Escape back menu. Opening it sets Time.timeScale to 0 and blocks interaction, and
 * closing it resumes the clock. Load, new game and exit each need a yes in a popup. The rate, like
 * and mail buttons produce console lines starting with "OpenURL: ". MenuOpen is the shared setup.
 * Shown looks popups up by path under Menu, so a popup counts as closed once its object is gone
 * from the hierarchy.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job16BackMenuTest : GameTest
    {
        /// <summary>
        /// Prefix with a trailing slash, joined to btn_ and popup_ names to build click and find
        /// paths.
        /// </summary>
        const string Menu = "Canvas/BackMenu/";

        /// <summary>
        /// Visibility is read from the menu's Canvas.enabled, not from whether its object is
        /// active.
        /// </summary>
        static bool MenuShown { get { return UImanager.Instance.backMenu.GetComponent<Canvas>().enabled; } }

        static bool Shown(string popup)
        {
            return Example.Host.Find(Menu + popup) != null;
        }

        void MenuOpen()
        {
            GameWithPlayerFree();
            Do("key Escape");
            Assert.True(MenuShown);
        }

        [Fact]
        public void EscapeOpensTheMenuAndStopsTheClock()
        {
            MenuOpen();
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(MenuState.backMenu, UImanager.Instance.currentMenu);
            Assert.False(PlayerMovement.Instance.CanInteraction());
            // With timeScale at 0, six seconds leave the clock at 600. After resuming, the same
            // six seconds add 10, giving 610.
            Engine.Run(6f);
            Assert.Equal(600, GameSystem.Instance.gameData.Time);

            Do("key Escape");
            Assert.False(MenuShown);
            Assert.Equal(1f, Time.timeScale);
            Engine.Run(6f);
            Assert.Equal(610, GameSystem.Instance.gameData.Time);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RiskyButtonsAskAndNoCloses()
        {
            MenuOpen();
            // Each risky button must open its own popup, and its no button must remove that popup.
            // The button name is passed as the assertion message so a failure names it.
            foreach (string button in new[] { "load", "newGame", "exit" })
            {
                Do("click " + Menu + "btn_" + button);
                Assert.True(Shown("popup_" + button), button);
                Do("click " + Menu + "popup_" + button + "/btn_no");
                Assert.False(Shown("popup_" + button), button);
            }
            Assert.True(MenuShown);
            Assert.False(Engine.QuitRequested);
        }

        [Fact]
        public void YesLoadsTheSaveStartsAnewOrQuits()
        {
            MenuOpen();
            // Money is saved at 50 and then changed to 70 without saving, so reading 50 after load
            // proves the save was reloaded.
            DataManager.Instance.money = 50;
            DataManager.Instance.SaveData(false);
            DataManager.Instance.money = 70;
            Do("click " + Menu + "btn_load");
            Do("click " + Menu + "popup_load/btn_yes");
            Engine.Run(0.5f);
            Assert.Equal(50, (int)DataManager.Instance.money);
            Assert.Equal(1f, Time.timeScale);

            // Any talk the reload starts is clicked through before Escape is pressed again.
            ClickThroughTalk();
            Do("key Escape");
            Do("click " + Menu + "btn_newGame");
            Do("click " + Menu + "popup_newGame/btn_yes");
            Engine.Run(0.5f);
            // A new game starts with 300 money and the basic clip playing on the second music
            // track.
            Assert.Equal(300, (int)DataManager.Instance.money);
            Assert.Equal("basic", BGMmanager.Instance.BackSound2.clip.name);
            Assert.True(BGMmanager.Instance.BackSound2.isPlaying);

            ClickThroughTalk();
            Do("key Escape");
            Do("click " + Menu + "btn_exit");
            Do("click " + Menu + "popup_exit/btn_yes");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void RateLikeAndMailOpenTheirAddresses()
        {
            MenuOpen();
            StringWriter output = CaptureConsoleOut();
            Do("click " + Menu + "btn_rate");
            Do("click " + Menu + "btn_like");
            Do("click " + Menu + "btn_sendMail");
            // Output is split on '\n' and only OpenURL lines are kept. Trim drops any trailing
            // '\r' before the exact comparisons. The mail link is checked only with StartsWith and
            // Contains, so it is not trimmed.
            string[] urls = Array.FindAll(output.ToString().Split('\n'), line => line.StartsWith("OpenURL: "));
            Assert.Equal(3, urls.Length);
            Assert.Equal("OpenURL: market://details?id=com.example.game", urls[0].Trim());
            Assert.Equal("OpenURL: https://www.facebook.com/example-page/", urls[1].Trim());
            Assert.StartsWith("OpenURL: mailto:support@mail.example?subject=%5B", urls[2]);
            Assert.Contains("&body=", urls[2]);
            // The mail link must contain no '+', so spaces in its subject and body must not be
            // form-encoded as plus signs.
            Assert.DoesNotContain("+", urls[2]);
        }

        [Fact]
        public void BackClosesAPopupBeforeTheMenu()
        {
            MenuOpen();
            Do("click " + Menu + "btn_exit");
            // With a popup open, Escape closes only the popup and leaves the menu and the paused
            // clock in place.
            Do("key Escape");
            Assert.False(Shown("popup_exit"));
            Assert.True(MenuShown);
            Assert.Equal(0f, Time.timeScale);
            Do("click " + Menu + "btn_back");
            Assert.False(MenuShown);
            Assert.Equal(MenuState.none, UImanager.Instance.currentMenu);
        }
    }
}
