// Stands in for the engine's assets and built-in components: Texture, Texture2D (PNG size and
// encoding), TextAsset, AudioClip, AudioSource, Animator, BoxCollider and Camera. Nothing is drawn
// or played: each keeps its state for the game and the tests to read.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        byte[] png;     // the PNG last loaded, if any

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the image and takes its size from a PNG's IHDR header.
        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = ReadBE(data, 16);
                height = ReadBE(data, 20);
                png = (byte[])data.Clone();
            }
            return true;
        }

        // The loaded PNG, or a blank (transparent) PNG of width x height.
        public byte[] EncodeToPNG()
        {
            if (png != null) return (byte[])png.Clone();
            var outp = new MemoryStream();
            outp.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, width);
            WriteBE(ihdr, 4, height);
            ihdr[8] = 8;    // bits per channel
            ihdr[9] = 6;    // RGBA
            Chunk(outp, "IHDR", ihdr);
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + 4 * width];  // filter 0, then transparent pixels
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            Chunk(outp, "IDAT", raw.ToArray());
            Chunk(outp, "IEND", new byte[0]);
            return outp.ToArray();
        }

        static int ReadBE(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        static void WriteBE(byte[] b, int i, int v)
        {
            b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            WriteBE(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            WriteBE(tail, 0, (int)crc);
            s.Write(tail, 0, 4);
        }

        static uint[] crcTable;

        static uint Crc32(byte[] b, int start, int count, uint crc)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            for (int i = start; i < start + count; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);

        internal TextAsset(byte[] bytes) { this.bytes = bytes; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    // No sound device here: it keeps what it was told to play.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }
        public AudioClip LastOneShot { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { LastOneShot = clip; }
    }

    // No animation here: it keeps the last trigger and the last state asked for.
    public class Animator : Behaviour
    {
        public string LastTrigger { get; private set; }
        public string LastState { get; private set; }

        public void SetTrigger(string name) { LastTrigger = name; }
        public void Play(string stateName) { LastState = stateName; }
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class Camera : Behaviour { }
}
