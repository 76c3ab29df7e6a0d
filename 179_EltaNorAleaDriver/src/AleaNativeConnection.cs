/*
 * Connects to an Alea server listed in the parent driver's store and answers OLAP metadata
 * requests from the server's cubes, dimensions, subsets and elements. Connect matches a store
 * server by data source and catalog and authenticates it. It then links the connection bridge to
 * the server handle, so SetConnectionBridge must run first. The metadata methods read only the
 * shared server field and fill schema rows by column index. Problems are reported on the root
 * message stack or application log rather than thrown, and Dispose closes the bridge and drops
 * both references.
 */
using System;
using System.Collections.Generic;
using Torvodex.Alea.NetAPI;
using QuateTo.Tools;
using QuateTo.Tools.Xml;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.AleaNative;
using EltaNor.DatabaseInterfaces.ODBO;
using AleaSchemaRows = Torvodex.Olap.XmlaDriver.XmlaSchemaRows;
using AleaSchemaRow = Torvodex.Olap.XmlaDriver.XmlaSchemaRow;

namespace EltaNor.AleaDriver
{
    internal class AleaNativeConnection : IAleaNativeConnection
    {
        // Attributes

        private AleaNativeDriver parent = null;
        /// <summary>
        /// Set once by the constructor and only read afterwards.
        /// </summary>
        private Guid id;
        private string name;
        /// <summary>
        /// Null until Connect finds and authenticates a matching store server. It is reset to null
        /// when connecting fails and in Dispose, which keeps IsConnected false and makes the
        /// metadata methods return early.
        /// </summary>
        private IServer server = null;
        /// <summary>
        /// Supplied through SetConnectionBridge; while it is null, Connect and Disconnect both
        /// return false.
        /// </summary>
        private IAleaConnectionBridge bridge = null;

        // Construction

        /// <summary>
        /// Initializes a new instance of the AleaNativeConnection class.
        /// </summary>
        public AleaNativeConnection(AleaNativeDriver _parent, Guid _id, string _name)
        {
            parent = _parent;
            id = _id;
            name = _name;
        }

        // IDatabaseConnection

        /// <summary>
        /// Gets the identifier of the connection.
        /// </summary>
        public Guid ID
        {
            get { return id; }
        }
        
        /// <summary>
        /// Gets the name of the connection.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the containing driver.
        /// </summary>
        public IDatabaseDriver Driver
        {
            get { return parent; }
        }

        /// <summary>
        /// Gets a value indicating whether the connection is established.
        /// </summary>
        public bool IsConnected
        {
            get { return (server != null && server.IsConnected); }
        }

        /// <summary>
        /// Connects to the physical database.
        /// </summary>
        public bool Connect(ConnectionString connectionString)
        {
            // A bridge is a precondition: without one the server is never looked up.
            if (bridge == null)
                return false;
            // An existing live session is reused as it is, even when connectionString names
            // another server or user.
            if (server != null && server.IsConnected)
                return true;
            // The stale reference is cleared so that a failed search below leaves the connection
            // unconnected.
            server = null;
            foreach (IServer _server in parent.AleaStore.Servers)
            {
                // Both names are compared case-insensitively, and the first store server matching
                // both wins.
                if ((string.Compare(_server.ServerName, connectionString.DataSource, true) == 0) &&
                    (string.Compare(_server.DatabaseName, connectionString.InitialCatalog, true) == 0))
                {
                    server = _server;
                    break;
                }
            }
            if (server == null)
            {
                parent.Root.MessageStack.Add("Alea native driver: {0}/{1} server not found.",
                    connectionString.DataSource, connectionString.InitialCatalog);
                return false;
            }
            // The matching store entry already holds a live session, so the store is asked for a
            // separate server object with the same Name rather than sharing that session.
            if (server.IsConnected)
            {
                server = parent.AleaStore.CreateServer(server.Name);
                if (server == null)
                {
                    parent.Root.MessageStack.Add(
                        "Alea native driver: {0}/{1} server is already in use and cannot be connected.",
                        connectionString.DataSource, connectionString.InitialCatalog);
                    return false;
                }
            }
            try
            {
                // AleaUser logs on with user name and password, and AleaUserGroup connects without
                // credentials. Any other mode uses a ticket cut from the full connection string by
                // GetTicket.
                if (connectionString.AuthenticationMode == ConnectionString.Authentication.AleaUser)
                {
                    server.Connect(connectionString.UserName, connectionString.Password);
                }
                else if (connectionString.AuthenticationMode == ConnectionString.Authentication.AleaUserGroup)
                {
                    server.Connect();
                }
                else
                {
                    server.ConnectTicket(GetTicket(connectionString.FullString));
                }
            }
            catch (Exception ex)
            {
                // The exception is only reported here. Success is decided afterwards by
                // server.IsConnected, so a throwing Connect call falls through to the failure
                // messages below.
                parent.Root.MessageStack.Add("Alea native driver: {0}", ex.Message);
            }
            bool connected = server.IsConnected;
            if (connected)
            {
                // The bridge must also accept the full connection string, the store's client slot
                // and the server handle. Otherwise the whole connect counts as failed, even though
                // the server itself is connected.
                connected = bridge.Connect(connectionString.FullString, parent.AleaStore.ClientSlot, server.ServerHandle);
            }
            if (!connected)
            {
                // The hint in the message depends on the authentication mode used.
                if (connectionString.AuthenticationMode == ConnectionString.Authentication.AleaUser)
                {
                    parent.Root.MessageStack.Add(
                        "Alea native driver: Cannot connect to {0}/{1}. Check user name and/or password.",
                        connectionString.DataSource, connectionString.InitialCatalog);
                }
                else if (connectionString.AuthenticationMode == ConnectionString.Authentication.AleaUserGroup)
                {
                    parent.Root.MessageStack.Add(
                        "Alea native driver: Cannot connect to {0}/{1}. Check your windows account permissions for Alea.",
                        connectionString.DataSource, connectionString.InitialCatalog);
                }
                else
                {
                    parent.Root.MessageStack.Add(
                        "Alea native driver: Cannot connect to {0}/{1}. Problem with Repository occured.",
                        connectionString.DataSource, connectionString.InitialCatalog);
                }
                // The failed server is dropped so that IsConnected reports false.
                server = null;
            }
            return connected;
        }

        /// <summary>
        /// Disconnects from server.
        /// </summary>
        public bool Disconnect()
        {
            // Returns false when the connection was never set up, and true when the server is
            // already disconnected.
            if (bridge == null || server == null)
                return false;
            if (!server.IsConnected)
                return true;
            // The bridge is released before the server. If the bridge refuses, the server is left
            // connected and false is returned.
            if (!bridge.Disconnect())
                return false;
            return server.Disconnect();
        }

        /// <summary>
        /// Returns the available database repository.
        /// </summary>
        /// <param name="schema">The schema type.</param>
        /// <param name="columns">The columns to be returned.</param>
        /// <param name="restrictions">The restriction specification.</param>
        /// <param name="rows">The returned database repository.</param>
        /// <returns>true if operation was successful, otherwise false.</returns>
        public bool GetSchemaMetaData(OlapSchemaType schema, string[] columns, string[] restrictions, out ISchemaRows rows)
        {
            rows = null;
            // The servers schema reads only the store's list, so it is the one schema allowed
            // before Connect succeeds.
            if ((schema != OlapSchemaType.OlapSchemaServers) && !IsConnected)
                return false;
            // The row width comes from the caller's column list, and values are placed by index.
            // Columns that a branch does not set, such as column 2, stay unset.
            AleaSchemaRows _rows = new AleaSchemaRows(columns.Length);
            if (schema == OlapSchemaType.OlapSchemaServers)
            {
                foreach (IServer _server in parent.AleaStore.Servers)
                {
                    // restrictions[0] holds the server name, and each store entry with that name
                    // adds one row holding its database name. For example, entries srv/A and srv/B
                    // give two rows, A and B.
                    if (string.Compare(_server.ServerName, restrictions[0], true) == 0)
                    {
                        _rows.AddRow();
                        _rows.SetRowValue(0, _server.DatabaseName);
                    }
                }
            }
            else if (schema == OlapSchemaType.OlapSchemaCubes)
            {
                foreach (ICube _cube in server.Cubes)
                {
                    // Only cubes whose extended information marks them visible are listed. Column
                    // 3 receives the cube type as text.
                    if ((_cube.CubeInformation as ICubeInformation2).Visible)
                    {
                        _rows.AddRow();
                        _rows.SetRowValue(0, _cube.Name);
                        _rows.SetRowValue(1, _cube.Name);
                        _rows.SetRowValue(3, _cube.CubeInformation.CubeType.ToString());
                    }
                }
            }
            else if (schema == OlapSchemaType.OlapSchemaDimensions)
            {
                if (restrictions == null)
                {
                    // Without restrictions, every server dimension is listed, taken from a
                    // dictionary keyed by dimension name.
                    Dictionary<string, IDimension> _dimensionDictionary = new Dictionary<string, IDimension>(server.Dimensions.Count);
                    foreach (IDimension _dimension in server.Dimensions)
                        _dimensionDictionary.Add(_dimension.Name, _dimension);
                    foreach (IDimension _dimension in _dimensionDictionary.Values)
                    {
                        _rows.AddRow();
                        _rows.SetRowValue(0, _dimension.Name);
                        _rows.SetRowValue(1, _dimension.Name);
                        // Column 3 is always 0 for dimensions, and column 4 holds the element
                        // count.
                        _rows.SetRowValue(3, 0);
                        _rows.SetRowValue(4, _dimension.DimensionInformation.ElementsCount);
                    }
                }
                else
                {
                    // With restrictions, restrictions[0] names the cube, and an unknown cube fails
                    // the call with rows still null.
                    ICube _cube = server.Cubes[restrictions[0]];
                    if (_cube == null)
                        return false;
                    foreach (IDimension _dimension in _cube.Dimensions)
                    {
                        _rows.AddRow();
                        _rows.SetRowValue(0, _dimension.Name);
                        _rows.SetRowValue(1, _dimension.Name);
                        _rows.SetRowValue(3, 0);
                        _rows.SetRowValue(4, _dimension.DimensionInformation.ElementsCount);
                    }
                }
            }
            else if (schema == OlapSchemaType.OlapSchemaLevels)
            {
                // restrictions[0] is an optional cube name and restrictions[1] the dimension name.
                // A cube name restricts the lookup to that cube's dimensions; otherwise server
                // dimensions are used.
                IDimension _dimension = null;
                if (restrictions[0] != null)
                {
                    ICube _cube = server.Cubes[restrictions[0]];
                    if (_cube == null)
                        return false;
                    _dimension = _cube.Dimensions[restrictions[1]];
                }
                else
                    _dimension = server.Dimensions[restrictions[1]];
                if (_dimension == null)
                    return false;
                // A dimension yields exactly one level row, named after its default hierarchy,
                // whose column 3 holds the dimension's element count.
                string _defaultHierarchy = GetDefaultHierarchy(_dimension);
                _rows.AddRow();
                _rows.SetRowValue(0, _defaultHierarchy);
                _rows.SetRowValue(1, _defaultHierarchy);
                _rows.SetRowValue(3, _dimension.DimensionInformation.ElementsCount);
            }
            else if (schema == OlapSchemaType.OlapSchemaMeasureGroups)
            {
                // Measure groups are served from the dimension's subsets: one row per subset, with
                // its name, its long name and its element count.
                IDimension _dimension = null;
                if (restrictions[0] != null)
                {
                    ICube _cube = server.Cubes[restrictions[0]];
                    if (_cube == null)
                        return false;
                    _dimension = _cube.Dimensions[restrictions[1]];
                }
                else
                    _dimension = server.Dimensions[restrictions[1]];
                if (_dimension == null)
                    return false;
                foreach (ISubset _subset in _dimension.Subsets)
                {
                    _rows.AddRow();
                    _rows.SetRowValue(0, _subset.Name);
                    _rows.SetRowValue(1, _subset.LongName);
                    try
                    {
                        // Reading a subset's elements may throw. The failure is logged as a
                        // warning and a count of 0 is written, so one bad subset does not abort
                        // the whole listing.
                        _rows.SetRowValue(3, _subset.Elements.Count);
                    }
                    catch (Exception ex)
                    {
                        parent.Root.ApplicationLog.Warning(LogId.AleaDriverError, "Error loading Alea subsets: {0}", ex.Message);
                        _rows.SetRowValue(3, 0);
                    }
                }
            }

            // rows is assigned only on success, and every early false return leaves it null.
            rows = _rows;
            return true;
        }

        /// <summary>
        /// Gets all ascendants of a given member.
        /// </summary>
        /// <param name="cubeName">The cube name.</param>
        /// <param name="dimensionName">The dimension name.</param>
        /// <param name="memberName">The member name.</param>
        /// <param name="rows">The ascendants.</param>
        /// <returns>true if operation was successful, otherwise false.</returns>
        public bool GetAscendants(string cubeName, string dimensionName, string memberName, out ISchemaRows rows)
        {
            rows = null;
            // Returns one row per element on the path from memberName up to its root, following
            // only the first parent at each step. For example, Jan under Q1 under Year gives the
            // rows Jan, Q1, Year.
            if (!IsConnected)
                return false;
            IDimension _dimension = null;
            if (!string.IsNullOrEmpty(cubeName))
            {
                ICube _cube = server.Cubes[cubeName];
                // An unknown cube leaves the dimension null, so the call returns false.
                if (_cube != null)
                    _dimension = _cube.Dimensions[dimensionName];
            }
            else
                _dimension = server.Dimensions[dimensionName];
            if (_dimension == null)
                return false;
            IElement _element = null;
            AleaSchemaRows _rows = new AleaSchemaRows(6);
            while (!string.IsNullOrEmpty(memberName))
            {
                _element = _dimension.Elements.TryGetMember(memberName);
                // Any name on the path that is missing from the dimension fails the whole call,
                // and no partial rows are returned.
                if (_element == null)
                    return false;
                _rows.AddRow();
                _rows.SetRowValue(0, _element.Name);
                _rows.SetRowValue(1, _element.Name);
                _rows.SetRowValue(2, _element.ElementLevel);
                _rows.SetRowValue(5, _element.ElementInformation.ChildCount);
                // Columns 3 and 4 hold the first parent's name and level, and the root row leaves
                // them unset. The parent's name becomes the next lookup, while the empty string
                // ends the loop.
                if (_element.Parents.Count > 0)
                {
                    _rows.SetRowValue(3, _element.Parents[0].Name);
                    _rows.SetRowValue(4, _element.Parents[0].ElementLevel);
                    memberName = _element.Parents[0].Name;
                }
                else
                {
                    memberName = string.Empty;
                }
            }
            rows = _rows;
            return true;
        }

        /// <summary>
        /// Gets all details of a given member.
        /// </summary>
        /// <param name="cubeName">The cube name.</param>
        /// <param name="dimensionName">The dimension name.</param>
        /// <param name="hierarchyName">The hierarchy name.</param>
        /// <param name="parentElement">The element that serves as a base.</param>
        /// <param name="rows">The members.</param>
        /// <returns>true if operation was successful, otherwise false.</returns>
        public bool GetMembers(string cubeName, string dimensionName, string hierarchyName, string parentElement,
            out ISchemaRows rows)
        {
            rows = null;
            // The element source depends on hierarchyName and parentElement. Without a parent, the
            // hierarchy elements are used; with a parent, all elements are used and then filtered
            // by parent.
            if (!IsConnected)
                return false;
            IElements _elements = null;
            
            IDimension _dimension = null;
            if (!string.IsNullOrEmpty(cubeName))
            {
                ICube _cube = server.Cubes[cubeName];
                if (_cube != null)
                    _dimension = _cube.Dimensions[dimensionName];
            }
            else
                _dimension = server.Dimensions[dimensionName];
            if (_dimension != null)
            {
                if (!string.IsNullOrEmpty(hierarchyName))
                {
                    // A hierarchy name that matches a subset uses that subset's elements.
                    // Otherwise it must equal the default hierarchy name, compared
                    // case-insensitively, or _elements stays null and the call returns false.
                    ISubset _subset = _dimension.Subsets.TryGetMember(hierarchyName);
                    if (_subset == null)
                    {
                        string _defaultHierarchy = GetDefaultHierarchy(_dimension);
                        if (string.Compare(_defaultHierarchy, hierarchyName, true) == 0)
                            _elements = string.IsNullOrEmpty(parentElement) ? _dimension.HierarchyElements : _dimension.Elements;
                    }
                    else
                        _elements = _subset.Elements;
                }
                else
                    _elements = string.IsNullOrEmpty(parentElement) ? _dimension.HierarchyElements : _dimension.Elements;
            }
            if (_elements == null)
                return false;
            AleaSchemaRows _rows = new AleaSchemaRows(6);
            // Without a parent element, each source element is listed with level 0 in column 2 and
            // no parent columns.
            if (string.IsNullOrEmpty(parentElement))
            {
                foreach (IElement _element in _elements)
                {
                    _rows.AddRow();
                    _rows.SetRowValue(0, _element.Name);
                    _rows.SetRowValue(1, _element.Name);
                    _rows.SetRowValue(2, 0);
                    _rows.SetRowValue(5, _element.ElementInformation.ChildCount);
                }
            }
            else
            {
                // Marks the parent's depth as not yet computed. It is computed once, when the
                // first child is found, and reused for all later children, which share that
                // parent.
                int level = -1;
                foreach (IElement _element in _elements)
                {
                    IElement _parent = null;
                    if (_element.Parents.Count > 0)
                    {
                        // Every parent of the element is checked by case-insensitive name. An
                        // element with several parents is therefore listed whenever any of them
                        // matches.
                        foreach (IElement _contextParent in _element.Parents)
                        {
                            if (string.Compare(_contextParent.Name, parentElement, true) == 0)
                            {
                                _parent = _contextParent;
                                break;
                            }
                        }
                    }
                    if (_parent != null)
                    {
                        if (level == -1)
                        {
                            // The depth is counted as the number of first-parent steps from the
                            // parent to a root. For example, Q1 under the root Year gives level 1,
                            // so each child row gets 2 in column 2 and 1 in column 4.
                            IElement _iterator = _parent;
                            level = 0;
                            while (_iterator != null && _iterator.Parents.Count > 0)
                            {
                                level += 1;
                                _iterator = _iterator.Parents[0];
                            }
                        }
                        _rows.AddRow();
                        _rows.SetRowValue(0, _element.Name);
                        _rows.SetRowValue(1, _element.Name);
                        _rows.SetRowValue(2, level + 1);
                        _rows.SetRowValue(5, _element.ElementInformation.ChildCount);
                        _rows.SetRowValue(3, _parent.Name);
                        _rows.SetRowValue(4, level);
                    }
                }
            }
            rows = _rows;
            return true;
        }

        /// <summary>
        /// Gets a member.
        /// </summary>
        /// <param name="cubeName">The cube name.</param>
        /// <param name="dimensionName">The dimension name.</param>
        /// <param name="memberName">The member name.</param>
        /// <param name="row">The member.</param>
        /// <returns>true if operation was successful, otherwise false.</returns>
        public bool GetMember(string cubeName, string dimensionName, string memberName, out ISchemaRow row)
        {
            row = null;
            if (!IsConnected)
                return false;
            // The lookup uses TryGetMember, so unknown cubes, dimensions or members end in a false
            // return rather than a failed lookup.
            IDimensions _dimensions = null;
            if (!string.IsNullOrEmpty(cubeName))
            {
                ICube _cube = server.Cubes.TryGetMember(cubeName);
                if (_cube != null)
                    _dimensions = _cube.Dimensions;
            }
            else
                _dimensions = server.Dimensions;
            if (_dimensions == null)
                return false;
            IElement _element = null;
            // With no dimension name, the dimensions are searched in order and the first one
            // containing memberName supplies the element.
            if (string.IsNullOrEmpty(dimensionName))
            {
                foreach (IDimension _dimension in _dimensions)
                {
                    _element = _dimension.Elements.TryGetMember(memberName);
                    if (_element != null)
                        break;
                }
            }
            else
            {
                IDimension _dimension = _dimensions.TryGetMember(dimensionName);
                if (_dimension != null)
                    _element = _dimension.Elements.TryGetMember(memberName);
            }
            if (_element == null)
                return false;
            // The level is the depth of the element's first parent, and the element itself is one
            // deeper. For Jan under Q1 under Year, level is 1, so column 2 gets "2" and column 4
            // gets "1". A root element gets "1" and "0".
            IElement _parent = _element.Parents.Count > 0 ? _element.Parents[0] : null;
            IElement _iterator = _parent;
            int level = 0;
            while (_iterator != null && _iterator.Parents.Count > 0)
            {
                level += 1;
                _iterator = _iterator.Parents[0];
            }
            // Unlike the row sets above, this row stores every value as a string.
            AleaSchemaRow _row = new AleaSchemaRow(6);
            _row.SetValue(0, _element.Name);
            _row.SetValue(1, _element.Name);
            _row.SetValue(2, (level + 1).ToString());
            _row.SetValue(5, _element.ElementInformation.ChildCount.ToString());
            // Column 3 is left unset for an element without a parent.
            if (_parent != null)
                _row.SetValue(3, _parent.Name);
            _row.SetValue(4, level.ToString());
            row = _row;
            return true;
        }

        /// <summary>
        /// Gets the event agent state.
        /// </summary>
        public EventAgentState EventAgentState
        {
            get
            {
                if (!IsConnected)
                    return EventAgentState.Undefined;

                 // The agent state is read from the database's properties through an XML request
                 // sent on the connected server.
                 IXmlRequestWriter xml = server.BuildXmlRequest(
                     "Database", "GetProperties", "001");
                IXmlRequestOutput returnValue = xml.Send();
                // Each failed step, whether no reply, a missing EventAgent element or a missing
                // Status attribute, yields Undefined.
                if (returnValue == null)
                   return EventAgentState.Undefined;

                XmlLoader doc = new XmlLoader(returnValue.ToString(), false);
                doc.AddNamespacePrefix("Alea", "http://www.misag.com");
                if (!doc.SelectElement("Alea:Request/Alea:Return/Alea:Properties/Alea:EventAgent"))
                    return EventAgentState.Undefined;
                string status;
                if (!doc.ReadAttribute("Status", out status))
                    return EventAgentState.Undefined;
                // The status text is mapped case-insensitively. An empty status counts as Any,
                // both Deactivated and NotRunning map to Deactivated, and unrecognised text maps
                // to Undefined.
                if (string.IsNullOrEmpty(status) || (string.Compare(status, "Any", true) == 0))
                    return EventAgentState.Any;
                if (string.Compare(status, "Running", true) == 0)
                    return EventAgentState.Running;
                if (string.Compare(status, "Paused", true) == 0)
                    return EventAgentState.Paused;
                if (string.Compare(status, "Stopped", true) == 0)
                    return EventAgentState.Stopped;
                if ((string.Compare(status, "Deactivated", true) == 0) || (string.Compare(status, "NotRunning", true) == 0))
                    return EventAgentState.Deactivated;
                return EventAgentState.Undefined;
            }
        }

        /// <summary>
        /// Execute a query that returns a data stream.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The data stream.</returns>
        public IDataReader ExecuteQuery(string query)
        {
            return null;
        }

        /// <summary>
        /// Executes a query that returns no data stream.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>true if query was successful, otherwise false.</returns>
        public bool ExecuteQueryNoResult(string query)
        {
            return false;
        }

        // IDisposable

        /// <summary>
        /// Closes the connection to the database.
        /// </summary>
        public void Dispose()
        {
            // The bridge is closed, and both references are dropped so that IsConnected reports
            // false afterwards.
            if (bridge != null)
                bridge.Close();
            server = null;
            bridge = null;
        }

        // IAleaNativeConnection

        /// <summary>
        /// Sets the connection bridge.
        /// </summary>
        /// <param name="theBridge"></param>
        public void SetConnectionBridge(IAleaConnectionBridge theBridge)
        {
            // This must be called before Connect, and it replaces any bridge set earlier.
            bridge = theBridge;
        }

        // Utilities

        private string GetTicket(string connectionString)
        {
            // The ticket is the text after the case-sensitive key "Ticket=", whose seven
            // characters are skipped, up to the next ';' or the end. For example, "Data
            // Source=s;Ticket=abc;User=u" yields "abc", and a string without the key yields null.
            int pos = connectionString.IndexOf("Ticket=");
            if (pos < 0)
                return null;
            int end = connectionString.IndexOf(';', pos);
            if (end < 0)
                end = connectionString.Length;
            return connectionString.Substring(pos + 7, end - pos - 7);
        }

        private string GetDefaultHierarchy(IDimension dimension)
        {
            // The dimension name is used unless a subset already has it. In that case 1, 2 and so
            // on are appended until the name is free: with subsets Region and Region1, dimension
            // Region gets Region2.
            string _defaultHierarchy = dimension.Name;
            int _index = 1;
            while (dimension.Subsets.TryGetMember(_defaultHierarchy) != null)
                _defaultHierarchy = string.Format("{0}{1}", dimension.Name, _index++);
            return _defaultHierarchy;
        }
    }
}
