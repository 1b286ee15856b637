// Stand-in for the Unity engine (UnityEngine): the scene's bookkeeping. Internal helper that
// tracks every live GameObject and MonoBehaviour in creation order, sends Awake/OnEnable/OnDisable
// when active or enabled state changes, queues Start, and carries out Destroy (deferred to the
// end of the frame) and DestroyImmediate with OnDisable/OnDestroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class LiveObjects
    {
        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
        static bool s_Dirty;

        // ---- registry ----

        internal static void RegisterGameObject(GameObject go)
        {
            if (!go.m_IsAsset) s_GameObjects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            ScriptMessages.Prepare(mb);
            if (!mb.m_GameObject.m_IsAsset) s_Behaviours.Add(mb);
        }

        /// <summary>Snapshot of the live behaviours, for one phase of the frame.</summary>
        internal static MonoBehaviour[] BehavioursSnapshot() => s_Behaviours.ToArray();

        /// <summary>Live objects of a type on active GameObjects, in creation order (for FindObjectOfType).</summary>
        internal static IEnumerable<Object> FindLive(Type type)
        {
            bool wantsGameObject = type == typeof(GameObject);
            // This stub returns results in creation order, because it walks the registry from
            // first to last. Unity promises no order for FindObjectOfType or FindObjectsOfType.
            for (int i = 0; i < s_GameObjects.Count; i++)
            {
                GameObject g = s_GameObjects[i];
                if (g.m_Destroyed || !g.activeInHierarchy) continue;
                if (wantsGameObject)
                {
                    yield return g;
                    continue;
                }
                for (int j = 0; j < g.m_Components.Count; j++)
                {
                    Component c = g.m_Components[j];
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        /// <summary>Turns a hierarchy into a prefab asset (out of the scene) or back into live objects.</summary>
        internal static void SetAsset(GameObject root, bool asset)
        {
            foreach (GameObject g in root.SelfAndDescendants(true))
            {
                if (g.m_IsAsset == asset) continue;
                g.m_IsAsset = asset;
                if (asset) s_GameObjects.Remove(g);
                else s_GameObjects.Add(g);
                foreach (Component c in g.m_Components)
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (asset) s_Behaviours.Remove(mb);
                    else s_Behaviours.Add(mb);
                }
            }
            Refresh(root);
        }

        // ---- active / enabled state ----

        /// <summary>Brings every behaviour under root in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject root)
        {
            var all = new List<GameObject>(root.SelfAndDescendants(true));
            foreach (GameObject g in all)
            {
                foreach (MonoBehaviour mb in BehavioursOf(g)) RefreshBehaviour(mb);
            }
        }

        internal static List<MonoBehaviour> BehavioursOf(GameObject g)
        {
            var list = new List<MonoBehaviour>();
            foreach (Component c in g.m_Components)
            {
                if (c is MonoBehaviour mb) list.Add(mb);
            }
            return list;
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject == null) return;
            GameObject go = mb.m_GameObject;
            if (!go.activeInHierarchy)
            {
                if (mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    ScriptMessages.Send(mb, mb.m_Messages.OnDisable);
                }
                if (mb.m_RunningCoroutines > 0) CoroutineScheduler.StopAll(mb);
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                ScriptMessages.Send(mb, mb.m_Messages.Awake);
                if (mb.m_Destroyed || !go.activeInHierarchy) return;
            }
            bool shouldBeEnabled = mb.m_Enabled;
            if (shouldBeEnabled && !mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = true;
                if (!mb.m_Started && !mb.m_StartQueued)
                {
                    mb.m_StartQueued = true;
                    s_StartQueue.Add(mb);
                }
                ScriptMessages.Send(mb, mb.m_Messages.OnEnable);
            }
            else if (!shouldBeEnabled && mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                ScriptMessages.Send(mb, mb.m_Messages.OnDisable);
            }
        }

        /// <summary>Calls Start once for every behaviour enabled since the last call, in order.</summary>
        internal static void RunStarts()
        {
            for (int i = 0; i < s_StartQueue.Count; i++)
            {
                MonoBehaviour mb = s_StartQueue[i];
                mb.m_StartQueued = false;
                if (mb.m_Destroyed || mb.m_Started || !mb.m_OnEnableCalled) continue;
                mb.m_Started = true;
                ScriptMessages.SendStart(mb);
            }
            s_StartQueue.Clear();
        }

        // ---- transform messages ----

        internal static void SendChildrenChanged(Transform parent)
        {
            GameObject go = parent.m_GameObject;
            if (go == null || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in BehavioursOf(go))
            {
                if (mb.m_Awoken && !mb.m_Destroyed) ScriptMessages.Send(mb, mb.m_Messages.OnTransformChildrenChanged);
            }
        }

        internal static void SendParentChanged(Transform t)
        {
            foreach (GameObject g in t.m_GameObject.SelfAndDescendants(false))
            {
                foreach (MonoBehaviour mb in BehavioursOf(g))
                {
                    if (mb.m_Awoken && !mb.m_Destroyed) ScriptMessages.Send(mb, mb.m_Messages.OnTransformParentChanged);
                }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + Math.Max(0f, delay)));
        }

        /// <summary>Destroys every scheduled object that is due; later ones stay scheduled.</summary>
        internal static void RunPendingDestroys()
        {
            List<KeyValuePair<Object, double>> pending = s_PendingDestroy;
            s_PendingDestroy = new List<KeyValuePair<Object, double>>();
            for (int i = 0; i < pending.Count; i++)
            {
                if (pending[i].Value <= Time.s_Time) DestroyNow(pending[i].Key);
                else s_PendingDestroy.Add(pending[i]);
            }
            // Destroy calls made by OnDestroy above are due now as well.
            if (s_PendingDestroy.Exists(p => p.Value <= Time.s_Time && Object.IsAlive(p.Key))) RunPendingDestroys();
        }

        /// <summary>
        /// Objects that are neither GameObjects nor Components are only marked destroyed here, and
        /// no message is sent to them, whereas Unity calls OnDisable and OnDestroy on a
        /// ScriptableObject it destroys.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>(go.SelfAndDescendants(true));
            foreach (GameObject g in all) g.m_Destroying = true;
            foreach (GameObject g in all)
            {
                foreach (MonoBehaviour mb in BehavioursOf(g))
                {
                    if (!mb.m_OnEnableCalled || mb.m_Destroyed) continue;
                    mb.m_OnEnableCalled = false;
                    ScriptMessages.Send(mb, mb.m_Messages.OnDisable);
                }
            }
            foreach (GameObject g in all)
            {
                foreach (MonoBehaviour mb in BehavioursOf(g))
                {
                    if (mb.m_Awoken && !mb.m_Destroyed) ScriptMessages.Send(mb, mb.m_Messages.OnDestroy);
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components) MarkComponentDestroyed(c);
                g.m_Destroyed = true;
            }
            s_Dirty = true;
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                if (!parent.m_GameObject.m_Destroying) SendChildrenChanged(parent);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    ScriptMessages.Send(mb, mb.m_Messages.OnDisable);
                }
                if (mb.m_Awoken && !mb.m_Destroyed) ScriptMessages.Send(mb, mb.m_Messages.OnDestroy);
            }
            MarkComponentDestroyed(c);
            c.m_GameObject?.m_Components.Remove(c);
            s_Dirty = true;
        }

        static void MarkComponentDestroyed(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                CoroutineScheduler.StopAll(mb);
                InvokeScheduler.Cancel(mb, null);
            }
        }

        /// <summary>Drops destroyed entries from the registry (called between frames).</summary>
        internal static void Compact()
        {
            if (!s_Dirty) return;
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Dirty = false;
        }

        /// <summary>Destroys every live GameObject at once and forgets all scheduled work.</summary>
        internal static void DestroyAll()
        {
            foreach (GameObject g in s_GameObjects.ToArray())
            {
                if (!g.m_Destroyed && g.m_Transform.m_Parent == null) DestroyNow(g);
            }
            foreach (GameObject g in s_GameObjects.ToArray()) DestroyNow(g);
            s_PendingDestroy.Clear();
            s_StartQueue.Clear();
            s_Dirty = true;
            Compact();
        }
    }
}
