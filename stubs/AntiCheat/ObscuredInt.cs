// Stand-in for the anti-cheat plug-in's ObscuredInt: an int kept xored with a per-instance key.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// This stub only xors the value with a key; unlike the plug-in's ObscuredInt, it keeps no
    /// decoy copy and reports nothing to a cheating detector.
    /// </summary>
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private static int _lastKey = 0x2C5A7E13;

        [SerializeField] private int key;
        [SerializeField] private int hidden;

        private ObscuredInt(int value)
        {
            _lastKey = unchecked(_lastKey * 1103515245 + 12345);
            key = _lastKey;
            hidden = value ^ key;
        }

        private int Value { get { return hidden ^ key; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }

        public static ObscuredInt operator +(ObscuredInt a, ObscuredInt b) { return a.Value + b.Value; }

        public static bool operator ==(ObscuredInt a, ObscuredInt b) { return a.Value == b.Value; }
        public static bool operator !=(ObscuredInt a, ObscuredInt b) { return a.Value != b.Value; }
        public static bool operator <(ObscuredInt a, ObscuredInt b) { return a.Value < b.Value; }
        public static bool operator >(ObscuredInt a, ObscuredInt b) { return a.Value > b.Value; }

        public bool Equals(ObscuredInt other) { return Value == other.Value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }
}
