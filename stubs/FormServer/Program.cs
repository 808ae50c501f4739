// Stands in for the online form service that TELRANOR.FeedbackSender posts the player's feedback to: receives the form post on
// 127.0.0.1 and keeps each entry's fields. Usage: FormServer [PORT] (else FORM_SERVER_PORT, else 5080); each entry is printed and,
// when FORM_SERVER_FILE names a file, appended to it as one JSON line. The game reaches it with GAME_WEB_BASE=http://127.0.0.1:PORT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Web;

namespace FormServer
{
    public static class Program
    {
        /// <summary>Where a form's answers are posted: /forms/d/e/FORM_ID/formResponse.</summary>
        static readonly Regex FormPath = new Regex("^/forms/d/e/[^/]+/formResponse$");

        const string Recorded = "<!DOCTYPE html><html><head><title>Thanks!</title></head><body>Your response has been recorded.</body></html>";

        public static int Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("FORM_SERVER_PORT") ?? "5080";
            string file = Environment.GetEnvironmentVariable("FORM_SERVER_FILE");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Form server listening on http://127.0.0.1:" + port);
            for (int entries = 0; ;)
            {
                var context = listener.GetContext();
                var request = context.Request;
                int status = 200;
                string body = Recorded;
                if (!FormPath.IsMatch(request.Url.AbsolutePath)) { status = 404; body = "Not Found"; }
                else if (request.HttpMethod != "POST") { status = 405; body = "Method Not Allowed"; }
                else
                {
                    string posted;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) posted = reader.ReadToEnd();
                    var query = HttpUtility.ParseQueryString(posted);
                    var fields = new Dictionary<string, string>();
                    foreach (string key in query.AllKeys) if (key != null) fields[key] = query[key];
                    string line = JsonSerializer.Serialize(new Dictionary<string, object>
                        { ["entry"] = ++entries, ["time"] = DateTime.UtcNow.ToString("o"), ["form"] = request.Url.AbsolutePath, ["fields"] = fields },
                        new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                    Console.WriteLine(line);
                    if (!string.IsNullOrEmpty(file)) File.AppendAllText(file, line + "\n");
                }
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
