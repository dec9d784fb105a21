// Stand-in for UnityEngine's PlayerPrefs (engine not available here): kept in a text file at Engine.PlayerPrefsPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static string path;
        private static Dictionary<string, object> values;
        private static bool dirty;

        // One entry a line: type letter (i, f, s), tab, key, tab, value; \, tab and line breaks escaped.
        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null)
                    return values;
                values = new Dictionary<string, object>();
                // With no path set, values are kept in memory only and Flush writes nothing,
                // whereas Unity always persists PlayerPrefs to its own platform storage.
                if (path == null || !File.Exists(path))
                    return values;
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3)
                        continue;
                    string key = Unescape(parts[1]), text = Unescape(parts[2]);
                    if (parts[0] == "i")
                        values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                    else if (parts[0] == "f")
                        values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                    else
                        values[key] = text;
                }
                return values;
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    b.Append(s[i]);
            }
            return b.ToString();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                dirty = true;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            dirty = true;
        }

        public static void Save()
        {
            dirty = true;
            Flush();
        }

        // Written at the end of every frame in which something changed, and on Save and Engine.Reset.
        internal static void Flush()
        {
            if (!dirty || values == null || path == null)
                return;
            dirty = false;
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> e in values)
            {
                string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                string text = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture) : e.Value.ToString();
                b.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, b.ToString(), new UTF8Encoding(false));
        }

        // Drops the cache; the next access reads the file again.
        internal static void Unload()
        {
            values = null;
            dirty = false;
        }
    }
}
