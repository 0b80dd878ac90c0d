using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test gets a fresh engine and its own PlayerPrefs file, as a new start of the game on
    /// a new save would.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", PrefsFile);
            com.aldenia.gamecenter.sdk.offline.api.SdkAPI.Reset();
            Engine.Reset();
        }

        /// <summary>Ends this run of the game; the next engine reads the same PlayerPrefs file.</summary>
        protected static void Restart() { Engine.Reset(); }

        /// <summary>Starts the game as the program does.</summary>
        protected static void StartGame() { Program.Start(); }

        /// <summary>A typed command, as on the program's standard input.</summary>
        protected static void Type(string command) { Program.Execute(command); }

        protected static T Active<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        public void Dispose()
        {
            Engine.Reset();
            if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
        }
    }
}
