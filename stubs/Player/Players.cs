// Stand-in for the engine's player: a run with more players on this machine (--players N), each its
// own game as the engine would start it on its own computer. The game's state is static, so each game
// is loaded anew (the player, the game and the engine stand-ins) in a load context of its own; Steam
// is the one thing they share, as the players share Steam: the Steamworks stand-in stays in the
// process's context, each game signed in as its own local user (player 1 the machine's user, the
// others "Player N"). The games take turns frame by frame; in its turn a game's Steam calls act for
// its user. Game N (from 2) writes to run/playerN/.
//
// Input: a line "@N LINE" goes to player N's game, any other line to player 1's; a blank line is a
// frame of waiting for player 1. The output lines of player N start with "[player N]".
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Steamworks;

namespace PlayerStandIn
{
    sealed class Players : AssemblyLoadContext
    {
        readonly string m_Folder;

        Players(string name, string folder) : base(name)
        {
            m_Folder = folder;
        }

        /// <summary>Every assembly of the player's folder but Steamworks is the game's own copy.</summary>
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(m_Folder, name.Name + ".dll");
            return name.Name == "Steamworks" || !File.Exists(path) ? null : LoadFromAssemblyPath(path);
        }

        public static int Run(int count, string[] args)
        {
            var users = new CSteamID[count];
            users[0] = SteamStandIn.CurrentUser;
            for (int i = 1; i < count; i++) users[i] = SteamStandIn.CreateLocalUser("Player " + (i + 1));

            object gate = new object();
            int turn = 0;
            bool[] done = new bool[count];
            void Next()
            {
                for (int k = 1; k <= count; k++)
                {
                    if (!done[(turn + k) % count])
                    {
                        turn = (turn + k) % count;
                        break;
                    }
                }
                Monitor.PulseAll(gate);
            }

            // the lines in the order given, each with the game it is for: a game takes the next line in
            // its turn only when it is its own, so lines for different players keep their order
            var lines = new ConcurrentQueue<(int, string)>();
            bool ended = false;
            var threads = new Thread[count];
            int[] codes = new int[count];
            for (int i = 0; i < count; i++)
            {
                int n = i;
                var context = new Players("player " + (n + 1), AppContext.BaseDirectory);
                Type program = context.LoadFromAssemblyName(new AssemblyName("Player")).GetType("PlayerStandIn.Program");
                program.GetField("TakeLine").SetValue(null, (Func<string>)(() =>
                    lines.TryPeek(out var next) && next.Item1 == n && lines.TryDequeue(out next) ? next.Item2 : null));
                program.GetField("InputEnded").SetValue(null, (Func<bool>)(() => ended && lines.IsEmpty));
                program.GetField("Name").SetValue(null, n == 0 ? "player" : "player " + (n + 1));
                program.GetField("RunFolder").SetValue(null, n == 0 ? "" : "player" + (n + 1));
                program.GetField("BeginFrame").SetValue(null, (Action)(() =>
                {
                    lock (gate) while (turn != n) Monitor.Wait(gate);
                    SteamStandIn.CurrentUser = users[n];
                }));
                program.GetField("EndFrame").SetValue(null, (Action)(() => { lock (gate) Next(); }));
                MethodInfo main = program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                threads[n] = new Thread(() =>
                {
                    try
                    {
                        codes[n] = (int)main.Invoke(null, new object[] { args });
                    }
                    finally
                    {
                        lock (gate)
                        {
                            done[n] = true;
                            if (turn == n) Next();
                        }
                    }
                }, 16 * 1024 * 1024);
                threads[n].Start();
            }

            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    int to = 0;
                    if (line.StartsWith("@") && line.IndexOf(' ') > 1 && int.TryParse(line.Substring(1, line.IndexOf(' ') - 1), out int p) && p >= 1 && p <= count)
                    {
                        to = p - 1;
                        line = line.Substring(line.IndexOf(' ') + 1);
                    }
                    lines.Enqueue((to, line));
                }
                ended = true;
            });
            reader.IsBackground = true;
            reader.Start();

            foreach (Thread thread in threads) thread.Join();
            return codes[0];
        }
    }
}
