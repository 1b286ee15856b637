// Stand-in for the Unity engine (UnityEngine): the lookup of script messages (Awake, Start,
// Update, ...) by name, as Unity does. Internal helper of the player loop: finds each message
// once per script type (any access, no parameters, the most derived declaration) and calls it,
// reporting exceptions the way Unity does (logged, the loop goes on).
using System;
using System.Collections.Concurrent;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    internal static class ScriptMessages
    {
        internal sealed class Table
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy,
                OnTransformChildrenChanged, OnTransformParentChanged;
        }

        static readonly ConcurrentDictionary<Type, Table> s_Tables = new ConcurrentDictionary<Type, Table>();

        internal static Table For(Type type) => s_Tables.GetOrAdd(type, Build);

        static Table Build(Type type)
        {
            return new Table
            {
                Awake = Find(type, "Awake"),
                OnEnable = Find(type, "OnEnable"),
                Start = Find(type, "Start"),
                Update = Find(type, "Update"),
                FixedUpdate = Find(type, "FixedUpdate"),
                LateUpdate = Find(type, "LateUpdate"),
                OnDisable = Find(type, "OnDisable"),
                OnDestroy = Find(type, "OnDestroy"),
                OnTransformChildrenChanged = Find(type, "OnTransformChildrenChanged"),
                OnTransformParentChanged = Find(type, "OnTransformParentChanged"),
            };
        }

        /// <summary>A parameterless instance method of that name, searched from the script type up to MonoBehaviour.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition) return m;
                }
            }
            return null;
        }

        internal static void Prepare(MonoBehaviour mb)
        {
            Table table = For(mb.GetType());
            mb.m_Messages = table;
            mb.m_UpdateFn = MakeAction(mb, table.Update);
            mb.m_LateUpdateFn = MakeAction(mb, table.LateUpdate);
            mb.m_FixedUpdateFn = MakeAction(mb, table.FixedUpdate);
        }

        static Action MakeAction(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            return () => m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Calls a message; an exception is reported and swallowed like in Unity.</summary>
        internal static object Send(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                PlayerLoopStandIn.ReportException(e, mb);
                return null;
            }
        }

        internal static void Call(MonoBehaviour mb, Action fn)
        {
            try
            {
                fn();
            }
            catch (Exception e)
            {
                PlayerLoopStandIn.ReportException(e, mb);
            }
        }

        /// <summary>Start may be a coroutine (IEnumerator Start()), as in Unity.</summary>
        internal static void SendStart(MonoBehaviour mb)
        {
            object result = Send(mb, mb.m_Messages.Start);
            if (result is IEnumerator routine && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                CoroutineScheduler.Start(mb, routine);
        }
    }
}
