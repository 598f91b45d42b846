// Stands in for the engine's Resources: loads Resources/<path>.* next to the program (.txt a
// TextAsset, .png/.jpg a Texture2D, .prefab a blank inactive GameObject template, .wav/.ogg an
// AudioClip).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load<Object>(path);

        // The first file of that name (any case) that gives a T; null when none.
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1 && dir != null; i++) dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
            if (dir == null || !Directory.Exists(dir)) return null;
            string file = parts[parts.Length - 1];
            foreach (string f in Directory.GetFiles(dir))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase)) continue;
                if (!cache.TryGetValue(f, out Object asset)) cache[f] = asset = LoadFile(f);
                if (asset is T t) return t;
            }
            return null;
        }

        static string Match(string[] entries, string name)
        {
            foreach (string e in entries)
                if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }

        static Object LoadFile(string f)
        {
            string name = Path.GetFileNameWithoutExtension(f);
            Object asset;
            switch (Path.GetExtension(f).ToLowerInvariant())
            {
                case ".txt":
                    asset = new TextAsset(File.ReadAllBytes(f));
                    break;
                case ".png":
                case ".jpg":
                    var tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(f));
                    asset = tex;
                    break;
                case ".prefab":
                    // A placeholder for a prefab that is engine content: a blank, inactive template.
                    return new GameObject(name, false) { mActive = false, isTemplate = true };
                case ".wav":
                    asset = new AudioClip { length = WavLength(File.ReadAllBytes(f)) };
                    break;
                case ".ogg":
                    asset = new AudioClip();
                    break;
                default:
                    return null;
            }
            asset.name = name;
            return asset;
        }

        // Seconds of sound in a RIFF/WAVE file: the data chunk's size over the byte rate.
        static float WavLength(byte[] b)
        {
            int byteRate = 0, dataSize = 0;
            for (int i = 12; i + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
                int size = BitConverter.ToInt32(b, i + 4);
                if (id == "fmt " && i + 20 <= b.Length) byteRate = BitConverter.ToInt32(b, i + 16);
                if (id == "data") { dataSize = size; break; }
                i += 8 + size + (size & 1);
            }
            return byteRate > 0 ? (float)dataSize / byteRate : 0f;
        }

        // Assets stay cached here; nothing to unload.
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);
    }
}
