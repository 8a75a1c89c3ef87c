// Part of the stand-in of the Unity engine: Animator, bool parameters and the state they give (no animation controller).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string m_Name;
        internal AnimatorStateInfo(string name) { m_Name = name; }
        public bool IsName(string name) { return m_Name == name; }
    }

    /// <summary>
    /// There is no controller: the scene says which state each value of a bool parameter gives, and
    /// SetBool moves to that state at once (transitions take no time, so IsInTransition is false).
    /// A menu panel that ScreenManager opens and closes needs
    /// <c>animator.States["Open"] = ("GenericMenuOpen", "GenericMenuClose");</c>
    /// then SetBool("Open", false) puts it in "GenericMenuClose", which ScreenManager waits for.
    /// A parameter with no entry only keeps its value.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();

        /// <summary>Parameter name -> the state name it gives when set true and when set false.</summary>
        public Dictionary<string, (string whenTrue, string whenFalse)> States { get; } = new Dictionary<string, (string, string)>();

        /// <summary>The current state's name (settable for the starting state).</summary>
        public string StateName { get; set; } = "";

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetBool(int id, bool value)
        {
            m_Bools[id] = value;
            foreach (var kv in States)
                if (StringToHash(kv.Key) == id) StateName = value ? kv.Value.whenTrue : kv.Value.whenFalse;
        }

        public bool GetBool(int id) { return m_Bools.TryGetValue(id, out bool v) && v; }

        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(StateName); }
    }
}
