using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from a clean engine and an empty save folder, with the scenes of the start
    /// (example/) registered; Title() and Game() load scene 0 or 1 as the program does.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath;

        protected GameTest()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
            Engine.Reset();
            Engine.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            Scenes.Register();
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

        /// <summary>Runs a host command line (click, down, up, key, call, wait, show).</summary>
        protected static void Do(string line)
        {
            Host.Run(line);
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
