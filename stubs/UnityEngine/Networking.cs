// Stand-in for the Unity engine (UnityEngine.Networking and WWW): real HTTP through HttpClient on a worker task;
// isDone turns true when the reply is in. A downloaded asset bundle is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// A request starts once, through SendWebRequest, which hands the URL, possibly rewritten by
    /// PlayerLoopHost.UrlFilter, to a worker task. That task fills in the headers, status code,
    /// error and the handler's bytes, then sets the done flags that every reader polls.
    /// </summary>
    public class DownloadHandler
    {
        internal byte[] m_Data;
        public byte[] data => m_Data;
        public string text => m_Data == null ? null : Encoding.UTF8.GetString(m_Data);
        internal virtual void Receive(byte[] body) => m_Data = body;
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle m_Bundle;
        readonly string m_Url; readonly Hash128 m_Hash;
        /// <summary>
        /// The crc argument is ignored, so no checksum test is made here, whereas Unity fails the
        /// download when a nonzero crc does not match.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint version, uint crc) { m_Url = url; m_Hash = new Hash128(version.ToString()); }
        internal override void Receive(byte[] body)
        {
            base.Receive(body);
            Caching.Add(m_Url, m_Hash);
        }
        public AssetBundle assetBundle => m_Data == null ? null : m_Bundle ?? (m_Bundle = new AssetBundle { m_Name = m_Url });
        public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        Dictionary<string, string> m_ResponseHeaders;
        UnityWebRequestAsyncOperation m_Op;
        volatile bool m_Done;
        volatile string m_Error;
        long m_ResponseCode;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone => m_Done;
        public string error => m_Error;
        [Obsolete] public bool isError => m_Done && m_ResponseCode == 0 && m_Error != null;
        public long responseCode => m_ResponseCode;
        /// <summary>
        /// Progress jumps straight from 0 to 1, unlike Unity, which reports partial progress while
        /// the body arrives.
        /// </summary>
        public float downloadProgress => m_Done ? 1f : m_Op == null ? -1f : 0f;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer());
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, "HEAD", null);
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) => new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle(uri, version, crc));

        public string GetResponseHeader(string name)
        {
            if (m_ResponseHeaders == null) return null;
            foreach (var kv in m_ResponseHeaders) if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }

        [Obsolete] public AsyncOperation Send() => SendWebRequest();
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) return m_Op;
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            string target = PlayerLoopHost.UrlFilter != null ? PlayerLoopHost.UrlFilter(url) : url;
            Task.Run(() => Run(target));
            return m_Op;
        }

        async Task Run(string target)
        {
            try
            {
                using (var resp = await s_Client.SendAsync(new HttpRequestMessage(new HttpMethod(method), target)).ConfigureAwait(false))
                {
                    var body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var headers = new Dictionary<string, string>();
                    foreach (var h in resp.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in resp.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    m_ResponseHeaders = headers;
                    m_ResponseCode = (long)resp.StatusCode;
                    if (m_ResponseCode >= 400) m_Error = "HTTP/1.1 " + m_ResponseCode + " " + resp.ReasonPhrase;
                    downloadHandler?.Receive(body);
                }
            }
            catch (Exception e) { m_Error = e.InnerException?.Message ?? e.Message; }
            m_Done = true;
            m_Op.m_IsDone = true;
        }

        /// <summary>
        /// Dispose does nothing here, whereas Unity's Dispose aborts a running request and frees
        /// its resources.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest m_Request;
        public WWW(string url)
        {
            m_Request = UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }
        public override bool keepWaiting => !m_Request.isDone;
        public bool isDone => m_Request.isDone;
        public string error => m_Request.isDone ? m_Request.error : null;
        public string text => m_Request.isDone ? m_Request.downloadHandler.text ?? "" : "";
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString((s ?? "").Replace('+', ' '));
    }
}
