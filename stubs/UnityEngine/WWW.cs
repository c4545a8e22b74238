// Stand-in for Unity's WWW and WWWForm (not Unity's code): a real HTTP request (GET, or POST of the
// form's fields). GAME_SERVER (default http://127.0.0.1:5080) replaces the scheme and host of every URL.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        // A connection a request, so that a stopped server is seen as stopped at once.
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10), DefaultRequestHeaders = { ConnectionClose = true } };
        readonly Task<string> request;
        string failure;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";
            string target = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            request = Send(target, form);
            Engine.requests.Add(request);
        }

        async Task<string> Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage reply = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                string body = await reply.Content.ReadAsStringAsync();
                if (!reply.IsSuccessStatusCode) failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                return body;
            }
            catch (Exception e)
            {
                failure = e.GetBaseException().Message;
                return string.Empty;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? request.Result : string.Empty; } }
        public string data { get { return text; } }
    }
}
