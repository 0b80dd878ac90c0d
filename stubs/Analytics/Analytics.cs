// Stand-in of the analytics service the game's Logment reports to: it keeps each record it is
// sent, in order, and prints it.
using System;
using System.Collections.Generic;

namespace Cyrivan
{
    public static class Analytics
    {
        static readonly List<KeyValuePair<string, string>> records = new List<KeyValuePair<string, string>>();

        /// <summary>The records sent so far: the kind of record and its JSON.</summary>
        public static IList<KeyValuePair<string, string>> Records { get { return records.AsReadOnly(); } }

        public static void Send(string kind, string json)
        {
            records.Add(new KeyValuePair<string, string>(kind, json));
            Console.WriteLine("[analytics] " + kind + " " + json);
        }
    }
}
