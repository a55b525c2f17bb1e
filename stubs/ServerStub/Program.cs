// Stand-in for the outside servers of the desktop program (the message server,
// the feedback webhook and the update repository), used for local runs and tests.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ServerStub
{
    public sealed class StubServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _repository;
        private readonly Dictionary<string, string> _names = new Dictionary<string, string>();
        private readonly Dictionary<string, List<JObject>> _messages = new Dictionary<string, List<JObject>>();
        private readonly Dictionary<string, int> _unread = new Dictionary<string, int>();

        public StubServer(string prefix, string repository)
        {
            _repository = repository;
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public List<(string Username, string Content)> WebhookPosts { get; } = new List<(string Username, string Content)>();

        public void Dispose() => _listener.Close();

        private void Serve()
        {
            while (_listener.IsListening)
            {
                try
                {
                    var context = _listener.GetContext();
                    try
                    {
                        Handle(context, context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                        Answer(context, 500, "");
                    }
                }
                catch (Exception)
                {
                    // Listener stopped, or the client went away while answering an error.
                }
            }
        }

        private void Handle(HttpListenerContext context, string route)
        {
            // Parsed by hand: under Mono, System.Web's HttpUtility replaces the process's configuration system.
            var form = new NameValueCollection();
            foreach (var pair in new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd().Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2))
            {
                form.Add(WebUtility.UrlDecode(pair[0]), WebUtility.UrlDecode(pair[1]));
            }
            var client = form["clientId"] ?? "";
            lock (WebhookPosts) // guards all the in-memory state
            {
                var list = _messages.TryGetValue(client, out var found) ? found : new List<JObject>();
                var unread = _unread.TryGetValue(client, out var count) ? count : 0;
                switch (route)
                {
                    case "POST /webhook":
                        WebhookPosts.Add((form["username"], form["content"]));
                        Console.WriteLine(form["username"] + ": " + form["content"]);
                        Answer(context, 200, "");
                        return;
                    case "POST /message/RegisterClient":
                        _names[client] = form["name"];
                        Answer(context, 200, "OK");
                        return;
                    case "POST /message/SendMessage":
                        list.Add(new JObject { ["message"] = form["message"], ["date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
                        _messages[client] = list;
                        _unread[client] = unread + 1;
                        Answer(context, 200, "OK");
                        return;
                    case "POST /message/GetUnreadMessageCount":
                        Answer(context, 200, unread.ToString());
                        return;
                    case "POST /message/ReceiveMessages":
                        // Unread messages are always the newest ones, at the end of the list.
                        _unread[client] = 0;
                        Answer(context, 200, new JArray(list.Skip(list.Count - unread)).ToString());
                        return;
                    case "POST /message/ReceiveMessagesHistory":
                        Answer(context, 200, new JArray(list).ToString());
                        return;
                }
            }
            var path = context.Request.Url.AbsolutePath;
            var slash = path.StartsWith("/raw/") ? path.IndexOf('/', 5) : -1;
            if (route == "GET /api/commits")
            {
                var (code, output) = Git("log", "--format=%H", "--", context.Request.QueryString["path"] ?? "");
                var shas = Encoding.UTF8.GetString(output).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                Answer(context, code == 0 ? 200 : 404, code == 0 ? new JArray(shas.Select(s => new JObject { ["sha"] = s })).ToString() : "");
            }
            else if (context.Request.HttpMethod == "GET" && slash > 5 && slash < path.Length - 1)
            {
                var spec = Uri.UnescapeDataString(path.Substring(5, slash - 5)) + ":" + Uri.UnescapeDataString(path.Substring(slash + 1));
                var (code, output) = Git("show", spec);
                Answer(context, code == 0 ? 200 : 404, code == 0 ? output : new byte[0]);
            }
            else
            {
                Answer(context, 404, "");
            }
        }

        private (int Code, byte[] Output) Git(params string[] args)
        {
            var arguments = string.Join(" ", new[] { "-C", _repository }.Concat(args).Select(Quote));
            var info = new ProcessStartInfo("git", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            using (var buffer = new MemoryStream())
            {
                process.BeginErrorReadLine();
                process.StandardOutput.BaseStream.CopyTo(buffer);
                process.WaitForExit();
                return (process.ExitCode, buffer.ToArray());
            }
        }

        // Windows command-line quoting: backslashes are doubled only before a quote or the end.
        private static string Quote(string arg) =>
            "\"" + Regex.Replace(Regex.Replace(arg, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\"";

        private static void Answer(HttpListenerContext context, int status, string body) =>
            Answer(context, status, Encoding.UTF8.GetBytes(body));

        private static void Answer(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            using (new StubServer(args[0], args.Length > 1 ? args[1] : null))
            {
                Console.WriteLine("Listening on " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
