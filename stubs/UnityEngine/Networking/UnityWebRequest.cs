// Stands in for the Unity engine's networking part: UnityWebRequest over real HTTP (GAME_WEB_BASE rule, see WWW.cs).
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        readonly WWWForm form;
        UnityWebRequest(string url, WWWForm form) { this.url = url; this.form = form; }

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData ?? new WWWForm());
        public static string UnEscapeURL(string s, Encoding e) => System.Web.HttpUtility.UrlDecode(s, e);

        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        /// <summary>
        /// Sends at once and returns a finished operation; Unity's call returns while the request
        /// is still under way.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var (code, _, err) = Web.Send(url, form);
            responseCode = code;
            error = err;
            isNetworkError = code == 0;
            return new UnityWebRequestAsyncOperation { isDone = true, progress = 1 };
        }
        public void Dispose() { }
    }
}
