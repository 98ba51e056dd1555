// Stand-in for the Unity engine's WWW download (file:// or a plain path read at once, http(s) through HttpClient on a background
// task) and for Texture/Texture2D (size and bytes only: a PNG is kept as it is, nothing is decoded).
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly string m_url;
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_error;

        public WWW(string url)
        {
            m_url = url;
            // a plain path is read as a file too (the Android streaming assets path is given without a scheme)
            bool file = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
            if (file || !url.Contains("://"))
            {
                try { m_bytes = File.ReadAllBytes(file ? new Uri(url).LocalPath : url); }
                catch (Exception e) { m_error = "Couldn't open file " + url + ": " + e.Message; }
                m_done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = await s_http.GetAsync(url))
                    {
                        m_bytes = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e) { m_error = e.Message; }
                m_done = true;
            });
        }
        public bool isDone => m_done;
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public string error => m_error;
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8, TextureFormat.ARGB32, false);
                t.LoadImage(m_bytes);
                return t;
            }
        }
        public AudioClip GetAudioClip() => new AudioClip { name = m_url };
        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s.Replace("+", " "));
        public void Dispose() { }
    }

    public class Texture : Object { }
    public enum TextureFormat { ARGB32 }
    public class Texture2D : Texture
    {
        int m_width, m_height;
        byte[] m_png;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { m_width = width; m_height = height; }
        // true for PNG bytes, which are kept as they are
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            m_png = data;
            return true;
        }
        public byte[] EncodeToPNG() => m_png ?? BlankPng(m_width, m_height);

        // a transparent RGBA image of that size
        static byte[] BlankPng(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            byte[] ihdr = new byte[13];
            for (int i = 0; i < 4; i++) { ihdr[i] = (byte)(width >> 24 - 8 * i); ihdr[4 + i] = (byte)(height >> 24 - 8 * i); }
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                z.Write(new byte[(width * 4 + 1) * height]);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            for (int i = 0; i < 4; i++) { head[i] = (byte)(data.Length >> 24 - 8 * i); head[4 + i] = (byte)type[i]; }
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ crc >> 1 : crc >> 1;
            }
            s.Write(new[] { (byte)(~crc >> 24), (byte)(~crc >> 16), (byte)(~crc >> 8), (byte)~crc });
        }
    }
}
