/*
 * Wraps one ODBO connection, made by a database driver, as an OLAP database. It keeps per-session
 * state: the catalog name, the rowset fetch size, a metadata cache for cubes, and three
 * dictionaries that cache member captions, member attribute values and registered calculated
 * members. Connect, Disconnect and Refresh all replace those dictionaries. Every MDX text passes
 * through ModifyQuery before reaching the connection, which may append SAP variable definitions.
 * Caption and unique-name lookups go through PrepareSchemaQuery and then ExecuteSchemaQuery, with
 * a batched MDX shortcut for members. Cell and note operations pass straight to the connection
 * when it implements IDBDataAccess, and otherwise fall back to empty or false results.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading;

using EltaNor.Common;
using EltaNor.Common.Extenders;
using ZalneZa.Common.Extenders;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseInterfaces.Xmla;
using EltaNor.DatabaseInterfaces.MemberInfo;


using EltaNor.DatabaseObjectModel.Olap.MetadataCache;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Implements IOlapDatabase on top of the base Database, and also IDBDataAccess, whose members
    /// it forwards to the connection when the connection supports them.
    /// </summary>
    class OlapDatabase : Database, IOlapDatabase, IDBDataAccess
    {
        /// <summary>
        /// The one connection used by every query, schema read and transaction in this class. The
        /// constructor guarantees it is a non-null IODBOConnection, and Dispose releases it.
        /// </summary>
        protected IODBOConnection connection;

        /// <summary>
        /// Starts as the constructor argument; under GeishaAdomd, Connect may replace it with the
        /// catalog name the server reports.
        /// </summary>
        private string catalogName;
        /// <summary>
        /// Number of rows fetched per round trip, passed to GetDataReader in ExecuteQueryInternal.
        /// It defaults to 100 and the setter keeps it at 1 or above.
        /// </summary>
        private int granularity;

        protected static readonly OlapObjectType _olapObjTypeMember = OlapObjectType.Member;
        private delegate void MethodInvoker();

        /// <summary>
        /// Maps a member unique name to its caption. It is filled by ExecuteSchemaQuery and by the
        /// batched caption query, and read back before any server call is made.
        /// </summary>
        private Dictionary<string, string> memberCaptions;
        /// <summary>
        /// Key is the member name joined directly to the attribute name with no separator, so
        /// "[P].[A]" and "Color" give "[P].[A]Color".
        /// </summary>
        private Dictionary<string, string> memberAttributes;
        /// <summary>
        /// Used as a set: keys are member name plus cube name, and the value is always true.
        /// </summary>
        private Dictionary<string, bool> calculatedMembers;

        /// <summary>
        /// Built with this database as its owner. GetCubes reads cubes from it, and Refresh calls
        /// ValidateCaches on it.
        /// </summary>
        private MetadataCache.IMetadataCache metadataCache;

        /// <summary>
        /// The driver must produce an IODBOConnection or construction fails. The server version
        /// stays UnSet until Connect parses it from the server.
        /// </summary>
        public OlapDatabase(DatabaseFactory _factory, ProviderType _provider, Guid id, string _name, string _catalogName, IDatabaseDriver driver) : base(_factory, _name)
        {
            connection = driver.CreateConnection(id, _name) as IODBOConnection;
            if (connection == null)
            {
                throw new InvalidOperationException("Failed to create connection");
            }

            // An Olap driver type selects the Adomd driver descriptor; any other driver type
            // selects AdoLayer.
            descriptor = new DatabaseDescriptor(_provider, driver.Type == DatabaseDriverType.Olap ? ProviderDriver.Adomd : ProviderDriver.AdoLayer, ServerVersion.UnSet);

            catalogName = _catalogName;

            granularity = 100; // fetch rows count

            memberCaptions = new Dictionary<string, string>();
            memberAttributes = new Dictionary<string, string>();
            calculatedMembers = new Dictionary<string, bool>();


            metadataCache = new MetadataCache.MetadataCache(this);
        }

        /// <summary>
        /// Disposes the connection only on the first call; later calls just repeat
        /// GC.SuppressFinalize. Once disposed, Connect refuses to reconnect.
        /// </summary>
        public override void Dispose()
        {
            if (!disposed)
            {
                connection.Dispose();
                disposed = true;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Looks up the spreading helper for this database through Spreading.GetSpreading on every
        /// read; nothing is stored here.
        /// </summary>
        public ISpreading SpreadingHelper
        {
            get
            {
                ISpreading spreading = Spreading.GetSpreading(this);
                return spreading;
            }
        }
        #region implements IOlapDatabase

        public override bool IsConnected
        {

            get
            {
                return connection.IsConnected;
            }
        }

        public override string CatalogName
        {
            get
            {
                return catalogName;
            }
        }

        /// <summary>
        /// Only an XMLA connection can report a certificate fingerprint; every other connection
        /// type yields null.
        /// </summary>
        public string CertificateFingerprint
        {
            get
            {
                if (connection != null && connection is IXmlaConnection)
                {
                    return (connection as IXmlaConnection).CertificateFingerprint;
                }
                return null;
            }
        }

        // We need that at Properties Dialog
        public override List<CatalogDescriptor> CatalogNames
        {
            // Asks the connection for catalogs using the current connection string. Any exception
            // or null result gives an empty list. Otherwise the list is sorted in place with the
            // default ordering of CatalogDescriptor.
            get
            {
                List<CatalogDescriptor> catalogs = null;
                try
                {
                    catalogs = connection.GetCatalogsAndDataSources(connectionString);
                }
                catch
                {
                }

                if (catalogs == null)
                {
                    return new List<CatalogDescriptor>(0);
                }
                catalogs.Sort();
                return catalogs;
            }
        }

        /// <summary>
        /// The setter logs and throws for values below 1, so a zero or negative fetch size never
        /// reaches the connection.
        /// </summary>
        public int RowsetGranularity
        {
            get
            {
                return granularity;
            }
            set
            {
                if (value < 1)
                {
                    factory.Root.ApplicationLog.Debug(LogId.DatabaseObjectModel, "RowsetGranularity cannot be less than 1");
                    throw new AlnoLix.Tools.DWCoreException("OlapDatabase: RowsetGranularity cannot be less than 1");
                }
                granularity = value;
            }
        }

        /// <summary>
        /// Returns null while disconnected, so callers must check before indexing; when connected
        /// it comes from the metadata cache.
        /// </summary>
        public ICubes Cubes
        {
            get
            {
                if (!IsConnected)
                {
                    factory.Root.ApplicationLog.Debug(LogId.DatabaseObjectModel, "Cannot obtain cubes - not connected.");
                    return null;
                }
                return GetCubes();
            }
        }

        // Geisha server paramerters
        public bool OlapServerDoNotDeleteOnZero
        {
            get
            {
                return factory.OlapServerDoNotDeleteOnZero;
            }
        }

        /// <summary>
        /// Refuses after dispose or with an empty connection string, and returns true at once when
        /// already connected, keeping the caches. Otherwise it clears the caches, connects, detects
        /// the server version, hands the descriptor to the connection, rejects AS2000 servers and,
        /// under GeishaAdomd, settles the catalog name.
        /// </summary>
        public override bool Connect()
        {
            if (disposed)
            {
                factory.Root.ApplicationLog.Warning(LogId.DatabaseObjectModel, "Trying to connect relational database while driver already disposed.");
                return false;
            }

            if (connectionString == null || connectionString.IsEmpty)
            {
                factory.Root.ApplicationLog.Warning(LogId.DatabaseObjectModel, "Trying to connect relational database with empty connection string.");
                return false;
            }

            if (connection.IsConnected)
            {
                return true;
            }

            // Fresh dictionaries before a new session, so captions, attributes and calculated
            // members from an earlier connection are not reused.
            memberCaptions = new Dictionary<string, string>();
            memberAttributes = new Dictionary<string, string>();
            calculatedMembers = new Dictionary<string, bool>();

            if (!connection.Connect(connectionString))
            {
                return false;
            }

            // The version is read only when an initial catalog is given; otherwise the descriptor
            // keeps its previous version. An incompatible version only adds a message and does not
            // fail the connection.
            if (!String.IsNullOrEmpty(connectionString.InitialCatalog))
            {
                ParseServerVersion(connection.GetServerVersion());
                if (!descriptor.IsCompatible(descriptor.Version))
                {
                    factory.Root.MessageStack.Add("Unable to detect server version.");
                }
            }

            // The descriptor must be set on the connection before the AS2000 check, because that
            // check relies on the version parsed just above.
            connection.SetDatabaseDescriptor(descriptor);

            // An AS2000 server is disconnected again and Connect returns false, leaving
            // lastLoginTime unchanged.
            if (descriptor.IsAS2000)
            {
                factory.Root.MessageStack.Add("Analysis Services 2000 are no longer supported.");
                if (connection.IsConnected)
                {
                    connection.Disconnect();
                }
                return false;
            }

            // With exactly one catalog row, that name is used whatever the initial catalog says.
            // With several rows, the first one that matches the initial catalog ignoring case is
            // used, keeping the server's spelling; for example, "sales" against rows "Budget",
            // "Sales" gives "Sales". With no match, the name stays unchanged.
            if (descriptor.Provider == ProviderType.GeishaAdomd)
            {
                IODBOConnection cn = connection;
                OlapSchemaType type = OlapSchemaType.Catalogs;

                ISchemaRows rows;
                if (cn.GetSchemaMetaData(type, new string[] { "CATALOG_NAME" }, new Restriction[] { }, out rows) && rows != null && rows.Count >= 1)
                {
                    if (rows.Count == 1)
                    {
                        this.catalogName = rows[0][0];
                    }
                    else if (!String.IsNullOrEmpty(connectionString.InitialCatalog))
                    {
                        for (int i = 0; i < rows.Count; i++)
                        {
                            if (!String.IsNullOrEmpty(rows[i][0]) && rows[i][0].ToLower().CompareTo(connectionString.InitialCatalog.ToLower()) == 0)
                            {
                                this.catalogName = rows[i][0];
                                break;
                            }
                        }
                    }
                }

            }

            // Recorded only when every check above has passed.
            lastLoginTime = DateTime.Now;

            return true;

        }

        /// <summary>
        /// The caches are cleared even when already disconnected. A failed disconnect is logged and
        /// returns false; the caches stay cleared anyway.
        /// </summary>
        public override bool Disconnect()
        {
            memberCaptions = new Dictionary<string, string>();
            memberAttributes = new Dictionary<string, string>();
            calculatedMembers = new Dictionary<string, bool>();

            if (!connection.IsConnected)
            {
                return true;
            }

            if (!connection.Disconnect())
            {
                factory.Root.ApplicationLog.Warning(LogId.DatabaseObjectModel, "OlapDatabase {0} failed to disconnect.", name);
                return false;
            }

            return true;
        }



        /// <summary>
        /// Reads one column of the Catalogs schema, restricted to the current catalog name, and
        /// returns the first value of the first row. It returns null when the schema call reports
        /// failure or gives no rows.
        /// </summary>
        public string GetCatalogProperty(string propertyName)
        {
            string[] columns = new string[] { propertyName };
            Restriction restriction = new Restriction(RestrictionColumnName.Catalog_Name, this.CatalogName);
            Restriction[] restrictions = new Restriction[] { restriction };
            OlapSchemaType type = OlapSchemaType.Catalogs;

            ISchemaRows rows;
            if (this.Connection.GetSchemaMetaData(type, columns, restrictions, out rows) && rows.Count > 0)
            {
                string ans = rows[0][0];
                Root.ApplicationLog.Debug(LogId.DatabaseObjectModel, "IDimension.GetCatalogProperty : property '{0}' obtained, value: '{1}'", propertyName, ans);
                return ans;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Runs with default CalcProperties and query modification on, and wraps the raw reader in
        /// an OlapMemberDataReader; a null reader gives null.
        /// </summary>
        public IMemberDataReader ExecuteQuery(string query)
        {
            IODBODataReader reader = ExecuteQueryInternal(query, default(CalcProperties), true);

            if (reader == null)
            {
                return null;
            }

            OlapMemberDataReader wraper = new OlapMemberDataReader(reader);
            return wraper;
        }

        /// <summary>
        /// The CustomColumns of properties add extra columns to the reader's table in
        /// ExecuteQueryInternal, which is how the GeishaAdomd attribute path reads dimension
        /// properties.
        /// </summary>
        public virtual IMemberDataReader ExecuteQuery(string query, CalcProperties properties)
        {
            IODBODataReader reader = ExecuteQueryInternal(query, properties, true);

            if (reader == null)
            {
                return null;
            }

            OlapMemberDataReader wraper = new OlapMemberDataReader(reader);
            return wraper;
        }

        // returns true if query execution was really executed ...
        public virtual bool ExecuteUpdateQuery(string query)
        {
            if (String.IsNullOrEmpty(query))
            {
                return false;
            }

            // ModifyQuery runs before the timing scope, so the logged MDX is the final text,
            // including any appended SAP variables.
            ModifyQuery(ref query);
            using (Root.ApplicationLog.Time(TimeId.MdxExecution, "Executing MDX: {0}", query.CutForLogging()))
            {
                bool res = connection.ExecuteUpdateQuery(query);
                if (!res)
                {
                    Root.ApplicationLog.Info(LogId.Executor,"MDX execution failed.");
                }
                return res;
            }
        }

        // returns true if query execution was really executed ...
        public virtual bool ExecuteQueryNoResult(string query)
        {
            if (String.IsNullOrEmpty(query))
            {
                return false;
            }

            // Same flow as ExecuteUpdateQuery, but a false result is not logged here.
            ModifyQuery(ref query);
            bool res;
            using (Root.ApplicationLog.Time(TimeId.MdxExecution,"Executing MDX: {0}", query.CutForLogging()))
            {
                res = connection.ExecuteQueryNoResult(query);
            }

            return res;
        }

        /// <summary>
        /// Returns caption for unique name.
        /// </summary>
        /// <param name="type">Type of the object, whose caption we want to find out.</param>
        /// <param name="cube">Cube unique name.</param>
        /// <param name="uniqueName">Unique name.</param>
        /// <returns>Caption for unique name.</returns>
        public string GetCaptionForUniqueName(OlapObjectType type, string cube, string uniqueName)
        {
            OlapSchemaType schema;
            Restriction[] restrictions;
            string[] columns;

            // With caption set to true, the schema column is the caption column for the given
            // type, such as MEMBER_CAPTION for members.
            PrepareSchemaQuery(type, cube, null, true, out schema, out restrictions, out columns);

            string result;
            // When the lookup fails, ExecuteSchemaQuery sets result to the unique name itself, so
            // only a null or empty uniqueName yields null.
            ExecuteSchemaQuery(schema, restrictions, columns, uniqueName, out result);

            return result;
        }

        /// <summary>
        /// Returns captions for given list of unique names of given type, using a prepared
        /// schema through 'CALL' statement given values.
        /// </summary>
        /// <param name="type">Type of the object, whose caption we want to find out.</param>
        /// <param name="cube">Cube unique name.</param>
        /// <param name="elements">List of unique names. Actual elements are defined through delegates.</param>
        /// <param name="getUniqueName">Delegate for reading unique name from element.</param>
        /// <param name="setCaption">Delegate for setting caption on element.</param>
        public void GetCaptionForUniqueName<T>(OlapObjectType type, string cube,
            IEnumerable<T> elements, GetUniqueName<T> getUniqueName, SetCaption<T> setCaption)
        {
            OlapSchemaType schema;
            Restriction[] restrictions;
            string[] columns;

            // One restrictions array serves all elements; each ExecuteSchemaQuery call overwrites
            // its second constraint with the current unique name before querying.
            PrepareSchemaQuery(type, cube, null, true, out schema, out restrictions, out columns);

            string result;
            foreach (T element in elements)
            {
                ExecuteSchemaQuery(schema, restrictions, columns, getUniqueName(element), out result);
                setCaption(element, result);
            }
        }

        /// <summary>
        /// Returns attributes for given list of unique names of given type, using a prepared
        /// schema through 'CALL' statement given values.
        /// </summary>
        /// <param name="sCube">Cube unique name.</param>
        /// <param name="memberNames">Names of members.</param>
        /// <param name="attributeNames">Names of attributes.</param>
        /// <returns>List of values of attributes.</returns>
        public List<String> GetAttributeForUniqueName(string sCube, List<string> memberNames, List<string> attributeNames)
        {
            // memberNames and attributeNames are paired by index, so attributeNames needs at least
            // as many entries as memberNames. The i counter starts at the pair count and ends as
            // the number of pairs not yet cached.
            List<String> captions = new List<String>();
            int i = memberNames.Count;
            ICube cube = this.Cubes[sCube];
            // The cube must exist in Cubes; a bare name such as "Sales" is bracketed to "[Sales]"
            // so it can follow FROM in the MDX.
            String cubeName = cube.UniqueName;
            if (!cubeName.StartsWith("["))
            {
                cubeName = "[" + cubeName + "]";
            }
            IDimensions dimensions = cube.Dimensions;
            String firstDefHierarchy = null;
            String secondDefHierarchy = null;

            // Takes the default hierarchies of the first two dimensions: the first hosts the
            // temporary calculated member and the second gives the DefaultMember on rows, so the
            // result is a single cell.
            if (dimensions != null)
            {
                foreach (IDimension d in dimensions)
                {
                    if (firstDefHierarchy == null)
                    {
                        firstDefHierarchy = d.DefaultHierarchyUniqueName;
                    }
                    else if (secondDefHierarchy == null)
                    {
                        secondDefHierarchy = d.DefaultHierarchyUniqueName;
                        break;
                    }
                }
            }

            // Without two dimensions no query can be built, and the result is an empty list for
            // every provider.
            if (firstDefHierarchy == null || secondDefHierarchy == null)
            {
                return captions;
            }

            String memberQuery;
            bool firstMember;

            if (this.Descriptor.Provider != ProviderType.GeishaAdomd)
            {
                // For providers other than Geisha, all uncached members are fetched in one query.
                // It builds a single calculated member that concatenates each property followed by
                // the "[DORVEREN_N]" separator, and the returned string is then split back by
                // position.
                memberQuery = "With Member " + firstDefHierarchy + ".[DORVEREN_Attributes] As 'CStr(";
                firstMember = true;
                int j = 0;
                foreach (string memberName in memberNames)
                {
                    // A cached pair adds nothing to the formula and lowers i, so if every pair is
                    // cached no query runs.
                    if (memberAttributes.ContainsKey(memberName + attributeNames[j]))
                    {
                        i--;
                        j++;
                        continue;
                    }
                    else
                    {
                        if (firstMember)
                        {
                            firstMember = false;
                        }
                        else
                        {
                            memberQuery += " + ";
                        }
                        // Single quotes are doubled because the formula sits inside single quotes.
                        // Member "[P].[A]" with attribute "Color" adds [P].[A].Properties("Color")
                        // + "[DORVEREN_N]".
                        memberQuery += memberName.Replace("'", "''") + ".Properties(\"" + attributeNames[j] + "\") + \"[DORVEREN_N]\"";
                        j++;
                    }
                }
                memberQuery += ")' Select {" + firstDefHierarchy + ".[DORVEREN_Attributes]} on columns, {" + secondDefHierarchy + ".DefaultMember} on rows From " + cubeName;
                // i is greater than zero only when at least one pair was missing from the cache.
                if (i > 0)
                {
                    try
                    {
                        IDataSet ds = this.ExecuteDataSet(memberQuery);
                        if (ds != null)
                        {
                            ICellDataReader dr = ds.CellDataReader;
                            if (dr != null && dr.Read())
                            {
                                string res = dr.Value as String;
                                dr.Close();
                                if (res != null)
                                {
                                    // StringSplitOptions.None keeps empty values. Every value ends
                                    // with the separator, so the array has one extra trailing
                                    // empty entry. For three pairs with the second cached,
                                    // "red[DORVEREN_N]big[DORVEREN_N]" becomes red, big, "" and
                                    // the captions become red, cached value, big.
                                    String[] attributes = res.Split(new String[] { "[DORVEREN_N]" }, StringSplitOptions.None);
                                    int j1 = 0, j2 = 0;
                                    foreach (string memberName in memberNames)
                                    {
                                        if (memberAttributes.ContainsKey(memberName + attributeNames[j2]))
                                        {
                                            captions.Add(memberAttributes[memberName + attributeNames[j2]]);
                                        }
                                        else
                                        {
                                            captions.Add(attributes[j1++]);
                                            // Each filled pair lowers i, so i reaches zero when
                                            // the single query covered every uncached pair.
                                            i--;
                                        }
                                        j2++;
                                    }
                                    // captions holds one entry per pair in input order, so index
                                    // j2 addresses the same pair in both lists when the new values
                                    // are cached.
                                    j2 = 0;
                                    foreach (string memberName in memberNames)
                                    {
                                        if (!memberAttributes.ContainsKey(memberName + attributeNames[j2]))
                                        {
                                            memberAttributes[memberName + attributeNames[j2]] = captions[j2];
                                        }
                                        j2++;
                                    }
                                }
                            }
                            ds.Close();
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                else
                {
                    // Every pair was cached, so the answer is built from memberAttributes alone
                    // and no MDX runs.
                    int j2 = 0;
                    foreach (string memberName in memberNames)
                    {
                        captions.Add(memberAttributes[memberName + attributeNames[j2]]);
                        j2++;
                    }
                    return captions;
                }
                // If the batched query failed, produced no cell or gave a non-string value, i is
                // still above zero. The partial list is then dropped and each pair is fetched
                // again below.
                if (i == 0)
                {
                    return captions;
                }
                captions = new List<String>();
            }

            // here we deal with the rest (not previously handled); this concerns properties originally of the type dimension*, which are not accessible by functions .captions or .properties
            // getting the values of such a property we need to use a differing access paths, i.e. cube access <- through 'select ... dimension properties ... on columns'
            int j3 = 0;
            // Handles every pair one at a time: GeishaAdomd always arrives here, and other
            // providers arrive here only after the batched query fell short. A failed fetch adds
            // an empty string, so the output still lines up with the input. Only the GeishaAdomd
            // branch writes results into memberAttributes.
            foreach (string memberName in memberNames)
            {
                if (memberAttributes.ContainsKey(memberName + attributeNames[j3]))
                {
                    captions.Add(memberAttributes[memberName + attributeNames[j3]]);
                    j3++;
                    continue;
                }
                else if (this.Descriptor.Provider != ProviderType.GeishaAdomd)
                {
                    // Same calculated-member technique as the batch, but with one property per
                    // query and no CStr around it.
                    memberQuery = "With Member " + firstDefHierarchy + ".[DORVEREN_Attribute] As '";
                    memberQuery += memberName.Replace("'", "''") + ".Properties(\"" + attributeNames[j3] + "\")'";
                    memberQuery += " Select {" + firstDefHierarchy + ".[DORVEREN_Attribute]} on columns, {" + secondDefHierarchy + ".DefaultMember} on rows From " + cubeName;
                    String attributeValue = "";
                    try
                    {
                        IDataSet ds = this.ExecuteDataSet(memberQuery);
                        if (ds != null)
                        {
                            ICellDataReader dr = ds.CellDataReader;
                            if (dr != null && dr.Read())
                            {
                                string res = dr.Value as String;
                                dr.Close();
                                if (res != null)
                                {
                                    attributeValue = res;
                                }
                            }
                            ds.Close();
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    captions.Add(attributeValue);
                }
                else
                {
                    // GeishaAdomd reads the value as a dimension property of the member placed on
                    // columns. The DataTable column named after the attribute makes
                    // ExecuteQueryInternal add that column to the reader, so DIMENSION_PROPERTY
                    // can return it.
                    String attributeQuery = "Select {" + memberName + "} dimension properties " + attributeNames[j3] + " on columns from " + cubeName;
                    String attributeValue = "";
                    try
                    {
                        DataTable dt = new DataTable();
                        dt.Columns.Add(attributeNames[j3]);
                        CalcProperties properties = new CalcProperties(this.Name, cubeName, true, false, dt);
                        IMemberDataReader attributeResult = ExecuteQuery(attributeQuery, properties);
                        if (attributeResult != null)
                        {
                            if (attributeResult.Read())
                            {
                                string res = attributeResult.DIMENSION_PROPERTY(attributeNames[j3]);
                                if (res != null)
                                {
                                    attributeValue = res;
                                    memberAttributes[memberName + attributeNames[j3]] = res;
                                }
                            }
                            attributeResult.Close();
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    captions.Add(attributeValue);
                }
                j3++;
            }
            return captions;
        }

        /// <summary>
        /// Returns captions for given list of unique names of given type, using a prepared
        /// schema through 'CALL' statement given values.
        /// </summary>
        /// <param name="type">Type of the object, whose caption we want to find out.</param>
        /// <param name="sCube">Cube unique name.</param>
        /// <param name="uniqueNames">List of unique names.</param>
        /// <returns>List of captions ordered same as input values.</returns>
        public List<string> GetCaptionForUniqueName(OlapObjectType type, string sCube, List<string> uniqueNames)
        {
            OlapSchemaType schema;
            Restriction[] restrictions;
            string[] columns;

            string result;

            // For members under providers other than GeishaAdomd, it first tries one batched MDX
            // query over all uncached names. Anything left unresolved, and every other type or
            // provider, goes through the schema path one name at a time.
            List<string> captions = new List<string>();
            ICube cube = this.Cubes[sCube];
            String cubeName = cube.UniqueName;
            if (!cubeName.StartsWith("["))
            {
                cubeName = "[" + cubeName + "]";
            }

            if (type == OlapObjectType.Member && this.Descriptor.Provider != ProviderType.GeishaAdomd)
            {
                #region attributes
                int i = uniqueNames.Count;
                IDimensions dimensions = cube.Dimensions;
                String firstDefHierarchy = null;
                String secondDefHierarchy = null;

                if (dimensions != null)
                {
                    foreach (IDimension d in dimensions)
                    {
                        if (firstDefHierarchy == null)
                        {
                            firstDefHierarchy = d.DefaultHierarchyUniqueName;
                        }
                        else if (secondDefHierarchy == null)
                        {
                            secondDefHierarchy = d.DefaultHierarchyUniqueName;
                            break;
                        }
                    }
                }

                // With fewer than two dimensions the batch is skipped and every name goes through
                // the schema lookup below, unlike GetAttributeForUniqueName, which returns an
                // empty list in that case.
                if (firstDefHierarchy != null && secondDefHierarchy != null)
                {
                    String memberQuery;
                    bool firstMember;

                    // There is no CStr here, unlike the attribute query. The captions are
                    // concatenated as strings, each followed by "[DORVEREN_N]", and split back by
                    // position below.
                    memberQuery = "With Member " + firstDefHierarchy + ".[DORVEREN_Captions] As '";
                    firstMember = true;
                    foreach (string uniqueName in uniqueNames)
                    {
                        // The cache key is the unique name alone, shared with ExecuteSchemaQuery,
                        // so captions found on either path serve both.
                        if (memberCaptions.ContainsKey(uniqueName))
                        {
                            i--;
                            continue;
                        }

                        if (firstMember)
                        {
                            firstMember = false;
                        }
                        else
                        {
                            memberQuery += " + ";
                        }

                        // Each uncached name contributes name.Properties("Caption") followed by
                        // the separator; a name containing a quote such as [P].[O'Neil] is written
                        // as [P].[O''Neil].
                        memberQuery += uniqueName.Replace("'", "''") + ".Properties(\"Caption\") + \"[DORVEREN_N]\"";
                    }
                    memberQuery += "' Select {" + firstDefHierarchy + ".[DORVEREN_Captions]} on columns, {" + secondDefHierarchy + ".DefaultMember} on rows From " + cubeName;
                    if (i > 0)
                    {
                        try
                        {
                            IDataSet ds = this.ExecuteDataSet(memberQuery);
                            if (ds != null)
                            {
                                ICellDataReader dr = ds.CellDataReader;
                                if (dr != null && dr.Read())
                                {
                                    string res = dr.Value as String;
                                    dr.Close();
                                    if (res != null)
                                    {
                                        // The split array holds the uncached captions in input
                                        // order plus a trailing empty entry; j only moves forward
                                        // for names that were not cached.
                                        String[] captionStrings = res.Split(new String[] { "[DORVEREN_N]" }, StringSplitOptions.None);
                                        int j = 0;
                                        foreach (string uniqueName in uniqueNames)
                                        {
                                            if (memberCaptions.ContainsKey(uniqueName))
                                            {
                                                captions.Add(memberCaptions[uniqueName]);
                                            }
                                            else
                                            {
                                                captions.Add(captionStrings[j++]);
                                                i--;
                                            }
                                        }
                                        j = 0;
                                        // Here j counts every name, matching the position of each
                                        // name in captions, so each newly fetched caption is
                                        // cached under its own name.
                                        foreach (string uniqueName in uniqueNames)
                                        {
                                            if (!memberCaptions.ContainsKey(uniqueName))
                                            {
                                                memberCaptions[uniqueName] = captions[j];
                                            }
                                            j++;
                                        }
                                    }
                                }
                                ds.Close();
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    else
                    {
                        foreach (string uniqueName in uniqueNames)
                        {
                            captions.Add(memberCaptions[uniqueName]);
                        }
                        return captions;
                    }
                    if (i == 0)
                    {
                        return captions;
                    }
                    // The batch did not resolve every name, so the list is rebuilt from scratch by
                    // the per-name loop below, which still reads cached captions first.
                    captions = new List<String>();
                }
                #endregion
            }

            // The per-name schema lookup never adds null for a non-empty name: on failure it adds
            // the unique name itself.
            PrepareSchemaQuery(type, sCube, null, true, out schema, out restrictions, out columns);

            foreach (string uniqueName in uniqueNames)
            {
                ExecuteSchemaQuery(schema, restrictions, columns, uniqueName, out result);
                captions.Add(result);
            }

            return captions;
        }

        /// <summary>
        /// Validates unique name using olap metadata.
        /// </summary>
        /// <param name="type">Type of the metadata object, whose unique name we want to validate.</param>
        /// <param name="cube">Cube unique name.</param>
        /// <param name="uniqueName">Unique name.</param>
        /// <returns>Valid unique name, if valid, else null (empty string?).</returns>
        public string ValidateUniqueName(OlapObjectType type, string cube, string uniqueName)
        {
            OlapSchemaType schema;
            Restriction[] restrictions;
            string[] columns;

            // With caption set to false the column is the unique-name column, so a hit returns the
            // server's form of the name. On a miss the input comes back unchanged, and only a null
            // or empty input gives null.
            PrepareSchemaQuery(type, cube, null, false, out schema, out restrictions, out columns);

            string result;
            ExecuteSchemaQuery(schema, restrictions, columns, uniqueName, out result);

            return result;
        }

        /// <summary>
        /// Returns true only when the set actually changed: registering adds the key member+cube if
        /// absent, and unregistering removes it if present. Registering "[M].[X]" for "Sales" uses
        /// the key "[M].[X]Sales".
        /// </summary>
        public bool RegisterCalculatedMember(string member, string cube, bool unregister)
        {
            if (unregister)
            {
                if (calculatedMembers.ContainsKey(member + cube))
                {
                    calculatedMembers.Remove(member + cube);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (!calculatedMembers.ContainsKey(member + cube))
                {
                    calculatedMembers[member + cube] = true;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns false as soon as any member is registered as calculated for this cube; an empty
        /// list returns true.
        /// </summary>
        public bool CheckForCalculatedMembers(List<string> members, string cube)
        {
            foreach (string member in members)
            {
                if (calculatedMembers.ContainsKey(member + cube))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Delegates when the connection implements IDBDataAccess; otherwise returns
        /// CellProperties.Empty without contacting the server.
        /// </summary>
        public CellProperties ReadSingleCell(string cubeName, IList<string> members, IList<string> propertyNames)
        {
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.ReadSingleCell(cubeName, members, propertyNames);
            }
            else
            {
                //Vraci defaultni (empty) CellProperties
                return CellProperties.Empty;
            }
        }

        /// <summary>
        /// Read single cell.
        /// </summary>
        /// <param name="cubeName">Name of the cube.</param>
        /// <param name="members">Axe elements.</param>
        /// <returns>Cell value.</returns>
        public CellProperties ReadSingleCellKPI(string cubeName, IList<string> members, string kpiType, string kpiName)
        {
            // Same delegation rule as ReadSingleCell, with the KPI type and name passed through.
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.ReadSingleCellKPI(cubeName, members, kpiType, kpiName);
            }
            else
            {
                //Vraci defaultni (empty) CellProperties
                return CellProperties.Empty;
            }
        }
        /// <summary>
        /// Writes single cell.
        /// </summary>
        /// <param name="cubeName">Cube name.</param>
        /// <param name="members">Array of unique names for member of one axe.</param>
        /// <param name="value">Value to be written.</param>
        /// <returns></returns>
        public bool WriteSingleCell(string cubeName, IList<string> members, DBValue value)
        {
            // Connections implementing IDBDataAccess handle the write themselves. Otherwise Adomd
            // writes the value's string form through the cube, and MSOLAP writes numeric values
            // only, spreading them with equal allocation. A non-numeric MSOLAP value or any other
            // provider returns false.
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.WriteSingleCell(cubeName, members, value);
            }
            else
            {
                ICube cube = this.Cubes[cubeName];
                switch (descriptor.Provider)
                {
                    case ProviderType.Adomd:
                        return cube.AleaWriteValue(members, value.GetString());
                    case ProviderType.MSOLAP:
                        if (value.HasNumericRepresentation())
                        {
                            return cube.UpdateCell(members, value.GetNumber(), CellUpdateMethod.EqualAllocation, "");
                        }
                        break;
                }
            }

            return false;
        }

        public bool WriteCell(string xmlaCommand)
        {
            // Returns false without sending anything unless the connection is an XMLA connection.
            return Connection is IXmlaConnection && ((IXmlaConnection)Connection).WriteCell(xmlaCommand);
        }

        /// <summary>
        /// An XMLA connection decides for itself; otherwise only the Adomd provider answers true.
        /// </summary>
        public bool CanExecuteOptimizedMDXFunctions()
        {
            if (Connection is IXmlaConnection)
            {
                return ((IXmlaConnection)Connection).CanExecuteOptimizedMDXFunctions();
            }

            if (descriptor.Provider == ProviderType.Adomd)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets all slice cells and it properties from olap cube.
        /// </summary>
        /// <param name="cubeName">Name of the cube.</param>
        /// <param name="members">Cube slices.</param>
        /// <param name="propertyNames">Names of the reading cells properties.</param>
        /// <param name="cellCount">Number of all cells in slices.</param>
        /// <returns>All slice cells and it properties.</returns>
		public IOlapCellDataReader GetSliceCells(string cubeName, IList<IList<string>> members, IList<string> propertyNames, ref int cellCount)
        {
            // In the fallback the cellCount reference is left unchanged and no reader is returned.
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.GetSliceCells(cubeName, members, propertyNames, ref cellCount);
            }

            //Vraci defaultni (null) OlapCellReader
            return null;
        }

        ///<summary>
        ///Creates a generic list of requiered members for selected cube by reading it's metadata
        ///The members are defined trough MemberGetParams parameter
        ///The types (dictionaries/linq/MDX) of the getters are processed accordingly to the type of the query
        ///</summary>
        ///<param name="memberGetParams">Specifies all requiered parameters such as cube name, queried dimensions, hierarchies, levels etc., which sould be read</param>
        public bool ReadMultipleMemberGets(MemberGetParams memberGetParams)
        {
            // An empty request succeeds without any server call.
            if (memberGetParams.IsEmpty)
            {
                return true;
            }

            try
            {
                SimpleMemberInfoResult smir = connection.ReadMembersInfo(memberGetParams);
                if (smir == null)
                {
                    return false;
                }

                // Results are matched to reading parameters purely by position across all bundles.
                // If results run out, the parameters already filled stay filled and false is
                // returned; surplus results are ignored. Any exception also gives false.
                int i = 0, resultCount = smir.Count;
                foreach (MemberReadingParamsBundle paramsBundle in memberGetParams.ParmasBundles)
                {
                    foreach (IMemberReadingParams readingParams in paramsBundle.MemberReadingParams)
                    {
                        if (i < resultCount)
                        {
                            readingParams.SetMemberInfoCallback.SetMemberInfo(smir.SimpleMemberInfos[i++]);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Get property values of specified members.
        /// </summary>
        /// <param name="cube">Cube name</param>
        /// <param name="members">Member unique names.</param>
        /// <param name="properties">Property names.</param>
        /// <param name="propertyValues">Property values.</param>
        /// <returns>Success flag.</returns>
        public bool ReadMemberProperties(string cube, List<string> members, List<string> properties, out List<CellProperties> propertyValues)
        {
            // The out list is null whenever the connection cannot read member properties itself.
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.ReadMemberProperties(cube, members, properties, out propertyValues);
            }

            propertyValues = null;

            return false;
        }
        /// <summary>
        /// Sets temporary note on specified cell.
        /// </summary>
        /// <param name="cube">Cube name.</param>
        /// <param name="members">List of cell member.</param>
        /// <param name="sValue">Note string.</param>
        /// <returns>Success flag.</returns>
        public bool PutCellNote(string cube, List<string> members, string sValue)
        {
            // Cell notes are supported only by connections implementing IDBDataAccess; other
            // connections return false.
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.PutCellNote(cube, members, sValue);
            }

            return false;
        }
        /// <summary>
        /// Deletes temporary note on specified cell.
        /// </summary>
        /// <param name="cube">Cube name.</param>
        /// <param name="members">List of cell member.</param>
        /// <returns>Success flag.</returns>
        public bool DeleteCellNote(string cube, List<string> members)
        {
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.DeleteCellNote(cube, members);
            }

            return false;
        }
        /// <summary>
        /// Sets attribute value for specified element.
        /// </summary>
        /// <param name="cube">Cube name.</param>
        /// <param name="dim">Dimension name.</param>
        /// <param name="elementFor">Element name.</param>
        /// <param name="field">Attribute name.</param>
        /// <param name="valueToBeWritten">New value.</param>
        /// <returns>Success flag.</returns>
        public bool SetAttributeValue(string cube, string dim, string elementFor, string field, string valueToBeWritten)
        {
            // Attribute writes have no fallback; without IDBDataAccess on the connection the call
            // returns false.
            IDBDataAccess dba = connection as IDBDataAccess;
            if (dba != null)
            {
                return dba.SetAttributeValue(cube, dim, elementFor, field, valueToBeWritten);
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Empty text returns null without contacting the server. Otherwise the modified MDX is run
        /// and the provider dataset is wrapped in a DataSetEx tied to the application root.
        /// </summary>
        public IDataSet ExecuteDataSet(string query)
        {
            if (String.IsNullOrEmpty(query))
            {
                return null;
            }

            ModifyQuery(ref query);

            using (Root.ApplicationLog.Time(TimeId.MdxExecution,"Executing MDX: {0}", query.CutForLogging()))
            {
                IODBODataSet ods = connection.GetDataset(query);

                if (ods == null)
                {
                    Root.ApplicationLog.Info(LogId.Executor,"MDX execution failed.");
                }

                if (ods != null)
                {
                    IDataSet ds = new DataSetEx(ods, factory.Root);
                    factory.Root.ApplicationLog.Info(LogId.Executor,"IOlapDatabase.ExecuterDataset succeeded");
                    return ds;
                }
                else
                {
                    factory.Root.ApplicationLog.Info(LogId.Executor,"IOlapDatabase.ExecuterDataset failed");
                    return null;
                }
            }
        }

        public bool CanAddCalculatedMembers(string cubeName)
        {
            // Only the ADOLayer provider restricts this: a cube that has SAP variables refuses
            // calculated members. An unknown cube or any other provider allows them.
            if (this.descriptor.Provider == ProviderType.ADOLayer)
            {
                ICube cube = GetCubes()[cubeName];
                if (cube != null)
                {
                    return cube.SapVariables.Count == 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the metadata cache and drops all three local dictionaries, including
        /// calculated members registered through RegisterCalculatedMember.
        /// </summary>
        public void Refresh()
        {
            metadataCache.ValidateCaches();
            this.memberCaptions = new Dictionary<string, string>();
            this.memberAttributes = new Dictionary<string, string>();
            this.calculatedMembers = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Used for maintaining the connection
        /// </summary>
        public void KeepAlive()
        {
            if (!IsConnected)
            {
                return;
            }

            // The work runs through a SynchronizationContext taken from the root's services;
            // without one, nothing happens.
            SynchronizationContext mainThreadContext = Root.GetService(typeof(SynchronizationContext)) as SynchronizationContext;

            if (mainThreadContext != null)
            {
                // Send runs the callback synchronously on that context. IsConnected is checked
                // again inside because the state can change before the callback runs. The cubes
                // returned by GetCubes are discarded.
                mainThreadContext.Send(state =>
                {
                    if (IsConnected)
                    {
                        GetCubes();
                    }
                }, null);
            }
        }

        #region ODBO transaction
        public bool IsTransactionStarted
        {
            get 
            { 
                return connection.IsTransactionStarted; 
            }
        }

        /// <summary>
        /// The transaction methods forward directly to the connection with no state kept here.
        /// </summary>
        public virtual bool StartTransaction()
        {
            return connection.StartTransaction();
        }

        public virtual bool CommitTransaction()
        {
            return connection.CommitTransaction();
        }

        public virtual bool AbortTransaction()
        {
            return connection.AbortTransaction();
        }
        #endregion

        #region Default values
        public OlapFactory Factory
        {
            get
            {
                return factory.OlapFactory;
            }
        }

        public IODBOConnection Connection
        {
            get
            {
                return connection;
            }
        }

        /// <summary>
        /// A new table on every read, so callers such as ExecuteQueryInternal can add columns
        /// without affecting other callers. Columns without a type default to string, and the
        /// level, parent level and cardinality columns are typed uint.
        /// </summary>
        public DataTable MemberReaderMandatoryDataTable
        {
            get
            {
                DataTable table = new DataTable();
                table.Columns.Add("MEMBER_UNIQUE_NAME");
                table.Columns.Add("MEMBER_CAPTION");
                table.Columns.Add("LEVEL_UNIQUE_NAME");
                table.Columns.Add("LEVEL_NUMBER", typeof(uint));
                table.Columns.Add("PARENT_UNIQUE_NAME");
                table.Columns.Add("PARENT_LEVEL", typeof(uint));
                table.Columns.Add("CHILDREN_CARDINALITY", typeof(uint));
                table.Columns.Add("DESCRIPTION");
                table.Columns.Add("MEMBER_TYPE", typeof(int));

                return table;
            }
        }

        /// <summary>
        /// Built fresh on every read, like the member table, with only the measure columns.
        /// </summary>
        public DataTable MeasureReaderMandatoryDataTable
        {
            get
            {
                DataTable table = new DataTable();
                table.Columns.Add("MEASURE_UNIQUE_NAME");
                table.Columns.Add("MEASURE_CAPTION");
                table.Columns.Add("DESCRIPTION");
                table.Columns.Add("MEMBER_TYPE", typeof(int));
                return table;
            }
        }
        #endregion
        /// <summary>
        /// Only a null query is rejected here; an empty string still goes to the connection. Custom
        /// columns are added after the mandatory ones, and a custom column whose name is already
        /// present is skipped, so the mandatory type wins.
        /// </summary>
        protected IODBODataReader ExecuteQueryInternal(string query, CalcProperties properties, bool modify = true)
        {
            if (query == null)
            {
                return null;
            }

            using (Root.ApplicationLog.Time(TimeId.MdxExecution,"Executing MDX: {0}", query.CutForLogging()))
            {
                DataTable table = MemberReaderMandatoryDataTable;
                if (properties.CustomColumns != null)
                {

                    foreach (DataColumn col in properties.CustomColumns.Columns)
                    {
                        if (!table.Columns.Contains(col.ColumnName))
                        {
                            table.Columns.Add(col.ColumnName, col.DataType);
                        }
                    }
                }

                // Callers may pass false when the text has already been modified, so SAP variable
                // definitions are not appended twice.
                if (modify)
                    ModifyQuery(ref query);

                // granularity tells the reader how many rows to fetch per round trip.
                IODBODataReader reader = connection.GetDataReader(query, table, granularity);


                if (reader == null)
                {
                    Root.ApplicationLog.Info(LogId.Executor,"MDX execution failed.");
                }

                return reader;
            }
        }

        /// <summary>
        /// Unlike the Cubes property, this does not check the connection first.
        /// </summary>
        private ICubes GetCubes()
        {
            return metadataCache.GetCubes();
        }

        /// <summary>
        /// Modifies MDX to use VARIABLES instead of PROMPTS
        /// </summary>
        /// <param name="query">MDX query</param>
        protected void ModifyQuery(ref string query)
        {
            #region Modify for SAP if needed
            // Only ADOLayer queries are changed: the cube named in the last FROM clause is found,
            // and its SAP variables definition is appended to the end of the query.
            if (this.descriptor.Provider == ProviderType.ADOLayer)
            {
                bool found = false;
                // get the last FROM clause
                int toIndex = query.Length;
                int fromIndex = toIndex;
                int brIndex = toIndex;
                int bixIndex = toIndex;
                // Searching backwards, a "from" is accepted when the next '[' after it comes
                // before the next ']', or when neither bracket follows it. A "from" followed first
                // by ']' sits inside a bracketed name, as in "[A from B]", so the search moves
                // further left. With no acceptable "from" the query stays unchanged.
                while (!found)
                {
                    fromIndex = query.LastIndexOf("from", toIndex, StringComparison.OrdinalIgnoreCase);
                    if (fromIndex < 0)
                    {
                        return;
                    }
                    brIndex = query.IndexOf("[", fromIndex);
                    bixIndex = query.IndexOf("]", fromIndex);
                    if ((bixIndex > brIndex && brIndex >= 0) || (bixIndex == brIndex))
                    {
                        found = true;
                    }
                    toIndex = fromIndex;
                }
                // get the cube name from the FROM clause
                found = false;
                fromIndex += 4;
                // Skips spaces, carriage returns and line feeds after the keyword to reach the
                // first character of the cube name.
                while (!found)
                {
                    fromIndex++;
                    if (query[fromIndex] != ' ' && query[fromIndex] != '\n' && query[fromIndex] != '\r')
                    {
                        found = true;
                    }
                }
                // A bracketed name ends at ']', and a bare name ends at the next space.
                String terminator = null;
                if (query[fromIndex] == '[')
                {
                    terminator = "]";
                }
                else
                {
                    terminator = " ";
                }
                int toInd = query.IndexOf(terminator, fromIndex);

                // what if a condition is after the cube specification and '\n' occurs before the real terminator?
                // prefer '\n' then; hence create the condition below
                int toIndNextLine = query.IndexOf("\n", fromIndex);
                // An earlier line break wins over the terminator. With no terminator, the name
                // runs to the next line break or to the end of the query.
                if (toIndNextLine >= 0 && toInd >= 0)
                {
                    toInd = Math.Min(toInd, toIndNextLine);
                }
                else if (toInd < 0)
                {
                    toInd = toIndNextLine >= 0 ? toIndNextLine : query.Length - 1;
                }
                // Converts the end position into an inclusive length. For "FROM [Sales]\nWHERE",
                // the start is at '[' and the end at ']', so the substring is "[Sales]".
                toInd -= fromIndex;
                toInd++;
                //Remove characters \n and \r from cube name, it should not be there
                String cubeName = query.Substring(fromIndex, toInd);
                cubeName = cubeName.Replace("\n", "");
                cubeName = cubeName.Replace("\r", "").TrimEnd(' ');
                // Removing every bracket turns "[Sales]" into "Sales", the key used for the cube
                // lookup.
                if (cubeName.Contains("]"))
                {
                    cubeName = cubeName.Replace("]", "");
                }
                if (cubeName.Contains("["))
                {
                    cubeName = cubeName.Replace("[", "");
                }
                ICube cube = GetCubes()[cubeName];
                if (cube == null)
                {
                    return;
                }
                // Explorer applications never get the variables appended; others get them only
                // when the cube defines at least one.
                if (this.Root.ApplicationInfo.Type != ApplicationType.Explorer
                    && cube.SapVariables != null && cube.SapVariables.Count > 0)
                {
                    query += cube.SapVariables.Definition;
                }
            }
            #endregion
        }

        /// <summary>
        /// Maps the object type to a schema rowset, the restriction column for its unique name, and
        /// the single column to read. The caption flag chooses the caption column over the
        /// unique-name column, and MemberProperty reads the column named by attribute.
        /// </summary>
        private void PrepareSchemaQuery(OlapObjectType type, string cube, string attribute, bool caption, out OlapSchemaType schema, out Restriction[] restrictions, out string[] columns)
        {
            RestrictionColumnName rcn = 0;
            string column = "";

            schema = 0;
            switch (type)
            {
                case OlapObjectType.Dimension:
                    schema = OlapSchemaType.Dimensions;
                    rcn = RestrictionColumnName.Dimension_Unique_Name;
                    column = caption ? "DIMENSION_CAPTION" : "DIMENSION_UNIQUE_NAME";
                    break;
                case OlapObjectType.Hierarchy:
                    schema = OlapSchemaType.Hierarchies;
                    rcn = RestrictionColumnName.Hierarchy_Unique_Name;
                    column = caption ? "HIERARCHY_CAPTION" : "HIERARCHY_UNIQUE_NAME";
                    break;
                case OlapObjectType.Level:
                    schema = OlapSchemaType.Levels;
                    rcn = RestrictionColumnName.Level_Unique_Name;
                    column = caption ? "LEVEL_CAPTION" : "LEVEL_UNIQUE_NAME";
                    break;
                case OlapObjectType.Member:
                    schema = OlapSchemaType.Members;
                    rcn = RestrictionColumnName.Member_Unique_Name;
                    column = caption ? "MEMBER_CAPTION" : "MEMBER_UNIQUE_NAME";
                    break;
                case OlapObjectType.MemberProperty:
                    schema = OlapSchemaType.Members;
                    rcn = RestrictionColumnName.Member_Unique_Name;
                    column = attribute;
                    break;
                // Any other object type is logged and throws, so callers never receive an
                // unprepared schema.
                default:
                    this.factory.Root.ApplicationLog.Warning(LogId.DatabaseObjectModel, "Wrong schema type requested on olap database.");
                    throw new AlnoLix.Tools.DWCoreException("OlapDatabase: Wrong schema type requested.");
            }

            // The second restriction is a placeholder; ExecuteSchemaQuery sets its constraint to
            // the searched name just before each query.
            restrictions = new Restriction[]
				{
					new Restriction(RestrictionColumnName.Cube_Name, cube), 
					new Restriction(rcn, "")
			};

            columns = new string[] { column };
        }

        private bool ExecuteSchemaQuery(OlapSchemaType schema, Restriction[] restrictions, string[] columns, string value, out string result)
        {
            result = null;

            // A null or empty name returns false with a null result; every later failure returns
            // the name itself as the result.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Only member captions are cached, so the cache is read only for the Members schema
            // with the MEMBER_CAPTION column.
            bool captionColumn = columns[0] == "MEMBER_CAPTION";
            if (schema == OlapSchemaType.Members && captionColumn && memberCaptions.ContainsKey(value))
            {
                result = memberCaptions[value];
                return true;
            }

            try
            {
                // Members go through MDX instead of the schema rowset under GeishaAdomd, or under
                // Adomd when the unique name has 255 or more characters. The member is put on
                // columns with an empty row set, against the cube from the first restriction.
                if (schema == OlapSchemaType.Members && (
                        this.descriptor.Provider == ProviderType.GeishaAdomd ||
                        (this.descriptor.Provider == ProviderType.Adomd && value.Length >= 255)))
                {
                    string mdx = "Select {" + value + "} on columns, {} on rows from "
                        + restrictions[0].Constraint;
                    IMemberDataReader rdr = this.ExecuteQuery(mdx);
                    if (rdr != null)
                    {
                        if (rdr.Read())
                        {
                            // For the caption column the member's caption is returned and cached;
                            // for a unique-name lookup a readable member simply confirms the input
                            // name.
                            result = captionColumn ? rdr.MEMBER_CAPTION : value;
                            rdr.Close();
                            // remember the member's caption
                            if (captionColumn) memberCaptions[value] = result;
                            return true;
                        }
                        rdr.Close();
                    }
                    result = value;
                    return false;
                }
                // This writes into the caller's array, which is why the generic and list overloads
                // can reuse one prepared restrictions array for each name.
                restrictions[1].Constraint = value;
                ISchemaRows rows;
                if (this.connection.GetSchemaMetaData(schema, columns, restrictions, out rows) && rows != null && rows.Count > 0)
                {
                    ISchemaRow row = rows[0];
                    if (row != null && row.Count > 0)
                    {
                        result = row[0];
                        // remember the member's caption
                        if (captionColumn) memberCaptions[value] = result;
                        return true;
                    }
                }
            }
            catch (Exception expt)
            {
                // Errors are only logged at debug level, and the method then falls through to
                // return the input name as the result.
                this.factory.Root.ApplicationLog.Debug(LogId.DatabaseObjectModel, expt.Message);
                this.factory.Root.ApplicationLog.Debug(LogId.DatabaseObjectModel, "OlapDatabase: The caption was not found for {0}", value);
            }

            result = value;
            return false;
        }

        private void ParseServerVersion(string versionString)
        {
            List<int> versions = new List<int>();
            ParseVersion(versionString, versions);
            // Missing parts become 0, so "10.50" gives version 10.50.0.0.
            Version version = new Version((versions.Count > 0 ? versions[0] : 0), (versions.Count > 1 ? versions[1] : 0), (versions.Count > 2 ? versions[2] : 0), (versions.Count > 3 ? versions[3] : 0));

            ServerVersion ver = ServerVersion.UnSet;

            // For MSOLAP only the major number counts: 8 gives MSAS2000, 9 gives MASA2005, and 10
            // or above gives MASA2008. Lower numbers stay UnSet.
            if (descriptor.Provider == ProviderType.MSOLAP)
            {
                if (version.Major == 8)
                {
                    ver = ServerVersion.MSAS2000;
                }
                else if (version.Major == 9)
                {
                    ver = ServerVersion.MASA2005;
                }
                else if (version.Major >= 10)
                {
                    ver = ServerVersion.MASA2008;
                }
            }
            else if (descriptor.Provider == ProviderType.Adomd)
            {
                if (version == new Version(5, 0, 0, 0))
                {
                    ver = ServerVersion.SAPBW35;
                }
                else if (version >= new Version(10, 3, 1, 0))
                {
                    ver = ServerVersion.SAPBW4HANA;
                }
                else if (version >= new Version(10, 3, 0, 0))
                {
                    ver = ServerVersion.SAPBW4HANAOld;
                }
                else
                {
                    ver = ServerVersion.SAPBW35;
                }
            }
            else if (descriptor.Provider == ProviderType.GeishaAdomd)
            {
                // For GeishaAdomd, a major number above 10 gives Geisha. Otherwise the minor
                // number decides: 10.2 gives Geisha and 10.1 gives GeishaOld.
                if (version.Major > 10)
                {
                    ver = ServerVersion.Geisha;
                }
                else if (version.Minor >= 2)
                {
                    // 10.2
                    ver = ServerVersion.Geisha;
                }
                else
                {
                    ver = ServerVersion.GeishaOld;
                }
            }

            // Other providers store UnSet here, which then drives the compatibility check in
            // Connect.
            descriptor.setVersion(ver);
        }

        /// <summary>
        /// Recursively splits on '.' and appends each integer part, stopping at the first part that
        /// does not parse. "11.0.3000.0" gives 11, 0, 3000, 0; "10.x.5" gives only 10; ".5" gives
        /// nothing, because a leading dot leaves the whole string to int.TryParse, which rejects
        /// it.
        /// </summary>
        private void ParseVersion(string versionString, List<int> versions)
        {
            if (!String.IsNullOrEmpty(versionString))
            {
                int result;
                int index = versionString.IndexOf('.');
                if (index > 0)
                {
                    if (int.TryParse(versionString.Substring(0, index), out result))
                    {
                        versions.Add(result);
                        ParseVersion(versionString.Substring(index + 1), versions);
                    }
                }
                else
                {
                    if (int.TryParse(versionString, out result))
                    {
                        versions.Add(result);
                    }
                }
            }
        }

    }
}
