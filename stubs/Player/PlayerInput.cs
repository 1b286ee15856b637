// Stand-in for the engine's player: the player's input, as lines on standard input, read by a thread
// into a queue so the frame loop never waits; the loop takes one line after each frame and delivers
// it as the engine would:
//   call TYPE.METHOD [args...]  a public method of the scene's component of that type (what a UI
//                               button does); arguments are converted from text to the parameter
//                               types (int, float, bool, string, enums, ...); "quoted words" are one
//   key KEYCODE                 presses the key (UnityEngine.KeyCode) for one frame through Input
//   anything else               a line of the game's console: MainCommandManager.TryApplyCommand
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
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
        public bool Ended => m_Ended;

        public bool TryTake(out string line) => m_Lines.TryDequeue(out line);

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
            else Command(line.Trim());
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
                Program.Log("usage: call TYPE.METHOD [args...]");
                return;
            }
            string typeName = words[1].Substring(0, dot), methodName = words[1].Substring(dot + 1);
            Type type = FindType(m_Game, typeName, true);
            if (type == null)
            {
                Program.Log("no type " + typeName + " in the build");
                return;
            }
            Object target = typeof(Object).IsAssignableFrom(type) ? Object.FindObjectOfType(type) : null;
            var args = words.GetRange(2, words.Count - 2);
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                if (m.Name != methodName || m.IsGenericMethodDefinition) continue;
                object[] values = Convert(m.GetParameters(), args);
                if (values == null) continue;
                if (!m.IsStatic && target == null)
                {
                    Program.Log("no " + type.Name + " in the scene to call " + methodName + " on");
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

        /// <summary>A type of the game's assembly by full or short name, else (if asked) of any loaded assembly.</summary>
        public static Type FindType(Assembly game, string name, bool anyAssembly = false)
        {
            var assemblies = new List<Assembly> { game };
            if (anyAssembly) assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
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
