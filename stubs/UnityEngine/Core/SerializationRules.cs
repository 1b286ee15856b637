// Stand-in for the Unity engine (UnityEngine): Unity's rules for which fields it serializes.
// Internal helper shared by JsonUtility and Instantiate: public or [SerializeField] instance
// fields that are not readonly or [NonSerialized], of a serializable type (primitives, enums,
// strings, engine objects, engine value types, [Serializable] classes and structs, and one-level
// arrays or List<T> of those). Base class fields come first, in declaration order.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializationRules
    {
        /// <summary>Unity stops serializing nested plain classes after this many levels.</summary>
        internal const int MaxDepth = 10;

        static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        /// <summary>True for types of the engine and the stand-in libraries, whose state is copied whole.</summary>
        internal static bool IsEngineType(Type t)
        {
            string ns = t.Namespace;
            if (ns == null) return false;
            return ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal)
                || ns == "TMPro" || ns.StartsWith("Pathfinding", StringComparison.Ordinal)
                || ns.StartsWith("DarkTonic", StringComparison.Ordinal) || ns == "MEC"
                || ns == "Steamworks" || ns == "fastJSON";
        }

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        internal static bool IsCollection(Type t) => (t.IsArray && t.GetArrayRank() == 1) || IsList(t);

        /// <summary>A type Unity can serialize as a field value, collections excluded.</summary>
        internal static bool IsSerializableValue(Type t)
        {
            if (t.IsPrimitive) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray || t.IsPointer || t.IsByRef) return false;
            string ns = t.Namespace ?? "";
            if (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal)) return false;
            if (t.IsDefined(typeof(SerializableAttribute), false)) return true;
            if (!IsEngineType(t) || typeof(YieldInstruction).IsAssignableFrom(t)) return false;
            // Engine values (Vector3, Color, AnimationCurve, UnityEvent, ...) serialize; runtime-only handles do not.
            return t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>A field type Unity serializes: a serializable value, or an array/List of one.</summary>
        internal static bool IsSerializableField(Type t)
        {
            if (IsCollection(t))
            {
                Type e = ElementType(t);
                return !IsCollection(e) && IsSerializableValue(e);
            }
            return IsSerializableValue(t);
        }

        /// <summary>The fields Unity serializes for this type, base classes first.</summary>
        internal static FieldInfo[] SerializedFields(Type type) => s_Fields.GetOrAdd(type, Collect);

        static FieldInfo[] Collect(Type type)
        {
            var levels = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (typeof(Object).IsAssignableFrom(t) && IsEngineType(t) && t != type) break;
                levels.Add(t);
            }
            levels.Reverse();
            var result = new List<FieldInfo>();
            bool engine = IsEngineType(type);
            foreach (Type t in levels)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && !(engine && t.IsValueType)) continue;
                    if (f.IsDefined(typeof(CompilerGeneratedAttribute), false) && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!IsSerializableField(f.FieldType)) continue;
                    result.Add(f);
                }
            }
            return result.ToArray();
        }

        /// <summary>Creates an object the way Unity's serializer does: the parameterless constructor (any access) if there is one.</summary>
        internal static object CreateInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) return ctor.Invoke(null);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>What Unity's serializer leaves in place of null: empty collections and new plain objects.</summary>
        internal static object ReplacementForNull(Type t, int depth)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (t == typeof(string) || typeof(Object).IsAssignableFrom(t) || depth >= MaxDepth) return null;
            if (t.IsValueType || t.IsAbstract) return null;
            object o = CreateInstance(t);
            FillNulls(o, depth + 1);
            return o;
        }

        /// <summary>Replaces null collection and plain-object fields (recursively) as Unity's serializer would.</summary>
        internal static void FillNulls(object obj, int depth)
        {
            if (obj == null || depth >= MaxDepth) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                object v = f.GetValue(obj);
                if (v == null)
                {
                    object r = ReplacementForNull(f.FieldType, depth);
                    if (r != null) f.SetValue(obj, r);
                }
            }
        }
    }
}
