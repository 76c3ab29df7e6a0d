// Stands in for IIS and for Debian's xsp4 (mono-xsp4 4.2 does not start under Mono 6.8, whose Mono.Security no longer
// holds the Tls types it loads): serves an ASP.NET site folder (markup at its root, assemblies in bin/) through
// System.Web's own hosting, over an HttpListener at http://localhost:<port>/.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebSite.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: WebSite.Host.exe <site folder> <port>");
                return 1;
            }
            string root = Path.GetFullPath(args[0]);
            // ASP.NET creates the Site in the site's own domain, which loads assemblies from the site's bin/.
            string self = typeof(Program).Assembly.Location;
            File.Copy(self, Path.Combine(root, "bin", Path.GetFileName(self)), true);
            var site = (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", root);
            site.Serve(int.Parse(args[1]));
            Console.WriteLine("Serving " + root + " at http://localhost:" + args[1] + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>The listener inside the site's domain: each request goes to HttpRuntime.</summary>
    public class Site : MarshalByRefObject
    {
        private HttpListener listener;

        public void Serve(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(c => HttpRuntime.ProcessRequest(new ListenerWorkerRequest((HttpListenerContext)c)), context);
                }
            }) { IsBackground = true }.Start();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>One request of the listener as ASP.NET reads and answers it; "/" stands for the folder's Default.aspx (or default.aspx).</summary>
    internal class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly string path;
        private readonly MemoryStream output = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            this.context = context;
            path = context.Request.Url.AbsolutePath;
            foreach (string document in new[] { "Default.aspx", "default.aspx" })
            {
                if (path.EndsWith("/") && File.Exists(MapPath(path + document)))
                {
                    path += document;
                    break;
                }
            }
        }

        public override string GetUriPath() { return path; }
        public override string GetFilePath() { return path; }
        public override string GetFilePathTranslated() { return MapPath(path); }
        public override string GetPathInfo() { return string.Empty; }
        public override string GetQueryString() { return context.Request.Url.Query.TrimStart('?'); }
        public override string GetRawUrl() { return context.Request.RawUrl; }
        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + context.Request.ProtocolVersion; }
        public override string GetRemoteAddress() { return context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return context.Request.Url.Host; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string MapPath(string virtualPath) { return Path.Combine(HttpRuntime.AppDomainAppPath, virtualPath.TrimStart('/')); }
        public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }

        /// <summary>The headers with no index of their own (SOAPAction, ...), as name/value pairs.</summary>
        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new System.Collections.Generic.List<string[]>();
            foreach (string name in context.Request.Headers.AllKeys)
            {
                if (GetKnownRequestHeaderIndex(name) < 0)
                {
                    headers.Add(new[] { name, context.Request.Headers[name] });
                }
            }
            return headers.ToArray();
        }

        /// <summary>The variables IIS gives each application: its metabase path and its folder.</summary>
        public override string GetServerVariable(string name)
        {
            switch (name)
            {
                case "APPL_MD_PATH": return "/LM/W3SVC/1/ROOT" + HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
                case "APPL_PHYSICAL_PATH": return HttpRuntime.AppDomainAppPath;
                default: return null;
            }
        }

        public override byte[] GetPreloadedEntityBody()
        {
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            return body.ToArray();
        }

        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // The listener writes the length and framing itself.
            if (name == "Content-Length" || name == "Transfer-Encoding" || name == "Connection" || name == "Keep-Alive")
            {
                return;
            }
            context.Response.AppendHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var data = new byte[length < 0 ? file.Length - offset : length];
                file.Read(data, 0, data.Length);
                output.Write(data, 0, data.Length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest()
        {
            context.Response.ContentLength64 = output.Length;
            output.WriteTo(context.Response.OutputStream);
            context.Response.Close();
        }
    }
}
