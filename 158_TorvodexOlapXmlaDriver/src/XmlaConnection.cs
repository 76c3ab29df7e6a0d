/*
 * Implements an XMLA connection to an OLAP server that discovers data sources and catalogs, opens
 * a session on one catalog, reads schema rowsets and MDX results, and writes cell values, notes
 * and member attributes back. Connect first lists catalogs through a separate throwaway
 * XmlaConnection and picks the one matching the initial catalog. It then builds the Connection,
 * points the XmlaProxy at it, registers with the driver's certificate validator, optionally opens
 * a bridge, begins a session and discovers the server version. Every request goes through a
 * DiscoverRequest or ExecuteRequest sharing the proxy and connection, and records its errors
 * through SetLastError, which the success checks read right after. The query and write methods
 * rely on SetDatabaseDescriptor having run, since they read _descriptor and reuse the shared
 * _builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Xml;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.MemberInfo;
using EltaNor.DatabaseInterfaces.MdxGenerator;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseInterfaces.Xmla;

namespace Torvodex.Olap.XmlaDriver
{
	internal class XmlaConnection : IXmlaConnection
	{
		#region Fields

		/// <summary>
		/// Set by SetDatabaseDescriptor; its Provider, Version and IsSAP choose the write-back
		/// syntax, the bracket handling of hierarchy names and the parser mode, so the query and
		/// write methods need it set first.
		/// </summary>
		private DatabaseDescriptor _descriptor;

		/// <summary>
		/// Transport for every request; its Url, credentials and ConnectionGroupName are
		/// overwritten on each Connect and on each catalog discovery.
		/// </summary>
		private XmlaProxy m_proxy;
		/// <summary>
		/// Non-null means connected (see IsConnected); Connect returns at once while it is set, and
		/// Disconnect clears it.
		/// </summary>
		private Connection m_connection;

		/// <summary>
		/// Holds the errors of the latest request only, because each request method replaces it
		/// through SetLastError; null means that request succeeded.
		/// </summary>
		private ArrayList m_LastError = null;

		/// <summary>
		/// True only between a successful BEGIN TRANSACTION and a successful commit or rollback.
		/// </summary>
		private bool m_transaction = false;
		private IXmlaConnectionBridge m_bridge = null;
		/// <summary>
		/// Records whether m_bridge.Connect succeeded, so Disconnect calls m_bridge.Disconnect only
		/// on a bridge that was actually opened.
		/// </summary>
		private bool m_bridgeConnected;

		/// <summary>
		/// Shared MDX builder, recreated by SetDatabaseDescriptor; each use starts with Reset, so
		/// two interleaved calls on one instance would mix their builder state.
		/// </summary>
		private MDXBuilder _builder;
		private MDXGenerator _mdxGenerator;
		private string m_sName;
		/// <summary>
		/// Filled by DiscoverServerVersion during Connect and returned by GetServerVersion; null
		/// until then.
		/// </summary>
		private string m_sVersion;

		private bool m_disposed = false;
		private XmlaDriver m_driver;
		private Guid m_id = Guid.Empty;
		private IReportingExceptionBuilder m_exceptions;

		/// <summary>
		/// Cleared on each connect and catalog discovery so a new certificate fingerprint can be
		/// stored through the internal setter.
		/// </summary>
		private string m_fingerPrint = null;
		private bool m_dontCheckFingerprint = false;
		/// <summary>
		/// Tick suffix of ConnectionGroupName, created lazily and cleared on Disconnect so the next
		/// connection gets a new group name.
		/// </summary>
		private string m_connectionTicks = null;

		#endregion

		#region PROPERTIES


		/// <summary>
		/// Gets the type date for a given property in a specified source cube
		///
		/// For example you could query :
		/// Sales cube
		/// dimensions WARESIMM, COINSM
		/// property [ProductPrincipalSupplier].[ClassKey]
		/// to know the DBType of this property
		/// </summary>
		/// <param name="cubeName">The source cube name</param>
		/// <param name="memberDimension">One of the dimension name of this cube</param>
		/// <param name="propertyName">The member property name</param>
		/// <returns></returns>
		public Type GetPropertyDataType(string cubeName, string memberDimension, string propertyName)
		{
			// String is the fallback whenever the type cannot be found or parsed.
			Type type = Type.GetType("System.String");

			//
			// First lets see if we have already obtained this one from somewhere else
			//
			if (s_PropertiesCache.ContainsKey(cubeName + memberDimension + propertyName))
			{
				// The cache key is the plain concatenation of the three arguments, so
				// memberDimension only affects the key; the schema query below is restricted by
				// cube and property name alone.
				type = s_PropertiesCache[cubeName + memberDimension + propertyName];
			}
			else
			{
				// Column order matters: DATA_TYPE is index 1 and is read as rows[0][1]; only the
				// first matching row is used.
				string[] MDProperties = { "PROPERTY_NAME", "DATA_TYPE" };
				Restriction r1 = new Restriction(RestrictionColumnName.CubeName, cubeName);
				Restriction r2 = new Restriction(RestrictionColumnName.PropertyName, propertyName);

				Restriction[] restrictions = new Restriction[] { r1, r2 };

				ISchemaRows rows;
				if (GetSchemaMetaData(OlapSchemaType.MdSchemaProperties, MDProperties, restrictions, out rows) && rows != null
					&& rows.Count > 0 && rows[0][1] != null)
				{
					try
					{
						// DATA_TYPE holds an OLE DB type code, e.g. the text 5 parses to 5 and
						// ResolveDBType maps it to double; non-numeric text throws and is
						// swallowed, leaving string.
						int i = int.Parse(rows[0][1]);
						type = ResolveDBType(i);
					}
					catch (Exception)
					{
					} // just return default = string
				}
			}

			return type;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// 
		/// </summary>
		/// <param name="driver"></param>
		/// <param name="id"></param>
		/// <param name="name"></param>
		public XmlaConnection(XmlaDriver driver, Guid id, string name)
		{
			// driver is dereferenced at once, so it must not be null; exceptions raised later by
			// this connection are built against the driver's Root.
			m_exceptions = new ReportingExceptionBuilder<DriverExceptionFactory>(driver.Root, new DriverExceptionFactory());

			m_driver = driver;
			m_id = id;
			m_sName = name;

			m_proxy = new XmlaProxy();
			// Reading ConnectionGroupName here fixes the tick suffix for this instance until the
			// first Disconnect resets it.
			m_proxy.ConnectionGroupName = this.ConnectionGroupName;
		}

		/// <summary>
		/// Makes ConnectionGroupName take a new tick value on its next read.
		/// </summary>
		void ResetConnectionTicks()
		{
			m_connectionTicks = null;
		}

		#endregion

		#region Public Properties

		///<summary>
		///</summary>
		public string ConnectionGroupName
		{
			get
			{
				// Ticks are captured once and reused, so the name stays stable from Connect to
				// Disconnect; e.g. name Db with ticks 12345 yields XMLA Db12345.
				if (m_connectionTicks == null)
				{
					m_connectionTicks = DateTime.Now.Ticks.ToString();
				}
				return "XMLA " + this.m_sName + m_connectionTicks;
			}
		}

		/// <summary>
		/// Unique server GUID identifying this IDatabaseConnection
		/// </summary>
		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// Name of this IDatabaseConnection
		/// </summary>
		public string Name
		{
			get { return m_sName; }
		}

		/// <summary>
		///
		/// </summary>
		public string CertificateFingerprint {
			get { return m_fingerPrint; }
            internal set { m_fingerPrint = value; }
		}

		/// <summary>
		/// Raised during catalog discovery and reset in that method's finally block.
		/// </summary>
		internal bool DontCheckFingerprint
		{
			get { return m_dontCheckFingerprint; }
			set { m_dontCheckFingerprint = value; }
		}

		/// <summary>Driver that created this IDatabaseConnection
		/// <seealso cref="EltaNor.DatabaseInterfaces.IDatabaseDriver"/>
		/// </summary>
		public IDatabaseDriver Driver
		{
			get { return m_driver; }
		}

		/// <summary>
		///
		/// </summary>
		/// <returns></returns>
		public string GetServerVersion()
		{
			// Null until a Connect with an initial catalog has run DiscoverServerVersion.
			return m_sVersion;
		}


		///<summary>
		///</summary>
		///<param name="descriptor"></param>
		public void SetDatabaseDescriptor(DatabaseDescriptor descriptor)
		{
			_descriptor = descriptor;

			// Each call replaces builder and generator, dropping any state left in the previous
			// ones.
			_builder = new MDXBuilder(descriptor);
			_mdxGenerator = new MDXGenerator();
		}

		#endregion

		#region General Methods

		private List<DataSourceDescriptor> DiscoverDataSources()
		{
			// Uses the current m_connection and proxy, so it can only run after both are set up,
			// as GetCatalogsAndDataSourcesInternal does.
			var request = new DiscoverRequest(m_proxy, m_connection, Root);
			var response = (DiscoverResponse)request.getResponse("DISCOVER_DATASOURCES");
			SetLastError(request.LastError);

			// Null tells the caller that discovery failed; the errors are already on the message
			// stack through SetLastError.
			if (response == null || m_LastError != null)
			{
				return null;
			}

			XmlElement element = response.@return;
			// The rows are in the response's default namespace, which XPath cannot match without a
			// prefix, hence the defaultNs alias.
			XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(element.OwnerDocument.NameTable);
			xmlnsManager.AddNamespace("defaultNs", element.NamespaceURI);

			// The path is absolute, so it is evaluated from the owner document's root rather than
			// from element.
			XmlNodeList nodes = element.SelectNodes("/defaultNs:row", xmlnsManager);
			List<DataSourceDescriptor> dataSources = new List<DataSourceDescriptor>(nodes.Count);

			foreach (XmlNode node in nodes)
			{
				XmlNode nodeName = node.SelectSingleNode("defaultNs:DataSourceName", xmlnsManager);
				// Rows without a DataSourceName are skipped, and so are rows without a URL
				// element, since all the work below sits inside that check.
				if (nodeName != null)
				{
					XmlNode nodeUrl = node.SelectSingleNode("defaultNs:URL", xmlnsManager);
					string url = null;
					if (nodeUrl != null)
					{
						url = nodeUrl.InnerText;
						//Url can be null for providers that don't implement DISCOVER_DATASOURCES request, so use what was used in connection
						if (string.IsNullOrEmpty(url))
						{
							url = m_connection.Url;
						}

						XmlNode nodeDescription = node.SelectSingleNode("defaultNs:DataSourceDescription", xmlnsManager);
						string description = null;
						if (nodeDescription != null)
						{
							description = nodeDescription.InnerText;
						}

						XmlNode nodeProviderName = node.SelectSingleNode("defaultNs:ProviderName", xmlnsManager);
						string providerName = null;
						if (nodeProviderName != null)
						{
							providerName = nodeProviderName.InnerText;
						}

						XmlNode nodeInfo = node.SelectSingleNode("defaultNs:DataSourceInfo", xmlnsManager);
						string info = null;
						if (nodeInfo != null)
						{
							info = nodeInfo.InnerText;
						}

						//see if we also have a ServerName
						bool isS4HANA = false;
						// Either a Servername or a Databasename element marks the row as detailed,
						// which selects the longer DataSourceDescriptor constructor below.
						XmlNode nodeServerName = node.SelectSingleNode("defaultNs:Servername", xmlnsManager);
						string serverName = null;
						if (nodeServerName != null)
						{
							isS4HANA = true;
							serverName = nodeServerName.InnerText;
						}

						//see if we also have a DatabaseName
						XmlNode nodeDatabaseName = node.SelectSingleNode("defaultNs:Databasename", xmlnsManager);
						string databaseName = null;
						if (nodeDatabaseName != null)
						{
							isS4HANA = true;
							databaseName = nodeDatabaseName.InnerText;
						}

						//
						// Add the communication manager info to the URL
						//
						if (m_connection.ProviderType == ProviderType.SapBw && m_connection.CommunicationManagerUrl.Contains("?"))
						{
							// Only for ProviderType.SapBw: the query part from the last '?' of
							// CommunicationManagerUrl is appended, e.g. a/b?x=1 adds ?x=1 to the
							// data source URL.
							var sapBwAdditionalInfo = m_connection.CommunicationManagerUrl;
							url += sapBwAdditionalInfo.Substring(sapBwAdditionalInfo.LastIndexOf("?"));
						}

						if (isS4HANA)
						{
							dataSources.Add(new DataSourceDescriptor(nodeName.InnerText, info, url, providerName, description, serverName, databaseName));
						}
						else
						{
							dataSources.Add(new DataSourceDescriptor(nodeName.InnerText, info, url, providerName, description));
						}
					}
				}
			}
			return dataSources;
		}

		/// <summary>
		/// Copies the data source's info and provider name into m_connection so the next request
		/// targets that data source; null or empty info becomes string.Empty, and the result is
		/// always true.
		/// </summary>
		private bool FillConnectionFromDataSource(DataSourceDescriptor dataSourceDescriptor)
		{
			//Url already set in connection from (see DiscoverDataSources). As connection object is used to formulate xmla request we do not need to set it here
			if (!string.IsNullOrEmpty(dataSourceDescriptor.DataSourceInfo))
			{
				m_connection.DataSourceInfo = dataSourceDescriptor.DataSourceInfo;
			}
			else
			{
				m_connection.DataSourceInfo = string.Empty;
			}
			m_connection.ProviderName = dataSourceDescriptor.ProviderName;

			return true;
		}

		///<summary>
		///</summary>
		///<param name="connectionString"></param>
		///<param name="catalogDescriptor"></param>
		///<returns></returns>
		private bool GetXmlaUrlAndCatalog(ConnectionString connectionString, out XmlaCatalogDescriptor catalogDescriptor)
		{
			List<CatalogDescriptor> catalogsAndDataSources = null;

			// Any discovery failure is swallowed and treated like an empty list, so Connect just
			// sees false.
			try
			{
				catalogsAndDataSources = GetCatalogsAndDataSources(connectionString);
			}
			catch
			{
			}

			XmlaCatalogDescriptor workingCatalogDescriptor = null;
			if (catalogsAndDataSources != null)
			{
				foreach (XmlaCatalogDescriptor descriptor in catalogsAndDataSources)
				{
					// Case-insensitive match of UniqueName against the initial catalog, first
					// match wins; e.g. sales matches Sales.
					if (string.Compare(descriptor.UniqueName, connectionString.InitialCatalog, true) == 0)
					{
						workingCatalogDescriptor = descriptor;
						break;
					}
				}
			}

			if (workingCatalogDescriptor == null)
			{
				catalogDescriptor = null;
				return false;
			}
			else
			{
				catalogDescriptor = workingCatalogDescriptor;
				// Clears connection and fingerprint so Connect builds a new Connection for the
				// chosen catalog.
				m_connection = null;

				m_fingerPrint = null;
				return true;
			}
		}

		///<summary>
		///</summary>
		///<param name="connectionString"></param>
		///<returns></returns>
		public bool Connect(ConnectionString connectionString)
		{
			// An existing connection is kept as is; the new connectionString is not compared with
			// it.
			if (m_connection != null) return true;

			bool success = false;

			try
			{
				XmlaCatalogDescriptor catalogDescriptor;
				success = GetXmlaUrlAndCatalog(connectionString, out catalogDescriptor);
				if (!success)
				{
					// Returns before m_connection is set, so no Disconnect is needed here.
					m_driver.Root.MessageStack.Add("Unable to get the catalog.");
					return false;
				}

				// The matched catalog's XmlaUrl and XmlaCatalog, not the raw connection string
				// values, decide where requests go.
				m_connection = new Connection(connectionString, catalogDescriptor.XmlaUrl, catalogDescriptor.XmlaCatalog);
				m_proxy.Url = m_connection.Url;
				m_proxy.SetCredentials(m_connection);
				// The same group name registers with the certificate validator below, and
				// Disconnect removes the entry under that name.
				m_proxy.ConnectionGroupName = this.ConnectionGroupName;

				// Make sure the Exception list is empty.
				SetLastError(null);

				// Make sure the fingerprint is empty.
				m_fingerPrint = null;

				// Add this connection to the certificate validator
				m_driver.Validator.AddConnection(ConnectionGroupName, this, connectionString);

				//Apply settings of data source to connection.
				success = FillConnectionFromDataSource(catalogDescriptor.DataSourceDescriptor);

				//
				// Create and open the Bridge
				//
				if (success && m_bridge != null)
				{
					success = m_bridge.Connect(connectionString.FullString);
					if (success)
					{
						m_bridgeConnected = true;
					}
				}

				if (success && !string.IsNullOrEmpty(connectionString.InitialCatalog))
				{
					// A session is begun only when an initial catalog is named; Disconnect ends it
					// later when SessionId is set.
					ExecuteRequest xReq = new ExecuteRequest(m_proxy, m_connection, this.Root);
					xReq.BeginSession = true;
					xReq.getResponse(null);

					// The MDSCHEMA_CUBES query acts as a connectivity check: a failed request
					// turns success false, while an empty cube list does not.
					string[] Columns = new string[] { "CUBE_NAME" };
					Restriction cubeRestriction = new Restriction(RestrictionColumnName.CatalogName, catalogDescriptor.XmlaCatalog);
					Restriction[] restrictions = new Restriction[] { cubeRestriction };
					ISchemaRows Rows;
					if (!this.GetSchemaMetaData(OlapSchemaType.MdSchemaCubes, Columns, restrictions, out Rows))
						success = false;

					// Its result is ignored, so a failed version discovery leaves m_sVersion
					// unchanged and Connect can still succeed.
					DiscoverServerVersion(connectionString.ProviderType);
				}
			}
			catch (DriverException)
			{
				// DriverException is not logged here; any other exception is logged to the message
				// stack.
				success = false;
			}
			catch (Exception e)
			{
				success = false;
				LogException(e);
			}

			// A failure after m_connection was set tears down the session, bridge and validator
			// registration.
			if (!success)
				Disconnect();

			return success;
		}

		///<summary>
		///</summary>
		///<returns></returns>
		public bool Disconnect()
		{
			// Returns false when not connected, so a second call does nothing.
			if (m_connection == null)
				return false;

			if (m_connection.SessionId != null)
			{
				// The session is ended only if one was begun, and errors from ending it are
				// ignored so cleanup goes on.
				ExecuteRequest xReq = new ExecuteRequest(m_proxy, m_connection, Root);
				xReq.EndSession = true;
				try
				{
					xReq.getResponse(null); //Don't care if it failed.
				}
				catch (Exception) { }
			}

			//
			//	Close Bridge
			//
			if (m_bridge != null && m_bridgeConnected)
			{
				m_bridgeConnected = false;
				m_bridge.Disconnect();
			}

			//Remove our connection from the validator
			m_driver.Validator.RemoveConnection(ConnectionGroupName);

			// Order matters: RemoveConnection must run before the ticks are cleared, because
			// ConnectionGroupName changes after the reset and the validator entry would no longer
			// be found under it.
			ResetConnectionTicks(); //The connection goes away after the disconnect.
			m_connection = null;

			return true;
		}

		///<summary>
		///</summary>
		public bool IsConnected
		{
			get { return m_connection != null; }
		}

        ///<summary>
        ///</summary>
        ///<param name="connectionString"></param>
        ///<returns></returns>
		internal List<CatalogDescriptor> GetCatalogsAndDataSourcesInternal(ConnectionString connectionString)
		{
			List<CatalogDescriptor> databaseCatalogs = null;

			// Builds the connection straight from the connection string's DataSource and
			// InitialCatalog, and the proxy targets CommunicationManagerUrl rather than Url.
			m_connection = new Connection(connectionString, connectionString.DataSource, connectionString.InitialCatalog);

				m_proxy.Url = m_connection.CommunicationManagerUrl;
				m_proxy.SetCredentials(m_connection);

				// Make sure the Exception list is empty.
				SetLastError(null);

			try
			{
				List<DataSourceDescriptor> dataSources = null;

				//Clear cached fingerprint, so can we get a new one for a new connection
				m_fingerPrint = null;

				// Add this connection to the certificate validator
				m_driver.Validator.AddConnection(ConnectionGroupName, this, connectionString);

				//For a XMLA datasource without connection (select datasource) we do not want to check the fingerprint yet... Just get all catalogs. Fingerprint is checked later, when we connect to a catalog with data.
				DontCheckFingerprint = true;

				try
				{
					//Try DISCOVER_DATASOURCES first
					dataSources = DiscoverDataSources();
				}
				catch (Exception e)
				{
					// A failed DISCOVER_DATASOURCES is only logged; dataSources stays null and an
					// empty list is returned.
					LogException(e);
				}

				if (dataSources != null)
				{
					databaseCatalogs = new List<CatalogDescriptor>();

					foreach (DataSourceDescriptor dataSourceDescriptor in dataSources)
					{
						// Data sources without details expand into one descriptor per catalog from
						// MDSCHEMA_CATALOGS, with the catalog name used as both name and catalog;
						// detailed ones give a single descriptor whose catalog is DatabaseName.
						if (!dataSourceDescriptor.HasDetails)
						{
							//Apply settings of data source to connection.
							FillConnectionFromDataSource(dataSourceDescriptor);

							ISchemaRows rows;
							// Restrictions are null, so every catalog of the current data source
							// is listed; a failed query adds nothing for that data source.
							if (GetSchemaMetaData(OlapSchemaType.MdSchemaCatalogs, new string[] { "CATALOG_NAME" }, null, out rows))
							{
								foreach (ISchemaRow row in rows)
								{
									databaseCatalogs.Add(new XmlaCatalogDescriptor(row[0], m_connection.CommunicationManagerUrl, null, dataSourceDescriptor, row[0], dataSourceDescriptor.Url));
								}
							}
						}
						else
						{
							databaseCatalogs.Add(new XmlaCatalogDescriptor(dataSourceDescriptor.DataSourceName, m_connection.CommunicationManagerUrl, dataSourceDescriptor.DataSourceDescription, dataSourceDescriptor, dataSourceDescriptor.DatabaseName, dataSourceDescriptor.Url));
						}
					}
				}
			}
			finally
			{
				// Runs even when a request throws, so the temporary connection is closed and
				// fingerprint checking restored; the exception still propagates afterwards.
				Disconnect();

				DontCheckFingerprint = false;
			}
			// Callers get an empty list rather than null when nothing was found.
			if (databaseCatalogs == null)
			{
				databaseCatalogs = new List<CatalogDescriptor>();
			}
			return databaseCatalogs;
		}

        ///<summary>
        ///</summary>
        ///<param name="connectionString"></param>
        ///<returns></returns>
		public List<CatalogDescriptor> GetCatalogsAndDataSources(ConnectionString connectionString)
		{
			// Discovery runs on a separate XmlaConnection with its own id and group name, leaving
			// this instance's m_connection, proxy and fingerprint untouched.
			XmlaConnection c = new XmlaConnection(m_driver, Guid.NewGuid(), "CATALOG_CONNECTION_" + m_sName);
			return c.GetCatalogsAndDataSourcesInternal(connectionString);
		}

		///<summary>
		///</summary>
		///<param name="dbType"></param>
		///<returns></returns>
		public Type ResolveDBType(int dbType)
		{
			// The integer is cast directly to OleDbType, whose values are the OLE DB type codes;
			// e.g. 3 gives Integer and int, 130 gives WChar and string, and any unlisted code
			// falls to object.
			OleDbType type = (OleDbType)dbType;
			switch (type)
			{
				case OleDbType.Empty:
					return typeof (object); //VT_EMPTY
				case OleDbType.SmallInt:
					return typeof (short); // VT_I2
				case OleDbType.Integer:
					return typeof (int); // VT_I4
				case OleDbType.Single:
					return typeof (float); // VT_R4
				case OleDbType.Double:
					return typeof (double); // VT_R8
				case OleDbType.Currency:
					return typeof (decimal); // VT_CY
				case OleDbType.Date:
					return typeof (DateTime); // VT_DATE
				case OleDbType.BSTR:
					return typeof (string); // VT_BSTR
				case OleDbType.IDispatch:
					return typeof (object); // VT_DISPATCH
				case OleDbType.Error:
					return typeof (object); // VT_ERROR
				case OleDbType.Boolean:
					return typeof (bool); // VT_BOOL
				case OleDbType.Variant:
					return typeof (object); // VT_VARIANT
				case OleDbType.IUnknown:
					return typeof (object); // VT_UNKNOWN
				case OleDbType.Decimal:
					return typeof (decimal); // VT_DECIMAL
				case OleDbType.UnsignedTinyInt:
					return typeof (byte); // VT_UI1
				case OleDbType.TinyInt:
					return typeof (sbyte); // VT_I1
				case OleDbType.UnsignedSmallInt:
					return typeof (UInt16); // VT_UI2
				case OleDbType.UnsignedInt:
					return typeof (UInt32); // VT_UI4
				case OleDbType.BigInt:
					return typeof (Int64); // VT_I8
				case OleDbType.UnsignedBigInt:
					return typeof (UInt64); // VT_UI8
				case OleDbType.Binary:
					return typeof (byte[]); // VT_ARRAY | VT_UI1
				case OleDbType.Char:
					return typeof (string); // VT_ARRAY | VT_I1
				case OleDbType.WChar:
					return typeof (string); // VT_ARRAY | VT_UI2 (VT_BSTR = 8) Alias
				case OleDbType.Numeric:
					return typeof (decimal); // VT_ARRAY (DB_NUMERIC)
				case OleDbType.Guid:
					return typeof (Guid); // VT_ARRAY | VT_UI1 (OLE_GUID size) (Alias for Binary)
				case OleDbType.DBDate:
					return typeof (DateTime); // VT_ARRAY (DBDATE)
				case OleDbType.DBTime:
					return typeof (DateTime); // VT_ARRAY (DBTIME)
				case OleDbType.DBTimeStamp:
					return typeof (DateTime); // VT_ARRAY (DBTIMESTAMP)
				default:
					return typeof (object);
			}
		}

        ///<summary>
        ///</summary>
        ///<param name="schema"></param>
        ///<param name="columns"></param>
        ///<param name="restrictions"></param>
        ///<param name="rows"></param>
        ///<returns></returns>
		public bool GetSchemaMetaData(OlapSchemaType schema, string[] columns, Restriction[] restrictions, out ISchemaRows rows)
		{
			rows = null;
			bool success = false;

			DiscoverRequest request = new DiscoverRequest(m_proxy, m_connection, this.Root);
			request.Restrictions = restrictions;

			// The DataTable only carries the requested column names in order; the parser uses it
			// as the layout of each row.
			DataTable dataTableGUID = new DataTable();
			int column;
			for (column = 0; column < columns.Length; column++)
			{
				dataTableGUID.Columns.Add(columns[column]);
			}

			DiscoverResponse response = (DiscoverResponse)request.getResponse(Definitions.getSchemaName(schema));
			if (response != null)
			{
				ArrayList data = new ArrayList();
				SchemaRowsetParser Parser = new SchemaRowsetParser(response.@return, dataTableGUID, data);
				Parser.ParseResult();

				if (data.Count > 0)
				{
					// Row width comes from the first parsed row; values are stored as strings and
					// null items are left unset.
					XmlaSchemaRows theRows = new XmlaSchemaRows(((ArrayList)data[0]).Count);
					for (int row = 0; row < data.Count; row++)
					{
						theRows.AddRow();

						XmlaSchemaRow theRow = (XmlaSchemaRow)theRows[row];
						ArrayList theArray = (ArrayList)data[row];
						for (int item = 0; item < theArray.Count; item++)
						{
							if (theArray[item] != null)
							{
								theRow.SetValue(item, theArray[item].ToString());
							}
						}
					}
					rows = theRows;
				}
				else
				{
					// An empty rowset still yields a non-null rows object sized to the requested
					// columns, so success can be true with zero rows.
					rows = new XmlaSchemaRows(columns.Length);
				}
			}

			SetLastError(request.LastError);
			// Success needs both a response and no request errors; a null response leaves rows
			// null and returns false.
			if (m_LastError == null && rows != null)
			{
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Replaces rather than appends, so m_LastError reflects only the latest request; each
		/// error is also pushed to the driver's message stack, and null simply clears it.
		/// </summary>
		private void SetLastError(ArrayList error)
		{
			m_LastError = error;
			if (m_LastError != null)
			{
				for (int i = 0; i < m_LastError.Count; i++)
				{
					m_driver.Root.MessageStack.Add(m_LastError[i].ToString());
				}
			}
		}

		/// <summary>
		/// Records the outer message and one level of inner exception; deeper inner exceptions are
		/// not recorded.
		/// </summary>
		private void LogException(Exception e)
		{
			m_driver.Root.MessageStack.Add(e.Message);

			if (e.InnerException != null)
			{
				m_driver.Root.MessageStack.Add("Inner exception :");
				m_driver.Root.MessageStack.Add(e.InnerException.Message);
			}
		}

		private ArrayList GetLastError()
		{
			return m_LastError;
		}

		#endregion

		#region IDBProvider members

		///<summary>
		///</summary>
		///<param name="sMDX"></param>
		///<returns></returns>
		public bool ExecuteQueryNoResult(string sMDX)
		{
			// The response is discarded; success is judged only by the errors the request
			// recorded.
			ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, Root);
			request.getResponse(sMDX);
			SetLastError(request.LastError);
			if (m_LastError == null)
				return true;
			return false;
		}

		///<summary>
		///</summary>
		///<param name="sMDX"></param>
		///<returns></returns>
		public bool ExecuteUpdateQuery(string sMDX)
		{
			return ExecuteQueryNoResult(sMDX);
		}

		///<summary>
		///</summary>
		///<returns></returns>
		public bool StartTransaction()
		{
			// The flag is set only after the server accepts BEGIN TRANSACTION.
			if (ExecuteQueryNoResult("BEGIN TRANSACTION"))
			{
				m_transaction = true;
				return true;
			}
			else
				return false;
		}

		///<summary>
		///</summary>
		///<returns></returns>
		public bool CommitTransaction()
		{
			// Without a started transaction nothing is sent and false is returned; after a failed
			// commit the flag stays set, so AbortTransaction can still be tried.
			if (m_transaction)
			{
				if (ExecuteQueryNoResult("COMMIT TRANSACTION"))
				{
					m_transaction = false;
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		///<summary>
		///</summary>
		///<returns></returns>
		public bool AbortTransaction()
		{
			// Same rules as CommitTransaction: nothing is sent unless a transaction was started,
			// and the flag clears only on success.
			if (m_transaction)
			{
				if (ExecuteQueryNoResult("ROLLBACK TRANSACTION"))
				{
					m_transaction = false;
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		public bool IsTransactionStarted
		{
			get { return m_transaction; }
		}

		#endregion

		#region IDisposable members

		///<summary>
		///</summary>
		public void Dispose()
		{
			// m_disposed makes repeat calls no-ops; the bridge is closed even if it was never
			// connected, after Disconnect has had a chance to disconnect it.
			GC.SuppressFinalize(this);
			if (!m_disposed)
			{
				// Disconnect and clean up
				if (m_connection != null)
					Disconnect();

				if (m_bridge != null)
					m_bridge.Close();

				m_disposed = true;
			}
		}

		#endregion

		#region Native method

		///<summary>
		///</summary>
		///<param name="bridge"></param>
		public void SetConnectionBridge(IXmlaConnectionBridge bridge)
		{
			// Must be set before Connect for the bridge to be opened there.
			m_bridge = bridge;
		}

		#endregion

		#region IODBOConnection members

		///<summary>
		///</summary>
		///<param name="schema"></param>
		///<param name="restrictions"></param>
		///<returns></returns>
		public DataTable GetAvailableColumns(OlapSchemaType schema, Restriction[] restrictions)
		{
			DataTable table = null;

			DiscoverRequest request = new DiscoverRequest(m_proxy, m_connection, Root);
			request.Restrictions = restrictions;

			DiscoverResponse response = (DiscoverResponse)request.getResponse(Definitions.getSchemaName(schema));

			SetLastError(request.LastError);

			// On error the request errors are already on the message stack, and an exception built
			// by m_exceptions is thrown instead of returning null.
			if (m_LastError == null)
			{
				SchemaRowsetParser p = new SchemaRowsetParser(response.@return);
				table = p.AvailableColumns;
			}
			else
			{
				throw m_exceptions.Create("GetAvailableColumns failed.");
			}
			return table;
		}

		///<summary>
		///</summary>
		///<param name="GUIDSchema"></param>
		///<param name="dataTableIn"></param>
		///<param name="restrictions"></param>
		///<param name="granularity"></param>
		///<returns></returns>
		public IODBODataReader GetDataReader(OlapSchemaType GUIDSchema, DataTable dataTableIn, Restriction[] restrictions, int granularity)
		{
			XmlaServantDataReader reader = null;

			DiscoverRequest request = new DiscoverRequest(m_proxy, m_connection, Root);
			request.Restrictions = restrictions;

			DiscoverResponse response = (DiscoverResponse)request.getResponse(Definitions.getSchemaName(GUIDSchema));

			SetLastError(request.LastError);

			// dataTableIn defines the columns the parser fills, and the descriptor from
			// SetDatabaseDescriptor is handed to the reader.
			if (m_LastError == null && response != null)
			{
				ArrayList data = null;
				if (response != null)
				{
					data = new ArrayList();
					SchemaRowsetParser Parser = new SchemaRowsetParser(response.@return, dataTableIn, data);
					Parser.ParseResult();
				}

				reader = new XmlaServantDataReader(data, dataTableIn, _descriptor);
			}
			else
			{
				throw m_exceptions.Create("GetDataReader failed.");
			}
			return reader;
		}

		///<summary>
		///</summary>
		///<param name="mdx"></param>
		///<param name="memberReaderMandatoryDataTable"></param>
		///<param name="granularity"></param>
		///<returns></returns>
		public IODBODataReader GetDataReader(string mdx, DataTable memberReaderMandatoryDataTable, int granularity)
		{
			XmlaServantDataReader reader = null;

			ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, Root);
			ExecuteResponse response = (ExecuteResponse)request.getResponse(mdx);

			SetLastError(request.LastError);

			if (m_LastError == null)
			{
				ArrayList data = new ArrayList();
				// Clone copies only the table structure, so the caller's table gets no rows and
				// can be reused.
				DataTable theTable = memberReaderMandatoryDataTable.Clone();
				// _descriptor.IsSAP switches the parser's handling, so SetDatabaseDescriptor must
				// have run first.
				MDDatasetMemberParser Parser = new MDDatasetMemberParser(response.@return, theTable, data, _descriptor.IsSAP);
				Parser.ParseResult();

				reader = new XmlaServantDataReader(data, theTable, _descriptor);
			}
			else
			{
				throw m_exceptions.Create("GetDataReader failed.");
			}
			return reader;
		}

		/// <summary>
		/// The difference between calculated measures and the rest of the dataset is that we don't get a
		/// complete set of measure members in the incoming rowset - the CM:s may not have values where one
		/// or more of their dependent base measures don't have value - but every single row does contain
		/// a valid member value for every measure.
		/// </summary>
		/// <param name="cubeName"></param>
		/// <param name="members"></param>
		/// <param name="propertyNames"></param>
		/// <param name="cellCount"></param>
		/// <returns></returns>
		public IOlapCellDataReader GetSliceCells(string cubeName, IList<IList<string>> members, IList<string> propertyNames, ref int cellCount)
		{
			return GetSliceCellsMulti(cubeName, members, propertyNames, null, null, ref cellCount);
		}

		public IOlapCellDataReader GetSliceCellsMulti(string cubeName, IList<IList<string>> members, IList<string> propertyNames, string kpiType, string kpiName, ref int cellCount)
		{
			// Reset is needed because _builder is shared with the other query methods and keeps
			// state between calls.
			_builder.Reset();
			_builder.Cube = cubeName;

			if (!_builder.AxisAndSlicers(members))
				return null;

			// Cell property names take precedence; only when they are null is the query built for
			// the KPI named by kpiType and kpiName.
			if (propertyNames != null)
			{
				if (!_builder.CellProperties(propertyNames))
				{
					return null;
				}
			}
			else if (!_builder.KPI(kpiType, kpiName))
			{
				return null;
			}
			try
			{
				using (IODBODataSet ds = GetDataset(_builder.GetMDX()))
				{
					if (ds != null)
					{
						IOlapCellDataReader reader = ds.GetCellDataReader();
						// cellCount becomes the total number of coordinates over all axes of the
						// result, as computed by AxisInfo.GetTotalCoordinates.
						cellCount = AxisInfo.GetTotalCoordinates(ds.GetAxisInfo());
						// A missing or closed reader is reported as null, the same as a failed
						// build or query.
						return (reader == null || reader.IsClosed) ? null : reader;
					}
				}
			}
			catch (DriverException de)
			{
				System.Diagnostics.Debug.WriteLine(de.ToString());
				return null;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("Error in GetSliceCells: {0}", e);
				return null;
			}
			return null;
		}

		public CellProperties ReadSingleCell(string cubeName, IList<string> members, IList<string> propertyNames)
		{
			return ReadSingleCellMulti(cubeName, members, propertyNames, null, null);
		}

		public CellProperties ReadSingleCellKPI(string cubeName, IList<string> members, string kpiType, string kpiName)
		{
			return ReadSingleCellMulti(cubeName, members, null, kpiType, kpiName);
		}

		private CellProperties ReadSingleCellMulti(string cubeName, IList<string> members, IList<string> propertyNames, string kpiType, string kpiName)
		{
			//
			// validation
			//
			if (members.Count <= 1 && String.IsNullOrEmpty(cubeName))
			{
				return CellProperties.Empty;
			}
			// The guard above rejects only calls with at most one member and no cube name; e.g.
			// one member with cube Sales still goes on to build the query.
			try
			{
				_builder.Reset();
				_builder.Cube = cubeName;

				// All members are placed as slicers, and only cell 0 of the result is read below.
				if (!_builder.Slicers(members))
				{
					return CellProperties.Empty;
				}

				if (propertyNames != null)
				{
					if (!_builder.CellProperties(propertyNames))
					{
						return CellProperties.Empty;
					}
				}
				else if (!_builder.KPI(kpiType, kpiName))
				{
					return CellProperties.Empty;
				}

				using (IODBODataSet ds = GetDataset(_builder.GetMDX()))
				{
					if (ds == null)
					{
						return CellProperties.Empty;
					}

					using (IOlapCellDataReader reader = ds.GetCellDataReader())
					{
						if (reader == null)
						{
							return CellProperties.Empty;
						}

						if (!reader.GetCell(0))
						{
							return CellProperties.Empty;
						}

						CellProperties resultProperties = new CellProperties();
						int index = 0;

						// The KPI path passes null property names, so the single property VALUE is
						// read instead.
						if (propertyNames == null)
						{
							propertyNames = new List<string>();
							propertyNames.Add("VALUE");
						}

						foreach (var property in propertyNames)
						{
							index = reader.GetColumnIndex(property);
							// Normal cells carry their value, Null status maps to DBValue.Null,
							// and Empty or any other status to DBValue.Empty.
							switch (reader.GetCellStatus(index))
							{
								case CellStatus.Normal:
									resultProperties.AddProperty(new CellProperty(property, DBValue.FromObject(reader.GetItem(index))));
									break;
								case CellStatus.Null:
									resultProperties.AddProperty(new CellProperty(property, DBValue.Null));
									break;
								case CellStatus.Empty:
								default:
									resultProperties.AddProperty(new CellProperty(property, DBValue.Empty));
									break;
							}
						}

						return resultProperties;
					}
				}
			}
			catch (Exception e)
			{
				// Any exception is logged and reported as CellProperties.Empty, like the other
				// failures in this method.
				LogException(e);
				return CellProperties.Empty;
			}
		}

		public bool WriteSingleCell(string cubeName, IList<string> members, DBValue value)
		{
			bool retVal = false;

			try
			{
				// Native XMLA cell write-back is used for generic XMLA servers and for Torvodex
				// servers whose version enum is 22 or higher; older Torvodex and Essbase go
				// through the MDX builder, and any other provider returns false.
				if (_descriptor.Provider == ProviderType.GenericXMLA ||
					( (_descriptor.Provider == ProviderType.TorvodexXMLA) && ((int)_descriptor.Version >= 22) ) )
				{
					//
					// Use the the pure Xmla syntax for write back
					//
					XMLABuilder builder = new XMLABuilder();
					builder.Cube = cubeName;
					builder.CellMembers = members;
					if (value.IsNull())
					{
						// A null value turns the write into a delete of the cell value rather than
						// writing an empty string.
						builder.ValueDelete = true;
					}
					else
					{
						builder.Value = value.GetString();
					}

					ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, Root);
					request.ExecuteWriteCellsCommand(builder.XMLACommand);
					SetLastError(request.LastError);
					if (m_LastError == null)
						retVal = true;
				}
				else if ((_descriptor.Provider == ProviderType.TorvodexXMLA) || (_descriptor.Provider == ProviderType.Essbase) )
				{
					_builder.Reset();
					_builder.Cube = cubeName;

					// This path returns false early when the builder rejects the members or yields
					// no MDX.
					if (!_builder.SingleCellWriteback(members, value.GetString()))
						return false;

					string mdx = _builder.GetMDX();

					if (mdx == null)
						return false;

					ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, Root);
					ExecuteResponse response = (ExecuteResponse)request.getResponse(mdx);

					SetLastError(request.LastError);

					if (m_LastError == null)
						retVal = true;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Writes the cell using XMLA write and delete statements of Multi dimension
		/// </summary>
		/// <param name="xmlaCommand">XMLA Command to call</param>
		/// <returns>result of the operation</returns>
		public bool WriteCell(string xmlaCommand)
		{
			// An empty command is rejected without contacting the server.
			if (string.IsNullOrEmpty(xmlaCommand))
			{
				return false;
			}

			ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, Root);
			request.ExecuteWriteCellsCommand(xmlaCommand);
			SetLastError(request.LastError);
			if (m_LastError == null)
				return true;
			return false;
		}

		/// <summary>
		/// Returns false without sending any request.
		/// </summary>
		[Obsolete("Don\'t call it directly, will be removed. Call it from OlapDatabase!")]
		public bool ReadMultipleMemberGets(MemberGetParams memberGetParams)
		{
			return false;
		}

		public SimpleMemberInfoResult ReadMembersInfo(MemberGetParams memberGetParams)
		{
			var simpleMemberInfos = new SimpleMemberInfoResult();
			// Needs SetDatabaseDescriptor first, since both _mdxGenerator and _descriptor are set
			// there.
			var mdx = _mdxGenerator.BuildMemberGetMDX(this._descriptor, memberGetParams);

			try
			{
				using (var ds = this.GetDataset(mdx))
				{
				    if (ds == null)
				    {
				        // If there is no resultset we cannot determine the type.
				        return null;
				    }

				    using (IODBODataReader reader = ds.GetTupleDataReader(0))
				    {
				        var theSimpleMemberInfos = new List<SimpleMemberInfo>();
				        var stopper = memberGetParams.StopperMemberName;

						// Column names derive from the hierarchy on axis 0, e.g. [Dim] gives
						// [Dim].[MEMBER_UNIQUE_NAME] and [Dim].[MEMBER_CAPTION].
						var realHierarchyName = GetRealHierarchyName(ds);
						var stringWithUniqueMemberName = realHierarchyName + ".[MEMBER_UNIQUE_NAME]";
						var stringWithMemberCaption = realHierarchyName + ".[MEMBER_CAPTION]";

				        var uniqueIndex = reader.GetColumnIndex(stringWithUniqueMemberName);
				        var captionIndex = reader.GetColumnIndex(stringWithMemberCaption);

				        while (reader.Read())
				        {
				            var key = (string)reader.GetItem(uniqueIndex);

				            // A stopper row closes the current group and is not added itself, and
				            // rows after the last stopper are never added; rows A, B, STOP, C,
				            // STOP, D give groups [A, B] and [C].
				            if (string.Compare(key, stopper, true) == 0)
				            {
				                simpleMemberInfos.AddMemberInfors(theSimpleMemberInfos);
				                theSimpleMemberInfos = new List<SimpleMemberInfo>();
				            }
				            else
				            {
				                theSimpleMemberInfos.Add(new SimpleMemberInfo(key, (string)reader.GetItem(captionIndex)));
				            }
				        }
				    }
				}

				return simpleMemberInfos;
			}
			catch (DriverException de)
			{
				// Only DriverException is turned into null here; other exceptions reach the
				// caller.
				System.Diagnostics.Debug.WriteLine(de.ToString());
				return null;
			}
		}

		private string GetRealHierarchyName(IODBODataSet dataSet)
		{
			if (dataSet == null)
			{
				return string.Empty;
			}

			var axisInfos = dataSet.GetAxisInfo();
			if (axisInfos.Count == 0)
			{
				return string.Empty;
			}

			var axisInfo = axisInfos[0];
			// Only a single-dimension axis 0 yields a name; otherwise the empty string makes
			// ReadMembersInfo look up columns such as .[MEMBER_UNIQUE_NAME].
			if (axisInfo.DimensionNames.Count != 1)
			{
				return string.Empty;
			}

			// When _descriptor.IsSAP is set an unbracketed name is wrapped, e.g. Dim becomes
			// [Dim]; names already starting with '[' are returned as is.
			if (_descriptor.IsSAP && !axisInfo.DimensionNames[0].StartsWith("["))
			{
				return string.Format("[{0}]", axisInfo.DimensionNames[0]);
			}

			return axisInfo.DimensionNames[0];
		}

		public bool ReadMemberProperties(string cube, List<string> members, List<string> properties,
		out List<CellProperties> propertyValues)
		{
			propertyValues = new List<CellProperties>();

			//
			// Build query
			//
			//SELECT 
			//{[CAPACITY].[REGION].&[AM]}
			//DIMENSION PROPERTIES MEMBER_UNIQUE_NAME, CAPACITY.CONTINENTGEO AXIS(0), {} AXIS(1)
			//FROM [RESOURCE SALES]
			//
			try
			{
				// For members [A].&[x] and [A].&[y], property P and cube C this builds SELECT
				// {[A].&[x],[A].&[y]} DIMENSION PROPERTIES P on axis(0), {} on axis(1) FROM [C];
				// an empty members list makes members[0] throw, which is caught and returns false.
				StringBuilder query = new StringBuilder(1024);

				query.Append("SELECT {");
				query.Append(members[0]);
				for (int i = 1; i < members.Count; i++)
				{
					query.Append(',');
					query.Append(members[i]);
				}
				query.Append("} DIMENSION PROPERTIES ");
				for (int i = 0; i < properties.Count; i++)
				{
					if (i > 0)
						query.Append(",");
					query.Append(properties[i]);
				}
				query.Append(" on axis(0), {} on axis(1) FROM [");
				query.Append(cube);
				query.Append("]");

				using (XmlaServantDataSet ds = (XmlaServantDataSet)this.GetDataset(query.ToString()))
				{
					if (ds != null)
					{
						using (IODBODataReader reader = ds.GetTupleDataReader(0))
						{
							if (reader != null)
							{
								int tupleCount = 0;
								while (reader.Read())
								{
									string memberUniqueName = (string)reader.GetItem(reader.GetColumnIndex("MEMBER_UNIQUE_NAME"));
									CellProperties CellProperties = new CellProperties();
									// MEMBER_UNIQUE_NAME is stored first and skipped in the loop
									// below so it is not added twice; missing property values
									// become empty strings.
									CellProperties.AddProperty(new CellProperty("MEMBER_UNIQUE_NAME", DBValue.FromObject(memberUniqueName)));
									for (int i = 0; i < properties.Count; i++)
									{
										if (properties[i].CompareTo("MEMBER_UNIQUE_NAME") != 0)
										{
											object val = reader.GetItem(reader.GetColumnIndex(properties[i]));
											if (val == null)
											{
												val = string.Empty;
											}
											CellProperties.AddProperty(new CellProperty(properties[i], DBValue.FromObject(val)));
										}
									}
									propertyValues.Add(CellProperties);
									tupleCount++;
									// Reading stops once the tuple count exceeds the member count;
									// with two members the loop ends right after the third tuple
									// is stored.
									if (tupleCount > members.Count)
									{
										break;
									}
								}
								// True means a reader was obtained, even if it yielded no tuples;
								// propertyValues then holds whatever was read.
								return true;
							}
						}
					}
				}
			}
			catch (DriverException de)
			{
				System.Diagnostics.Debug.WriteLine(de.ToString());
			}
			catch (Exception ex)
			{
				LogException(ex);
			}

			return false;
		}


		/// <summary>
		/// Writes a note onto a cube cell
		/// </summary>
		/// <param name="cube"></param>
		/// <param name="members">Members that make a certain cell</param>
		/// <param name="sValue">Value to write note with</param>
		/// <returns>result of the operation</returns>
		public bool PutCellNote(string cube, List<string> members, string sValue)
		{
			// Same provider choice as WriteSingleCell: native write-back for GenericXMLA and for
			// TorvodexXMLA with version 22 or higher, the WriteComment MDX for older TorvodexXMLA.
			if (_descriptor.Provider == ProviderType.GenericXMLA ||
				((_descriptor.Provider == ProviderType.TorvodexXMLA) && ((int)_descriptor.Version >= 22)))
			{
				//
				// Use the the pure Xmla syntax for write back
				//

				XMLABuilder builder = new XMLABuilder();
				builder.Cube = cube;
				builder.CellMembers = members;
				builder.Note = sValue;

				ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, this.Root);
				request.ExecuteWriteCellsCommand(builder.XMLACommand);
				SetLastError(request.LastError);
			}
			else if (this._descriptor.Provider == ProviderType.TorvodexXMLA && ((int)_descriptor.Version < 22))
			{
				// The older query takes the form SELECT WriteComment ( (m1,m2 ), "note" ) on
				// columns FROM [Cube]; members are joined as given, and members[0] requires at
				// least one.
				string query = "SELECT WriteComment ( (";

				//
				//	Append Members
				//
				query += members[0];
				for (int i = 1; i < members.Count; i++)
				{
					query += ',';
					query += members[i];
				}

				//
				//	Includes comment
				//
				query += " ), ";

				//
				//	Append value, doubling embedded quotes so quoted strings are accepted as comments.
				query += "\"";
				// E.g. the note ab"c is sent as "ab""c".
				query += sValue.Replace("\"", "\"\"");
				query += "\"";

				query += " ) on columns FROM ";

				// A cube name already starting with '[' is used as is, otherwise it is bracketed,
				// e.g. Sales becomes [Sales].
				if (cube[0] == '[')
				{
					query += cube;
				}
				else
				{
					query += '[';
					query += cube;
					query += ']';
				}

				ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, this.Root);
				ExecuteResponse response = (ExecuteResponse)request.getResponse(query);
				SetLastError(request.LastError);
			}

            // Success is read from m_LastError as set by the branch above.
            if (m_LastError == null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Deletes a Cube cell's note.
        /// </summary>
        /// <param name="cube"></param>
        /// <param name="members">list of members that determine the cell</param>
        /// <returns>Result of the operation</returns>
        public bool DeleteCellNote(string cube, List<string> members)
        {
            // Mirrors PutCellNote: NoteDelete on the native path, and a null comment in the
            // WriteComment query on the older path.
            if (_descriptor.Provider == ProviderType.GenericXMLA ||
				((_descriptor.Provider == ProviderType.TorvodexXMLA) && ((int)_descriptor.Version >= 22)))
            {
                //
				// Use the the pure Xmla syntax for write back
                //

                XMLABuilder builder = new XMLABuilder();
                builder.Cube = cube;
                builder.CellMembers = members;
                builder.NoteDelete = true;

                ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, this.Root);
                request.ExecuteWriteCellsCommand(builder.XMLACommand);
                SetLastError(request.LastError);
            }
            else if (this._descriptor.Provider == ProviderType.TorvodexXMLA && ((int)_descriptor.Version < 22))
            {
                string query = "SELECT WriteComment ( (";

                //
                //	Append Members
                //
                query += members[0];
                for (int i = 1; i < members.Count; i++)
                {
                    query += ',';
                    query += members[i];
                }

                //
                //	Includes null comment
                //
                query += " ), null ) on columns FROM ";

                if (cube[0] == '[')
                {
                    query += cube;
                }
                else
                {
                    query += '[';
                    query += cube;
                    query += ']';
                }

                ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, this.Root);
                ExecuteResponse response = (ExecuteResponse)request.getResponse(query);
                SetLastError(request.LastError);
            }

            if (m_LastError == null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Writes an attribute value to the given element
        /// </summary>
        /// <param name="cube">Cube name</param>
        /// <param name="dim">Dimension name</param>
        /// <param name="elementFor">Element whose attribute is written</param>
        /// <param name="field">Attribute name to be written</param>
        /// <param name="valueToBeWritten">Attribute value to be written</param>
        /// <returns>result of the operation</returns>
        public bool SetAttributeValue(string cube, string dim, string elementFor, string field, string valueToBeWritten)
        {
            // Only TorvodexXMLA is handled; the property is written through a WriteProperty MDX
            // call.
            if (this._descriptor.Provider == ProviderType.TorvodexXMLA)
            {
                // First lets get the level unique name for the level of 'dim'

                string[] Columns = new string[] { "DIMENSION_UNIQUE_NAME", "HIERARCHY_UNIQUE_NAME", "LEVEL_UNIQUE_NAME" };

                Restriction r1 = new Restriction(RestrictionColumnName.CubeName, cube);
                Restriction r2 = new Restriction(RestrictionColumnName.DimensionUniqueName, dim);

                Restriction[] restrictions = new Restriction[] { r1, r2 };

                string attributeHierarchyName = null;

                ISchemaRows rows;
                // The LEVEL_UNIQUE_NAME (index 2 of Columns) from the first level row of the
                // dimension becomes the attribute prefix; if none is found the prefix stays null
                // and concatenates as empty.
                if (GetSchemaMetaData(OlapSchemaType.MdSchemaLevels, Columns, restrictions, out rows)
                        && rows != null && rows.Count > 0 && rows[0][2] != null)
                {
                    try
                    {
                        attributeHierarchyName = rows[0][2].ToString();
                    }
                    catch (Exception) { }
                }

                // Quotes are doubled and a null value is sent as an empty quoted string, e.g. a"b
                // becomes "a""b".
                string quotedValue = "\"" + (valueToBeWritten ?? string.Empty).Replace("\"", "\"\"") + "\"";

                // For element E, level [D].[L], field F and value v this reads SELECT {
                // WriteProperty(E, [D].[L].F, "v") } on rows, {} on columns FROM, followed by the
                // bracketed cube.
                string query = "SELECT { WriteProperty(" + elementFor + ", " + attributeHierarchyName + "." + field + ", " + quotedValue + ") } on rows, {} on columns FROM ";

                if (cube[0] == '[')
                {
                    query += cube;
                }
                else
                {
                    query += '[';
                    query += cube;
                    query += ']';
                }

                ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, this.Root);
                ExecuteResponse response = (ExecuteResponse)request.getResponse(query);
                SetLastError(request.LastError);
            }

            if (m_LastError == null)
                return true;
            else
                return false;
        }

		///<summary>
		///</summary>
		///<param name="sMDX"></param>
		///<returns></returns>
		public IODBODataSet GetDataset(string sMDX)
		{
			ExecuteRequest request = new ExecuteRequest(m_proxy, m_connection, Root);
			ExecuteResponse response = (ExecuteResponse)request.getResponse(sMDX);
			SetLastError(request.LastError);
			// On success the raw response is wrapped with the current descriptor; on error this
			// throws rather than returning null.
			if (m_LastError == null)
			{
				return new XmlaServantDataSet(response.@return, this._descriptor);
			}
			else
			{
				throw m_exceptions.Create("GetDataset failed.");
			}
		}

		/// <summary>
		/// Closes the Shared Connection. Used by SAP BW to release the lock.
		/// </summary>
		/// <returns>true if successful. False otherwise (currently always)</returns>
		public bool CloseSharedConnection()
		{
			// Does nothing and always reports false.
			return false;
		}

		public bool CanExecuteOptimizedMDXFunctions()
		{
			// Only TorvodexXMLA descriptors report support.
			if (this._descriptor.Provider == ProviderType.TorvodexXMLA)
			{
				return true;
			}
			return false;
		}

        #endregion

		#region Private members

		private IObjectModelRoot Root
		{
			get
			{
				// Null without a driver; every request object here receives this Root.
				if (this.m_driver != null)
					return this.m_driver.Root;
				return null;
			}
		}

		/// <summary>
		/// Static, so it is shared by all XmlaConnection instances in the process.
		/// </summary>
		static Dictionary<string, Type> s_PropertiesCache = new Dictionary<string, Type>();

		/// <summary>
		/// Reads DISCOVER_PROPERTIES and derives m_sVersion from the provider type and three
		/// reported properties; returns false on a failed request or when no version results.
		/// </summary>
		bool DiscoverServerVersion(ProviderType providerType)
		{
			DiscoverRequest request = new DiscoverRequest(m_proxy, m_connection, Root);

			DiscoverResponse response = (DiscoverResponse)request.getResponse("DISCOVER_PROPERTIES");

			SetLastError(request.LastError);

			if (response == null || m_LastError != null)
			{
				return false;
			}

			XmlElement element = response.@return;
			XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(element.OwnerDocument.NameTable);
			xmlnsManager.AddNamespace("defaultNs", element.NamespaceURI);

			string providerName = null;
			string providerVersion = null;
			string dbmsVersion = null;

			XmlNodeList nodes = element.SelectNodes("/defaultNs:row", xmlnsManager);
			// Each row is tested against all three property names with a case-sensitive
			// comparison; when a name appears in several rows, the last row wins.
			foreach (XmlNode node in nodes)
			{
				//
				// If PropertyName is 'DBMSVersion', take its Value as dbmsVersion
				//
				XmlNode nPropertyName = node.SelectSingleNode("defaultNs:PropertyName", xmlnsManager);
				if (nPropertyName != null && "DBMSVersion".CompareTo(nPropertyName.InnerText) == 0)
				{
					nPropertyName = node.SelectSingleNode("defaultNs:Value", xmlnsManager);
					if (nPropertyName != null)
					{
						dbmsVersion = nPropertyName.InnerText;
					}
				}

				//
				// If PropertyName is 'ProviderName', take its Value as providerName
				//
				nPropertyName = node.SelectSingleNode("defaultNs:PropertyName", xmlnsManager);
				if (nPropertyName != null && "ProviderName".CompareTo(nPropertyName.InnerText) == 0)
				{
					nPropertyName = node.SelectSingleNode("defaultNs:Value", xmlnsManager);
					if (nPropertyName != null)
					{
						providerName = nPropertyName.InnerText;
					}
				}

				//
				// If PropertyName is 'ProviderVersion', take its Value as providerVersion
				//
				nPropertyName = node.SelectSingleNode("defaultNs:PropertyName", xmlnsManager);
				if (nPropertyName != null && "ProviderVersion".CompareTo(nPropertyName.InnerText) == 0)
				{
					nPropertyName = node.SelectSingleNode("defaultNs:Value", xmlnsManager);
					if (nPropertyName != null)
					{
						providerVersion = nPropertyName.InnerText;
					}
				}
			}

			//
			// The server version is derived from the providerType and the three values above.
			//
			switch (providerType)
			{
				case ProviderType.TorvodexXMLA:
					{
						const string strProviderNameTorvodex = "misalea";
						const string strProviderNameSolviTix = "solvitix olap server";
						const string strProviderNameSolviTixOld = "dorveren10 olap";
						const string strProviderNameSolviTixIon = "Dorveren10 ION BI OLAP";
						const string strProviderNameSolviTixXmla = "DorverenOlapXmla";
						// Provider names are matched case-insensitively. Every unknown Torvodex
						// provider still ends up as "10.1.x", so this branch never leaves
						// m_sVersion empty.
						if (string.Compare(providerName, strProviderNameTorvodex, true) == 0)
						{
							//
							// Newer server, always returns the same
							//
							m_sVersion = "10.1.x";
						}
						else if (string.Compare(providerName, strProviderNameSolviTix, true) == 0 || string.Compare(providerName, strProviderNameSolviTixOld, true) == 0
							|| string.Compare(providerName, strProviderNameSolviTixIon, true) == 0 || string.Compare(providerName, strProviderNameSolviTixXmla, true) == 0)
						{
							//
							// The fallback version (10.2.x) is our own, because the server does not
							// reliably fill PROVIDER_VERSION.
							//
							if (providerVersion != null)
							{
								// Any reported provider version is used as is, even an empty one,
								// which makes the method return false.
								m_sVersion = providerVersion;
							}
							else
							{
								// 10.2.x first version released
								m_sVersion = "10.2.x";
							}
						}
						else if (providerName != null && providerName.ToLower().CompareTo("solvitix odbo provider") == 0)
						{
							m_sVersion = "10.1.x";
						}
						else if (providerVersion!=null && providerVersion.CompareTo("5") == 0)
						{
							m_sVersion = "10.1.x";
						}
						else
						{
							m_sVersion = "10.1.x";
						}
					}
					break;
				case ProviderType.Essbase:
					//
					// Older server: return the version it reports
					//
					m_sVersion = dbmsVersion;
					break;
				case ProviderType.GenericXMLA:
					//
					// Generic XMLA: return the version it reports
					//
					m_sVersion = providerVersion;
					break;
				case ProviderType.SapBw:
					//
					// SAP BW: always 7.0 because it reports no version
					//
					m_sVersion = "7.0";
					break;
				default:
					// With neither value reported m_sVersion keeps what it held before, so the
					// method can return true with a version from an earlier connection.
					if (dbmsVersion != null)
					{
						m_sVersion = dbmsVersion;
					}
					else if (providerVersion != null)
					{
						m_sVersion = providerVersion;
					}
					break;
			}

			// Connect ignores this result, so an empty version does not fail the connection.
			return (!String.IsNullOrEmpty(m_sVersion));
		}
		#endregion
	}
}
