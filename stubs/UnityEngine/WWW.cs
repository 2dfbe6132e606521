// Stand-in for the Unity engine: WWW and WWWForm. A file:// URL or a plain path is read from disk
// at once; an http(s) URL is fetched in the background. Textures, bundles and clips made from the
// bytes are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly MultipartFormDataContent m_Content = new MultipartFormDataContent();

        public void AddField(string fieldName, string value)
        {
            m_Content.Add(new StringContent(value), fieldName);
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            m_Content.Add(new ByteArrayContent(contents), fieldName, fieldName + ".dat");
        }
    }

    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient();
        private readonly Task m_Task;
        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private byte[] m_Bytes;
        private string m_Error;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_Task = Fetch(url, form);
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (path.StartsWith("/") && path.Length > 2 && path[2] == ':')
            {
                path = path.Substring(1);
            }
            if (File.Exists(path))
            {
                m_Bytes = File.ReadAllBytes(path);
            }
            else
            {
                m_Error = "Couldn't open file " + path;
            }
        }

        private async Task Fetch(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null ? await s_Http.GetAsync(url) : await s_Http.PostAsync(url, form.m_Content);
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                {
                    m_Headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                }
                m_Headers["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                m_Bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.GetBaseException().Message;
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_Task == null || m_Task.IsCompleted; }
        }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public float uploadProgress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return isDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return isDone ? m_Headers : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get { return new Texture2D(8, 8); }
        }

        public AssetBundle assetBundle
        {
            get { return isDone && m_Error == null ? new AssetBundle() : null; }
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return new AudioClip();
        }

        public void Dispose()
        {
        }
    }
}
