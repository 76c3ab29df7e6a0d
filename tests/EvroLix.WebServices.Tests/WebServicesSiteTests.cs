/*
 * Runs the web-services site in a separate host process and drives it over HTTP, the way a browser
 * or SOAP client would. WebServicesSite is an xUnit class fixture: one instance starts the site on
 * a free port before the tests in WebServicesSiteTests and kills it in Dispose. Its static helpers
 * also serve other folders, either a dispatcher or the same site with its own configuration home,
 * for tests that need a process of their own. Send uses a cookie container as the session, and
 * LoginPage replays the two requests a new user makes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Configuration;
using Process = System.Diagnostics.Process;
using Xunit;

namespace EvroLix.WebServices.Tests
{
    /// <summary>The web-services site (176) served from its folder by the site host, as the README starts it.</summary>
    public sealed class WebServicesSite : IDisposable
    {
        /// <summary>
        /// The test assembly's output folder, which holds the site host executable.
        /// </summary>
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The folder four levels up, which contains the site folders.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(Bin, "../../../.."));

        /// <summary>
        /// The fixture's own host process, stopped in Dispose.
        /// </summary>
        private readonly Process host;

        public WebServicesSite()
        {
            Port = FreePort();
            Url = "http://localhost:" + Port + "/";
            // Serve blocks until the host reports that it is serving, so the tests run only
            // against a started site.
            host = Serve(Path.Combine(Root, "176_EvroLixWebServices"), Port);
        }

        public int Port { get; private set; }
        public string Url { get; private set; }

        public void Dispose()
        {
            Stop(host);
        }

        /// <summary>Serves the site; configHome, where given, is the user's configuration folder (XDG_CONFIG_HOME) of the site's process.</summary>
        public static Process Serve(string site, int port, string configHome = null)
        {
            // The host is run as mono WebSite.Host.exe followed by the quoted folder and the port.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "WebSite.Host.exe") + "\" \"" + site + "\" " + port)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            if (configHome != null)
            {
                // Setting XDG_CONFIG_HOME for this child only points the site at a test's own
                // configuration without changing the user's.
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
            }
            Process process = Process.Start(start);
            var line = process.StandardOutput.ReadLineAsync();
            // The first line of standard output is the readiness signal; if it does not start with
            // "Serving" within a minute, the test fails.
            Assert.True(line.Wait(60000) && (line.Result ?? string.Empty).StartsWith("Serving"), "the site host did not start");
            return process;
        }

        public static void Stop(Process process)
        {
            // Kill is called only while the process still runs.
            if (!process.HasExited)
            {
                process.Kill();
            }
            // A bounded wait keeps a process that does not end from stalling disposal or cleanup.
            process.WaitForExit(10000);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Sends a request in the given session (cookies), not following redirects.</summary>
        public static HttpWebResponse Send(string url, CookieContainer session, string soapAction = null, string body = null)
        {
            // With a body, the request becomes a SOAP 1.1 POST whose action is quoted in the
            // SOAPAction header; without one it is a plain GET.
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.AllowAutoRedirect = false;
            request.Timeout = 60000;
            // Reusing the same container across calls carries the session cookie from one request
            // to the next.
            request.CookieContainer = session;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                request.Headers.Add("SOAPAction", "\"" + soapAction + "\"");
                byte[] data = Encoding.UTF8.GetBytes(body);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            try
            {
                // Error statuses come back as the WebException's response rather than throwing, so
                // tests can assert on 500 faults and 302 redirects.
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                return (HttpWebResponse)e.Response;
            }
        }

        public static string Read(HttpWebResponse response)
        {
            // Disposing the reader closes the response stream, so the response needs no separate
            // close.
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>The login page as a new user's session gets it: the start page first, then empty.aspx.</summary>
        public static string LoginPage(string siteUrl)
        {
            // A new container means a session with no cookies, as for a new user.
            var user = new CookieContainer();
            // The start page's response is closed unread; it is requested only so the session
            // holds its cookies when empty.aspx is asked for.
            Send(siteUrl, user).Close();
            return Read(Send(siteUrl + "empty.aspx", user));
        }
    }

    /// <summary>
    /// As a class fixture, one site process serves all tests in this class.
    /// </summary>
    public class WebServicesSiteTests : IClassFixture<WebServicesSite>
    {
        private readonly WebServicesSite site;

        public WebServicesSiteTests(WebServicesSite site)
        {
            this.site = site;
        }

        [Fact]
        public void SiteAnswersItsPagesSessionCountAndMetaDataLogonAndEndsWebHostCommandsInTheHostsError()
        {
            var session = new CookieContainer();
            // The start page with ShowLogin=0 refers to empty.aspx.
            HttpWebResponse start = WebServicesSite.Send(site.Url + "default.aspx?ShowLogin=0", session);
            Assert.Equal(HttpStatusCode.OK, start.StatusCode);
            Assert.Contains("empty.aspx", WebServicesSite.Read(start));

            // No one has logged in, so the live count of logged-in sessions is 0.
            string count = WebServicesSite.Read(WebServicesSite.Send(site.Url + "SessionCount.asmx", session, "http://tempuri.org/getSessionCount",
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><getSessionCount xmlns=\"http://tempuri.org/\" /></soap:Body></soap:Envelope>"));
            Assert.Contains("<getSessionCountResult>0</getSessionCountResult>", count);

            // The repository "Sales" is registered nowhere on this machine: the logon ends in the project lookup's error.
            string logon = WebServicesSite.Read(WebServicesSite.Send(site.Url + "Handlers/1.0/QueryMetaData.ashx?MetaDataRequest.Logon=" + Uri.EscapeDataString(
                "{\"Repository\":\"Sales\",\"Project\":\"Planning\",\"ReportCatalog\":\"Reports\",\"Authentication\":\"Basic\",\"UserName\":\"alice\",\"Password\":\"secret\"}"), session));
            // The logon error comes back as JSON with a MetaDataResponse.Exception object naming
            // the exception type.
            Assert.Contains("\"MetaDataResponse.Exception\":{", logon);
            Assert.Contains("\"Type\":\"EvroLix.WebServices.COSGetProjectsException\"", logon);

            // The login needs a repository first, and none is registered on this machine.
            string login = WebServicesSite.LoginPage(site.Url);
            Assert.Contains("LoginControl1_B_Submit", login);
            // The expected text is taken from the same Strings resource class the site uses, so
            // the check follows its wording.
            Assert.Contains(global::Resources.Strings.LABEL_NO_COS_FOUND + "</span>", login);

            // A command for the web host (MISOVWEB.Document, absent here) ends on the error page with the host's error.
            HttpWebResponse load = WebServicesSite.Send(site.Url + "empty.aspx?LoadReport=" + Guid.NewGuid(), session);
            // The failure is a 302 to the error page, with the message URL-escaped in the query
            // string.
            Assert.Equal(HttpStatusCode.Found, load.StatusCode);
            Assert.Equal("/ErrorPage.htm?errorMessage=" + Uri.EscapeDataString(global::Resources.Strings.Ex_MISOVWEBDCOMCreationException), load.Headers["Location"]);
        }

        [Fact]
        public void LogonToARegisteredRepositoryReachesItsConnectionErrorInTheSitesLogAndOnTheLoginPage()
        {
            // A fresh folder acts as the site process's configuration home and holds its logs.
            string home = Path.Combine(Path.GetTempPath(), "EvroLixWebServices." + Guid.NewGuid().ToString("N"));
            string logs = Path.Combine(home, "logs");
            // A unique repository name keeps this machine-wide registration apart from others and
            // lets it be removed afterwards.
            string name = "Sales" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(logs);
            // The site's process is no server process here, so its log is the user's configuration's: a text file of every entry.
            // The registrations it reads are the machine's: a SQL Server repository with the basic sign-in (the login page lists
            // only those), and SQL Server is not here.
            var configuration = new DWCoreConfiguration(Path.Combine(home, "TORVODEX", "DWCore", "5.1"), null);
            // The text sink writes into the logs folder, and the file read below is that sink's
            // name with ".txt".
            configuration.UserConfiguration.Log.Sinks.TextFileSink = new TextFileSink("EvroLixWebServices", logs, 2, 1);
            var all = new Filter("All", "every entry", LogLevelType.Debug, LogType.TextFilePool) { Enabled = true };
            // An ID range from 0 to int.MaxValue, at Debug level, lets the filter pass every
            // entry.
            all.IDs.Add(new ID(0, int.MaxValue));
            configuration.UserConfiguration.Log.Filters.Add(all);
            // The user configuration is saved before the site starts, so the new process reads it.
            configuration.UserConfiguration.Save();
            configuration.MachineConfiguration.Registrations.Add(name, ConfigurationFactory.CreateDatabase(name, DatabaseProviderType.SqlServer2000,
                "Data Source=localhost;Initial Catalog=Sales;User ID=sa;Password=secret")).AuthenticationSystems.Add(Guid.Empty);
            // The machine registration is saved outside the temporary folder, which is why it is
            // removed and saved again in the finally block.
            configuration.MachineConfiguration.Save();
            int port = WebServicesSite.FreePort();
            // The home folder becomes the site process's XDG_CONFIG_HOME, so it reads the user
            // configuration saved above.
            Process host = WebServicesSite.Serve(Path.Combine(WebServicesSite.Root, "176_EvroLixWebServices"), port, home);
            try
            {
                string logon = WebServicesSite.Read(WebServicesSite.Send("http://localhost:" + port + "/Handlers/1.0/QueryMetaData.ashx?MetaDataRequest.Logon=" + Uri.EscapeDataString(
                    "{\"Repository\":\"" + name + "\",\"Project\":\"Planning\",\"ReportCatalog\":\"Reports\",\"Authentication\":\"Basic\",\"UserName\":\"alice\",\"Password\":\"secret\"}"), new CookieContainer()));
                Assert.Contains("\"MetaDataResponse.Exception\":{", logon);

                // The login page names the read that failed, and of which repository.
                string login = WebServicesSite.LoginPage("http://localhost:" + port + "/");
                Assert.Contains("The sign-in providers of the repository " + name + " cannot be read.", login);

                // The log router writes its file within seconds; the repository is missing for its own connection's error.
                string log = string.Empty, file = Path.Combine(logs, "EvroLixWebServices.txt");
                // Polls up to 60 times, 500 ms apart, which is about 30 seconds, until the log
                // names the repository.
                for (int i = 0; i < 60 && !log.Contains(name); i++)
                {
                    Thread.Sleep(500);
                    log = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
                }
                // The entry shows the repository message wrapping the connection's exception as
                // its inner exception.
                Assert.Contains("The repository " + name + " is missing. ---> AlnoLix.Tools.DWCoreException", log);
            }
            finally
            {
                WebServicesSite.Stop(host);
                // Removing the registration and saving again leaves the machine configuration as
                // it was before the test.
                configuration.MachineConfiguration.Registrations.Remove(name);
                configuration.MachineConfiguration.Save();
                Directory.Delete(home, true);
            }
        }

        [Fact]
        public void DirectLinkWithABareFlagInItsQueryStringLoadsItsParameters()
        {
            // "Print" has no "=value", so the query string holds it under no key.
            string page = WebServicesSite.Read(WebServicesSite.Send(site.Url + "default.aspx?DirectLink=1&InstanceId=1&ShowLogin=1&Print", new CookieContainer()));
            // A successful load leaves no error-message call in the page and still refers to
            // empty.aspx.
            Assert.DoesNotContain("showErrorMessage", page);
            Assert.Contains("empty.aspx", page);
        }

        [Fact]
        public void ScheduledTasksOfASessionThatIsNotLoggedInAnswerTheUserIsNotLoggedInFault()
        {
            // A SOAP call in a new, cookieless session, so the service sees no logged-in user.
            HttpWebResponse response = WebServicesSite.Send(site.Url + "ScheduledTasksService.svc", new CookieContainer(),
                "http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/GetScheduledTasks",
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><GetScheduledTasks xmlns=\"http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks\"><instanceId>1</instanceId></GetScheduledTasks></s:Body></s:Envelope>");
            string fault = WebServicesSite.Read(response);
            // The fault arrives with status 500, and Send returns it rather than throwing.
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("<UserIsNotLoggedInFault", fault);
        }

        [Fact]
        public void DispatcherSendsANewSessionToTheRunningWebServices()
        {
            // The dispatcher site is copied from its source folder, including the assembly already
            // in its bin folder.
            string source = Path.Combine(WebServicesSite.Root, "018_EvroLix");
            string dispatcher = Path.Combine(Path.GetTempPath(), "WebServiceDispatcher." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dispatcher, "bin"));
            Directory.CreateDirectory(Path.Combine(dispatcher, "App_GlobalResources"));
            foreach (string file in new[] { "Global.asax", "Default.aspx", "Web.config", "App_GlobalResources/Strings.resx", "bin/EvroLix.WebServiceDispatcher.dll" })
            {
                File.Copy(Path.Combine(source, file), Path.Combine(dispatcher, file));
            }
            // The node list names the fixture's running site, with a 20000 ms request timeout.
            File.WriteAllText(Path.Combine(dispatcher, "ServerNodes.xml"), "<servernodes><nodename requestTimeoutMS=\"20000\">" + site.Url + "</nodename></servernodes>");
            int port = WebServicesSite.FreePort();
            Process host = WebServicesSite.Serve(dispatcher, port);
            try
            {
                HttpWebResponse dispatched = WebServicesSite.Send("http://localhost:" + port + "/Default.aspx", new CookieContainer());
                Assert.Equal(HttpStatusCode.Found, dispatched.StatusCode);
                // The new session is redirected to the fixture site's default.aspx with the
                // isDispatched flag.
                Assert.Equal(site.Url + "default.aspx?isDispatched", dispatched.Headers["Location"]);
            }
            finally
            {
                WebServicesSite.Stop(host);
                Directory.Delete(dispatcher, true);
            }
        }
    }
}
