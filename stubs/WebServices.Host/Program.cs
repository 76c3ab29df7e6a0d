// Stand-in for the outside internet services that the CompanyOn web parts call (the ECB rates feed, the
// translator's token service, UPS tracking, Wolfram|Alpha). It listens on a local address and answers each
// request from a rules file: each line "path condition answer-file [status]", the first line whose path is the
// request's and whose condition holds gives the answer. A condition is "*" (always), "name=value" (a query
// or form parameter has that value; "name=" when it is absent or empty) or "body~text" (the body holds the
// text). The answer file's first character gives its type: '<' XML, '{' or '[' JSON, else plain text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace WebServices.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8090/";
            string rules = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "answers", "rules.txt");
            HttpListener listener = Start(prefix, rules, Console.Out);
            Console.WriteLine("Answering on " + prefix + " from " + rules + "; Ctrl+C stops.");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }

        /// <summary>Starts answering on the prefix from the rules file; each request is logged to the writer.</summary>
        public static HttpListener Start(string prefix, string rulesFile, TextWriter log)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(rulesFile));
            List<string[]> rules = File.ReadAllLines(rulesFile)
                .Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#", StringComparison.Ordinal))
                .Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(Answer, Tuple.Create(listener, rules, folder, log));
            return listener;
        }

        private static void Answer(IAsyncResult result)
        {
            var state = (Tuple<HttpListener, List<string[]>, string, TextWriter>)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = state.Item1.EndGetContext(result);
            }
            catch (Exception)
            {
                return;
            }
            state.Item1.BeginGetContext(Answer, state);
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var parameters = HttpUtility.ParseQueryString(context.Request.Url.Query);
            if (context.Request.HttpMethod == "POST" && !body.TrimStart().StartsWith("<", StringComparison.Ordinal))
            {
                parameters.Add(HttpUtility.ParseQueryString(body));
            }
            string[] rule = state.Item2.FirstOrDefault(r => r.Length >= 3
                && string.Equals(r[0], context.Request.Url.AbsolutePath, StringComparison.OrdinalIgnoreCase) && Holds(r[1], parameters, body));
            lock (state.Item4)
            {
                state.Item4.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " -> " + (rule == null ? "404" : rule[2]));
            }
            byte[] answer = rule == null ? new byte[0] : File.ReadAllBytes(Path.Combine(state.Item3, rule[2]));
            string text = Encoding.UTF8.GetString(answer).TrimStart('\uFEFF', ' ', '\r', '\n');
            context.Response.StatusCode = rule == null ? 404 : rule.Length > 3 ? int.Parse(rule[3]) : 200;
            context.Response.ContentType = text.StartsWith("<") ? "text/xml; charset=utf-8" : text.StartsWith("{") || text.StartsWith("[") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        private static bool Holds(string condition, System.Collections.Specialized.NameValueCollection parameters, string body)
        {
            if (condition == "*")
            {
                return true;
            }
            if (condition.StartsWith("body~", StringComparison.Ordinal))
            {
                return body.Contains(condition.Substring(5));
            }
            int equals = condition.IndexOf('=');
            return equals > 0 && (parameters[condition.Substring(0, equals)] ?? string.Empty) == condition.Substring(equals + 1);
        }
    }
}
