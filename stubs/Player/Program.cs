// Stand-in for the engine's player: the start of the game. It does the engine's part and no more:
// sets the paths, builds the scene around MainManager (SceneBuilder), answers Resources.Load of
// unknown paths with blank prefabs (and blank materials), runs the frame loop and delivers the
// player's input (PlayerInput).
//
//   dotnet run --project stubs/Player -- [DATA] [--data DATA] [--main TYPE] [--frames N]
//
//   DATA        the game's data folder, default <repo>/data (it may not exist yet). The game reads it
//               through Resources.Load<TextAsset>, so it becomes Resources.TextFolder.
//   --main TYPE the component type the scene is built around (default MainManager); if it is not in
//               the build the player says so and exits with code 2.
//   --frames N  run N frames (or until Application.Quit); default: until quit or end of input.
//   --players N N games in this process, each with its own Steam user (see Players).
//
// Input: the lines of standard input (see PlayerInput), one delivered after each frame. Frames run
// flat out while lines are waiting or input is closed, and at the engine's pace (FrameStep in real
// time, 60 a second) while input is open and no line is waiting.
//
// Paths: the game writes init.json, statistics.json, updates.json and saves/ at Application.dataPath
// + "/../", so Application.dataPath is <repo>/run/data and persistentDataPath <repo>/run/persistent:
// everything the game writes lands in <repo>/run/ (made here), which .gitignore keeps out of the
// repository. From dataPath the game reads only its language files, which are copied there from
// DATA/languages at start; the rest of its data comes through Resources, from DATA.
// <repo> is the nearest folder above the working directory (or else above this program) that holds
// src/AColony.csproj, else the working directory.
//
// Main called again in the same process goes on playing the scene it built, with the input and
// frame count given (the frame and exception counts go on from the first run).
//
// Output: what the player does goes to standard output, lines starting with "[player]", among them each
// change of the root type's public static string and bool fields (MainManager's load message and
// IS_MAIN_LOADED: what the loading screen would show); the game's
// Debug log goes to standard error. Exit code: the one given to Application.Quit, 0 at the end of
// input or frames, 1 for a bad argument, 2 when the root type is not built yet (or cannot be made).
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PlayerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string repo = FindRepo();
            string data = Path.Combine(repo, "data"), main = "MainManager";
            int frames = -1, players = 1;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                bool hasValue = i + 1 < args.Length;
                if (a == "--data" && hasValue) data = args[++i];
                else if (a == "--players" && hasValue && int.TryParse(args[i + 1], out players) && players >= 1) i++;
                else if (a == "--main" && hasValue) main = args[++i];
                else if (a == "--frames" && hasValue && int.TryParse(args[i + 1], out frames) && frames >= 0) i++;
                else if (!a.StartsWith("-")) data = a;
                else
                {
                    Console.WriteLine("usage: Player [DATA] [--data DATA] [--main TYPE] [--frames N] [--players N]");
                    return 1;
                }
            }

            // Called again in the same process (a test playing on): the game goes on where it stopped,
            // with the new input and frame count.
            if (s_Root != null) return Play(s_Root, frames);
            if (players > 1) return Players.Run(players, Array.FindAll(args, a => a != "--players" && a != players.ToString()));

            string run = Path.Combine(repo, "run", RunFolder);
            Directory.CreateDirectory(Path.Combine(run, "data"));
            Directory.CreateDirectory(Path.Combine(run, "persistent"));
            Application.dataPath = Path.Combine(run, "data");
            Application.persistentDataPath = Path.Combine(run, "persistent");
            Resources.TextFolder = Path.GetFullPath(data);
            // The game reads its language files from disk under dataPath, as the engine ships them in
            // the build's data folder: they are put there from DATA.
            CopyFolder(Path.Combine(data, "languages"), Path.Combine(run, "data", "languages"));
            Log("data folder " + Resources.TextFolder + (Directory.Exists(data) ? "" : " (does not exist yet)"));
            Log("Application.dataPath " + Application.dataPath + ", persistentDataPath " + Application.persistentDataPath);

            Assembly game = Assembly.Load("AColony");
            Type rootType = PlayerInput.FindType(game, main);
            if (rootType == null || !typeof(MonoBehaviour).IsAssignableFrom(rootType))
            {
                Log(main + " is not built yet" + (rootType == null ? "" : " as a component") + ": no scene to build");
                return 2;
            }

            int prefabs = 0;
            Resources.Provider = (path, type) =>
            {
                // a material the game loads by path is an asset of its Resources folder: a blank one
                if (type == typeof(Material)) return new Material((Material)null) { name = path.Substring(path.LastIndexOf('/') + 1) };
                bool component = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
                if (!component && type != typeof(GameObject) && type != typeof(Object)) return null;
                prefabs++;
                return SceneBuilder.BuildPrefab(game, path, component ? type : null);
            };

            GameObject.BlankPrefabComponent = (go, type) => SceneBuilder.AddToBlankPrefab(game, go, type);
            BeginFrame();
            SceneBuilder scene = SceneBuilder.BuildScene(game, rootType, out Component root);
            EndFrame();
            if (root == null) return 2;
            Log("scene built around " + rootType.Name + " with " + scene.ComponentCount + " components on "
                + scene.GameObjectCount + " GameObjects");
            s_Root = rootType;
            s_Game = game;
            s_Prefabs = () => prefabs;
            return Play(rootType, frames);
        }

        // Set by Players for each game of a run with more players: its input (the next line if it is this
        // game's, and whether input has ended), its name in the log, its folder under run/, and the frame
        // turns (the Steam user it plays as is set in its turn).
        public static Func<string> TakeLine;
        public static Func<bool> InputEnded;
        public static string Name = "player";
        public static string RunFolder = "";
        public static Action BeginFrame = () => { }, EndFrame = () => { };

        static Type s_Root;
        static Assembly s_Game;
        static Func<int> s_Prefabs;

        /// <summary>Runs the frame loop, delivering the input lines, until quit, the end of input or the frame count.</summary>
        static int Play(Type rootType, int frames)
        {
            Assembly game = s_Game;

            // What the root publishes for the loading screen and the menus (MainManager's load message
            // and IS_MAIN_LOADED): the player shows it by logging each change after a frame.
            FieldInfo[] shown = Array.FindAll(rootType.GetFields(BindingFlags.Public | BindingFlags.Static),
                f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType == typeof(string) || f.FieldType == typeof(bool)));
            object[] shownValues = Array.ConvertAll(shown, f => f.GetValue(null));

            var input = new PlayerInput(game);
            var clock = Stopwatch.StartNew();
            int frame = 0;
            while (!PlayerLoopStandIn.QuitRequested && frame != frames)
            {
                double frameStart = clock.Elapsed.TotalSeconds;
                BeginFrame();
                PlayerLoopStandIn.RunFrame();
                frame++;
                for (int i = 0; i < shown.Length; i++)
                {
                    object value = shown[i].GetValue(null);
                    if (Equals(value, shownValues[i])) continue;
                    shownValues[i] = value;
                    Log("frame " + frame + ": " + rootType.Name + "." + shown[i].Name + " = " + value);
                }
                input.EndFrame();
                bool ended = input.Ended, taken = false;
                string line = null;
                if (!PlayerLoopStandIn.QuitRequested && (taken = input.TryTake(out line))) input.Deliver(line);
                EndFrame();
                if (PlayerLoopStandIn.QuitRequested || (!taken && ended && frames < 0)) break;
                if (!taken && !ended)
                {
                    // waiting for the player: frames run at the engine's pace, not flat out
                    double wait = PlayerLoopStandIn.FrameStep - (clock.Elapsed.TotalSeconds - frameStart);
                    if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
            }

            Log("ran " + frame + " frames (" + Time.time.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)
                + " s of game time), " + PlayerLoopStandIn.ExceptionCount + " script exceptions, "
                + s_Prefabs() + " blank prefabs for unknown resource paths");
            if (PlayerLoopStandIn.QuitRequested) Log("Application.Quit(" + PlayerLoopStandIn.ExitCode + "): quit");
            else Log(frame == frames ? "frame count reached: stop" : "end of input: stop");
            return PlayerLoopStandIn.QuitRequested ? PlayerLoopStandIn.ExitCode : 0;
        }

        public static void Log(string text) => Console.WriteLine("[" + Name + "] " + text);

        static void CopyFolder(string from, string to)
        {
            if (!Directory.Exists(from)) return;
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(from)) CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        static string FindRepo()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "src", "AColony.csproj"))) return d.FullName;
                }
            }
            return Directory.GetCurrentDirectory();
        }
    }
}
