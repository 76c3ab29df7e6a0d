// Stand-in host, web parts and layouts pages: plays SharePoint's part for the CompanyOn web parts. On a
// provisioned workspace (CompanyOn feature activated, the site owner signed in) it activates the named
// part's own site feature receivers, then either places the web part on a page, sets its properties,
// renders it and prints the HTML ("webpart Name [Property=Value ...]"), or sends a request made for the
// purpose to the layouts page or handler ("page Name [query] [form body]", a POST when a body is given) and
// prints the response; "+key=value" arguments set the site's property bag (a service's key or credential). The property-bag keys in webservices.properties beside the program (the outside
// services' addresses, pointing at the local WebServices.Host) are set in the site's root web first.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace CompanyOn.Host
{
    public static class WebPartHost
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: CompanyOn.Host.exe webpart <WebPartClass> [Property=Value ...] | page <PageClass> [query] [form body]  [+PropertyBagKey=Value ...]");
                return 2;
            }
            Console.WriteLine(Execute(args));
            return 0;
        }

        /// <summary>
        /// Does what Run does in an ASP.NET application whose root is the program's folder, as a web
        /// server hosts pages, and returns the HTML or response.
        /// </summary>
        public static string Execute(string[] args)
        {
            // "+key=value" arguments are property-bag settings of the site (a service's key, for one).
            string[] settings = args.Where(a => a.StartsWith("+", StringComparison.Ordinal)).Select(a => a.Substring(1)).ToArray();
            args = args.Where(a => !a.StartsWith("+", StringComparison.Ordinal)).ToArray();
            using (var site = new HostedSite(args[1], settings))
            {
                return args[0] == "page" ? site.Request(args[1], args.Length > 2 ? args[2] : string.Empty, args.Length > 3 ? args[3] : null)
                                         : site.Render(args[1], args.Skip(2).ToArray());
            }
        }

        /// <summary>
        /// A provisioned workspace in an ASP.NET application domain whose root is the program's folder: the
        /// named part's features are activated, the settings ("key=value", after webservices.properties) set
        /// in the farm; requests and renderings share the site until it is disposed.
        /// </summary>
        public sealed class HostedSite : IDisposable
        {
            private readonly string root;
            private readonly HostedApplication application;

            public HostedSite(string partName, params string[] settings)
            {
                // The application's folder: a copy of the program's, its assemblies under bin/ as ASP.NET loads them.
                root = Path.Combine(Path.GetTempPath(), "CompanyOn.Host." + Guid.NewGuid().ToString("N"));
                string programFolder = AppDomain.CurrentDomain.BaseDirectory;
                foreach (string file in Directory.GetFiles(programFolder, "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(root, file.Substring(programFolder.Length).TrimStart(Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                    if (Path.GetDirectoryName(file).TrimEnd(Path.DirectorySeparatorChar) == programFolder.TrimEnd(Path.DirectorySeparatorChar) && (file.EndsWith(".dll") || file.EndsWith(".exe")))
                    {
                        Directory.CreateDirectory(Path.Combine(root, "bin"));
                        File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)));
                    }
                }
                application = (HostedApplication)ApplicationHost.CreateApplicationHost(typeof(HostedApplication), "/", root);
                application.Prepare(partName, settings);
            }

            public string Request(string page, string query, string formBody)
            {
                return application.Execute(new[] { "page", page, query, formBody });
            }

            /// <summary>A POST of the body with its own content type (a multipart form with files, for one).</summary>
            public string Request(string page, string query, string body, string contentType)
            {
                return application.Execute(new[] { "page", page, query, body, contentType });
            }

            public string Render(string webPart, params string[] properties)
            {
                return application.Execute(new[] { "webpart", webPart }.Concat(properties).ToArray());
            }

            /// <summary>The id of the signed-in user (the site owner).</summary>
            public int CurrentUserId => application.CurrentUserId;

            /// <summary>Adds a row to a list of the site's root web, as a user does in the list's form ("field=value").</summary>
            public void AddListItem(string list, params string[] fieldValues)
            {
                application.AddListItem(list, fieldValues);
            }

            /// <summary>Turns versioning on for a library of a web of the site (its URL relative to the site), as the library's versioning settings do.</summary>
            public void EnableVersioning(string web, string library)
            {
                application.EnableVersioning(web, library);
            }

            public void Dispose()
            {
                // Unloaded here, before the next site starts: ASP.NET's own unload runs later on a pool thread and,
                // under Mono, aborts the thread that has meanwhile gone on into the next site.
                AppDomain.Unload(application.Domain);
                Directory.Delete(root, true);
            }
        }

        public class HostedApplication : MarshalByRefObject
        {
            private SPSite site;

            public void Prepare(string partName, string[] settings)
            {
                site = Program.CreateWorkspace("/sites/workspace");
                SignIn(site.RootWeb);
                ActivatePartFeatures(FindType(partName).Assembly, site);
                LoadSettings(site.RootWeb, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "webservices.properties"));
                foreach (string[] setting in settings.Select(s => s.Split(new[] { '=' }, 2)))
                {
                    site.RootWeb.AllProperties[setting[0]] = setting[1];
                }
            }

            public string Execute(string[] args)
            {
                try
                {
                    SPContext.Current = SPContext.GetContext(site.RootWeb);
                    Type type = FindType(args[1]);
                    if (args[0] == "page")
                    {
                        return Request((Page)Activator.CreateInstance(type), args[2] ?? string.Empty, args[3], args.Length > 4 ? args[4] : null);
                    }
                    var webPart = (WebPart)Activator.CreateInstance(type);
                    SetProperties(webPart, args.Skip(2).Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : string.Empty));
                    return Render(webPart);
                }
                catch (Exception exception)
                {
                    // An exception of System.Web does not cross back to the program's domain: its text does.
                    return "The host could not run the request: " + (exception is HttpUnhandledException && exception.InnerException != null ? exception.InnerException : exception);
                }
            }

            public int CurrentUserId => site.RootWeb.CurrentUser.ID;

            public void AddListItem(string list, string[] fieldValues)
            {
                SPListItem item = site.RootWeb.Lists[list].Items.Add();
                foreach (string[] value in fieldValues.Select(v => v.Split(new[] { '=' }, 2)))
                {
                    item[value[0]] = value[1];
                }
                item.Update();
            }

            public void EnableVersioning(string web, string library)
            {
                site.OpenWeb(web).Lists[library].EnableVersioning = true;
            }

            public AppDomain Domain => AppDomain.CurrentDomain;

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        /// <summary>The site owner becomes the current user of the request's context.</summary>
        public static SPUser SignIn(SPWeb web)
        {
            web.CurrentUser = web.EnsureUser(@"WORKSPACE\administrator");
            SPContext.Current = SPContext.GetContext(web);
            return web.CurrentUser;
        }

        /// <summary>Sets each "key=value" line of the file (when there is one) in the web's property bag.</summary>
        public static void LoadSettings(SPWeb web, string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string[] setting in File.ReadAllLines(file).Where(l => l.Contains("=") && !l.StartsWith("#", StringComparison.Ordinal)).Select(l => l.Split(new[] { '=' }, 2)))
            {
                web.AllProperties[setting[0].Trim()] = setting[1].Trim();
            }
        }

        /// <summary>The web part or page class of that name (or full name) in the web-part assemblies beside the program.</summary>
        public static Type FindType(string name)
        {
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Dorveren.*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException partly)
                {
                    // Types built on System.Web classes that Mono lacks (WebPartManager, EditorZone) do not load.
                    types = partly.Types.Where(t => t != null).ToArray();
                }
                Type type = types.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Control).IsAssignableFrom(t));
                if (type != null)
                {
                    return type;
                }
            }
            throw new ArgumentException("No web part or page named " + name + ".");
        }

        /// <summary>Activates each site feature receiver of the part's assembly on the site, as deploying the part does.</summary>
        public static void ActivatePartFeatures(Assembly assembly, SPSite site)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException partly)
            {
                types = partly.Types.Where(t => t != null).ToArray();
            }
            if (types.Any(t => !t.IsAbstract && typeof(Dorveren.CompanyOn.Core.CompanionFeatureReceiver).IsAssignableFrom(t)))
            {
                // A workspace application's feature: its sub-site and web feature, as for the product features.
                if (!site.Features.Cast<SPFeature>().Any(f => f.Definition != null && f.Definition.DisplayName == assembly.GetName().Name))
                {
                    site.Features.Add(Program.InstallProductFeature(assembly.GetName().Name));
                }
                return;
            }
            foreach (Type receiver in types.Where(t => !t.IsAbstract && typeof(SPFeatureReceiver).IsAssignableFrom(t)))
            {
                var featureId = new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(receiver.FullName)));
                if (SPFarm.Local.FeatureDefinitions[featureId] == null)
                {
                    SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(featureId, receiver.Name, SPFeatureScope.Site, assembly.GetName().Name, receiver.FullName));
                }
                site.Features.Add(featureId);
            }
        }

        public static void SetProperties(WebPart webPart, IDictionary<string, string> properties)
        {
            foreach (KeyValuePair<string, string> property in properties)
            {
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(webPart)[property.Key] ?? throw new ArgumentException("The web part has no property " + property.Key + ".");
                descriptor.SetValue(webPart, descriptor.Converter.ConvertFromInvariantString(property.Value));
            }
        }

        /// <summary>Places the web part in the form of a page and renders the page; returns the part's HTML and scripts.</summary>
        public static string Render(WebPart webPart)
        {
            var page = new WebPartHostPage(webPart);
            string output = Execute(page, new HostWorkerRequest("default.aspx", string.Empty, null, null));
            // The part's HTML, then the scripts it registered on the page (its data for the client).
            return page.Zone.Html + string.Concat(System.Text.RegularExpressions.Regex.Matches(output, @"<script[^>]*>(?:(?!</script>).)*</script>", System.Text.RegularExpressions.RegexOptions.Singleline)
                .Cast<System.Text.RegularExpressions.Match>().Where(m => m.Value.IndexOf("dorveren", StringComparison.OrdinalIgnoreCase) >= 0).Select(m => Environment.NewLine + m.Value));
        }

        /// <summary>Sends the request (a POST when a form body is given) to the page; returns the response body.</summary>
        public static string Request(Page page, string query, string formBody, string contentType = null)
        {
            return Execute(page, new HostWorkerRequest(page.GetType().Name + ".aspx", query, formBody, contentType));
        }

        private static string Execute(IHttpHandler page, HostWorkerRequest request)
        {
            var context = new HttpContext(request);
            HttpContext.Current = context;
            try
            {
                page.ProcessRequest(context);
                context.Response.Flush();
            }
            finally
            {
                HttpContext.Current = null;
            }
            return request.Output.ToString();
        }

        private class WebPartHostPage : Page
        {
            private readonly WebPart webPart;

            public WebPartHostPage(WebPart webPart)
            {
                this.webPart = webPart;
            }

            public HostZone Zone { get; private set; }

            protected override void FrameworkInitialize()
            {
                base.FrameworkInitialize();
                var form = new HtmlForm { ID = "aspnetForm" };
                Controls.Add(form);
                form.Controls.Add(new ScriptManager { ID = "ScriptManager" });
                Zone = new HostZone { ID = "Zone1" };
                form.Controls.Add(Zone);
                Zone.Controls.Add(webPart);
            }
        }

        /// <summary>
        /// The zone the web part stands in: it draws the part's frame (title and body) and has the part
        /// render its contents in it, as a web-part zone's chrome does.
        /// </summary>
        private class HostZone : Control
        {
            /// <summary>The zone's HTML as it was rendered.</summary>
            public string Html { get; private set; }

            protected override void Render(HtmlTextWriter output)
            {
                var html = new StringWriter();
                var writer = new HtmlTextWriter(html);
                foreach (WebPart webPart in Controls.OfType<WebPart>())
                {
                    writer.Write("<div class=\"ms-webpart-chrome\" id=\"" + webPart.ClientID + "\" title=\"" + HttpUtility.HtmlAttributeEncode(webPart.Title) + "\">");
                    typeof(System.Web.UI.WebControls.WebControl).GetMethod("RenderContents", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(webPart, new object[] { writer });
                    writer.Write("</div>");
                }
                writer.Flush();
                Html = html.ToString();
                output.Write(Html);
            }
        }

        /// <summary>A request to a page of the host's application, a GET or, with a form body, a POST.</summary>
        private class HostWorkerRequest : SimpleWorkerRequest
        {
            private readonly byte[] body;
            private readonly string contentType;

            public HostWorkerRequest(string page, string query, string formBody, string contentType)
                : this(page, query, formBody, contentType, new StringWriter())
            {
            }

            private HostWorkerRequest(string page, string query, string formBody, string contentType, StringWriter output)
                : base(page, query, output)
            {
                Output = output;
                body = formBody == null ? null : Encoding.UTF8.GetBytes(formBody);
                this.contentType = contentType ?? "application/x-www-form-urlencoded";
            }

            public StringWriter Output { get; private set; }

            public override string GetHttpVerbName()
            {
                return body == null ? "GET" : "POST";
            }

            public override string GetKnownRequestHeader(int index)
            {
                if (body != null && index == HeaderContentType)
                {
                    return contentType;
                }
                if (body != null && index == HeaderContentLength)
                {
                    return body.Length.ToString();
                }
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return body;
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                return body != null;
            }
        }
    }
}
