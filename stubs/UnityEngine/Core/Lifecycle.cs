// Part of the stand-in of the Unity engine: the life of scripts (Awake, OnEnable, Start, OnDisable, OnDestroy) and destruction.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        /// <summary>Brings the script's state in line with its object and enabled flag: Awake once when
        /// first active, OnEnable/OnDisable on change, Start queued. Does nothing while awakening is deferred.</summary>
        public static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || go.isAsset || Engine.deferAwake > 0) return;
            if (!go.activeInHierarchy)
            {
                if (mb.live) { mb.live = false; Messages.Call(mb, "OnDisable"); }
                mb.StopAllCoroutines();
                return;
            }
            if (!mb.awakened)
            {
                mb.awakened = true;
                Messages.Call(mb, "Awake");
                if (mb.destroyed || !go.activeInHierarchy) return;
            }
            if (mb.enabled && !mb.live)
            {
                mb.live = true;
                if (!mb.started && !mb.startQueued) { mb.startQueued = true; Engine.startQueue.Add(mb); }
                Messages.Call(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.live)
            {
                mb.live = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        /// <summary>Refreshes every script of the object and its children, parents first.</summary>
        public static void RefreshTree(GameObject go)
        {
            foreach (Transform node in go.transform.Subtree())
                foreach (Component c in node.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb) Refresh(mb);
        }

        /// <summary>Destroys at once: OnDisable, then OnDestroy (scripts that woke), then the objects are gone.</summary>
        public static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.isAsset) { Debug.LogError("Destroying assets is not permitted: " + go.name); return; }
                var nodes = new List<Transform>(go.transform.Subtree());
                foreach (Transform n in nodes)
                    foreach (Component c in n.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb) Disable(mb);
                foreach (Transform n in nodes)
                    foreach (Component c in n.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb) Gone(mb);
                Transform parent = go.transform.parentT;
                if (parent != null) parent.children.Remove(go.transform);
                go.transform.parentT = null;
                foreach (Transform n in nodes)
                {
                    foreach (Component c in n.gameObject.components) c.destroyed = true;
                    n.gameObject.destroyed = true;
                    Engine.RemoveObject(n.gameObject);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb) { Disable(mb); Gone(mb); }
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.live) { mb.live = false; Messages.Call(mb, "OnDisable"); }
            mb.StopAllCoroutines();
        }

        static void Gone(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (mb.awakened) Messages.Call(mb, "OnDestroy");
            mb.StopAllCoroutines();
            mb.destroyed = true;
        }
    }
}
