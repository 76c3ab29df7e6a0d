/*
 * Buffers top-down spread requests as SpreadDefinition records and sends them in batches of up to
 * BatchSize cells, as one XML document through the MDSCHEMA_XMLREQUEST schema rowset of an
 * AdomdConnection. BeginTopDownSpread opens the connection and creates the queue. Each
 * TopDownSpread call queues a copy of the cell and flushes the queue once it is full.
 * EndTopDownSpread writes what is left and then drops the connection, queue and cube name. Level 0
 * cells become PutCellValue requests and other levels become Splashing requests; error items in
 * the deserialized reply are counted in NumErrors and raised as one ApplicationException.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using Ixritra.PM.Diagnostics;
using System.Globalization;
using Microsoft.AnalysisServices.AdomdClient;
using Ixritra.PM.Planning.Alea;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Ixritra.PM.Planning
{
	public class AleaTopDownSpread : AsTopDownSpread
	{
		/// <summary>
		/// The queue size that triggers a write, and also the queue's initial capacity.
		/// </summary>
		private const int BatchSize = 100;

		#region Variables

		/// <summary>
		/// CreateConnectionString uses this as the Data Source, so it must be set before the
		/// six-argument BeginTopDownSpread is called.
		/// </summary>
		public string AleaXMLAServiceURL;

		/// <summary>
		/// Pending cells not yet sent. It is null before BeginTopDownSpread and after
		/// EndTopDownSpread or CancelTopDownSpread, so TopDownSpread must only run between them.
		/// </summary>
		private List<SpreadDefinition> _writeQueue;

		#endregion

		#region Constructors

		public AleaTopDownSpread() : base() 
		{
		}
		#endregion

		#region TopDown Methods

		/// <summary>
		/// The server argument becomes DataSourceInfo in the connection string, while the Data
		/// Source comes from AleaXMLAServiceURL.
		/// </summary>
		public override void BeginTopDownSpread(string server, string database, string cube, string user, string password, string[] dimensionNames)
		{
			//Alea ConnectionStrings are handled differently
			string connectionString = this.CreateConnectionString(server, database, cube, user, password);
			BeginTopDownSpread(connectionString, cube, dimensionNames);
		}

		/// <summary>
		/// Unlike the base version, this starts no transaction, reads no commit threshold and
		/// builds no unique-name list. Values wait in the queue until WriteBatch sends them.
		/// </summary>
		public override void BeginTopDownSpread(string connectionString, string cube, string[] dimensionNames)
		{
			try
			{
				this._connection = new AdomdConnection(connectionString);

				try
				{
					this._connection.Open();
				}
				catch (AdomdErrorResponseException e)
				{
					TraceFormat.Exception("Error occured to connect to AS database.", e);
					throw;
				}

				_cubeName = cube;
				_writeQueue = new List<SpreadDefinition>(BatchSize);
			}
			catch(Exception e)
			{
				TraceFormat.Exception("Exception occured in BeginTopDownSpread for Alea database", e);
				// Closes a connection that opened before a later step failed, so a failed Begin
				// does not leave the connection open.
				if (this._connection != null && this._connection.State == ConnectionState.Open)
				{
					this._connection.Close();
				}
				throw e;
			}
		}

		public override void TopDownSpread(string[] uniqueMemberIds, double value, int level)
		{
			// The member array is copied, so if the caller later reuses or changes
			// uniqueMemberIds, the queued cell is not altered.
			SpreadDefinition tmp = new SpreadDefinition();
			tmp.Members = new string[uniqueMemberIds.Length];
			uniqueMemberIds.CopyTo(tmp.Members, 0);
			tmp.Value = value;
			tmp.Level = level;

			_writeQueue.Add(tmp);
			// With BatchSize 100, the 100th queued cell sends the batch and empties the queue; a
			// smaller remainder waits for EndTopDownSpread.
			if (_writeQueue.Count >= BatchSize)
				this.WriteBatch();
		}

		private void WriteBatch()
		{
			TraceFormat.Verbose("Begin writing a batch of " + _writeQueue.Count + " values to database.", "TopDownSpread");

			// The en-US number format writes a period as the decimal separator whatever the thread
			// culture is.
			System.Globalization.CultureInfo en_US = new System.Globalization.CultureInfo("en-US");
			// Reset per batch, so NumErrors describes only the most recent batch.
			NumErrors = 0;
			int CellsInThisRequest = _writeQueue.Count;
			StringBuilder xml = new StringBuilder();
			int cellCount;

			try
			{
				xml.Append("<Alea:Document xmlns:Alea=\"http://www.misag.com\">");
				// Each request's RequestID is its index within this batch, from 0 to Count-1.
				for (cellCount = 0; cellCount < _writeQueue.Count; cellCount++)
				    CreateXMLForValue(xml, _writeQueue[cellCount], cellCount, en_US);
				xml.Append("</Alea:Document>");
			}
			catch
			{
				NumErrors = CellsInThisRequest;
				throw;
			}
			finally
			{
				// The queue is cleared even when building the XML fails, so those cells are not
				// retried in a later batch.
				_writeQueue.Clear();
			}

			AdomdRestrictionCollection restrictions = new AdomdRestrictionCollection();
    		restrictions.Add("XML", xml.ToString());													
			// The whole document is passed as the XML restriction; the reply text is read from the
			// first column of the first row.
			DataSet dataSet = _connection.GetSchemaDataSet("MDSCHEMA_XMLREQUEST", restrictions);
			string XMLResult = string.Empty;
			if (dataSet != null 
				&& dataSet.Tables.Count > 0
				&& dataSet.Tables[0].Rows.Count > 0)
			{
				XMLResult = dataSet.Tables[0].Rows[0][0].ToString();
			}

			StringReader reader;
			reader = new StringReader(XMLResult);
			Alea.DocumentType Response = new DocumentType();
			XmlSerializer serializer = new XmlSerializer(typeof(Alea.DocumentType));
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// DTDs are ignored and no resolver is set, so the reply is parsed without fetching
			// external entities.
			readerSettings.DtdProcessing = DtdProcessing.Ignore;
			readerSettings.XmlResolver = null;
			XmlReader xmlReader = XmlReader.Create(reader, readerSettings);
			Response = (Alea.DocumentType) serializer.Deserialize(xmlReader);
			xmlReader.Close();
			reader.Close();
			TraceFormat.Verbose("Done parsing response.", "TopDownSpread");
			
			string errorMessage = String.Empty;
			// Each ErrorType item adds one error, and only the first one sets the message. Each
			// ReturnType with an ErrorID also adds one but overwrites the message, so the last
			// such ID is reported.
			foreach (RequestType responseRequest in Response.Request)
			{
				for (int subCounter = 0; subCounter < responseRequest.Items.Length; subCounter++)
				{					
					// if this is a request error -- count the misses
					if (responseRequest.Items[subCounter] is Alea.ErrorType)
					{
						NumErrors++;
						if (errorMessage == String.Empty)
						{
							Alea.ErrorType err = (Alea.ErrorType)responseRequest.Items[subCounter];
							errorMessage = "Error saving value.  ErrorID=" + err.ErrorID;
						}
					}
					else if (responseRequest.Items[subCounter] is ReturnType)
					{
						ReturnType ret = (ReturnType)responseRequest.Items[subCounter];
						if (!String.IsNullOrEmpty(ret.ErrorID))
						{
							errorMessage = "Error saving values.  ErrorID=" + ret.ErrorID;
							NumErrors++;
							
							// a single return item in error means the whole request failed
							if(responseRequest.Items.Length == 1)
							{
								// For example, in a batch of 100 cells, a request whose only item
								// is a failed ReturnType sets NumErrors to 100.
								NumErrors = CellsInThisRequest;							
							}

						}
					}
				}
			}

			// The queue has already been cleared, so cells in a failed batch are not resent.
			if(NumErrors > 0)
				throw new ApplicationException(errorMessage);

			TraceFormat.Verbose("Done processing response.", "TopDownSpread");
		}
		
        private void CreateXMLForValue(StringBuilder xml, SpreadDefinition cell, int cellCount, CultureInfo cultureInfo)
		{
			// Builds one Request element for a cell; a non-zero Level wraps the coordinates and
			// value in a Splashing element.
			xml.AppendFormat("<Alea:Request RequestID=\"{0}\" Class=\"Cube\" ", cellCount);

			if (cell.Level == 0)
				xml.Append("Method=\"PutCellValue\">");
			else
			{
				xml.Append("Method=\"Splashing\">");
				// Splashing uses fixed settings: no rounding, six decimal places, no error
				// correction and no undo.
				xml.Append("<Alea:Splashing AllocationMode=\"Weighted or equal\" Rounding=\"false\" DecimalPlaces=\"6\" ErrorCorrection=\"false\" Undo=\"false\">");
			}

			xml.AppendFormat("<Alea:CellCoordinates Cube=\"{0}\" ", _cubeName);
			if (cell.Level != 0)
				xml.Append("Purpose=\"Target\"");
			// With no arguments this appends only the closing bracket of the CellCoordinates tag.
			xml.AppendFormat(">", new object[0]);

			foreach (string member in cell.Members)
			{
				xml.Append("<Alea:Member Name=\"");
				xml.Append(EncodeMemberName(member));
				xml.Append("\"/>");
			}

			xml.Append("</Alea:CellCoordinates>");
			xml.Append("<Alea:Value>");
			// Uses the "G" format of the given culture, so 1234.5 is written as 1234.5 with no
			// group separator.
			xml.Append(cell.Value.ToString(cultureInfo.NumberFormat));
			xml.Append("</Alea:Value>");

			if (cell.Level != 0)
			{
				xml.Append("</Alea:Splashing>");
			}
			xml.Append("</Alea:Request>");
		}

		/// <summary>
		/// Escapes the five XML special characters. The ampersand is replaced first so the
		/// ampersands of the later entities are not escaped again; for example, A&amp;B&lt;C
		/// becomes A&amp;amp;B&amp;lt;C.
		/// </summary>
		private string EncodeMemberName(string member)
		{
			member = member.Replace("&", "&amp;");
			member = member.Replace("\"", "&quot;");
			member = member.Replace("'", "&apos;");
			member = member.Replace("<", "&lt;");
			member = member.Replace(">", "&gt;");

			return member;
		}

		public override void EndTopDownSpread()
		{
			EndTopDownSpread(true);
		}

		public void EndTopDownSpread(bool writeRemainingValues)
		{
			try
			{
				// These guards let End run after a failed Begin or a second time without throwing.
				if (writeRemainingValues && this._writeQueue != null && this._writeQueue.Count > 0)
					this.WriteBatch();
			}
			finally
			{
				// Runs even when the final WriteBatch throws, so the caller gets the error and the
				// connection is still released.
				if (this._connection != null && this._connection.State == ConnectionState.Open)
					this._connection.Close();

				this._connection = null;
				this._cubeName = null;
				this._writeQueue = null;
			}
		}

		public override void CancelTopDownSpread()
		{
			// Cancelling releases everything without sending the cells still queued.
			EndTopDownSpread(false);
		}
		#endregion

		#region Connection String

		/// <summary>
		/// For example, URL u, database D, user U, no password and server S give "Data
		/// Source=u;Catalog=D;User ID=U;DataSourceInfo=S;", plus "SSPI=Kerberos;" when the registry
		/// enables it. GetUseKerberosSetting throws if its registry key is missing.
		/// </summary>
		private string CreateConnectionString(string server, string database, string cube, string user, string password)
		{
			//get the connection string for Alea server
			string connectionString;
		
			connectionString = "Data Source=" + AleaXMLAServiceURL+";";

			if (!string.IsNullOrEmpty(database))
				connectionString = connectionString + "Catalog=" + database + ";";

			if (!string.IsNullOrEmpty(user))
				connectionString = connectionString + "User ID="+ user + ";"; 

			if (!string.IsNullOrEmpty(password))
				connectionString = connectionString + "PWD=" + password + ";";

			if (!string.IsNullOrEmpty(server))
				connectionString = connectionString + "DataSourceInfo=" + server + ";";

			if (GetUseKerberosSetting() == true)
			{
				connectionString += "SSPI=Kerberos;";
			}

			return connectionString;
		}
		#endregion

		#region Private Classes

		/// <summary>
		/// Level 0 writes a single cell and any other value splashes; a new instance starts at -1.
		/// </summary>
		protected class SpreadDefinition
		{
			public string[] Members;
			public double Value;
			public int Level = -1;
		}

		#endregion
	}
}
