// Stand-in for the engine's player: the player's input, as lines on standard input, read by a thread
// into a queue so the frame loop never waits; the loop takes one line after each frame and delivers
// it as the engine would:
//   call TYPE.METHOD [args...]  a public method of the scene's component of that type (what a UI
//                               button does); arguments are converted from text to the parameter
//                               types (int, float, bool, string, enums, ...); "quoted words" are one
//                               argument; null for an object (a button a handler is handed)
//   call TYPE#N.METHOD [args...] the same on the Nth (0-based) active component of the type
//   key KEYCODE                 presses the key (UnityEngine.KeyCode) for one frame through Input
//   mouse X Y                   moves the mouse to screen point (X,Y) (pixels, origin bottom-left)
//   aim X Y Z                   moves the mouse over world point (X,Y,Z): Camera.main.WorldToScreenPoint
//   press B / release B         holds / releases mouse button B (0 left, 1 right, 2 middle) through Input
//   click B                     presses mouse button B for one frame, releases it in the next
//   uiclick TYPE [N]            a left pointer click (PointerEventData) on the GameObject of the Nth
//                               active component of the type: its IPointerDownHandlers, then its
//                               IPointerClickHandlers (a Button too)
//   show TYPE [N]               prints the active texts (Text, TMP_Text) in the GameObject of the Nth
//                               active component of the type and its children: what the screen shows
//   steam invites / steam accept N  the Steam overlay: the lobby invites of the game's Steam user, and
//                               accepting the Nth (the game gets GameLobbyJoinRequested_t)
//   anything else               a line of the game's console: MainCommandManager.TryApplyCommand
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PlayerStandIn
{
    sealed class PlayerInput
    {
        readonly Assembly m_Game;
        readonly ConcurrentQueue<string> m_Lines = new ConcurrentQueue<string>();
        readonly List<KeyCode> m_Pressed = new List<KeyCode>();
        volatile bool m_Ended;

        public PlayerInput(Assembly game)
        {
            m_Game = game;
            if (Program.TakeLine != null) return; // a run with more players hands the lines in turn
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) m_Lines.Enqueue(line);
                m_Ended = true;
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>True once standard input is closed (lines may still wait in the queue).</summary>
        public bool Ended => Program.TakeLine != null ? Program.InputEnded() : m_Ended;

        public bool TryTake(out string line) => Program.TakeLine != null ? (line = Program.TakeLine()) != null : m_Lines.TryDequeue(out line);

        /// <summary>Releases the keys pressed for the frame that just ran.</summary>
        public void EndFrame()
        {
            foreach (KeyCode k in m_Pressed) Input.SetKey(k, false);
            m_Pressed.Clear();
        }

        public void Deliver(string line)
        {
            List<string> words = Split(line);
            if (words.Count == 0) return;
            Program.Log("input: " + line.Trim());
            if (words[0] == "call") Call(words);
            else if (words[0] == "key") Key(words);
            else if (words[0] == "mouse") Mouse(words);
            else if (words[0] == "aim") Aim(words);
            else if (words[0] == "press" || words[0] == "release" || words[0] == "click") MouseButton(words);
            else if (words[0] == "uiclick") UIClick(words);
            else if (words[0] == "show") Show(words);
            else if (words[0] == "steam") SteamOverlay(words);
            else Command(line.Trim());
        }

        // The Steam overlay, outside the game: the lobby invites the player got, and accepting one.
        void SteamOverlay(List<string> words)
        {
            List<CSteamID> invites = SteamStandIn.GetLobbyInvites();
            if (words.Count == 3 && words[1] == "accept" && int.TryParse(words[2], out int n) && n >= 0 && n < invites.Count)
            {
                SteamStandIn.AcceptLobbyInvite(invites[n]);
                Program.Log("steam: invite to lobby " + invites[n] + " accepted");
            }
            else if (words.Count == 2 && words[1] == "invites") Program.Log("steam: " + invites.Count + " lobby invite(s) " + string.Join(", ", invites));
            else Program.Log("usage: steam invites | steam accept N (the Nth invite, from 0)");
        }

        void Key(List<string> words)
        {
            if (words.Count == 2 && Enum.TryParse(words[1], true, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key))
            {
                Input.SetKey(key, true);
                m_Pressed.Add(key);
                Program.Log("key " + key + " pressed for the next frame");
            }
            else Program.Log("usage: key KEYCODE (a UnityEngine.KeyCode name)");
        }

        void Mouse(List<string> words)
        {
            float[] p = Numbers(words, 2);
            if (p == null)
            {
                Program.Log("usage: mouse X Y (screen pixels, origin bottom-left)");
                return;
            }
            Input.SetMousePosition(new Vector3(p[0], p[1], 0f));
            Program.Log("mouse at " + Input.mousePosition + OffScreen(p[0], p[1]));
        }

        void Aim(List<string> words)
        {
            float[] p = Numbers(words, 3);
            if (p == null)
            {
                Program.Log("usage: aim X Y Z (a world point)");
                return;
            }
            Camera camera = Camera.main;
            if (camera == null)
            {
                Program.Log("no main camera (an enabled Camera tagged MainCamera): mouse not moved");
                return;
            }
            var world = new Vector3(p[0], p[1], p[2]);
            Vector3 screen = camera.WorldToScreenPoint(world);
            if (screen.z <= 0f)
            {
                Program.Log(world + " is behind the main camera: mouse not moved");
                return;
            }
            Input.SetMousePosition(new Vector3(screen.x, screen.y, 0f));
            Program.Log("mouse at " + Input.mousePosition + " over " + world + ", " + Number(screen.z) + " in front of the camera"
                + OffScreen(screen.x, screen.y));
        }

        void MouseButton(List<string> words)
        {
            if (words.Count == 2 && words[0] != "click" && !int.TryParse(words[1], out _)
                && Enum.TryParse(words[1], true, out KeyCode held) && Enum.IsDefined(typeof(KeyCode), held))
            {
                // press/release KEYCODE: a key held over frames (X while a tool's drag ends)
                Input.SetKey(held, words[0] == "press");
                m_Pressed.Remove(held);
                Program.Log("key " + held + (words[0] == "press" ? " held from the next frame until released" : " released from the next frame"));
                return;
            }
            if (words.Count != 2 || !int.TryParse(words[1], out int button) || button < 0 || button > 2)
            {
                Program.Log("usage: " + words[0] + " BUTTON (0 left, 1 right, 2 middle)");
                return;
            }
            var key = KeyCode.Mouse0 + button;
            Input.SetMouseButton(button, words[0] != "release");
            if (words[0] == "click")
            {
                m_Pressed.Add(key);
                Program.Log("mouse button " + button + " pressed for the next frame, released in the one after");
            }
            else if (words[0] == "press")
            {
                m_Pressed.Remove(key);
                Program.Log("mouse button " + button + " held from the next frame until released");
            }
            else Program.Log("mouse button " + button + " released from the next frame");
        }

        void UIClick(List<string> words)
        {
            Component target = Instance(words, "uiclick TYPE [N]", out string what);
            if (target == null) return;
            var click = new PointerEventData
            {
                button = PointerEventData.InputButton.Left,
                position = Input.mousePosition,
                pointerEnter = target.gameObject
            };
            try
            {
                // A click presses the button first: IPointerDownHandlers get the press.
                bool isDown = ExecuteEvents.Execute(target.gameObject, click, ExecuteEvents.pointerDownHandler);
                if (ExecuteEvents.Execute(target.gameObject, click, ExecuteEvents.pointerClickHandler) || isDown)
                    Program.Log("pointer click delivered to " + what);
                else Program.Log(what + " has no active click handler (IPointerClickHandler, IPointerDownHandler) on its GameObject");
            }
            catch (Exception e)
            {
                Debug.LogException(e); // the engine logs a handler's exception and goes on
                Program.Log("it threw " + e.GetType().Name + ": " + e.Message);
            }
        }

        void Show(List<string> words)
        {
            Component target = Instance(words, "show TYPE [N]", out string what);
            if (target == null) return;
            var lines = new List<string>();
            foreach (Graphic g in target.GetComponentsInChildren<Graphic>())
            {
                if (!g.isActiveAndEnabled) continue;
                string text = g is TMP_Text tmp ? tmp.text : g is Text plain ? plain.text : null;
                if (text != null) lines.Add(g.name + ": \"" + text.Replace("\n", "\\n") + "\"");
            }
            Program.Log(what + " shows " + (lines.Count == 0 ? "no text (no active Text or TMP_Text in its GameObject or children)" : lines.Count + " text(s):"));
            foreach (string line in lines) Program.Log("  " + line);
        }

        /// <summary>The Nth (words[2], default 0) active component of the type words[1], else null (said why).</summary>
        Component Instance(List<string> words, string usage, out string what)
        {
            what = null;
            int n = 0;
            if (words.Count < 2 || words.Count > 3 || (words.Count == 3 && (!int.TryParse(words[2], out n) || n < 0)))
            {
                Program.Log("usage: " + usage);
                return null;
            }
            Type type = FindType(m_Game, words[1], true);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Program.Log("no component type " + words[1] + " in the build");
                return null;
            }
            Object[] all = Object.FindObjectsOfType(type);
            if (n >= all.Length)
            {
                Program.Log("no " + type.Name + " #" + n + " in the scene (" + all.Length + " active)");
                return null;
            }
            var c = (Component)all[n];
            what = type.Name + " #" + n + " (GameObject " + c.name + ")";
            return c;
        }

        static float[] Numbers(List<string> words, int count)
        {
            if (words.Count != count + 1) return null;
            var values = new float[count];
            for (int i = 0; i < count; i++)
            {
                if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return null;
            }
            return values;
        }

        static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        static string OffScreen(float x, float y) =>
            x < 0f || y < 0f || x > Screen.width || y > Screen.height ? " (off the " + Screen.width + "x" + Screen.height + " screen)" : "";

        void Command(string line)
        {
            Type manager = FindType(m_Game, "MainCommandManager");
            MethodInfo apply = manager?.GetMethod("TryApplyCommand", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (apply == null)
            {
                Program.Log("MainCommandManager is not built yet: console line not delivered");
                return;
            }
            Program.Log("console line handed to MainCommandManager.TryApplyCommand");
            Invoke(apply, null, new object[] { line }, out _);
        }

        void Call(List<string> words)
        {
            int dot = words.Count < 2 ? -1 : words[1].LastIndexOf('.');
            if (dot <= 0)
            {
                Program.Log("usage: call TYPE.METHOD [args...] or call TYPE#N.METHOD [args...]");
                return;
            }
            string typeName = words[1].Substring(0, dot), methodName = words[1].Substring(dot + 1);
            int hash = typeName.IndexOf('#'), index = 0;
            if (hash >= 0 && (!int.TryParse(typeName.Substring(hash + 1), out index) || index < 0))
            {
                Program.Log("usage: call TYPE#N.METHOD [args...] (N: 0 for the first active one)");
                return;
            }
            if (hash >= 0) typeName = typeName.Substring(0, hash);
            Type type = FindType(m_Game, typeName, true);
            if (type == null)
            {
                Program.Log("no type " + typeName + " in the build");
                return;
            }
            Object[] all = typeof(Object).IsAssignableFrom(type) ? Object.FindObjectsOfType(type) : new Object[0];
            Object target = index < all.Length ? all[index] : null;
            var args = words.GetRange(2, words.Count - 2);
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                if (m.Name != methodName || m.IsGenericMethodDefinition) continue;
                object[] values = Convert(m.GetParameters(), args);
                if (values == null) continue;
                if (!m.IsStatic && target == null)
                {
                    Program.Log("no " + type.Name + (hash >= 0 ? " #" + index : "") + " in the scene to call " + methodName + " on");
                    return;
                }
                Program.Log("calling " + type.Name + "." + methodName);
                if (Invoke(m, m.IsStatic ? null : target, values, out object result) && m.ReturnType != typeof(void))
                    Program.Log(type.Name + "." + methodName + " returned " + (result ?? "null"));
                return;
            }
            Program.Log("no public method " + type.Name + "." + methodName + " taking " + args.Count + " argument(s) like those");
        }

        static bool Invoke(MethodInfo m, object target, object[] values, out object result)
        {
            result = null;
            try
            {
                result = m.Invoke(target, values);
                return true;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException); // the engine logs a script's exception and goes on
                Program.Log("it threw " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return false;
            }
        }

        /// <summary>The arguments as the parameter types (missing optional ones take their defaults), or null if they do not fit.</summary>
        static object[] Convert(ParameterInfo[] ps, List<string> args)
        {
            if (args.Count > ps.Length) return null;
            var values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                if (i >= args.Count)
                {
                    if (!ps[i].HasDefaultValue) return null;
                    values[i] = ps[i].DefaultValue;
                    continue;
                }
                try
                {
                    if (t == typeof(string)) values[i] = args[i];
                    else if (args[i] == "null" && !t.IsValueType) values[i] = null;
                    else if (t.IsEnum) values[i] = Enum.Parse(t, args[i], true);
                    else values[i] = System.Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return values;
        }

        /// <summary>A type of the game's assembly by full or short name, else (if asked) of any assembly loaded with it.</summary>
        public static Type FindType(Assembly game, string name, bool anyAssembly = false)
        {
            var assemblies = new List<Assembly> { game };
            if (anyAssembly) assemblies.AddRange(System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(game).Assemblies); // this game's, not another player's
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t != null && (t.FullName == name || t.Name == name)) return t;
                }
            }
            return null;
        }

        /// <summary>Words split on white space; double quotes keep words together.</summary>
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line)
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any) words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else { word.Append(ch); any = true; }
            }
            if (any) words.Add(word.ToString());
            return words;
        }
    }
}
