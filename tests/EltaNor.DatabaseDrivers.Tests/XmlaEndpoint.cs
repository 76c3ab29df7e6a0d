using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace DatabaseDriversTests
{
	// A local address that answers as an XMLA endpoint would: each Discover with the rowset the
	// test gives for its request type, each Execute with the result the test gives for its
	// statement (else an empty one), and a BeginSession with a new session id. Every request it receives is kept for the test to read back.
	internal sealed class XmlaEndpoint : IDisposable
	{
		public const string Xmla = "urn:schemas-microsoft-com:xml-analysis";
		private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";

		private readonly HttpListener listener = new HttpListener();
		private readonly Dictionary<string, string> rowsets;
		private readonly Thread thread;
		public readonly List<XmlDocument> Requests = new List<XmlDocument>();

		public XmlaEndpoint(Dictionary<string, string> rowsets)
		{
			this.rowsets = rowsets;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://localhost:" + port + "/xmla/";
			listener.Prefixes.Add(Url);
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		public string Url { get; private set; }

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }

				XmlDocument request = new XmlDocument();
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					request.LoadXml(reader.ReadToEnd());
				lock (Requests)
					Requests.Add(request);

				XmlNamespaceManager ns = Namespaces(request);
				XmlElement body = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", ns);
				string header = request.SelectSingleNode("/s:Envelope/s:Header/x:BeginSession", ns) != null
					? "<Session xmlns=\"" + Xmla + "\" SessionId=\"S1\"/>" : "";
				string answer;
				if (body.LocalName == "Discover")
				{
					string rowset;
					rowsets.TryGetValue(body.SelectSingleNode("x:RequestType", ns).InnerText, out rowset);
					answer = "<DiscoverResponse xmlns=\"" + Xmla + "\"><return>" + rowset + "</return></DiscoverResponse>";
				}
				else
				{
					// A statement the test gives a result for gets that result.
					XmlNode statement = body.SelectSingleNode("x:Command/x:Statement", ns);
					string result;
					if (statement == null || !rowsets.TryGetValue(statement.InnerText, out result))
						result = "<root xmlns=\"" + Xmla + ":empty\"/>";
					answer = "<ExecuteResponse xmlns=\"" + Xmla + "\"><return>" + result + "</return></ExecuteResponse>";
				}
				byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Header>"
					+ header + "</soap:Header><soap:Body>" + answer + "</soap:Body></soap:Envelope>");
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public static XmlNamespaceManager Namespaces(XmlDocument document)
		{
			XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
			ns.AddNamespace("s", Soap);
			ns.AddNamespace("x", Xmla);
			return ns;
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
