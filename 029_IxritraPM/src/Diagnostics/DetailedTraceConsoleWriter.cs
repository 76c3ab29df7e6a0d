/*
 * Sends trace lines to standard output while the inherited Enabled flag is on, and saves or
 * restores that flag as a small XML fragment.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// Console writer used by DetailedTraceListener: writes each trace line to the console.
	/// </summary>
	public class DetailedTraceConsoleWriter : DetailedTraceWriter
	{
		private const string TraceConsoleWriterSectionElementName = "DetailedTraceConsoleWriter";
		private const string EnabledElementName = "Enabled";

		/// <summary>
		/// The trace data is not used; only the formatted message is printed.
		/// </summary>
		public override void WriteLine(string message, DetailedTraceData detailedTraceData)
		{
			if(!Enabled)
			{
				return;
			}
			Console.WriteLine(message);
		}

		public override void Flush()
		{
			if(Enabled)
			{
				Console.Out.Flush();
			}
		}

		/// <summary>
		/// Empty because the writer does not own the console stream.
		/// </summary>
		public override void Close()
		{
		}

		public override string GetSettings()
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter encodedOut = new XmlTextWriter(stringWriter);
			encodedOut.Formatting = Formatting.Indented;
			encodedOut.WriteStartElement(TraceConsoleWriterSectionElementName);
			// Written as True or False, which Convert.ToBoolean reads back ignoring case.
			encodedOut.WriteElementString(EnabledElementName, Enabled.ToString());
			encodedOut.WriteEndElement();
			encodedOut.Close();
			return stringWriter.ToString();
		}

		public override void SetSettings(string settings)
		{
			if((null == settings) || (String.Empty == settings))
			{
				return;
			}
			XPathNavigator navigator = new XPathDocument(new StringReader(settings)).CreateNavigator();
			// The leading // finds the section at any depth, so this fragment can sit inside a
			// larger settings document.
			XPathNavigator enabled = navigator.SelectSingleNode(
				"//" + TraceConsoleWriterSectionElementName + "/" + EnabledElementName);
			if(enabled != null)
			{
				Enabled = System.Convert.ToBoolean(enabled.Value);
			}
		}
	}
}
