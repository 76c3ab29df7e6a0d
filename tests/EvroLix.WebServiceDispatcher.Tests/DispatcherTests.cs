/*
 * Tests the dispatcher that sends new sessions to one of several server nodes, with HttpListener
 * threads acting as the nodes and answering the session-count SOAP call with a fixed number. One
 * test runs the dispatcher site in a separate host process, follows a cookieless request to its
 * redirect, then closes the node and checks the fallback page. The other writes a node list and
 * asks ServerNodes directly which node comes next. The helpers build the site folder, pick free
 * ports, wait for the host's first line and send requests without following redirects.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace EvroLix.WebServiceDispatcher.Tests
{
    public class DispatcherTests
    {
        /// <summary>
        /// The test assembly's output folder, from which the host executable and the dispatcher
        /// assembly are taken.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void NewSessionGoesToTheNodeThatAnswersAndToTheUnavailablePageWhenNoNodeIsUp()
        {
            int nodePort = FreePort(), sitePort = FreePort();
            // The site's node list names only this fake node.
            string site = CreateSite("http://localhost:" + nodePort + "/");
            var node = new HttpListener();
            node.Prefixes.Add("http://localhost:" + nodePort + "/");
            node.Start();
            // Incremented on the listener thread with Interlocked and read by the test thread.
            int polls = 0;
            // Answers SessionCount.asmx as the web services' getSessionCount does (SOAP, namespace tempuri.org).
            new Thread(() =>
            {
                try
                {
                    // The loop ends when the listener is closed: GetContext then throws, and the
                    // catches below end the background thread quietly.
                    while (node.IsListening)
                    {
                        HttpListenerContext c = node.GetContext();
                        // Only SessionCount.asmx requests count as polls, but every request gets
                        // the same SOAP answer of three sessions.
                        if (c.Request.Url.AbsolutePath.EndsWith("SessionCount.asmx")) Interlocked.Increment(ref polls);
                        byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                            "<getSessionCountResponse xmlns=\"http://tempuri.org/\"><getSessionCountResult>3</getSessionCountResult></getSessionCountResponse></soap:Body></soap:Envelope>");
                        c.Response.ContentType = "text/xml; charset=utf-8";
                        c.Response.OutputStream.Write(answer, 0, answer.Length);
                        c.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();

            // The host takes the site folder and the port; its first line of output, starting with
            // "Serving", signals that it is ready.
            Process host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "WebSite.Host.exe") + "\" \"" + site + "\" " + sitePort)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            try
            {
                Assert.True(Task(host.StandardOutput.ReadLineAsync()).StartsWith("Serving"));

                HttpWebResponse dispatched = Get(sitePort);
                Assert.Equal(HttpStatusCode.Found, dispatched.StatusCode);
                // The redirect goes to the node's default.aspx with the isDispatched flag added.
                Assert.Equal("http://localhost:" + nodePort + "/default.aspx?isDispatched", dispatched.Headers["Location"]);
                // By this point the dispatcher has asked the node for its session count at least
                // twice.
                Assert.True(polls >= 2);

                // Closing the listener makes the only node unreachable for the next new session.
                node.Close();
                HttpWebResponse unavailable = Get(sitePort);
                // With no node up, the dispatcher serves a notice page with status 200 instead of
                // a redirect.
                Assert.Equal(HttpStatusCode.OK, unavailable.StatusCode);
                string page = new StreamReader(unavailable.GetResponseStream()).ReadToEnd();
                Assert.Contains("At the moment not all web servers are available", page);
                Assert.DoesNotContain("IB_Reload", page);
            }
            finally
            {
                // The host is killed, and a bounded wait follows, before the site folder it serves
                // is deleted.
                host.Kill();
                host.WaitForExit(10000);
                Directory.Delete(site, true);
            }
        }

        [Fact]
        public void NewSessionGoesToANodeWithRoomWhenTheBetterScoredNodeIsOverFull()
        {
            // The first node reports more sessions than its maximum; the second has room but a lower weight per session.
            int fullPort = FreePort(), openPort = FreePort();
            // The first node reports 5 sessions against a maximum of 2; the second reports 3 and
            // has a weight of 10.
            HttpListener full = AnswerSessionCount(fullPort, 5), open = AnswerSessionCount(openPort, 3);
            string folder = Path.Combine(Path.GetTempPath(), "ServerNodes." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "ServerNodes.xml"), "<servernodes>" +
                    "<nodename requestTimeoutMS=\"5000\" maxSessions=\"2\">http://localhost:" + fullPort + "/</nodename>" +
                    "<nodename requestTimeoutMS=\"5000\" weight=\"10\">http://localhost:" + openPort + "/</nodename></servernodes>");
                // ServerNodes is given the folder with a trailing separator, and the node list has
                // just been written there.
                ServerNodes nodes = new ServerNodes(folder + Path.DirectorySeparatorChar);
                // Counts are fetched before the choice; the second node wins even though it is
                // listed second, because the first node's 5 sessions exceed its maximum of 2.
                nodes.retrieveSessionCounts();

                Assert.Equal("http://localhost:" + openPort + "/", nodes.getNextServer());
            }
            finally
            {
                full.Close();
                open.Close();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A node whose SessionCount.asmx answers the given count, as the web services' getSessionCount does.</summary>
        private static HttpListener AnswerSessionCount(int port, int sessions)
        {
            var node = new HttpListener();
            node.Prefixes.Add("http://localhost:" + port + "/");
            node.Start();
            new Thread(() =>
            {
                try
                {
                    while (node.IsListening)
                    {
                        HttpListenerContext c = node.GetContext();
                        byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                            "<getSessionCountResponse xmlns=\"http://tempuri.org/\"><getSessionCountResult>" + sessions + "</getSessionCountResult></getSessionCountResponse></soap:Body></soap:Envelope>");
                        c.Response.ContentType = "text/xml; charset=utf-8";
                        c.Response.OutputStream.Write(answer, 0, answer.Length);
                        c.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            // The caller owns the listener; closing it ends the answering thread.
            return node;
        }

        private static string Task(System.Threading.Tasks.Task<string> line)
        {
            // Waits up to a minute for the host's first line; a null line, meaning the stream
            // ended, becomes empty so that the StartsWith check fails instead of throwing.
            Assert.True(line.Wait(60000), "the host did not start");
            return line.Result ?? string.Empty;
        }

        /// <summary>A new session (no cookie), not following the redirect.</summary>
        private static HttpWebResponse Get(int port)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://localhost:" + port + "/Default.aspx");
            // The tests inspect the redirect itself, so it is not followed.
            request.AllowAutoRedirect = false;
            request.Timeout = 60000;
            try
            {
                // Error statuses raise a WebException that carries the response; the filter below
                // returns that response, while failures with no response still throw.
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                return (HttpWebResponse)e.Response;
            }
        }

        /// <summary>The dispatcher's site (its markup, resources and assembly) with a ServerNodes.xml naming one node.</summary>
        private static string CreateSite(string nodeUrl)
        {
            // The dispatcher's source folder lies four levels above the output folder.
            string source = Path.GetFullPath(Path.Combine(Bin, "../../../../018_EvroLix"));
            string site = Path.Combine(Path.GetTempPath(), "WebServiceDispatcher." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            Directory.CreateDirectory(Path.Combine(site, "App_GlobalResources"));
            // These files, together with the assembly copied into bin, make up the whole site.
            foreach (string file in new[] { "Global.asax", "Default.aspx", "Web.config", "App_GlobalResources/Strings.resx" })
            {
                File.Copy(Path.Combine(source, file), Path.Combine(site, file));
            }
            File.Copy(Path.Combine(Bin, "EvroLix.WebServiceDispatcher.dll"), Path.Combine(site, "bin", "EvroLix.WebServiceDispatcher.dll"));
            // Each node is given a 5000 ms request timeout.
            File.WriteAllText(Path.Combine(site, "ServerNodes.xml"),
                "<servernodes><nodename requestTimeoutMS=\"5000\">" + nodeUrl + "</nodename></servernodes>");
            return site;
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
