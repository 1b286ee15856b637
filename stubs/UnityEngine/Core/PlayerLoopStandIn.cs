// Stand-in for the Unity engine (UnityEngine): the player loop, which Unity runs by itself and a
// start program runs here by calling RunFrame.
//
// How to use it from a start program:
//
//   Application.dataPath = "/path/to/Game_Data";            // where the game reads/writes its files
//   Application.persistentDataPath = "/path/to/persistent";  // optional
//   Resources.TextFolder = "/path/to/Resources";            // optional: Resources.Load<TextAsset>("a/b")
//                                                            // reads a/b.json, a/b.txt, ... from there
//   Resources.Register("Prefabs/Npc", npcPrefab);            // assets by path; Resources.Provider can
//                                                            // load unknown paths on demand
//   GameObject prefab = PlayerLoopStandIn.NewPrefab("Npc");  // a prefab asset: out of the scene, no
//   prefab.AddComponent<Npc>();                              // messages until Instantiate copies it
//
//   var main = new GameObject("Main");                       // a live object: Awake and OnEnable run
//   main.AddComponent<MainManager>();                        // at once, Start before its first Update
//
//   while (!PlayerLoopStandIn.QuitRequested)                 // Application.Quit sets QuitRequested
//   {
//       Input.SetKey(KeyCode.Space, true);                   // optional input, seen from the next frame
//       PlayerLoopStandIn.RunFrame();
//   }
//
// One RunFrame: Time advances (by FrameStep, default 1/60 s, or by real elapsed time when
// UseRealTime is set), input events fed since the last frame apply (key-down lasts one frame),
// pending Start calls run, FixedUpdate runs as many fixed steps as are due (then
// WaitForFixedUpdate coroutines), then Update, the coroutines due this frame, Invoke/InvokeRepeating,
// LateUpdate, WaitForEndOfFrame coroutines, and finally the pending Destroy calls with OnDisable
// and OnDestroy. Scripts are called in creation order, by reflection, like Unity's messages.
// An exception in a script is logged through Debug.LogException and the loop goes on; it is also
// counted in ExceptionCount and kept in LastException (set RethrowExceptions to let it through).
// ResetAll destroys every live object and clears time, input and scheduled work (useful in tests).
using System;

namespace UnityEngine
{
    public static class PlayerLoopStandIn
    {
        static double s_LastRealTime = -1;
        static bool s_InFrame;

        /// <summary>Seconds one frame advances game time by when UseRealTime is false (default 1/60).</summary>
        public static float FrameStep { get; set; } = 1f / 60f;

        /// <summary>When true, each frame advances by the real time elapsed since the previous one.</summary>
        public static bool UseRealTime { get; set; }

        /// <summary>Set by Application.Quit; the start program stops looping when it sees it.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>The exit code given to Application.Quit(int), 0 otherwise.</summary>
        public static int ExitCode { get; set; }

        /// <summary>Number of exceptions thrown by scripts (messages, coroutines, invokes) so far.</summary>
        public static int ExceptionCount { get; private set; }

        public static Exception LastException { get; private set; }

        /// <summary>When true, a script exception leaves RunFrame instead of being logged and swallowed.</summary>
        public static bool RethrowExceptions { get; set; }

        /// <summary>True while RunFrame is running.</summary>
        public static bool IsInFrame => s_InFrame;

        public static void RunFrame()
        {
            s_InFrame = true;
            try
            {
                AdvanceTime();
                Input.BeginFrame();
                // the engine delivers network traffic once a frame, before the scripts run
                UnityEngine.Networking.NetworkTransport.Update();
                LiveObjects.RunStarts();
                RunFixedSteps();
                LiveObjects.RunStarts();

                foreach (MonoBehaviour mb in LiveObjects.BehavioursSnapshot())
                {
                    if (mb.m_UpdateFn != null && IsRunning(mb)) ScriptMessages.Call(mb, mb.m_UpdateFn);
                }
                CoroutineScheduler.RunFramePhase();
                InvokeScheduler.Run();
                foreach (MonoBehaviour mb in LiveObjects.BehavioursSnapshot())
                {
                    if (mb.m_LateUpdateFn != null && IsRunning(mb)) ScriptMessages.Call(mb, mb.m_LateUpdateFn);
                }
                CoroutineScheduler.RunEndOfFrame();
                LiveObjects.RunPendingDestroys();
            }
            finally
            {
                LiveObjects.Compact();
                CoroutineScheduler.Compact();
                InvokeScheduler.Compact();
                Time.s_InFixedStep = false;
                s_InFrame = false;
            }
        }

        /// <summary>Runs up to count frames; stops early when Application.Quit was called.</summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) RunFrame();
        }

        /// <summary>
        /// Creates a prefab asset: a GameObject kept out of the scene (not found by Find, no Awake,
        /// Update or other message), to be copied with Object.Instantiate. Give a parent to build
        /// its children. Components added to it stay asleep; their copies wake up.
        /// </summary>
        public static GameObject NewPrefab(string name, Transform parent = null)
        {
            var go = new GameObject(name, true);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>Turns an existing hierarchy into a prefab asset (see NewPrefab). Live scripts get OnDisable.</summary>
        public static void MarkAsPrefab(GameObject gameObject)
        {
            if (gameObject != null && !gameObject.m_IsAsset) LiveObjects.SetAsset(gameObject, true);
        }

        /// <summary>Destroys every live object immediately and resets time, input, quit flag and scheduled work.</summary>
        public static void ResetAll()
        {
            LiveObjects.DestroyAll();
            CoroutineScheduler.Clear();
            InvokeScheduler.Clear();
            Time.Reset();
            Input.ResetAll();
            QuitRequested = false;
            ExitCode = 0;
            ExceptionCount = 0;
            LastException = null;
            s_LastRealTime = -1;
        }

        static bool IsRunning(MonoBehaviour mb) => mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed;

        static void AdvanceTime()
        {
            double now = Time.RealSeconds;
            float dt = FrameStep;
            if (UseRealTime) dt = s_LastRealTime < 0 ? FrameStep : (float)(now - s_LastRealTime);
            s_LastRealTime = now;
            if (dt > Time.maximumDeltaTime) dt = Time.maximumDeltaTime;
            if (dt < 0f) dt = 0f;
            Time.s_UnscaledDeltaTime = dt;
            Time.s_DeltaTime = dt * Time.timeScale;
            Time.s_UnscaledTime += dt;
            Time.s_Time += Time.s_DeltaTime;
            Time.s_FrameCount++;
        }

        static void RunFixedSteps()
        {
            double step = Time.fixedDeltaTime;
            while (Time.s_FixedTime + step <= Time.s_Time + 1e-9)
            {
                Time.s_FixedTime += step;
                Time.s_FixedStepCount++;
                Time.s_InFixedStep = true;
                try
                {
                    foreach (MonoBehaviour mb in LiveObjects.BehavioursSnapshot())
                    {
                        if (mb.m_FixedUpdateFn != null && IsRunning(mb)) ScriptMessages.Call(mb, mb.m_FixedUpdateFn);
                    }
                    CoroutineScheduler.RunFixedPhase();
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }
        }

        /// <summary>Logs a script exception like Unity (Debug.LogException) and counts it.</summary>
        internal static void ReportException(Exception e, Object context)
        {
            ExceptionCount++;
            LastException = e;
            if (RethrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogException(e, context);
        }
    }
}
