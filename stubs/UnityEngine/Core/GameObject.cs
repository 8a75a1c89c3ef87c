// Part of the stand-in of the Unity engine: GameObject, a named node holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keepOnLoad;
        bool m_Active = true;
        Transform m_Transform;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            m_Transform = new Transform();
            m_Transform.gameObject = this;
            components.Add(m_Transform);
            if (!asset) Engine.AddObject(this);
        }

        public Transform transform { get { return m_Transform; } }
        /// <summary>
        /// Any string is stored as the tag here, while Unity throws for a tag that is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored as the layer, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parentT)
                    if (!t.gameObject.m_Active) return false;
                return true;
            }
        }

        /// <summary>Activates or deactivates the object; OnEnable/OnDisable run down the tree.</summary>
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Lifecycle.RefreshTree(this);
        }

        internal void SetActiveRaw(bool value) { m_Active = value; }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = m_Transform;
            t.gameObject = this;
            t.CopyFrom(old);
            t.parentT = old.parentT;
            if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (Transform c in t.children) c.parentT = t;
            old.children.Clear();
            old.destroyed = true;
            components[components.IndexOf(old)] = t;
            m_Transform = t;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the component (and the [RequireComponent] types first); it wakes at once unless a scene is being built.</summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(m_Transform))
                    ReplaceTransform((Transform)Activator.CreateInstance(componentType, true));
                return m_Transform;
            }
            // Only the first type named by each RequireComponent attribute is added here, while
            // Unity adds every type the attribute names.
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && !req.m_Type0.IsAbstract && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = AddComponentRaw(componentType);
            if (c is MonoBehaviour mb) Lifecycle.Refresh(mb);
            return c;
        }

        internal Component AddComponentRaw(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset) Engine.AddBehaviour(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (T t in InChildren<T>(includeInactive)) return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return new List<T>(InChildren<T>(includeInactive)).ToArray();
        }

        IEnumerable<T> InChildren<T>(bool includeInactive)
        {
            foreach (Transform node in m_Transform.Subtree())
            {
                if (!includeInactive && !node.gameObject.activeInHierarchy) continue;
                foreach (Component c in node.gameObject.components.ToArray()) if (c is T t) yield return t;
            }
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform node = m_Transform; node != null; node = node.parentT)
            {
                if (!includeInactive && !node.gameObject.activeInHierarchy) continue;
                T t = node.gameObject.GetComponent<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        /// <summary>Finds an active scene object by name, or by a path "a/b" from a root.</summary>
        public static GameObject Find(string name)
        {
            // The leading slash is dropped, so "/Hand" returns an active object named Hand at any
            // depth, while Unity then matches only an object with no parent.
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                if (go.transform.parentT != null) continue;
                Transform t = go.transform.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined simply matches nothing here, while Unity throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.Objects) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        /// <summary>Calls the method of that name on every script of this (active) object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>Calls the method of that name on every script of this object and its active children.</summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool any = false;
            foreach (Transform node in m_Transform.Subtree())
                if (node.gameObject.activeInHierarchy) any |= Messages.Send(node.gameObject, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
    }
}
