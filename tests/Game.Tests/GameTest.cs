using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
            Restart();
        }

        /// <summary>The game's statics as a new process has them, taken before any test runs.</summary>
        static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = new List<KeyValuePair<FieldInfo, object>>();

        static GameTest()
        {
            foreach (System.Type type in typeof(Program).Assembly.GetTypes())
                if (!type.IsGenericTypeDefinition)
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
        }

        static object Fresh(object value)
        {
            if (value is Array a) return a.Clone();
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(item);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Ends this run of the game, as a new process would: the engine and the game's statics
        /// start afresh, and the next start reads the same PlayerPrefs file.
        /// </summary>
        protected static void Restart()
        {
            Engine.Reset();
            foreach (var entry in initialStatics) entry.Key.SetValue(null, Fresh(entry.Value));
        }

        /// <summary>Starts the game as the program does.</summary>
        protected static void StartGame() { Program.Start(); }

        /// <summary>A typed command, as on the program's standard input.</summary>
        protected static void Type(string command) { Program.Execute(command); }

        /// <summary>What the game prints while it runs.</summary>
        protected static string Printed(Action run)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { run(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        /// <summary>What the show command prints.</summary>
        protected static string Screen() { return Printed(() => Type("show")); }

        protected static T Active<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        public virtual void Dispose()
        {
            Engine.Reset();
            if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
        }
    }
}
