/*
 * Routes trace lines to a LogFileWriter and keeps its four settings plus the inherited Enabled
 * flag in step with an XML section. Every access to the LogFileWriter is under a lock on this
 * object, so writes from several threads do not interleave. Each setter raises OnSettingsChanged
 * only when the value really changes, so reloading identical settings raises no change.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Ixritra.PM.IO;

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// File writer used by DetailedTraceListener: writes each trace line to a
	/// LogFileWriter, which rolls over to numbered files at a size limit.
	/// </summary>
	public class DetailedTraceFileWriter : DetailedTraceWriter
	{
		private const string TraceFileWriterSectionElementName = "DetailedTraceFileWriter";
		private const string EnabledElementName = "Enabled";
		private const string BaseFileNameElementName = "BaseFileName";
		private const string CloseAfterEachWriteElementName = "CloseAfterEachWrite";
		private const string FileSizeLimitKBElementName = "FileSizeLimitKB";
		private const string OldFilesToKeepElementName = "OldFilesToKeep";

		/// <summary>
		/// Built with fixed defaults that stay in effect until a setter or SetSettings replaces
		/// them.
		/// </summary>
		private LogFileWriter _logFileWriter = new LogFileWriter(@"C:\Dorveren_Trace.log", true, 1000, 5);

		public string BaseFileName
		{
			get { lock(this) { return _logFileWriter.BaseFileName; } }
			set
			{
				lock(this)
				{
					// Comparing first means assigning the current value neither touches the writer
					// nor raises OnSettingsChanged.
					if(_logFileWriter.BaseFileName != value)
					{
						_logFileWriter.BaseFileName = value;
						OnSettingsChanged();
					}
				}
			}
		}

		public bool CloseAfterEachWrite
		{
			get { lock(this) { return _logFileWriter.CloseAfterEachWrite; } }
			set
			{
				lock(this)
				{
					if(_logFileWriter.CloseAfterEachWrite != value)
					{
						_logFileWriter.CloseAfterEachWrite = value;
						OnSettingsChanged();
					}
				}
			}
		}

		public int FileSizeLimitKB
		{
			get { lock(this) { return _logFileWriter.FileSizeLimitKB; } }
			set
			{
				lock(this)
				{
					if(_logFileWriter.FileSizeLimitKB != value)
					{
						_logFileWriter.FileSizeLimitKB = value;
						OnSettingsChanged();
					}
				}
			}
		}

		public int OldFilesToKeep
		{
			get { lock(this) { return _logFileWriter.OldFilesToKeep; } }
			set
			{
				lock(this)
				{
					if(_logFileWriter.OldFilesToKeep != value)
					{
						_logFileWriter.OldFilesToKeep = value;
						OnSettingsChanged();
					}
				}
			}
		}

		public override void WriteLine(string message, DetailedTraceData detailedTraceData)
		{
			// Enabled is checked outside the lock, so a disabled writer drops lines without
			// waiting on it.
			if(!Enabled)
			{
				return;
			}
			lock(this)
			{
				_logFileWriter.WriteLine(message);
			}
		}

		public override void Flush()
		{
			// Flush and Close ignore Enabled, so a writer disabled after writing can still be
			// flushed and closed.
			lock(this)
			{
				_logFileWriter.Flush();
			}
		}

		public override void Close()
		{
			lock(this)
			{
				_logFileWriter.Close();
			}
		}

		public override string GetSettings()
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter encodedOut = new XmlTextWriter(stringWriter);
			encodedOut.Formatting = Formatting.Indented;
			encodedOut.WriteStartElement(TraceFileWriterSectionElementName);
			encodedOut.WriteElementString(EnabledElementName, Enabled.ToString());
			encodedOut.WriteElementString(BaseFileNameElementName, BaseFileName);
			encodedOut.WriteElementString(CloseAfterEachWriteElementName, CloseAfterEachWrite.ToString());
			encodedOut.WriteElementString(FileSizeLimitKBElementName, FileSizeLimitKB.ToString());
			encodedOut.WriteElementString(OldFilesToKeepElementName, OldFilesToKeep.ToString());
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
			// Elements are read relative to the section, which // finds at any depth; a document
			// without the section changes nothing.
			XPathNavigator section = navigator.SelectSingleNode("//" + TraceFileWriterSectionElementName);
			if(section == null)
			{
				return;
			}
			// Each missing element leaves its setting as it was. Settings holding only
			// FileSizeLimitKB with 2000 change just that limit and raise one OnSettingsChanged, or
			// none if it was already 2000.
			XPathNavigator node = section.SelectSingleNode(EnabledElementName);
			if(node != null)
			{
				Enabled = System.Convert.ToBoolean(node.Value);
			}
			node = section.SelectSingleNode(BaseFileNameElementName);
			if(node != null)
			{
				BaseFileName = node.Value;
			}
			node = section.SelectSingleNode(CloseAfterEachWriteElementName);
			if(node != null)
			{
				CloseAfterEachWrite = System.Convert.ToBoolean(node.Value);
			}
			node = section.SelectSingleNode(FileSizeLimitKBElementName);
			if(node != null)
			{
				// Convert.ToInt32 throws FormatException on non-numeric text, and the settings
				// read before it in this method have already been applied by then.
				FileSizeLimitKB = System.Convert.ToInt32(node.Value);
			}
			node = section.SelectSingleNode(OldFilesToKeepElementName);
			if(node != null)
			{
				OldFilesToKeep = System.Convert.ToInt32(node.Value);
			}
		}
	}
}
