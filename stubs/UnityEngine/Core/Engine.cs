// Part of the stand-in of the Unity engine: Engine, the loop and scene host that the player and tests drive.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the engine. Nothing runs by wall clock: each Step is one frame of 1/60 s of
    /// game time times Time.timeScale. Frame order: pending Starts; fixed steps of 0.02 s (FixedUpdate,
    /// WaitForFixedUpdate coroutines, physics); Update and the coroutines waiting on null, seconds or
    /// another coroutine; LateUpdate; OnGUI; WaitForEndOfFrame coroutines; end-of-frame destroys; a
    /// pending scene load; input's one-frame flags cleared.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int pendingScene = -1;
        static double fixedAccumulator;
        internal static int deferAwake;

        /// <summary>Texts that GUI.Label drew in the last frame.</summary>
        public static List<string> GuiLabels { get; } = new List<string>();

        /// <summary>Every live scene object, active or not, in creation order (never assets).</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>Registers a scene builder; the index is the registration order (0 is the menu).</summary>
        public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

        public static void ClearScenes() { scenes.Clear(); }

        /// <summary>Loads the scene now: every object not kept by DontDestroyOnLoad is destroyed, then the builder runs.</summary>
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene with build index " + index + " is not registered"); return; }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.keepOnLoad) Lifecycle.DestroyNow(go);
            Application.loadedLevelName = scenes[index].name;
            Time.levelStartD = Time.timeD;
            RunDeferred(scenes[index].build);
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
        internal static int SceneCount { get { return scenes.Count; } }
        internal static void RequestLoad(int index) { pendingScene = index; }

        /// <summary>Runs the action with awakening deferred, then wakes the objects it made, in creation order.</summary>
        internal static void RunDeferred(Action action)
        {
            deferAwake++;
            try { action(); }
            finally { deferAwake--; }
            if (deferAwake == 0) WakeAll();
        }

        static void WakeAll()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Lifecycle.Refresh(mb);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.FrameSeconds * Time.timeScale;
            while (fixedAccumulator >= Time.FixedStep - 1e-9)
            {
                fixedAccumulator -= Time.FixedStep;
                Time.fixedTimeD += Time.FixedStep;
                Time.inFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate");
                    Coroutines.Resume(Coroutines.Wait.Fixed);
                    Physics.Simulate(Time.FixedStep);
                }
                finally { Time.inFixedStep = false; }
            }
            RunStarts();
            Broadcast("Update");
            Coroutines.Resume(Coroutines.Wait.Frame);
            Broadcast("LateUpdate");
            GuiLabels.Clear();
            Broadcast("OnGUI");
            Coroutines.Resume(Coroutines.Wait.EndOfFrame);
            ProcessDestroys();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
            behaviours.RemoveAll(b => b.destroyed);
            Input.NextFrame();
        }

        /// <summary>Steps round(seconds * 60) frames, also while the game is paused.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Destroys every object (kept ones too) and resets time, input and pending loads;
        /// registered scenes and loaded resources stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null) Lifecycle.DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            startQueue.Clear();
            pendingDestroys.Clear();
            Coroutines.Clear();
            pendingScene = -1;
            deferAwake = 0;
            fixedAccumulator = 0;
            GuiLabels.Clear();
            Application.loadedLevelName = "";
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            PlayerPrefs.Forget();
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.destroyed || mb.started || !mb.live) continue;
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed && Messages.Has(mb, message)) Messages.Call(mb, message);
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = pendingDestroys.FindAll(p => p.due <= Time.timeD + 1e-9);
                if (due.Count == 0) return;
                pendingDestroys.RemoveAll(p => p.due <= Time.timeD + 1e-9);
                foreach (var p in due) Lifecycle.DestroyNow(p.obj);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add((obj, Time.timeD + Math.Max(0f, delay)));
        }

        internal static void AddObject(GameObject go) { objects.Add(go); }
        internal static void RemoveObject(GameObject go) { objects.RemoveAll(o => ReferenceEquals(o, go)); }
        internal static void AddBehaviour(MonoBehaviour mb) { behaviours.Add(mb); }

        /// <summary>Live objects of type T on active scene objects (a component whether enabled or not).</summary>
        internal static IEnumerable<T> FindLive<T>() where T : Object
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T g) yield return g;
                foreach (Component c in go.components.ToArray())
                    if (c is T t && !c.destroyed) yield return t;
            }
        }
    }
}
