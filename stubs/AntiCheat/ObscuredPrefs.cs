// A stand-in for Anti-Cheat Toolkit's ObscuredPrefs (not the real package): nothing is obscured;
// values are kept through PlayerPrefs under a key prefix of their own, so they never meet plain
// prefs of the same name.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const string KeyPrefix = "ObscuredPrefs.";

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(_Key(key), defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(_Key(key), value);
        }

        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(_Key(key), string.Empty);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(_Key(key), value);
        }

        // Bools are kept as 1 or 0.
        public static bool GetBool(string key)
        {
            return GetInt(key, 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        static string _Key(string key)
        {
            return KeyPrefix + key;
        }
    }
}
