// Stands in for the Unity engine's web access (WWW, WWWForm): real HTTP, sent to GAME_WEB_BASE; without it a request fails as with no network.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    internal static class Web
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        // The request is made at once (the frame waits for it); the answer is (status code or 0, body, error or null).
        internal static (long code, byte[] body, string error) Send(string url, WWWForm form)
        {
            var baseUrl = Environment.GetEnvironmentVariable("GAME_WEB_BASE");
            if (string.IsNullOrEmpty(baseUrl)) return (0, new byte[0], "Cannot resolve destination host");
            try
            {
                var uri = new Uri(url);
                var target = baseUrl.TrimEnd('/') + uri.PathAndQuery;
                using (var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target))
                {
                    if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                    using (var response = client.Send(request))
                    {
                        var body = response.Content.ReadAsByteArrayAsync().Result;
                        return ((long)response.StatusCode, body, response.IsSuccessStatusCode ? null : $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}");
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is UriFormatException || e is System.Threading.Tasks.TaskCanceledException || e is InvalidOperationException)
            {
                return (0, new byte[0], e.Message);
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] body;
        public WWW(string url) { (_, body, error) = Web.Send(url, null); }
        public string error { get; }
        public override bool keepWaiting => false;
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                // Unity gives a small question-mark image when the data is not an image; this stub
                // gives a new 8×8 texture.
                if (!tex.LoadImage(body)) tex = new Texture2D(8, 8);
                return tex;
            }
        }
        public void LoadImageIntoTexture(Texture2D texture)
        {
            // Unity writes the question-mark image into the texture in this case; this stub throws
            // instead.
            if (!texture.LoadImage(body)) throw new InvalidOperationException("The data is not an image the stand-in can read.");
        }
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
        public void Dispose() { }
    }
}
