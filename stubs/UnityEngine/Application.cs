// Stands in for the engine's Application (platform, folders, OpenURL), RuntimePlatform and
// PlayerPrefs, which keeps its keys in the plain text file PlayerPrefs.txt in persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string mPersistent;

        // A desktop player; settable so a test can take another platform's branch.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        // GAME_SAVE_DIR, else "save" beside the program; created when first written. Setting it
        // makes PlayerPrefs read the new folder at its next use.
        public static string persistentDataPath
        {
            get
            {
                return mPersistent ??= Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string env && env != ""
                    ? env : Path.Combine(AppContext.BaseDirectory, "save");
            }
            set
            {
                mPersistent = value;
                PlayerPrefs.Forget();
            }
        }

        // The program's folder.
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        // No browser here: the address is logged.
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    // One key a line, tab separated: "<key>\tint\t<value>" or "<key>\tstring\t<value>", with tab,
    // newline and backslash escaped by a backslash.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Forget() { data = null; }

        static Dictionary<string, object> Data()
        {
            if (data != null) return data;
            data = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return data;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[0]);
                if (p[1] == "int" && int.TryParse(p[2], out int i)) data[key] = i;
                else if (p[1] == "string") data[key] = Unescape(p[2]);
            }
            return data;
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { Data()[key] = value; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { Data()[key] = value ?? ""; }
        public static bool HasKey(string key) => Data().ContainsKey(key);
        public static void DeleteKey(string key) { Data().Remove(key); }
        public static void DeleteAll() { Data().Clear(); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Data())
                sb.Append(Escape(pair.Key)).Append('\t').Append(pair.Value is int ? "int" : "string").Append('\t')
                  .Append(pair.Value is int i ? i.ToString() : Escape((string)pair.Value)).Append('\n');
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == '\\' ? '\\' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
