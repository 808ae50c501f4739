// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB, AccessToken): signs in a local user and answers the graph queries the game makes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        /// <summary>The local user every login signs in as.</summary>
        const string UserId = "100000000000001";
        static readonly string UserName = Environment.UserName;
        static int requests;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Every requested permission is granted at once, on top of earlier grants, with no
            // login dialog; the SDK shows the platform login, where the player may decline or
            // cancel.
            var granted = (AccessToken.CurrentAccessToken?.Permissions ?? Enumerable.Empty<string>()).Union(permissions ?? Enumerable.Empty<string>()).ToList();
            // This token has no user id or token string, unlike the SDK's AccessToken, which
            // carries UserId and TokenString as well as Permissions.
            AccessToken.CurrentAccessToken = new AccessToken { Permissions = granted };
            Console.WriteLine("Facebook login " + UserName + " (" + string.Join(",", granted) + ")");
            callback?.Invoke(new Result(new Dictionary<string, object> { ["user_id"] = UserId, ["granted_permissions"] = granted }));
        }

        /// <summary>Answers "me?fields=...", "ID/picture?..." and POST "me/scores"; anything else is an error.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var parts = query.Split('?');
            var path = parts[0].Split('/');
            var args = parts.Length > 1 ? parts[1].Split('&').Select(a => a.Split('=')).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "") : new Dictionary<string, string>();
            string id = path[0] == "me" ? UserId : path[0];
            Result result;
            if (path[0] == "me" && !IsLoggedIn)
                result = Result.Failed("An active access token must be used to query information about the current user.");
            else if (path.Length == 1 && method == HttpMethod.GET && id == UserId)
            {
                var user = new Dictionary<string, object>();
                foreach (var field in (args.TryGetValue("fields", out var f) ? f : "id,name").Split(','))
                    user[field] = field == "id" ? UserId : field == "name" ? (object)UserName : null;
                result = new Result(user);
            }
            else if (path.Length == 2 && path[1] == "picture" && method == HttpMethod.GET)
                result = new Result(new Dictionary<string, object> { ["data"] = new Dictionary<string, object> {
                    ["is_silhouette"] = true,
                    ["url"] = "https://graph.facebook.com/" + id + "/picture?width=" + args.GetValueOrDefault("width", "50") + "&height=" + args.GetValueOrDefault("height", "50") } });
            else if (path.Length == 2 && path[1] == "scores" && method == HttpMethod.POST && id == UserId && formData != null && formData.ContainsKey("score"))
                result = new Result(new Dictionary<string, object> { ["success"] = true });
            else
                result = Result.Failed("Unsupported " + method + " request: " + query);
            callback?.Invoke(result);
        }

        /// <summary>The request goes to the given recipients (there are no friends to pick from), less the excluded ones.</summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // No dialog is shown and the recipients come straight from the arguments; the SDK
            // opens a request dialog where the player picks or confirms them.
            var recipients = (to ?? Enumerable.Empty<string>()).Except(excludeIds ?? Enumerable.Empty<string>()).Take(maxRecipients ?? int.MaxValue).ToList();
            Console.WriteLine("Facebook invite \"" + title + "\" \"" + message + "\" to " + recipients.Count);
            callback?.Invoke(new Result(new Dictionary<string, object> { ["request"] = (++requests).ToString(), ["to"] = recipients }) { To = recipients });
        }
    }
}
