// Stand-in for WWW/WWWForm: real HTTP through HttpClient (GET, POST form, POST bytes with headers).
// A request finishes before the next frame starts, so a run's frame count does not depend on the network's speed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string>> m_Files = new List<Tuple<string, byte[], string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { m_Files.Add(Tuple.Create(fieldName, contents, fileName)); }

        internal HttpContent Content()
        {
            if (m_Files.Count == 0) return new FormUrlEncodedContent(m_Fields);
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in m_Fields) content.Add(new StringContent(f.Value), f.Key);
            foreach (Tuple<string, byte[], string> f in m_Files) content.Add(new ByteArrayContent(f.Item2), f.Item1, f.Item3);
            return content;
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<WWW> s_Pending = new List<WWW>();

        readonly Task m_Task;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, new HttpRequestMessage(HttpMethod.Get, url)) { }

        public WWW(string url, WWWForm form) : this(url, new HttpRequestMessage(HttpMethod.Post, url) { Content = form.Content() }) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, Post(url, postData, headers)) { }

        WWW(string p_Url, HttpRequestMessage p_Request)
        {
            this.url = p_Url;
            m_Task = Send(p_Request);
            lock (s_Pending) s_Pending.Add(this);
        }

        static HttpRequestMessage Post(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData ?? new byte[0]) };
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            return request;
        }

        async Task Send(HttpRequestMessage p_Request)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.SendAsync(p_Request).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Task.IsCompleted; } }
        public string error { get { return isDone ? m_Error : null; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }

        public void Dispose() { }

        internal static void WaitAll()
        {
            WWW[] pending;
            lock (s_Pending)
            {
                pending = s_Pending.ToArray();
                s_Pending.Clear();
            }
            foreach (WWW w in pending)
            {
                try
                {
                    w.m_Task.Wait();
                }
                catch (AggregateException)
                {
                }
            }
        }
    }
}
