// Stand-in for the Unity engine (UnityEngine): the copy behind Object.Instantiate. Internal helper.
// A GameObject is copied whole: its children, Transforms (local values, rect state) and every
// component. Component fields are copied by reflection: for game scripts the fields Unity
// serializes (see SerializationRules; plain [Serializable] objects are deep-copied, null lists
// become empty), for engine and library components all their fields. References to the
// original's own objects and components are remapped onto the copies; references elsewhere stay.
// Awake/OnEnable of the copy run once it is complete and placed. Other objects (a Material, a
// Mesh, ...) are copied field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        sealed class Context
        {
            public readonly Dictionary<Object, Object> Map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        }

        static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original))
            {
                // Unity throws ArgumentException when the object to instantiate is null or
                // destroyed. This stub only logs an error and returns null, so callers carry on
                // with a null result instead of stopping.
                Debug.LogError("Instantiate: the object to instantiate is null or destroyed.");
                return null;
            }
            if (original is GameObject go) return CloneGameObject(go, null, parent, worldPositionStays, position, rotation);
            if (original is Component c)
            {
                var ctx = new Context();
                CloneGameObject(c.m_GameObject, ctx, parent, worldPositionStays, position, rotation);
                return ctx.Map.TryGetValue(c, out Object copy) ? copy : null;
            }
            return ClonePlainObject(original);
        }

        static GameObject CloneGameObject(GameObject original, Context ctx, Transform parent, bool worldPositionStays,
                                          Vector3? position, Quaternion? rotation)
        {
            ctx = ctx ?? new Context();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = Build(original, null, ctx, pairs, true);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, ctx);

            Transform t = root.m_Transform, src = original.m_Transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (root.m_IsAsset != parent.m_GameObject.m_IsAsset) LiveObjects.SetAsset(root, parent.m_GameObject.m_IsAsset);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent == null || worldPositionStays)
            {
                t.position = src.position;
                t.rotation = src.rotation;
            }
            root.m_Suspended = false;
            LiveObjects.Refresh(root);
            if (parent != null) LiveObjects.SendChildrenChanged(parent);
            return root;
        }

        /// <summary>Creates the copy of one GameObject and its children, with empty components.</summary>
        static GameObject Build(GameObject src, Transform parent, Context ctx, List<KeyValuePair<Component, Component>> pairs, bool isRoot)
        {
            var go = new GameObject(src.name, false);
            if (isRoot) go.m_Suspended = true;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            go.IsBlankPrefab = src.IsBlankPrefab;
            ctx.Map[src] = go;

            Transform st = src.m_Transform;
            Transform t = st is RectTransform srt ? CopyRect(go, srt) : go.m_Transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            ctx.Map[st] = t;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }

            foreach (Component c in src.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = go.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                ctx.Map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children.ToArray())
            {
                if (!child.m_GameObject.m_Destroyed) Build(child.m_GameObject, t, ctx, pairs, false);
            }
            return go;
        }

        static RectTransform CopyRect(GameObject go, RectTransform src)
        {
            RectTransform rt = go.ReplaceTransform(new RectTransform());
            rt.CopyRectFrom(src);
            return rt;
        }

        static void CopyComponent(Component src, Component dst, Context ctx)
        {
            for (Type t = src.GetType(); t != null && !IsCoreBase(t); t = t.BaseType) CopyLevel(src, dst, t, ctx, 0);
        }

        static bool IsCoreBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || typeof(Transform).IsAssignableFrom(t) || t == typeof(object);

        /// <summary>Copies the fields one class level declares: all of them for engine types, the serialized ones otherwise.</summary>
        static void CopyLevel(object src, object dst, Type level, Context ctx, int depth)
        {
            bool engine = SerializationRules.IsEngineType(level);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (FieldInfo f in level.GetFields(flags))
            {
                if (!engine && !IsSerializedHere(f)) continue;
                object v = CloneValue(f.GetValue(src), f.FieldType, ctx, engine, depth);
                if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
            }
        }

        static bool IsSerializedHere(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return SerializationRules.IsSerializableField(f.FieldType);
        }

        static object CloneValue(object v, Type declared, Context ctx, bool engine, int depth)
        {
            if (v == null)
            {
                if (engine) return null;
                return SerializationRules.ReplacementForNull(declared, depth) ?? (declared == typeof(string) ? "" : null);
            }
            if (v is Object o) return ctx.Map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Delegate d) return engine ? RemapDelegate(d, ctx) : Skip;
            if (depth >= SerializationRules.MaxDepth) return engine ? v : Skip;

            if (t.IsArray && t.GetArrayRank() == 1)
            {
                var src = (Array)v;
                Type e = t.GetElementType();
                Array arr = Array.CreateInstance(e, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object item = CloneValue(src.GetValue(i), e, ctx, engine, depth + 1);
                    if (!ReferenceEquals(item, Skip)) arr.SetValue(item, i);
                }
                return arr;
            }
            if (SerializationRules.IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object c = CloneValue(item, e, ctx, engine, depth + 1);
                    list.Add(ReferenceEquals(c, Skip) ? null : c);
                }
                return list;
            }
            if (!engine)
            {
                if (!SerializationRules.IsSerializableValue(t)) return Skip;
                return CopyObject(v, t, ctx, SerializationRules.IsEngineType(t), depth + 1);
            }
            if (v is IDictionary dict && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry entry in dict)
                    copy[CloneValue(entry.Key, typeof(object), ctx, true, depth + 1)] = CloneValue(entry.Value, typeof(object), ctx, true, depth + 1);
                return copy;
            }
            if (t.IsValueType || SerializationRules.IsEngineType(t)) return CopyObject(v, t, ctx, true, depth + 1);
            return v;
        }

        /// <summary>A new instance of t (a boxed copy for structs) with its fields copied.</summary>
        static object CopyObject(object v, Type t, Context ctx, bool engine, int depth)
        {
            object copy = t.IsValueType ? System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(v) : SerializationRules.CreateInstance(t);
            for (Type level = t; level != null && level != typeof(object) && level != typeof(ValueType); level = level.BaseType)
                CopyLevel(v, copy, level, ctx, depth);
            return copy;
        }

        static object RemapDelegate(Delegate d, Context ctx)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate p = part;
                if (part.Target is Object o && ctx.Map.TryGetValue(o, out Object copy))
                    p = Delegate.CreateDelegate(part.GetType(), copy, part.Method, false) ?? part;
                result = Delegate.Combine(result, p);
            }
            return result;
        }

        /// <summary>Copies an engine asset or other non-scene object field by field.</summary>
        static Object ClonePlainObject(Object original)
        {
            Type t = original.GetType();
            var copy = (Object)SerializationRules.CreateInstance(t);
            var ctx = new Context();
            ctx.Map[original] = copy;
            for (Type level = t; level != null && level != typeof(Object); level = level.BaseType)
                CopyLevel(original, copy, level, ctx, 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
