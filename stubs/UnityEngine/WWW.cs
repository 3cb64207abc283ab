// Part of the Unity engine stand-in: WWW and WWWForm (file:// reads, http:// GET/POST on a worker task).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        internal byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in m_Fields) sb.Append(sb.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly object m_Lock = new object();
        byte[] m_Bytes = new byte[0];
        string m_Error;
        volatile bool m_Done;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data) { }
        public WWW(string url, byte[] postData)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = url.Substring(7);
                if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                else m_Error = "Couldn't open file " + path;
                m_Done = true;
                return;
            }
            Task.Run(async () =>
            {
                byte[] bytes = new byte[0]; string err = null;
                try
                {
                    HttpResponseMessage r;
                    if (postData != null)
                    {
                        var content = new ByteArrayContent(postData);
                        content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                        r = await s_Http.PostAsync(url, content);
                    }
                    else r = await s_Http.GetAsync(url);
                    bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
                lock (m_Lock) { m_Bytes = bytes; m_Error = err; m_Done = true; }
            });
        }
        public bool isDone => m_Done;
        public string error { get { lock (m_Lock) return m_Done ? m_Error : null; } }
        public byte[] bytes { get { lock (m_Lock) return m_Done ? m_Bytes : new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                int o = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, o, b.Length - o);
            }
        }
        /// <summary>
        /// The empty body means Dispose neither cancels the worker task nor frees anything, unlike
        /// Unity, where disposing a WWW aborts a request that is still running.
        /// </summary>
        public void Dispose() { }
    }
}
