// Stand-in for the Unity engine (UnityEngine): GameObject, a named node holding a Transform and
// components. Tracks active state (SetActive fires OnEnable/OnDisable), runs Awake/OnEnable at
// once on AddComponent, and searches components in itself, its children and its parents. Every
// live GameObject is tracked by LiveObjects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;      // a prefab kept as an asset: not in the scene, no messages
        internal bool m_Suspended;    // being built by Instantiate: no messages yet
        internal bool m_Destroying;   // OnDisable/OnDestroy are running
        int m_Layer;
        string m_Tag = "Untagged";
        readonly float m_MadeTime = Time.unscaledTime;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            m_IsAsset = asAsset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            LiveObjects.RegisterGameObject(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;

        public int layer
        {
            get => m_Layer;
            set => m_Layer = value;
        }

        public string tag
        {
            get => m_Tag;
            set => m_Tag = value ?? "Untagged";
        }

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (GameObject g = this; g != null; g = g.m_Transform.m_Parent?.m_GameObject)
                {
                    if (!g.m_ActiveSelf || g.m_IsAsset || g.m_Suspended || g.m_Destroying || g.m_Destroyed) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            LiveObjects.Refresh(this);
        }

        // ---- AddComponent ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) return ReplaceTransform(new RectTransform());
                return componentType.IsInstanceOfType(m_Transform) ? m_Transform : null;
            }
            foreach (Type required in RequireComponent.RequiredBy(componentType))
            {
                if (GetComponent(required) == null) AddComponent(required);
            }
            Component c = AddComponentRaw(componentType);
            if (c is MonoBehaviour mb) LiveObjects.RefreshBehaviour(mb);
            return c;
        }

        /// <summary>Creates and attaches a component without running any message.</summary>
        internal Component AddComponentRaw(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb) LiveObjects.RegisterBehaviour(mb);
            return c;
        }

        /// <summary>Swaps the plain Transform for a RectTransform, keeping place, parent and children.</summary>
        internal RectTransform ReplaceTransform(RectTransform rt)
        {
            Transform old = m_Transform;
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = rt;
            }
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children) child.m_Parent = rt;
            old.m_Children.Clear();
            old.m_Parent = null;
            old.m_Destroyed = true;
            m_Components[0] = rt;
            m_Transform = rt;
            return rt;
        }

        // ---- GetComponent ----

        /// <summary>
        /// Set on a blank prefab, an object the engine would load from a prefab file that is not part
        /// of the scripts (copies keep it): asked for a component it lacks, it gets one from
        /// BlankPrefabComponent, the start's hook, as if the prefab file held it. A copy in the scene
        /// gets one only in the frame it was made, while it is set up: later a missing component is
        /// one the prefab does not hold (a hit test asking a terrain chunk for a tree's parts).
        /// </summary>
        public bool IsBlankPrefab;

        /// <summary>Stand-in only: a prefab kept as an asset, not an object of the scene.</summary>
        public bool IsAsset => m_IsAsset;

        public static Func<GameObject, Type, Component> BlankPrefabComponent;

        Component FromBlankPrefab(Type type)
        {
            if (!IsBlankPrefab || BlankPrefabComponent == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
            if (!m_IsAsset && m_MadeTime != Time.unscaledTime) return null;
            return BlankPrefabComponent(this, type);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t) return t;
            }
            return FromBlankPrefab(typeof(T)) is T made ? made : default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return FromBlankPrefab(type);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
            {
                if (c is T t) results.Add(t);
            }
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (GameObject g in SelfAndDescendants(includeInactive))
            {
                foreach (Component c in g.m_Components)
                {
                    if (c is T t) results.Add(t);
                }
            }
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            foreach (GameObject g in SelfAndDescendants(includeInactive)) list.AddRange(g.GetComponents(type));
            return list.ToArray();
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive)
        {
            Component c = GetComponentInParent(typeof(T), includeInactive);
            return c is T t ? t : default;
        }

        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                // Only components the objects hold: a blank prefab up the chain makes none here,
                // as the engine finds the nearest one that is there.
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        /// <summary>This object and its descendants, parents first; inactive ones only if asked.</summary>
        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            var stack = new Stack<Transform>();
            stack.Push(m_Transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.m_GameObject;
                for (int i = t.m_Children.Count - 1; i >= 0; i--)
                {
                    Transform child = t.m_Children[i];
                    if (includeInactive || child.m_GameObject.m_ActiveSelf) stack.Push(child);
                }
            }
        }
    }
}
