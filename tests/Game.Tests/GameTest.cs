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
            Engine.Reset();
        }

        /// <summary>Ends this run of the game; the next engine reads the same PlayerPrefs file.</summary>
        protected static void Restart() { Engine.Reset(); }

        public void Dispose()
        {
            Engine.Reset();
            if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
        }
    }
}
