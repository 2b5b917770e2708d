// Stand-in for Unity's WWW and WWWForm: a real asynchronous HTTP request (POST when a form is given) a coroutine can wait on.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }


    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] result;
        string m_Error;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            task = Fetch(form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields)));
        }

        async Task Fetch(Task<HttpResponseMessage> request)
        {
            try
            {
                using HttpResponseMessage response = await request.ConfigureAwait(false);
                result = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { m_Error = e.InnerException?.Message ?? e.Message; }
        }

        public bool isDone => task.IsCompleted;
        public string error => isDone ? m_Error : null;
        public byte[] bytes => isDone ? result ?? new byte[0] : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public override bool keepWaiting => !isDone;
        /// <summary>
        /// Dispose does nothing here; Unity's WWW aborts the request.
        /// </summary>
        public void Dispose() { }
    }
}
