// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of game scripts.
// The player loop (PlayerLoopStandIn) finds Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnDisable, OnDestroy and OnTransformChildrenChanged by reflection and calls them.
// Coroutines (with nested IEnumerators and the Wait* instructions) and Invoke run in the player
// loop too.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;   // OnEnable sent and not yet matched by OnDisable
        internal bool m_Started;
        internal bool m_StartQueued;
        internal ScriptMessages.Table m_Messages;
        internal Action m_UpdateFn, m_LateUpdateFn, m_FixedUpdateFn;
        internal int m_RunningCoroutines;

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null.");
                return null;
            }
            if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return CoroutineScheduler.Start(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) => CoroutineScheduler.Stop(this, routine);

        public void StopCoroutine(Coroutine routine) => CoroutineScheduler.Stop(this, routine);

        // ---- Invoke ----

        public void Invoke(string methodName, float time) => InvokeScheduler.Add(this, methodName, time, -1f);
    }
}
