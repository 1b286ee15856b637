// Stand-in for the Unity engine (UnityEngine): MonoBehaviour.Invoke. Internal helper of the
// player loop: calls a script's parameterless method by name once its time (scaled game time)
// has come (an entry with a repeat rate of zero or more is called again every that many seconds).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class InvokeScheduler
    {
        sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Due;
            public float Repeat;    // below zero: call once
            public bool Cancelled;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> s_Methods = new ConcurrentDictionary<(Type, string), MethodInfo>();

        internal static void Add(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            if (owner.m_Destroyed || methodName == null) return;
            s_Entries.Add(new Entry { Owner = owner, Name = methodName, Due = Time.s_Time + Math.Max(0f, delay), Repeat = repeatRate });
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in s_Entries)
            {
                if (ReferenceEquals(e.Owner, owner) && (methodName == null || e.Name == methodName)) e.Cancelled = true;
            }
        }

        internal static void Run()
        {
            for (int i = 0; i < s_Entries.Count; i++)
            {
                Entry e = s_Entries[i];
                if (e.Cancelled) continue;
                if (e.Owner.m_Destroyed)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (e.Due > Time.s_Time) continue;
                MethodInfo m = s_Methods.GetOrAdd((e.Owner.GetType(), e.Name), k => ScriptMessages.Find(k.Item1, k.Item2));
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
                    e.Cancelled = true;
                    continue;
                }
                if (e.Repeat < 0f) e.Cancelled = true;
                else e.Due += e.Repeat;
                ScriptMessages.Send(e.Owner, m);
            }
        }

        internal static void Compact() => s_Entries.RemoveAll(e => e.Cancelled);

        internal static void Clear() => s_Entries.Clear();
    }
}
