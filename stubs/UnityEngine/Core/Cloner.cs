// Part of the stand-in of the Unity engine: Instantiate's copy of an object tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>Copies a GameObject's tree (or a component's object, returning the copied component, or
        /// another engine object). Serialized fields are copied deeply and references into the copied tree
        /// point at the copies. The copy wakes (Awake, OnEnable) only once it is complete.</summary>
        public static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Serialization.New(original.GetType());
                map[original] = copy;
                Serialization.CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root;
            Engine.deferAwake++;
            try
            {
                var pairs = new List<(Component from, Component to)>();
                root = CloneTree(source, map, pairs);
                foreach (var p in pairs) Serialization.CopyFields(p.from, p.to, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                else { root.transform.position = source.transform.position; root.transform.rotation = source.transform.rotation; }
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
            }
            finally { Engine.deferAwake--; }
            if (Engine.deferAwake == 0) Lifecycle.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActiveRaw(source.activeSelf);
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    if (t is RectTransform) go.ReplaceTransform(new RectTransform());
                    go.transform.CopyFrom(t);
                    map[t] = go.transform;
                }
                else
                {
                    Component copy = go.AddComponentRaw(c.GetType());
                    map[c] = copy;
                    pairs.Add((c, copy));
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject copy = CloneTree(child.gameObject, map, pairs);
                copy.transform.parentT = go.transform;
                go.transform.children.Add(copy.transform);
            }
            return go;
        }
    }
}
