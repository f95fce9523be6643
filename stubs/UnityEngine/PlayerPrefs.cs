// Stands in for Unity's engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
// Every change is written at once, so a new start reading the same folder sees it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        // Values are int, float or string, as Unity keeps them.
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static bool HasKey(string key) => _values.ContainsKey(key);

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) => _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue) => _values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static string GetString(string key) => GetString(key, "");

        public static string GetString(string key, string defaultValue) => _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value)
        {
            _Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            _Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            _Set(key, value);
        }

        public static void DeleteKey(string key)
        {
            if (_values.Remove(key))
            {
                _Save();
            }
        }

        static void _Set(string key, object value)
        {
            if (_values.TryGetValue(key, out object old) && Equals(old, value))
            {
                return;
            }
            _values[key] = value;
            _Save();
        }

        /// <summary>
        /// Unity keeps PlayerPrefs in a per-platform store (the registry on Windows, a plist on
        /// macOS), but this stub keeps them in one text file in Application.persistentDataPath,
        /// with one tab-separated line per key giving its kind, key and value.
        /// </summary>
        static string _Path => System.IO.Path.Combine(Application.persistentDataPath, FileName);

        /// <summary>Forgets what is held and reads the file in Application.persistentDataPath, if there is one.</summary>
        internal static void _Load()
        {
            _values.Clear();
            if (!File.Exists(_Path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(_Path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = _Unescape(parts[1]), text = _Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i": _values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case "f": _values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
                    default: _values[key] = text; break;
                }
            }
        }

        static void _Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in _values)
            {
                string kind = pair.Value is int ? "i" : (pair.Value is float ? "f" : "s");
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + _Escape(pair.Key) + "\t" + _Escape(text));
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(_Path, lines, Encoding.UTF8);
        }

        static string _Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string _Unescape(string s)
        {
            var b = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    b.Append(s[i]);
                }
            }
            return b.ToString();
        }
    }
}
