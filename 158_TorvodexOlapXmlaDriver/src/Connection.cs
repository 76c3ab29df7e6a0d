/*
 * Parses a provider connection string into the settings an XML for Analysis client needs: the
 * server URL, the catalog, the authentication choice and a few optional key=value options taken
 * from the raw text. The constructor does all the parsing once. The provider type decides which
 * keys are looked for and whether a WS-Security username token is to be sent. Most properties are
 * read-only views over the parsed fields or over the wrapped connection string. DataSourceInfo,
 * ProviderName and SessionId are not set by the constructor and stay null until callers assign
 * them.
 */
namespace Torvodex.Olap.XmlaDriver
{
    internal class Connection
    {
        /// <summary>
        /// UserName, Password, AuthenticationType, CustomProperties, ProviderType and
        /// CommunicationManagerUrl read this object each time they are called, so the credential
        /// rewrites made in the constructor show through those properties.
        /// </summary>
        private EltaNor.DatabaseInterfaces.ConnectionString connectionString;
        private string datasource;
        private string catalog;
        private string datasourceinfo;
        private string sessionId;
        /// <summary>
        /// Set to true only in the MSOLAP and XmlaOneWayProvider branches; for any other provider
        /// it keeps its default of false.
        /// </summary>
        private bool useWSSE;
        private string providerName;
        private string localeIdentifier;
        private string timeout;
        private string mdxUniqueNameStyle;
        private string mdxCompatibility;
        private string localcsclient;

        internal Connection(EltaNor.DatabaseInterfaces.ConnectionString _connectionString, string _serverUrl, string _nativeCatalog)
        {
            this.connectionString = _connectionString;
            this.datasource = _serverUrl;
            this.catalog = _nativeCatalog;

            // Each optional setting stays null when its key is absent, so callers can tell a
            // missing key from an empty value.
            this.timeout = null;
            this.mdxUniqueNameStyle = null;
            this.mdxCompatibility = null;
            this.localcsclient = null;
            this.localeIdentifier = null;

            // Extraction skips exactly one character after the key (the '=') and reads up to the
            // next ';' or the end of the string. Example: "Connect Timeout=30;Foo=1" puts first at
            // the '3' and second at the ';', so timeout becomes "30". Matching is case-sensitive
            // and uses the first occurrence of the key.
            if (connectionString.FullString.Contains("Connect Timeout"))
            {
                int first = connectionString.FullString.IndexOf("Connect Timeout") + "Connect Timeout".Length + 1;
                int second = connectionString.FullString.IndexOf(';', first);
                if (second == -1)
                    second = connectionString.FullString.Length;

                this.timeout = connectionString.FullString.Substring(first, second - first);
            }

            if (connectionString.ProviderType == EltaNor.DatabaseInterfaces.ProviderType.MSOLAP)
            {
                this.useWSSE = true;
                // For SSPI the user name becomes a fixed marker and the password carries the
                // ticket, so the WSSE token later built from UserName and Password transports the
                // ticket.
                if (connectionString.AuthenticationMode == EltaNor.DatabaseInterfaces.ConnectionString.Authentication.SSPI)
                {
                    connectionString.UserName = "UseTicketAuthentication";
                    connectionString.Password = connectionString.Ticket;
                }
                else if (connectionString.AuthenticationMode == EltaNor.DatabaseInterfaces.ConnectionString.Authentication.Pass_Through)
                {
                    connectionString.UserName = null;
                    connectionString.Password = null;
                }

                // MSOLAP looks for "LocaleIdentifier" with no space, while MSDASQL below looks for
                // "Locale Identifier" with one.
                if (connectionString.FullString.Contains("LocaleIdentifier"))
                {
                    int first = connectionString.FullString.IndexOf("LocaleIdentifier") + "LocaleIdentifier".Length + 1;
                    int second = connectionString.FullString.IndexOf(';', first);
                    if (second == -1)
                        second = connectionString.FullString.Length;

                    this.localeIdentifier = connectionString.FullString.Substring(first, second - first);
                }
            }

            else if (connectionString.ProviderType == EltaNor.DatabaseInterfaces.ProviderType.MSDASQL)
            {
                if (connectionString.FullString.Contains("Locale Identifier"))
                {
                    int first = connectionString.FullString.IndexOf("Locale Identifier") + "Locale Identifier".Length + 1;
                    int second = connectionString.FullString.IndexOf(';', first);
                    if (second == -1)
                        second = connectionString.FullString.Length;

                    this.localeIdentifier = connectionString.FullString.Substring(first, second - first);
                }

                // "Timeout" also matches inside "Connect Timeout", and whatever this finds
                // replaces the value read above.
                if (connectionString.FullString.Contains("Timeout"))
                {
                    int first = connectionString.FullString.IndexOf("Timeout") + "Timeout".Length + 1;
                    int second = connectionString.FullString.IndexOf(';', first);
                    if (second == -1)
                        second = connectionString.FullString.Length;

                    this.timeout = connectionString.FullString.Substring(first, second - first);
                }

                if (connectionString.FullString.Contains("MDX Unique Name Style"))
                {
                    int first = connectionString.FullString.IndexOf("MDX Unique Name Style") + "MDX Unique Name Style".Length + 1;
                    int second = connectionString.FullString.IndexOf(';', first);
                    if (second == -1)
                        second = connectionString.FullString.Length;

                    this.mdxUniqueNameStyle = connectionString.FullString.Substring(first, second - first);
                }

                if (connectionString.FullString.Contains("Mdx Compatibility"))
                {
                    int first = connectionString.FullString.IndexOf("Mdx Compatibility") + "Mdx Compatibility".Length + 1;
                    int second = connectionString.FullString.IndexOf(';', first);
                    if (second == -1)
                    {
                        second = connectionString.FullString.Length;
                    }

                    this.mdxCompatibility = connectionString.FullString.Substring(first, second - first);
                }
            }
            else if (connectionString.ProviderType == EltaNor.DatabaseInterfaces.ProviderType.XmlaOneWayProvider)

            {
                // Sends a WSSE token like MSOLAP, but the stored credentials are left untouched.
                this.useWSSE = true;

                if (connectionString.FullString.Contains("localcsclient"))
                {
                    int first = connectionString.FullString.IndexOf("localcsclient") + "localcsclient".Length + 1;
                    int second = connectionString.FullString.IndexOf(';', first);
                    if (second == -1)
                        second = connectionString.FullString.Length;

                    this.localcsclient = connectionString.FullString.Substring(first, second - first);
                }
            }
        }

        /// <summary>
        /// The server URL given to the constructor, which is separate from the connection string's
        /// own DataSource exposed through CommunicationManagerUrl.
        /// </summary>
        public string Url
        {
            get { return datasource; }
        }

        public string CommunicationManagerUrl
        {
            get { return connectionString.DataSource; }
        }

        public string Catalog
        {
            get { return catalog; }
        }

        public string DataSourceInfo
        {
            get { return datasourceinfo; }
            set { datasourceinfo = value; }
        }

        public string ProviderName
        {
            get { return providerName; }
            set { providerName = value; }
        }

        public string SessionId
        {
            get { return sessionId; }
            set { sessionId = value; }
        }

        public bool UseWSSE
        {
            get { return useWSSE; }
        }

        public string UserName
        {
            get { return connectionString.UserName; }
        }

        public string Password
        {
            get { return connectionString.Password; }
        }

        public EltaNor.DatabaseInterfaces.ConnectionString.Authentication AuthenticationType
        {
            get { return connectionString.AuthenticationMode; }
        }

        public string LocaleIdentifier
        {
            get { return localeIdentifier; }
        }

        /// <summary>
        /// Raw text from the connection string, not converted to a number; null when the key is
        /// absent.
        /// </summary>
        public string Timeout
        {
            get { return timeout; }
        }

        public string MDXUniqueNameStyle
        {
            get { return mdxUniqueNameStyle; }
        }

        public string MDXCompatibility
        {
            get { return mdxCompatibility; }
        }

        public string Localcsclient
        {
            get { return localcsclient; }
        }

        /// <summary>
        /// Null when the attribute is missing or is not a string.
        /// </summary>
        public string CustomProperties
        {
            get { return connectionString[EltaNor.DatabaseInterfaces.ConnectionString.Attributes.CustomProperties] as string; }
        }

        public EltaNor.DatabaseInterfaces.ProviderType ProviderType
        {
            get { return connectionString.ProviderType; }
        }
    }
}
