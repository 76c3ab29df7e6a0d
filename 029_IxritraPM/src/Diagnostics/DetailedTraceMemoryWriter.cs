/*
 * Keeps recent trace lines in a bounded in-memory buffer and copies them to a file when a line
 * arrives whose category is one of the dump categories. WriteLine builds the buffer on first use:
 * a StreamWriter over a CircularStream over a MemoryStream. It writes the line and, on a match,
 * calls DumpMemoryBuffer, which flushes, reads the buffer from the start, appends it to
 * DumpFileName and clears it. Settings move as an XML fragment: GetSettings writes it and
 * SetSettings reads it back. In SetSettings, Enabled, DumpFileName and BufferSizeKB pass through
 * their validating setters.
 */
#region using

using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Ixritra.PM.IO;

#endregion // using

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// Memory writer used by DetailedTraceListener.
	/// The main purpose of this trace writer is to dump the
	/// contents of the internal memory buffer when a category
	/// of interest is encounterred.
	/// </summary>
	public class DetailedTraceMemoryWriter : DetailedTraceWriter
	{
		#region Constants

		/// <summary>
		/// Element names shared by GetSettings and SetSettings; renaming one changes the XML both
		/// sides use, and fragments saved earlier stop being recognised.
		/// </summary>
		private const string TraceMemoryWriterSectionElementName = 
			"DetailedTraceMemoryWriter";
		private const string EnabledElementName = "Enabled";
		private const string BufferSizeKBElementName = "BufferSizeKB";
		private const string DumpFileNameElementName = "DumpFileName";
		private const string DumpCategoriesElementName = "DumpCategories";
		private const string CategoryElementName = "Category";
		#endregion // Constants

		#region Fields
		/// <summary>
		/// Stays null until the first enabled WriteLine, and every member that reads it treats null
		/// as an empty buffer with nothing to flush, close or dump.
		/// </summary>
		private StreamWriter _memoryStream;
		#endregion // Fields
	
		#region Settings Properties

		/// <summary>
		/// Size of the memory tracing buffer in kilobytes.
		/// </summary>
		/// <remarks>
		/// This value is always in kilobytes. It will be 
		/// converted to bytes when configuring the internal
		/// buffer.
		/// </remarks>
		public int BufferSizeKB
		{
			get 
			{
				lock(this)
				{
					return _bufferSizeKB; 
				}
			}
			set 
			{
				// Validate input
				lock(this)
				{
					// Zero and negative sizes are rejected before any state changes.
					if(value < 1)
					{
						throw new ArgumentOutOfRangeException(
							"value", value, 
							"The memory buffer size cannot be 0 or less than 0.");
					}

					// Assigning the current value again does nothing, so OnSettingsChanged fires
					// only on a real change.
					if(_bufferSizeKB != value)
					{
						_bufferSizeKB = value;

						// Check if we need to clear the contents of
						// the current buffer
						if(_memoryStream != null)
						{
							Stream internalStream = 
								_memoryStream.BaseStream;
							CircularStream circularStream = 
								(CircularStream)internalStream;
							if(_bufferSizeKB != circularStream.MaxLength)
							{
								circularStream.SetLength(
									Convert.KB2B(_bufferSizeKB));
							}
						}

						OnSettingsChanged();

					} // if(_bufferSizeKB != value)

				} // lock(this)

			} // set BufferSizeKB
		}

		/// <summary>
		/// Name of the file containing the contents of the memory
		/// buffer that can be dumped.
		/// </summary>
		public string DumpFileName
		{
			get 
			{
				lock(this)
				{
					return _dumpFileName; 
			
				} // lock(this)

			}
			set 
			{
				// Validate input
				lock(this)
				{
					// Null and empty names are refused, so DumpMemoryBuffer is always given a
					// non-empty path to open.
					if(null == value)
					{
						throw new ArgumentNullException("value");
					}

					if(String.Empty == value)
					{
						throw new ArgumentException(
							"DumpFileName cannot be an empty string.", "value");
					}

					if(_dumpFileName != value)
					{
						_dumpFileName = value;

						OnSettingsChanged();

					} // if(_dumpFileName != value)
	
				} // lock(this)

			} // set DumpFileName
		}

		/// <summary>
		/// Hashtable of categories which when encountered 
		/// causes the contents of this trace writer's 
		/// in memory buffer to be dumped into the 
		/// DumpFileName.
		/// </summary>
		public Hashtable DumpCategories
		{
			get 
			{
				lock(this)
				{
					// Returns the live table rather than a copy, so adding or removing keys
					// through it changes which categories trigger a dump at once, without
					// OnSettingsChanged.
					return _dumpCategories; 
				}
			}
			set 
			{
				// Validate input
				lock(this)
				{
					if(null == value)
					{
						throw new ArgumentNullException("value");
					}

					// The comparison is by reference, so a different table holding the same keys
					// still counts as a change.
					if(_dumpCategories != value)
					{
						_dumpCategories = value;
						OnSettingsChanged();

					} // if(_dumpCategories != value)

				} // lock(this)

			} // set DumpCategories
		}

		#endregion // Settings Properties

		#region Overrides of DetailedTraceWriter

		/// <summary>
		/// Write the line into the internal memory buffer.
		/// </summary>
		/// <param name="message"> Message to be written into in memory buffer. </param>
		/// <param name="detailedTraceData"> 
		/// DetailedTraceData to determine whether we need to dump 
		/// contents of the memory buffer.
		/// </param>
		/// <remarks>
		/// If categories for the detailedTraceData match the 
		/// categories of interest, then, 
		/// the contents of the memory buffer is writen 
		/// into a disk file. 
		/// </remarks>
		public override void WriteLine(
			string message, DetailedTraceData detailedTraceData)
		{
			// A disabled writer drops the line and never creates the buffer.
			if(!Enabled)
			{
				return;
			}

			if(null == _memoryStream)
			{
				_memoryStream = CreateMemoryBuffer();
			}

			// The line is written before the category test, so a line that triggers a dump is the
			// last line of the dumped text.
			_memoryStream.WriteLine(message);

			// Only the keys matter; values are ignored. Hashtable.Contains throws
			// ArgumentNullException for a null category.
			if(_dumpCategories.Contains(detailedTraceData.Category))
			{
				DumpMemoryBuffer();
			}
		}


		public override void Flush()
		{
			// Flush and Close do nothing when disabled or before the first write, because no
			// writer exists yet.
			if(!Enabled)
			{
				return;
			}

			if(null == _memoryStream)
			{
				return;
			}


			_memoryStream.Flush();

		}


		public override void Close()
		{
			if(!Enabled)
			{
				return;
			}

			if(null == _memoryStream)
			{
				return;
			}


			// Closing the StreamWriter also closes the CircularStream beneath it.
			_memoryStream.Close();
		}

		

		public override string GetSettings()
		{
			// Produces a fragment like
			// <DetailedTraceMemoryWriter><Enabled>True</Enabled><DumpFileName>…</DumpFileName><BufferSizeKB>1000</BufferSizeKB><DumpCategories><Category>…</Category></DumpCategories></DetailedTraceMemoryWriter>,
			// indented.
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter encodedOut = new XmlTextWriter(stringWriter);
			encodedOut.Formatting = Formatting.Indented;

			encodedOut.WriteStartElement(TraceMemoryWriterSectionElementName);
			// bool.ToString gives True or False, which System.Convert.ToBoolean in SetSettings
			// reads back.
			encodedOut.WriteElementString(
				EnabledElementName, Enabled.ToString());

			encodedOut.WriteElementString(DumpFileNameElementName, DumpFileName);
			encodedOut.WriteElementString(
				BufferSizeKBElementName, BufferSizeKB.ToString());

			encodedOut.WriteStartElement(DumpCategoriesElementName);
			// Each category key becomes one Category element; Hashtable order is undefined, so the
			// element order may differ between calls.
			IDictionaryEnumerator enumerator = 
				_dumpCategories.GetEnumerator();
			while(enumerator.MoveNext())
			{
				encodedOut.WriteElementString(
					CategoryElementName, 
					enumerator.Key.ToString());
			}
			encodedOut.WriteEndElement();
			encodedOut.WriteEndElement();

			// Closing the XmlTextWriter ends the open elements and flushes everything into the
			// StringWriter before its text is taken.
			encodedOut.Close();
			
			string result = stringWriter.ToString();
			return result;
		}

		public override void SetSettings(string settings)
		{
			// Null or empty settings leave every current value unchanged.
			if((null == settings) || (String.Empty == settings))
			{
				return;
			}

			StringReader stringReader = new StringReader(settings);
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// DTDs are refused and no resolver is set, so the fragment cannot pull in external
			// entities or files.
			readerSettings.DtdProcessing = DtdProcessing.Prohibit;
			readerSettings.XmlResolver = null;
			XPathDocument xpathDoc = new XPathDocument(XmlReader.Create(stringReader, readerSettings));
			XPathNavigator navigator = xpathDoc.CreateNavigator();
			XPathNodeIterator xpathIterator = null;
			// The // path finds the section at any depth; only the first match is read, and with
			// no match nothing changes.
			XPathNodeIterator nodesIterator = navigator.Select(
				"//" + TraceMemoryWriterSectionElementName);
			if(nodesIterator.Count > 0)
			{
				nodesIterator.MoveNext();
				xpathIterator = 
					nodesIterator.Current.Select(EnabledElementName);
				// Each child element is optional, and a missing one keeps the current value.
				if(xpathIterator.Count > 0)
				{
					xpathIterator.MoveNext();
					Enabled = System.Convert.ToBoolean(xpathIterator.Current.Value);
				}

				xpathIterator =
					nodesIterator.Current.Select(DumpFileNameElementName);
				if(xpathIterator.Count > 0)
				{
					xpathIterator.MoveNext();
					DumpFileName = xpathIterator.Current.Value.ToString();
				}

				xpathIterator = nodesIterator.Current.Select(
					BufferSizeKBElementName);
				if(xpathIterator.Count > 0)
				{
					xpathIterator.MoveNext();
					// The value goes through the BufferSizeKB setter, so 0 throws
					// ArgumentOutOfRangeException and non-numeric text throws FormatException from
					// System.Convert.
					BufferSizeKB = System.Convert.ToInt32(xpathIterator.Current.Value);
				}

				XPathNodeIterator categoriesIterator = 
					nodesIterator.Current.Select(DumpCategoriesElementName);
				// Categories are replaced only when a DumpCategories element is present; an empty
				// element clears them all.
				if(categoriesIterator.Count > 0)
				{
					categoriesIterator.MoveNext();

					// If we are setting this up, it better be 
					// empty since the default is empty.
					_dumpCategories.Clear();

					xpathIterator = 
						categoriesIterator.Current.Select(CategoryElementName);
					while(xpathIterator.MoveNext())
					{
						// Each Category text becomes a key with a null value, and repeated names
						// collapse into one key. The table is changed in place, not through the
						// DumpCategories setter, so no OnSettingsChanged is raised for categories.
						_dumpCategories[xpathIterator.Current.Value] = null;
					}
				} // if(categoriesIterator != null)

			} // if(nodesIterator != null)

			
		} // SetSettings

		#endregion // Overrides of DetailedTraceWriter

		#region Public Interface

		/// <summary>
		/// Writes the contents of the internal
		/// memory buffer into a disk file.
		/// </summary>
		public void DumpMemoryBuffer()
		{
			// Nothing has been written yet, so there is nothing to dump.
			if(null == _memoryStream)
			{
				return;
			}

			// Pushes characters held in the StreamWriter into the circular stream so the reader
			// sees them; this is the overridden Flush, which does nothing while Enabled is false.
			Flush();

			Stream internalStream = 
				_memoryStream.BaseStream;
			CircularStream circularStream = 
				(CircularStream)internalStream;
			StreamReader reader = 
				new StreamReader(circularStream);

			// The reader has not read anything yet, so seeking the shared stream here makes it
			// start at the beginning of the buffer.
			circularStream.Seek(0, SeekOrigin.Begin);

			// Append mode creates the file if it is missing and otherwise adds after earlier
			// dumps.
			FileStream fs = 
				new FileStream(DumpFileName, FileMode.Append, FileAccess.Write);

			StreamWriter sw = new StreamWriter(fs);

			String line = reader.ReadLine();
			while(line != null) 
			{
				sw.WriteLine(line);
				line = reader.ReadLine();
			}

			sw.Flush();
			sw.Close();

			// Clearing after the copy means each dump holds only the lines written since the
			// previous one.
			circularStream.Clear();
		}

		/// <summary>
		/// Returns the contents of the memory buffer as string.
		/// </summary>
		/// <returns>
		/// Contents of the memory buffer. If the buffer is empty, 
		/// returns String.Empty. 
		/// </returns>
		public string GetBufferContents()
		{
			if(null == _memoryStream)
			{
				return System.String.Empty;
			}

			Stream internalStream = 
				_memoryStream.BaseStream;
			CircularStream circularStream = 
				(CircularStream)internalStream;
			StreamReader reader = 
				new StreamReader(circularStream);

			// Flushes the writer directly rather than through Flush, so pending text is included
			// even while Enabled is false. The buffer is read but not cleared.
			_memoryStream.Flush();

			// Reset the pointer for proper reads
			circularStream.Seek(0, SeekOrigin.Begin);

			string bufferData = reader.ReadToEnd();
			return bufferData;
		}

		/// <summary>
		/// Returns a stream containing the memory buffer.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This function is used by DetailedTraceListener.VerifySettings()
		/// to reset the location of the file string to the end of the stream
		/// during setup.
		/// </para>
		/// <para>
		/// I do not think it should be used for otherwise except for maybe
		/// doing the aforementioned plus setting the length to 0 maybe.
		/// </para>
		/// </remarks>
		/// <returns> 
		/// Stream containing the memory buffer.
		/// A null reference is returned if the memory buffer
		/// has not been initialized.
		/// </returns>

		public Stream GetTraceMemoryStream()
		{
			// Returns the CircularStream that the writer itself uses, so seeking or resizing it
			// affects later writes and dumps; null before the first enabled WriteLine.
			if(null == _memoryStream)
			{
				return null;
			}

			return _memoryStream.BaseStream;
		}

		#endregion // Public Interface

		#region Private Members

		/// <summary>
		/// Size of the internal memory buffer.
		/// </summary>
		private int _bufferSizeKB = 1000;

		/// <summary>
		/// Name of the file containing contents of the memory buffer
		/// when it is dumped.
		/// </summary>
		private string _dumpFileName = @"C:\Dorveren_Memory.log";

		/// <summary>
		/// Hashtable containing the category names of interest.
		/// When a category of interest is encounterred, the
		/// contents of the memory array are dumped into a file.
		/// </summary>
		private Hashtable _dumpCategories = new Hashtable();

		/// <summary>
		/// Create an in memory buffer to write trace data.
		/// </summary>
		/// <returns> 
		/// A StreamWriter containing the handle to the memory 
		/// stream for tracing.
		/// </returns>
		private StreamWriter CreateMemoryBuffer()
		{
			// The MemoryStream is wrapped by a CircularStream capped at KB2B of the current size;
			// the returned writer holds the only reference, and later access goes through its
			// BaseStream.
			MemoryStream memoryStream = new MemoryStream();

			CircularStream circularStream =
				new CircularStream(memoryStream, Convert.KB2B(_bufferSizeKB));

			StreamWriter sw = new StreamWriter(circularStream);
			return sw;
		}

		#endregion // private Members
	
	}

}
