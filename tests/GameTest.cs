using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from a clean engine and an empty save folder, with the scenes of the start
    /// (example/) registered; Title(), Game() and SamplesScene() load scene 0, 1 or the samples scene
    /// as the program does. The steps
    /// many tests take (through a talk, the message bar, the console) are here too.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>The chat box of the dialogue panel: its txt_dialog shows the line, a click on it goes on.</summary>
        protected const string ChatPath = "Canvas/Dialog/DialoguePanel/DefaultChatInterface(Clone)";

        protected readonly string dataPath;
        readonly TextWriter consoleOut = Console.Out;
        readonly TextWriter consoleError = Console.Error;

        protected GameTest()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
            Engine.Reset();
            Engine.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            Scenes.Register();
            Samples.Register();
        }

        protected void Title()
        {
            Engine.LoadScene(Scenes.Title);
            Engine.Frame();
        }

        /// <summary>The game scene, as New or Continue loads it (a new game plays its opening).</summary>
        protected void Game()
        {
            Engine.LoadScene(Scenes.Game);
            Engine.Frame();
        }

        /// <summary>The samples scene, as `-- samples` starts it.</summary>
        protected void SamplesScene()
        {
            Engine.LoadScene(Samples.Scene);
            Engine.Frame();
        }

        /// <summary>Runs a host command line (click, down, up, key, call, wait, show).</summary>
        protected static void Do(string line)
        {
            Host.Run(line);
        }

        /// <summary>Game() with its opening talk (a new game plays one) clicked through until the player is free.</summary>
        protected void GameWithPlayerFree()
        {
            Game();
            ClickThroughTalk();
        }

        /// <summary>Clicks through whatever talk is open (waiting while none shows) until the player is free again.</summary>
        protected static void ClickThroughTalk()
        {
            for (int i = 0; i < 60 && !PlayerMovement.Instance.CanInteraction(); i++)
            {
                if (Host.Find(ChatPath) != null)
                    TapChat();
                else
                    Engine.Run(0.25f);
            }
            Assert.True(PlayerMovement.Instance.CanInteraction());
        }

        /// <summary>A click on the chat box: the talk goes on to its next line.</summary>
        protected static void TapChat()
        {
            Do("click " + ChatPath);
        }

        /// <summary>A click on the talk's choice button number index (from 0).</summary>
        protected static void TapChoice(int index)
        {
            Do("click Canvas/Dialog/DialoguePanel/DefaultChoiceInterface(Clone)/layout/ChoiceButton(Clone)[" + index + "]");
        }

        /// <summary>The text of the Text at that path, or null while no active object is there.</summary>
        protected static string ShownText(string path)
        {
            GameObject shown = Host.Find(path);
            return shown == null ? null : shown.GetComponent<Text>().text;
        }

        /// <summary>The line in the chat box, or null while no talk shows one.</summary>
        protected static string ChatLine { get { return ShownText(ChatPath + "/txt_dialog"); } }

        /// <summary>The line on the message bar (Canvas/Top/txt_quest), or null while it is hidden.</summary>
        protected static string MessageBarText { get { return ShownText("Canvas/Top/txt_quest"); } }

        /// <summary>How much the NPC of that id likes the player, or -1 if no NPC has that id.</summary>
        protected static int NpcLike(int id)
        {
            foreach (NpcData npc in NPcManager.Instance.npcList)
                if (npc.npcState.ID == id)
                    return npc.npcState.like.like;
            return -1;
        }

        /// <summary>Console output from now on (Application.OpenURL, the ads' logs); the test's end gives it back.</summary>
        protected static StringWriter CaptureConsoleOut()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            return output;
        }

        /// <summary>Console error output from now on; the test's end gives it back.</summary>
        protected static StringWriter CaptureConsoleError()
        {
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            return errors;
        }

        public virtual void Dispose()
        {
            Console.SetOut(consoleOut);
            Console.SetError(consoleError);
            Engine.Reset();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
