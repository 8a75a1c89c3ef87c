// Stand-in for the anti-cheat plug-in's ObscuredPrefs: ints kept in PlayerPrefs xored with a fixed key.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const int Key = 0x5E3A91C7;
        private const string Prefix = "obscured.";

        public static int GetInt(string key, int defaultValue = 0)
        {
            string name = Prefix + key;
            return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) ^ Key : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(Prefix + key, value ^ Key);
        }
    }
}
