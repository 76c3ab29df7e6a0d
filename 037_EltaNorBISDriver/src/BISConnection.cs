/*
 * Opens and runs BIS data source connections for a parent driver. Connect reads the requested
 * provider version from the connection string and loads the driver at that version on first use.
 * It then fills connection parameters from the string and asks ServicesFactory for a metadata
 * service; holding that service is what marks the connection as connected. ExecuteService finds an
 * export service by unique name, sets up an executor with paging, row limit, columns, sorting and
 * parameter values, and runs it. An optional bridge, set by the driver after construction, is
 * connected and disconnected along with the service, and caught errors go to the driver root's
 * message stack.
 */
using System;
using System.Collections.Generic;
using Dorveren.Reporting.DataProvider;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.BIS;

namespace EltaNor.BISDriver
{
    /// <summary>
    /// Implementation of <see cref="IDatabaseConnection"/> for BIS data sources.
    /// </summary>
    internal class BISConnection : IBISConnection
    {
        /// <summary>
        /// The creating driver. Its Version is shared by every connection it creates, and its Root
        /// supplies the message stack used for all error reports here.
        /// </summary>
        private BISDriver parent;
        private Guid id;
        private string name;

        /// <summary>
        /// Optional. It stays null when the driver has no bridge, and every use checks for null.
        /// </summary>
        private IBISConnectionBridge bridge;

        /// <summary>
        /// Set by Connect and cleared by Disconnect. A non-null value is the only thing IsConnected
        /// tests, and GetService and ExecuteService return null without it.
        /// </summary>
        private IMetadataService providerService;

        /// <summary>
        /// Builds a new BIS data source connection object instance.
        /// </summary>
        /// <param name="_parent">Database driver that created the current connection instance.</param>
        /// <param name="_id">The unique identifier of the current connection.</param>
        /// <param name="_name">The optional UI name of the current connection.</param>
        public BISConnection(BISDriver _parent, Guid _id, string _name)
        {
            this.parent = _parent;
            this.id = _id;
            this.name = _name;
        }

        /// <summary>
        /// Gets the unique identifier of the current connection.
        /// </summary>
        public Guid ID { get { return this.id; } }

        /// <summary>
        /// Gets the UI name of the current connection.
        /// </summary>
        public string Name { get { return this.name; } }

        /// <summary>
        /// Gets a reference to the database driver instance that created the current database connection.
        /// </summary>
        public IDatabaseDriver Driver { get { return this.parent; } }

        /// <summary>
        /// Gets a value indicating whether the current object instance is connected to the data source.
        /// </summary>
        public bool IsConnected { get { return (this.providerService != null); } }

        /// <summary>
        /// Returns false on any failure, with a message pushed in most cases. The steps run in
        /// order: version check, driver load, version match, parameters, metadata service, bridge.
        /// </summary>
        public bool Connect(ConnectionString connectionString)
        {
            try
            {
                // A missing BISVersion attribute becomes NotAvailable, which fails on the next
                // line.
                ProviderVersion requiredVersion = (connectionString["BISVersion"] != null) ? (ProviderVersion)connectionString["BISVersion"] : ProviderVersion.NotAvailable;
                if (requiredVersion == ProviderVersion.NotAvailable)
                {
                    parent.Root.MessageStack.Add("Driver version not specified.");
                    return false;
                }

                // The driver is loaded only while it has no version. After that it keeps the
                // version it was loaded with. Exceptions from Load land in the catch block below.
                if ((parent.Version == ProviderVersion.NotAvailable) && (parent.Load(requiredVersion) == false))
                {
                    parent.Root.MessageStack.Add("Driver is not initialized.");
                    return false;
                }

                // One driver serves one version. If the first connection loaded BIS11, a later
                // request for BIS20 fails here and the message names the version already loaded.
                if (this.parent.Version != requiredVersion)
                {
                    parent.Root.MessageStack.Add("There is already a connection to BIS at driver version level '{0}'. Connection using another version level cannot be established at the same time.",
                        (parent.Version == ProviderVersion.BIS11) ? "1.1.2" : "1.2.0");
                    return false;
                }

                // A missing port attribute becomes -1.
                ConnectionParameters paramteres = new ConnectionParameters(connectionString.DataSource,
                    (connectionString[ConnectionString.Attributes.Port] != null) ? (int)connectionString[ConnectionString.Attributes.Port] : -1);

                if (parent.Version == ProviderVersion.BIS11)
                {
                    // BIS11 also reads CAS and LDAP endpoints. A missing server becomes null and a
                    // missing port becomes -1.
                    paramteres.CASServer = (connectionString[ConnectionString.Attributes.CASServer] != null) ? (string)connectionString[ConnectionString.Attributes.CASServer] : null;
                    paramteres.CASPort = (connectionString[ConnectionString.Attributes.CASPort] != null) ? (int)connectionString[ConnectionString.Attributes.CASPort] : -1;
                    paramteres.LDAPServer = (connectionString[ConnectionString.Attributes.LDAPServer] != null) ? (string)connectionString[ConnectionString.Attributes.LDAPServer] : null;
                    paramteres.LDAPPort = (connectionString[ConnectionString.Attributes.LDAPPort] != null) ? (int)connectionString[ConnectionString.Attributes.LDAPPort] : -1;
                }
                else if (this.parent.Version == ProviderVersion.BIS20)
                {
                    if (connectionString.AuthenticationMode == ConnectionString.Authentication.Dorveren)
                    {
                        // With BIS20 and user name/password sign-in, "tenant:user" sets the tenant
                        // and writes the bare user name back into the connection string. Any other
                        // shape, such as a name with no colon or more than one colon, leaves the
                        // name unchanged and uses the "dorveren" tenant.
                        string[] userNames = connectionString.UserName.Split(':');
                        // The bare name is written back into the caller's ConnectionString.
                        // Calling Connect again with the same object then finds no colon, so the
                        // tenant falls back to the default.
                        if (userNames.Length == 2)
                        {
                            paramteres.Tenant = userNames[0];
                            connectionString.UserName = userNames[1];
                        }
                        else
                        {
                            paramteres.Tenant = "dorveren";
                        }
                    }
                }

                // Only Dorveren authentication sends user name and password; every other mode signs
                // in with the ticket alone.
                if (connectionString.AuthenticationMode == ConnectionString.Authentication.Dorveren)
                {
                    paramteres.Username = connectionString.UserName;
                    paramteres.Password = connectionString.Password;
                }
                else
                {
                    paramteres.Ticket = connectionString.Ticket;
                }

                // A null service returns false without adding a message.
                this.providerService = ServicesFactory.GetMetadataService(paramteres);

                if (this.providerService == null)
                    return false;

                // The bridge receives the full connection string, and its result becomes Connect's
                // result. providerService stays set either way, so IsConnected is true even when
                // the bridge fails.
                if (this.bridge != null)
                    return this.bridge.Connect(connectionString.FullString);
                else
                    return true;
            }
            catch (Exception e)
            {
                // The inner exception is reported before the outer one.
                if (e.InnerException != null)
                    this.parent.Root.MessageStack.Add(e.InnerException);

                this.parent.Root.MessageStack.Add(e);
                return false;
            }
        }

        /// <summary>
        /// Disconnects the current database connection.
        /// </summary>
        /// <returns>Returns true if the operation finishes successfully.</returns>
        public bool Disconnect()
        {
            // The bridge disconnects before the service closes. If the connection was never made,
            // providerService is null and the call ends in the catch block, returning false.
            try
            {
                if (this.bridge != null)
                    this.bridge.Disconnect();

                providerService.Close();
                // The field is cleared only after Close returns. If Close throws, IsConnected
                // keeps reporting true.
                providerService = null;
                return true;
            }
            catch (Exception e)
            {
                this.parent.Root.MessageStack.Add(e);
                return false;
            }
        }

        /// <summary>
        /// Releases all resources (except memory) used by the connection.
        /// </summary>
        public void Dispose()
        {
            // The service is disconnected only when connected, but the bridge is closed whenever
            // one is set.
            if (this.IsConnected)
                this.Disconnect();

            if (this.bridge != null)
                ((IDatabaseConnectionBridge)bridge).Close();
        }

        /// <summary>
        /// Gets an object that provides support for a specified type of auxiliary service provided by the current connection object.
        /// </summary>
        /// <param name="service">An object representing an auxiliary service type to get.</param>
        /// <returns>Returns an object representing the requested service, or null if such a service is not available.</returns>
        public object GetService(Type service)
        {
            if (!this.IsConnected)
                return null;

            // Only an exact type match on IMetadataService returns the service; any other type
            // gets null.
            if (service == typeof(IMetadataService))
                return this.providerService;

            return null;
        }

        /// <summary>
        /// Returns whatever ExecuteNative produces. It returns null when not connected, when the
        /// service name is unknown, or when execution throws.
        /// </summary>
        public object ExecuteService(string serviceUName, BISExecutionOption option)
        {
            if (!this.IsConnected)
                return null;

            // This lookup sits outside the try block, so an exception here reaches the caller
            // rather than the message stack.
            IExportService targetService = providerService.FindService(serviceUName);

            if (targetService == null)
            {
                this.parent.Root.MessageStack.Add(MessageLevel.Error, "Export service '{0}' not found.", serviceUName);
                return null;
            }

            try
            {
                IExportServiceExecutor executer = targetService.GetExecutor();
                
                // Zero or negative values leave the executor's own page size and row limit in
                // place.
                if (option.PageSize > 0)
                    executer.PageSize = option.PageSize;

                if (option.RowLimit > 0)
                    executer.RowLimit = option.RowLimit;

                // A non-empty column list adds just those columns; a null or empty list adds all
                // output columns.
                if (option.Columns != null && option.Columns.Count > 0)
                    foreach (string column in option.Columns)
                        executer.AddOutputColumn(column);
                else
                    executer.AddAllOutputColumns();

                // Sorting is reset on every service column first, so only the columns named in
                // SortingColumns end up sorted.
                foreach (IOutputColumn column in targetService.Columns)
                    executer.SetColumnSorting(column, ColumnSortingOrder.NotDefined);

                List<string> orderedByColumns = new List<string>();

                if (option.SortingColumns != null)
                    foreach (BISExecutionOption.SortColumn column in option.SortingColumns)
                    {
                        // Any ColumnSorting value other than Ascending or Descending maps to
                        // NotDefined.
                        ColumnSortingOrder order = ColumnSortingOrder.NotDefined;

                        switch (column.Order)
                        {
                            case ColumnSorting.Descending:
                                order = ColumnSortingOrder.Descending;
                                break;

                            case ColumnSorting.Ascending:
                                order = ColumnSortingOrder.Ascending;
                                break;
                        }

                        executer.SetColumnSorting(column.Column, order);
                        orderedByColumns.Add(column.Column);
                    }


                if (option.ParameterValues != null)
                    foreach (var param in option.ParameterValues)
                    {
                        // Parameters are matched by key, and a lookup that yields null skips that
                        // entry.
                        IExportServiceParameter targetParam = targetService.Parameters[param.Key];

                        if (targetParam == null)
                            continue;

                        // An optional parameter with a null value is left unset. A mandatory one
                        // is still set: with null for range and list parameters, and with an empty
                        // string otherwise.
                        if (!targetParam.IsMandatory && param.Value == null)
                            continue;

                        if (targetParam.HasRangeValue)
                        {
                            List<string> values = param.Value as List<string>;
                            // A range needs a list of exactly two strings. For example, ["1","10"]
                            // sets low 1 and high 10; any other shape sets both bounds to null.
                            if (values != null && values.Count == 2)
                                executer.SetParameterValueFromString(targetParam.UniqueName, values[0], values[1]);
                            else
                                executer.SetParameterValueFromString(targetParam.UniqueName, (string)null, (string)null);
                        }
                        else if (targetParam.HasListValue)
                        {
                            List<string> values = param.Value as List<string>;
                            if (values != null)
                                executer.SetParameterValueFromString(targetParam.UniqueName, values);
                            else
                                executer.SetParameterValueFromString(targetParam.UniqueName, (IEnumerable<string>)null);
                        }
                        else
                        {
                            // Single values are passed as their ToString text.
                            executer.SetParameterValueFromString(targetParam.UniqueName, (param.Value != null) ? param.Value.ToString() : "");
                        }
                    }

                return executer.ExecuteNative();

            }
            catch (Exception e)
            {
                // The exception is logged first, then a message naming the service.
                parent.Root.MessageStack.Add(e);
                this.parent.Root.MessageStack.Add(MessageLevel.Error, "BISConnection: Error executing export service '{0}'.", serviceUName);
            }
            return null;
        }

        public void SetConnectionBridge(IBISConnectionBridge _bridge)
        {
            this.bridge = _bridge;
        }

        private bool ParseServerName(string text, string prefix, string suffix, out string server, out int port)
        {
            server = null;
            port = -1;

            // Check the prefix
            int position;

            if (!string.IsNullOrEmpty(prefix))
            {
                position = text.IndexOf(prefix);

                if (position == -1)
                    return false;

                text = text.Substring(position + prefix.Length);

                // Check the suffix
                if (!string.IsNullOrEmpty(suffix))
                {
                    position = text.IndexOf(suffix);

                    if (position == -1)
                        return false;

                    text = text.Substring(0, position);
                }
            }

            // Parse the port
            string[] parts = text.Split(':');

            // Exactly one colon is required. server is assigned before the port is parsed, so a
            // bad port returns false with server set and port 0.
            if (parts.Length != 2)
                return false;

            server = parts[0];

            if (!int.TryParse(parts[1], out port))
                return false;

            return true;
        }
    }
}
