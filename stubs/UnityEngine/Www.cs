// Stand-in for the Unity engine's WWW download (file:// or a plain path read at once, http(s) through HttpClient on a background
// task) and for Texture/Texture2D (bytes only: a PNG is kept as it is, nothing is decoded).
using System;
using System.IO;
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
        // a blank 1 x 1 PNG: what a texture that holds no PNG encodes to (art is missing)
        internal static readonly byte[] BLANK_PNG =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52, 0x00, 0x00, 0x00, 0x01,
            0x00, 0x00, 0x00, 0x01, 0x08, 0x00, 0x00, 0x00, 0x00, 0x3A, 0x7E, 0x9B, 0x55, 0x00, 0x00, 0x00, 0x0A, 0x49, 0x44, 0x41,
            0x54, 0x78, 0x9C, 0x63, 0xF8, 0x0F, 0x00, 0x01, 0x01, 0x01, 0x00, 0xB1, 0x38, 0xF6, 0x14, 0x00, 0x00, 0x00, 0x00, 0x49,
            0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82,
        };
        byte[] m_png;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }
        // true for PNG bytes, which are kept as they are
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            m_png = data;
            return true;
        }
        public byte[] EncodeToPNG() => m_png ?? BLANK_PNG;
    }
}
