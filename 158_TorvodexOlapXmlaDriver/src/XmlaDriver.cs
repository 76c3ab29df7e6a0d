using System.Collections.Generic;
using EltaNor.DatabaseInterfaces;
using System.Net;

using EltaNor.DatabaseInterfaces.ODBO;

namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Internal class used to store information about a data source.
    /// </summary>

    internal class DataSourceDescriptor
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceDescriptor"/> class.
        /// </summary>
        /// <param name="dataSourceName">Name of the data source.</param>
        /// <param name="dataSourceInfo">The data source info.</param>
        /// <param name="url">The url.</param>
        /// <param name="providerName">Name of the provider.</param>
        /// <param name="dataSourceDescription">The data source description.</param>
        public DataSourceDescriptor(string dataSourceName, string dataSourceInfo, string url, string providerName, string dataSourceDescription)
        {
            DataSourceName = dataSourceName;
            DataSourceInfo = dataSourceInfo;
            Url = url;
            ProviderName = providerName;
            DataSourceDescription = dataSourceDescription;
            HasDetails = false;
            ServerName = null;
            DatabaseName = null;
        }

        /// <summary>
        /// This overload sets HasDetails, which tells callers that ServerName and DatabaseName are
        /// meaningful.
        /// </summary>
        public DataSourceDescriptor(string dataSourceName, string dataSourceInfo, string url, string providerName, string dataSourceDescription, string serverName, string databaseName)
        {
            DataSourceName = dataSourceName;
            DataSourceInfo = dataSourceInfo;
            Url = url;
            ProviderName = providerName;
            DataSourceDescription = dataSourceDescription;
            HasDetails = true;
            ServerName = serverName;
            DatabaseName = databaseName;
        }

        /// <summary>
        /// Gets the name of the provider.
        /// </summary>
        /// <value>The name of the provider.</value>
        public string ProviderName { get; private set; }
        /// <summary>
        /// Gets the data source info.
        /// </summary>
        /// <value>The data source info.</value>
        public string DataSourceInfo { get; private set; }
        /// <summary>
        /// Gets the name of the data source.
        /// </summary>
        /// <value>The name of the data source.</value>
        public string DataSourceName { get; private set; }
        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url { get; private set; }
        /// <summary>
        /// Gets the data source description.
        /// </summary>
        /// <value>The data source description.</value>
        public string DataSourceDescription { get; private set; }

        /// <summary>
        /// Does the descriptor carry additional details like
        /// ServerName and DatabaseName?
        /// </summary>
        public bool HasDetails { get; private set; }

        /// <summary>
        /// If the descriptor has details, this stores the server name.
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// If the descriptor has details, this stores the database name.
        /// </summary>
        public string DatabaseName { get; private set; }
    }

    /// <summary>
    /// An entry into our internal validation table of servers and connections.
    /// </summary>

    internal class ValidationEntry
    {
        private EltaNor.DatabaseInterfaces.ConnectionString m_connectionString;
        private XmlaConnection m_xmlaConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationEntry"/> class.
        /// </summary>
        /// <param name="conn">The connection object.</param>
        /// <param name="connstr">The connstr.</param>
        public ValidationEntry(XmlaConnection conn, EltaNor.DatabaseInterfaces.ConnectionString connstr)
        {
            m_xmlaConnection = conn;
            m_connectionString = connstr;
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public EltaNor.DatabaseInterfaces.ConnectionString ConnectionString
        {
            get
            {
                return m_connectionString;
            }
        }

        public XmlaConnection XmlaConnection
        {
            get { return m_xmlaConnection; }
        }
    }

    /// <summary>
    /// Internal class used to keep track of which servers we have and the expected
    /// certificates for those servers. Its callback validates incoming certificates.
    ///
    /// Because the callback is shared by all registered connections, we inspect the sender,
    /// which is an HttpWebRequest object, and use its connection group name to look up
    /// our internal structure.
    /// </summary>

    internal class ServerValidator
    {
        /// <summary>
        /// The table is keyed by HttpWebRequest.ConnectionGroupName. It is a plain Dictionary with
        /// no locking.
        /// </summary>
        private Dictionary<string, ValidationEntry> m_connections;

        public ServerValidator() 
        {
            m_connections = new Dictionary<string, ValidationEntry>();
        }

        /// <summary>
        /// Called by the standard .Net framework - attempts to see if the incoming server certificate
        /// is valid.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="certificate">A .NET certificate object - null when no cert available.</param>
        /// <param name="chain">Certification path.</param>
        /// <param name="sslPolicyErrors">any ssl policy errors given to us by Sslstream before us.</param>
        /// <returns></returns>

        public bool Validate(object sender,
                System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain,
                System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // A request whose group is not registered falls through and is rejected.
            bool validationSucceeded = false;
            System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert = certificate as System.Security.Cryptography.X509Certificates.X509Certificate2;

            // If there's no x509Cert, that's completely unacceptable..
            if (x509Cert == null)
                return false;

            var httpWebRequest = sender as System.Net.HttpWebRequest;

        if (httpWebRequest != null && httpWebRequest.ConnectionGroupName != null && m_connections.ContainsKey(httpWebRequest.ConnectionGroupName))
            {
                var entry = m_connections[httpWebRequest.ConnectionGroupName];

                var connStr = entry.ConnectionString;
                var xmlaConnection = entry.XmlaConnection;

                // Store the fingerprint the server presented.

                xmlaConnection.CertificateFingerprint = x509Cert.Thumbprint;
                object value = null;
                bool acceptSelfCert = false;

                value = connStr[EltaNor.DatabaseInterfaces.ConnectionString.Attributes.AcceptSelfCertificate];
                // The flag is honoured only when the stored value is a boxed bool; a string such
                // as "true" is ignored.
                if (value != null && value is bool)
                    acceptSelfCert = System.Convert.ToBoolean(value);

                // If we are checking the fingerprint..

                if (!xmlaConnection.DontCheckFingerprint)
                {
                    // The fingerprint a client gives us that is required.

                    var registeredFingerprint = connStr[EltaNor.DatabaseInterfaces.ConnectionString.Attributes.CertificateFingerprint] as string;

                    if (registeredFingerprint != null)
                    {
                        // Edge case where CertificateFingerprint value of "#CONTENT_SETUP_FINGERPRINT"

                        if (registeredFingerprint.CompareTo("#CONTENT_SETUP_FINGERPRINT") == 0 || registeredFingerprint == x509Cert.Thumbprint)
                        {
                            // Fingerprint accepted.
                        }
                        else
                        {
                            var mstack = ((XmlaDriver)xmlaConnection.Driver).Root.MessageStack;
                            mstack.Add("Certificate fingerprint doesn't match.");

                            return false;
                        }
                    }
                    else
                    {
                        var mstack = ((XmlaDriver)xmlaConnection.Driver).Root.MessageStack;
                        mstack.Add("Alias doesn't have fingerprint defined.");

                        return false;
                    }
                }

                // Pinning does not bypass chain checks: a matching fingerprint still needs a clean
                // chain below.
                if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
                {
                    var list = new List<string>();
                    if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) != 0)
                        list.Add("Certificate name doesn't match the server.");
                    foreach (var status in chain.ChainStatus)
                    {
                        // Only an untrusted root on a self-issued certificate is forgiven, and
                        // only when the connection allows it. Any other chain status fails.
                        if (status.Status == System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.UntrustedRoot &&
                            acceptSelfCert &&
                            x509Cert.Issuer == x509Cert.Subject)
                            continue;

                        list.Add(status.StatusInformation);
                    }

                    if (list.Count > 0)
                    {
                        var mstack = ((XmlaDriver)xmlaConnection.Driver).Root.MessageStack;
                        foreach (var status in list)
                            mstack.Add(status);

                        return false;
                    }
                    else
                    {
                        validationSucceeded = true;
                    }
                }
                else
                {
                    validationSucceeded = true;
                }
            }

            return validationSucceeded;
        }

        /// <summary>
        /// Adds the connection info to our table, keyed by connection group name, so that
        /// we can use it when validating the certificate.
        /// </summary>
        /// <param name="groupName">Same as HttpWebRequest.ConnectionGroupName.</param>
        /// <param name="connection">The passed in IConnection object.</param>
        /// <param name="connstr">The parsed ConnectionString.</param>

        public void AddConnection(string groupName, XmlaConnection connection, EltaNor.DatabaseInterfaces.ConnectionString connstr)
        {
            // The first registration for a group wins; a later one with the same name is ignored.
            if (!m_connections.ContainsKey(groupName))
                m_connections.Add(groupName, new ValidationEntry(connection, connstr));
        }

        public void RemoveConnection(string groupName)
        {
            if (m_connections.ContainsKey(groupName))
                m_connections.Remove(groupName);
        }

    };
}
