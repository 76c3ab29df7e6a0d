/*
 * Holds the connection settings of one database alias and converts them to and from the alias's
 * stored XML, using one driver-specific property object from AlnoLix.Tree per alias type. The
 * constructor picks a default driver from the parent's Type and, when asked, loads from
 * parent.XML; Refresh reloads the same way later. Most setters ignore equal values; otherwise they
 * call parent.CheckOut() before changing anything and then set the dirty flag, which IsDirty
 * exposes and lets a caller reset. Save fills a new property object for the alias type and returns
 * its serialized string. Pairs of Convert methods map this library's enums to the tree's enums and
 * back, with fallbacks for unmapped values.
 */
using System;
using System.Globalization;

using Dorveren.Reporting.DataProvider;
using EltaNor.DatabaseInterfaces;
using EltaNor.OlapObjectModel.Resources;

namespace Torvodex.Olap.ObjectModel
{
    #region Database Alias Settings

    /// <summary>
    /// One instance serves every alias kind by implementing all the per-kind settings interfaces at
    /// once. Only the fields that match parent.Type are read in Load and written in Save; the
    /// others keep their defaults and are neither loaded nor saved for that alias.
    /// </summary>
    internal sealed class DatabaseAliasSettings
        : IASSettings, ITM1Settings, IAleaSettings, IRelationalSettings, IBISSettings,
          IMPCSettings, ISapSettings, IOlapDatabaseAliasSettings, IDatabaseAliasSettings
    {
        #region Data Members

        /// <summary>
        /// Owning alias. Its Type selects the branches in the constructor, Load, Save and
        /// GetDWSettings. Its CheckOut is called before most changes, its XML is the source for
        /// Load, and it stores the provider type and raw connection string itself.
        /// </summary>
        private DatabaseAlias parent;
        /// <summary>
        /// Set by most setters and by ClientHandle and ServerCursor. Load, Refresh, Save and
        /// OnLogout never change it; only the IsDirty setter clears it.
        /// </summary>
        private bool dirty;
        /// <summary>
        /// Stays Unknown for BIS and DataLink aliases, because the constructor's switch skips them
        /// and Load never sets it for those types.
        /// </summary>
        private ProviderDriver driver = ProviderDriver.Unknown;
        private string serverName;
        private string customProperties;
        private int connectionTimeOut = 0;
        private bool keepAlive = false;
        private int commandTimeOut = 0;
        /// <summary>
        /// A value of 0 is accepted by the LanguageIdentifier setter without any culture check.
        /// </summary>
        private int languageIdentifier = DatabaseAliasDefaults.LanguageIdentifier;
        private bool selfSignedCert = false;
        private string fingerprint;
        private bool _sortDimensions = true;
        private UniqueNameStyleType uniqueNameStyle;
        private bool exposePlaceHolderMembers = true;
        private ExecutionLocationType executionLocation;
        private ASVersion asVersion;
        /// <summary>
        /// Together with serverCursor, this is runtime state. Load and Save never touch it, and
        /// OnLogout resets it to 0.
        /// </summary>
        private long clientHandle;
        private long serverCursor;
        /// <summary>
        /// Port of the Alea connection, exposed only through IAleaSettings.Port. Load replaces a
        /// stored 0 with 8211 and forces secured to true.
        /// </summary>
        private int port = DatabaseAliasDefaults.AleaSecuredPort;
        private bool secured = true;
        /// <summary>
        /// Created lazily by SapVariables and Save, or replaced in Load for SAP aliases.
        /// </summary>
        private SapVariableLinks sapVariables = null;
        private string adminServerLocation;
        private string measureDimension;
        private string provider;
        /// <summary>
        /// BIS defaults used until Load reads a BIS alias. Load then overwrites every field from
        /// bisVersion to ldapPort.
        /// </summary>
        private BISVersion bisVersion = BISVersion.V112;
        private int bisPort = 8090;
        private string casServer = "localhost";
        private int casPort = 8473;
        private string ldapServer = "localhost";
        private int ldapPort = 389;
        #endregion

        #region Constructor

        /// <summary>
        /// Parent must be assigned before Load runs, because Load reads parent.Type and parent.XML
        /// and GetDWSettings switches on the parent type.
        /// </summary>
        public DatabaseAliasSettings(DatabaseAlias _parent, bool load)
        {
            this.parent = _parent;

            // Relational gets OLEDB and the OLAP types get Native. Any other type, such as BIS or
            // DataLink, keeps Unknown. Load may replace this default with the stored driver.
            switch (_parent.Type)
            {
                case DatabaseAliasType.Relational:
                    driver = ProviderDriver.OLEDB;
                    break;
                case DatabaseAliasType.AS:
                case DatabaseAliasType.Alea:
                case DatabaseAliasType.Sap:
                case DatabaseAliasType.TM1:
                case DatabaseAliasType.MPC:
                    driver = ProviderDriver.Native;
                    break;
            }

            // With load false, every field keeps its initializer or the driver default chosen
            // above until Refresh is called.
            if (load)
            {
                this.Load(parent.XML);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the custom properties.
        /// </summary>
        /// <value>The custom properties.</value>
        public string CustomProperties
        {
            get
            {
                return this.customProperties;
            }
            set
            {
                // Ordinal string equality, so reassigning the same text, or null over null,
                // returns without a checkout and without marking the settings dirty.
                if (this.customProperties == value)
                    return;

                // CheckOut runs before the field changes. If it throws, both the value and the
                // dirty flag stay as they were.
                this.parent.CheckOut();
                this.dirty = true;
                this.customProperties = value;
            }
        }


        /// <summary>
        /// Gets or sets the connection time out.
        /// </summary>
        /// <value>The connection time out.</value>
        public int ConnectionTimeOut
        {
            get { return connectionTimeOut; }
            set 
            {
                // The equality test comes first, so assigning the current value never throws, even
                // during validation. Zero is allowed; -1 reaches the check below and throws
                // ArgumentException before any checkout.
                if (this.connectionTimeOut == value)
                    return;

                if (value < 0)
                    throw new ArgumentException(Strings.Error_NegativeValue);

                this.parent.CheckOut();
                this.dirty = true;
                this.connectionTimeOut = value;
            }
        }


        /// <summary>
        /// Gets or sets the command time out.
        /// </summary>
        /// <value>The command time out.</value>
        public int CommandTimeOut
        {
            get { return commandTimeOut; }
            set 
            {
                if (this.commandTimeOut == value)
                    return;

                if (value < 0)
                    throw new ArgumentException(Strings.Error_NegativeValue);

                this.parent.CheckOut();
                this.dirty = true;
                this.commandTimeOut = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [keep connection alive].
        /// </summary>
        /// <value><c>true</c> if [keep connection alive]; otherwise, <c>false</c>.</value>
        public bool KeepConnectionAlive
        {
            get { return keepAlive; }
            set 
            {
                if (this.keepAlive == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.keepAlive = value;
            }
        }


        /// <summary>
        /// Gets or sets the language identifier.
        /// </summary>
        /// <value>The language identifier.</value>
        public int LanguageIdentifier
        {
            get { return this.languageIdentifier; }
            set 
            {
                if (this.languageIdentifier == value)
                    return;

                // Give a valid value
                if (value != 0)
                {
                    try
                    {
                        System.Globalization.CultureInfo.GetCultureInfo(value);
                    }
                    catch (System.Exception e)
                    {
                        throw new System.ArgumentException(Strings.Error_InvalidLCID, e);
                    }
                }

                this.parent.CheckOut();
                this.dirty = true;
                this.languageIdentifier = value;
            }
        }


        /// <summary>
        /// Get or set whether accept self signed certificate.
        /// </summary>
        public bool AcceptSelfSignedCertificate
        {
            get { return selfSignedCert; }
            set 
            {
                // Unlike most setters, this one has no equality check, so every assignment checks
                // out and marks the settings dirty, even with the same value.
                // CertificateFingerprint and SortDimensions behave the same way.
                this.parent.CheckOut();
                this.dirty = true;
                this.selfSignedCert = value;
            }
        }


        /// <summary>
        /// Get or set the certificate fingerprint.
        /// </summary>
        public string CertificateFingerprint
        {
            get { return fingerprint; }
            set 
            {
                this.parent.CheckOut();
                this.dirty = true;
                this.fingerprint = value;
            }
        }


        /// <summary>
        /// Get or set whether dimensions are sorted.
        /// </summary>
        public bool SortDimensions
        {
            get { return _sortDimensions; }
            set 
            {
                this.parent.CheckOut();
                this.dirty = true;
                this._sortDimensions = value;
            }
        }


        /// <summary>
        /// Get or set the unique name style.
        /// </summary>
        public UniqueNameStyleType UniqueNameStyle
        {
            get { return uniqueNameStyle; }
            set 
            {
                if (this.uniqueNameStyle == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.uniqueNameStyle = value;
            }
        }


        /// <summary>
        /// Get or set whether expose PlaceHolder Members.
        /// </summary>
        public bool ExposePlaceHolderMembers
        {
            get { return exposePlaceHolderMembers; }
            set 
            {
                if (this.exposePlaceHolderMembers == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.exposePlaceHolderMembers = value;
            }
        }


        /// <summary>
        /// Get or set where to execute query.
        /// </summary>
        public ExecutionLocationType ExecutionLocation
        {
            get { return executionLocation; }
            set 
            {
                if (executionLocation == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.executionLocation = value;
            }
        }


        /// <summary>
        /// Get or set the AS version.
        /// </summary>
        public ASVersion ASVersion
        {
            get { return this.asVersion; }
            set 
            {
                if (this.asVersion == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.asVersion = value;
            }
        }


        /// <summary>
        /// Get or set the server name where admin server is.
        /// </summary>
        public string AdminServerLocation
        {
            get { return adminServerLocation; }
            set 
            {
                if (adminServerLocation == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.adminServerLocation = value;
            }
        }


        /// <summary>
        /// Get or set the client handle.
        /// </summary>
        public long ClientHandle
        {
            get { return this.clientHandle; }
            set 
            {
                // Marks the settings dirty but skips CheckOut. Save does not persist this value.
                this.clientHandle = value;
                this.dirty = true;
            }
        }


        /// <summary>
        /// Get or set the server cursor.
        /// </summary>
        public long ServerCursor
        {
            get { return this.serverCursor; }
            set 
            {
                // Same pattern as ClientHandle: the settings become dirty without a checkout, and
                // the value is never saved.
                this.serverCursor = value;
                this.dirty = true;
            }
        }


        /// <summary>
        /// Gets or sets the port for Alea connection.
        /// </summary>
        /// <value>The port.</value>
        int IAleaSettings.Port
        {
            // Explicit interface implementation, so it is reachable only through an IAleaSettings
            // reference. It keeps the Alea port separate from IBISSettings.Port, which uses
            // bisPort. No range check is made.
            get { return this.port; }
            set 
            {
                if (this.port != value)
                {
                    this.parent.CheckOut();
                    this.port = value;
                    this.dirty = true;
                }
            }
        }


        /// <summary>
        /// Gets or sets whether using secured connection.
        /// </summary>
        public bool Secured
        {
            get { return this.secured; }
            set 
            {
                if (this.secured != value)
                {
                    this.parent.CheckOut();
                    this.secured = value;
                    this.dirty = true;
                }
            }
        }



        /// <summary>
        /// Gets or sets the name of the measure dimension.
        /// </summary>
        /// <value>The name of the measure dimension.</value>
        public string MeasureDimension
        {
            get { return this.measureDimension; }
            set 
            {
                // Case-insensitive comparison. Changing "Measures" to "MEASURES" returns early, so
                // the stored casing stays "Measures". Two nulls also compare equal here.
                if (string.Compare(this.measureDimension, value, true) == 0)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.measureDimension = value;
            }
        }


        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>The provider.</value>
        public string Provider
        {
            get { return this.provider; }
            set 
            {
                if (this.provider == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.provider = value;
            }
        }


        /// <summary>
        /// Gets or sets the type of the provider.
        /// </summary>
        /// <value>The type of the provider.</value>
        public IDatabaseProviderType ProviderType
        {
            // The provider type lives on the parent. A parent value that does not implement
            // IDatabaseProviderType is returned as null.
            get { return this.parent.DatabaseProviderType as IDatabaseProviderType; }
            set
            {
                // Casting both sides to object forces a reference comparison, so a user-defined ==
                // operator is never used.
                if ((object)this.parent.DatabaseProviderType == (object)value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                // A value that is not an AlnoLix.Tree.DatabaseProviderType is stored on the parent
                // as null, yet the settings are still marked dirty.
                this.parent.DatabaseProviderType = value as AlnoLix.Tree.DatabaseProviderType;
            }
        }

        /// <summary>
        /// Gets or sets the custom connection string.
        /// </summary>
        /// <value>The custom connection string.</value>
        public string CustomConnectionString
        {
            // Reads and writes the parent's RawConnectionString. Save does not include it in the
            // serialized settings.
            get { return this.parent.RawConnectionString; }
            set 
            {
                if (this.parent.RawConnectionString == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.parent.RawConnectionString = value;
            }
        }


        /// <summary>
        /// Gets or sets the BI version.
        /// </summary>
        /// <value>The BI version.</value>
        public BISVersion BISVersion
        {
            get { return this.bisVersion; }
            set 
            {
                if (this.bisVersion == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.bisVersion = value;
            }
        }


        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        int IBISSettings.Port
        {
            get { return this.bisPort; }
            set
            {
                if (this.bisPort == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.bisPort = value;
            }
        }


        /// <summary>
        /// Gets or sets the CAS server host name.
        /// </summary>
        /// <value>The CAS server host name.</value>
        public string CASServerName
        {
            get { return this.casServer; }
            set 
            {
                if (this.casServer == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.casServer = value;
            }
        }


        /// <summary>
        /// Gets or sets the CAS server port.
        /// </summary>
        /// <value>The CAS server port.</value>
        public int CASServerPort
        {
            get { return this.casPort; }
            set 
            {
                if (this.casPort == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.casPort = value;
            }
        }


        /// <summary>
        /// Gets or sets the LDAP server host name.
        /// </summary>
        /// <value>The LDAP server host name.</value>
        public string LDAPServerName
        {
            get { return this.ldapServer; }
            set 
            {
                if (this.ldapServer == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.ldapServer = value;
            }
        }


        /// <summary>
        /// Gets or sets the LDAP server port.
        /// </summary>
        /// <value>The LDAP server port.</value>
        public int LDAPServerPort
        {
            get { return this.ldapPort; }
            set 
            {
                if (this.ldapPort == value)
                    return;

                this.parent.CheckOut();
                this.dirty = true;
                this.ldapPort = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirty
        {
            get { return this.dirty; }
            // The setter neither checks out nor validates, so a caller can clear the flag at any
            // time.
            set { this.dirty = value; }
        }


        /// <summary>
        /// Gets or sets the driver.
        /// </summary>
        /// <value>The driver.</value>
        public ProviderDriver Driver
        {
            // Save converts this value with the mapping for the alias type, so a driver that
            // mapping does not know is saved as its default. For example, ADONET on an AS alias
            // saves as ODBO and reloads as Native.
            get { return this.driver; }
            set 
            {
                if (this.driver != value)
                {
                    this.parent.CheckOut();
                    this.driver = value;
                    this.dirty = true;
                }
            }
        }


        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        public string ServerName
        {
            get { return this.serverName; }
            set 
            {
                // Plain ordinal inequality. A change only in case counts as a change, unlike
                // MeasureDimension.
                if (this.serverName != value)
                {
                    this.parent.CheckOut();
                    this.serverName = value;
                    this.dirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the SAP variables.
        /// </summary>
        /// <value>The SAP variables.</value>
        public SapVariableLinks SapVariables
        {
            // Builds an empty link set bound to the parent on first access, without a checkout or
            // a dirty mark.
            get
            {
                if (this.sapVariables == null)
                {
                    this.sapVariables = new SapVariableLinks(parent);
                }

                return this.sapVariables;
            }
        }

        #endregion

        #region Operation Methods

        /// <summary>
        /// Called when [logout].
        /// </summary>
        public void OnLogout()
        {
            // Clears the two runtime values without a checkout and without marking the settings
            // dirty.
            this.clientHandle = 0;
            this.serverCursor = 0;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            // Overwrites the in-memory values with those stored in parent.XML. The dirty flag is
            // left as it was. If the XML fails to deserialize, nothing changes.
            this.Load(this.parent.XML);
        }

        #endregion

        #region Private Load/Save Methods

        /// <summary>
        /// V112 maps to BIS11 and V120 to BIS20; Unknown and any other value give
        /// ProviderVersion.Unknown.
        /// </summary>
        internal ProviderVersion BISProviderVersion
        {
            get
            {
                switch (this.bisVersion)
                {
                    case BISVersion.V112:
                        return ProviderVersion.BIS11;
                    case BISVersion.V120:
                        return ProviderVersion.BIS20;
                    case BISVersion.Unknown:
                    default:
                        return ProviderVersion.Unknown;
                }
            }
        }

        /// <summary>
        /// Loads the specified xml.
        /// </summary>
        /// <param name="xml">The XML.</param>
        private void Load(string xml)
        {
            // Returns null for alias types that GetDWSettings does not list, such as TM1. In that
            // case Load leaves every field untouched.
            AlnoLix.Tree.ProjectDataSourceDriverSpecificPropertiesBase settings = this.GetDWSettings();

            if (settings == null)
                return;

            // A failed deserialize also leaves every field as it was, so a partial load never
            // happens.
            if (!settings.Deserialize(xml))
                return;

            // Common Properties
            this.serverName = settings.ServerName;
            // These common values are copied for every type that reaches here, DataLink included,
            // which has no branch of its own below.
            this.connectionTimeOut = settings.ConnectionTimeOut;
            this.commandTimeOut = settings.CommandTimeOut;

            this.customProperties = settings.CustomProperties;
            this.keepAlive = settings.KeepConnectionAlive;

            // Driver Specific...
            switch (this.parent.Type)
            {
                case DatabaseAliasType.Alea:
                    // The cast succeeds because GetDWSettings created this concrete type for the
                    // same parent.Type.
                    AlnoLix.Tree.ProjectDataSourceDriverAleaSpecificProperties alea = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverAleaSpecificProperties;
                    
                    this.driver = Convert(alea.Driver);
                    this.languageIdentifier = alea.LanguageIdentifier;
                    this.selfSignedCert = alea.AcceptSelfSignedCertificate;
                    this.fingerprint = alea.CertificateFingerprint;
                    this.port = alea.Port;
                    this.secured = (alea.SecureConnection);
                    // A stored port of 0 is treated as unset and overrides the stored flag. Port 0
                    // with SecureConnection false loads as port 8211 with secured true.
                    if (this.port == 0)
                    {
                        this.secured = true;
                        this.port = 8211;
                    }
                    break;
                    
                case DatabaseAliasType.AS:
                    AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties asSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties;
                    this.driver = Convert(asSettings.OlapDriver);
                    this.asVersion = Convert(asSettings.Version);
                    this.exposePlaceHolderMembers = asSettings.ExposePlaceHolderMembers;
                    this.languageIdentifier = asSettings.LanguageIdentifier;
                    this.executionLocation = Convert(asSettings.ExecutionLocation);
                    this.uniqueNameStyle = Convert(asSettings.UniqueNameStyle);
                    this.selfSignedCert = asSettings.AcceptSelfSignedCertificate;
                    this.fingerprint = asSettings.CertificateFingerprint;
                    break;

                case DatabaseAliasType.BIS:
                    AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties bisSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties;
                    this.bisVersion = this.Convert(bisSettings.Version);
                    // A version the tree does not map becomes Unknown and then falls back to V112,
                    // the same as the field's initial value.
                    if (this.bisVersion == BISVersion.Unknown)
                        this.bisVersion = BISVersion.V112;
                    this.bisPort = bisSettings.Port;
                    this.casServer = bisSettings.CASServerName;
                    this.casPort = bisSettings.CASServerPort;
                    this.ldapServer = bisSettings.LDAPServerName;
                    this.ldapPort = bisSettings.LDAPServerPort;
                    break;

                // MPC loads the measure dimension, driver, certificate settings and sort flag, but
                // not the language identifier.
                case DatabaseAliasType.MPC:
                    AlnoLix.Tree.ProjectDataSourceDriverMPCSpecificProperties mpcSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverMPCSpecificProperties;
                    this.measureDimension = mpcSettings.MeasureDimension;
                    this.driver = Convert(mpcSettings.Driver);
                    this.selfSignedCert = mpcSettings.AcceptSelfSignedCertificate;
                    this.fingerprint = mpcSettings.CertificateFingerprint;
                    this._sortDimensions = mpcSettings.SortDimensions;
                    break;

                case DatabaseAliasType.Relational:
                    AlnoLix.Tree.ProjectDataSourceDriverRelationalSpecificProperties dbSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverRelationalSpecificProperties;

                    // A relational driver the tree reports but Convert does not list falls back to
                    // OLEDB, matching the constructor default.
                    this.driver = Convert(dbSettings.Driver);
                    this.provider = dbSettings.Provider;
                    break;
                    
                case DatabaseAliasType.Sap:
                    AlnoLix.Tree.ProjectDataSourceDriverSapSpecificProperties sapSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverSapSpecificProperties;

                    this.driver = Convert(sapSettings.OlapDriver);
                    this.languageIdentifier = sapSettings.LanguageIdentifier;
                    this.selfSignedCert = sapSettings.AcceptSelfSignedCertificate;
                    this.fingerprint = sapSettings.CertificateFingerprint;
                    // Replaces any existing link set with a new one loaded from the stored
                    // Variables, so links changed in memory but not yet saved are dropped.
                    this.sapVariables = new SapVariableLinks(parent);
                    this.sapVariables.Load(sapSettings.Variables);
                    break;
            }
        }


        /// <summary>
        /// Builds the XML string from the current values. The result is only returned: nothing here
        /// writes it to the parent, checks out the alias, or clears the dirty flag.
        /// </summary>
        public string Save()
        {
            // A new property object is filled each time, so only the fields assigned below reflect
            // this instance's state.
            AlnoLix.Tree.ProjectDataSourceDriverSpecificPropertiesBase settings = this.GetDWSettings();

            // Common Properties
            settings.ServerName = this.serverName;
            settings.CommandTimeOut = this.commandTimeOut;
            settings.ConnectionTimeOut = this.connectionTimeOut;

            settings.CustomProperties = this.customProperties;
            settings.KeepConnectionAlive = this.keepAlive;

            // Driver Specific...
            switch (this.parent.Type)
            {
                case DatabaseAliasType.Alea:
                    AlnoLix.Tree.ProjectDataSourceDriverAleaSpecificProperties alea = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverAleaSpecificProperties;
                    // Alea uses ConvertAlea, while AS, MPC and SAP use ConvertOlap and Relational
                    // uses ConvertRelational. A driver therefore round-trips only if both
                    // directions of its type's mapping list it.
                    alea.Driver = this.ConvertAlea(this.driver);
                    alea.LanguageIdentifier = this.languageIdentifier;
                    alea.AcceptSelfSignedCertificate = this.selfSignedCert;
                    alea.CertificateFingerprint = this.fingerprint;
                    alea.Port = this.port;
                    alea.SecureConnection = this.secured;
                    break;

                case DatabaseAliasType.AS:
                    AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties asSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties;
                    asSettings.OlapDriver = this.ConvertOlap(this.driver);
                    // An Unknown AS version saves as Automatic, which Load reads back as Unknown.
                    asSettings.Version = this.Convert(this.asVersion);
                    asSettings.UniqueNameStyle = this.Convert(this.uniqueNameStyle);
                    asSettings.ExposePlaceHolderMembers = this.exposePlaceHolderMembers;
                    asSettings.ExecutionLocation = this.Convert(this.executionLocation);
                    asSettings.LanguageIdentifier = this.languageIdentifier;
                    asSettings.AcceptSelfSignedCertificate = this.selfSignedCert;
                    asSettings.CertificateFingerprint = this.fingerprint;
                    break;

                case DatabaseAliasType.BIS:
                    AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties bisSettings =
                        settings as AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties;
                    // Unknown saves as the tree's Unknown, which Load then turns into V112.
                    bisSettings.Version = this.Convert(this.bisVersion);
                    bisSettings.Port = this.bisPort;
                    bisSettings.CASServerName = this.casServer;
                    bisSettings.CASServerPort = this.casPort;
                    bisSettings.LDAPServerName = this.ldapServer;
                    bisSettings.LDAPServerPort = this.ldapPort;
                    break;

                case DatabaseAliasType.MPC:
                    AlnoLix.Tree.ProjectDataSourceDriverMPCSpecificProperties mpcSettings =
                        settings as AlnoLix.Tree.ProjectDataSourceDriverMPCSpecificProperties;
                    mpcSettings.MeasureDimension = this.measureDimension;
                    mpcSettings.Driver = this.ConvertOlap(this.driver);
                    mpcSettings.AcceptSelfSignedCertificate = this.selfSignedCert;
                    mpcSettings.CertificateFingerprint = this.fingerprint;
                    mpcSettings.SortDimensions = this._sortDimensions;
                    break;

                case DatabaseAliasType.Relational:
                    AlnoLix.Tree.ProjectDataSourceDriverRelationalSpecificProperties dbSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverRelationalSpecificProperties;
                    dbSettings.Driver = this.ConvertRelational(this.driver);
                    dbSettings.Provider = this.provider;
                    break;

                case DatabaseAliasType.Sap:
                    AlnoLix.Tree.ProjectDataSourceDriverSapSpecificProperties sapSettings = 
                        settings as AlnoLix.Tree.ProjectDataSourceDriverSapSpecificProperties; 

                    sapSettings.OlapDriver = this.ConvertOlap(this.driver);
                    sapSettings.LanguageIdentifier = this.languageIdentifier;
                    sapSettings.AcceptSelfSignedCertificate = this.selfSignedCert;
                    sapSettings.CertificateFingerprint = this.fingerprint;
                    // Creates an empty link set when the variables were never accessed or loaded,
                    // so Variables is always written.
                    if (this.sapVariables == null)
                    {
                        this.sapVariables = new SapVariableLinks(parent);
                    }
                    sapSettings.Variables = this.sapVariables.Save();
                    break;
            }

            // Serialization is left to the property object for the alias type, so the shape of the
            // output depends on parent.Type.
            return settings.Serialize();
        }


        /// <summary>
        /// Chooses the concrete property class for the alias type. DataLink gets the base class
        /// with only the common properties. Types not listed, TM1 among them, get null.
        /// </summary>
        private AlnoLix.Tree.ProjectDataSourceDriverSpecificPropertiesBase GetDWSettings()
        {
            switch (parent.Type)
            {
                case DatabaseAliasType.Alea:
                    return new AlnoLix.Tree.ProjectDataSourceDriverAleaSpecificProperties();
                case DatabaseAliasType.AS:
                    return new AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties();
                case DatabaseAliasType.BIS:
                    return new AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties();
                case DatabaseAliasType.MPC:
                    return new AlnoLix.Tree.ProjectDataSourceDriverMPCSpecificProperties();
                case DatabaseAliasType.DataLink:
                    return new AlnoLix.Tree.ProjectDataSourceDriverSpecificPropertiesBase();
                case DatabaseAliasType.Relational:
                    return new AlnoLix.Tree.ProjectDataSourceDriverRelationalSpecificProperties();
                case DatabaseAliasType.Sap:
                    return new AlnoLix.Tree.ProjectDataSourceDriverSapSpecificProperties();
            }

            return null;
        }


        /// <summary>
        /// Native, XMLA and ODBO map one to one; any other stored value becomes Native.
        /// </summary>
        private ProviderDriver Convert(AlnoLix.Tree.AleaDriver type)
        {
            switch (type)
            {
                case AlnoLix.Tree.AleaDriver.Native:
                    return ProviderDriver.Native;
                case AlnoLix.Tree.AleaDriver.XMLA:
                    return ProviderDriver.XMLA;
                case AlnoLix.Tree.AleaDriver.ODBO:
                    return ProviderDriver.ODBO;
                default:
                    return ProviderDriver.Native;
            }
        }


        /// <summary>
        /// Inverse of the method above for the three shared drivers. A relational driver such as
        /// OLEDB on an Alea alias is saved as Native.
        /// </summary>
        private AlnoLix.Tree.AleaDriver ConvertAlea(ProviderDriver type)
        {
            switch (type)
            {
                case ProviderDriver.Native:
                    return AlnoLix.Tree.AleaDriver.Native;
                case ProviderDriver.XMLA:
                    return AlnoLix.Tree.AleaDriver.XMLA;
                case ProviderDriver.ODBO:
                    return AlnoLix.Tree.AleaDriver.ODBO;
                default:
                    return AlnoLix.Tree.AleaDriver.Native;
            }
        }


        /// <summary>
        /// The stored ODBO value and any unlisted value both become Native, so OLAP aliases never
        /// load ProviderDriver.ODBO.
        /// </summary>
        private ProviderDriver Convert(AlnoLix.Tree.OlapDriver type)
        {
            switch (type)
            {
                case AlnoLix.Tree.OlapDriver.ODBO:
                    return ProviderDriver.Native;
                case AlnoLix.Tree.OlapDriver.XMLA:
                    return ProviderDriver.XMLA;
                default:
                    return ProviderDriver.Native;
            }
        }


        /// <summary>
        /// Native saves as ODBO. ProviderDriver.ODBO also falls to the default ODBO, so after a
        /// save and reload it reads back as Native.
        /// </summary>
        private AlnoLix.Tree.OlapDriver ConvertOlap(ProviderDriver type)
        {
            switch (type)
            {
                case ProviderDriver.Native:
                    return AlnoLix.Tree.OlapDriver.ODBO;
                case ProviderDriver.XMLA:
                    return AlnoLix.Tree.OlapDriver.XMLA;
                default:
                    return AlnoLix.Tree.OlapDriver.ODBO;
            }
        }


        /// <summary>
        /// The four relational drivers map one to one; anything else becomes OLEDB.
        /// </summary>
        private ProviderDriver Convert(AlnoLix.Tree.RelationalDriver type)
        {
            switch (type)
            {
                case AlnoLix.Tree.RelationalDriver.ADONET:
                    return ProviderDriver.ADONET;
                case AlnoLix.Tree.RelationalDriver.OLEDB:
                    return ProviderDriver.OLEDB;
                case AlnoLix.Tree.RelationalDriver.ODBC:
                    return ProviderDriver.ODBC;
                case AlnoLix.Tree.RelationalDriver.Custom:
                    return ProviderDriver.Custom;
                default:
                    return ProviderDriver.OLEDB;
            }
        }


        /// <summary>
        /// Non-relational drivers such as Native or XMLA on a relational alias are saved as OLEDB.
        /// </summary>
        private AlnoLix.Tree.RelationalDriver ConvertRelational(ProviderDriver type)
        {
            switch (type)
            {
                case ProviderDriver.ADONET:
                    return AlnoLix.Tree.RelationalDriver.ADONET;
                case ProviderDriver.OLEDB:
                    return AlnoLix.Tree.RelationalDriver.OLEDB;
                case ProviderDriver.ODBC:
                    return AlnoLix.Tree.RelationalDriver.ODBC;
                case ProviderDriver.Custom:
                    return AlnoLix.Tree.RelationalDriver.Custom;
                default:
                    return AlnoLix.Tree.RelationalDriver.OLEDB;
            }
        }


        /// <summary>
        /// The three named locations map one to one; every other value, including the tree's
        /// Unknown, becomes Unknown.
        /// </summary>
        private ExecutionLocationType Convert(AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType type)
        {
            switch(type)
            {
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType.ClientSide:
                    return ExecutionLocationType.ClientSide;
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType.Default:
                    return ExecutionLocationType.Default;
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType.ServerSide:
                    return ExecutionLocationType.ServerSide;
                default:
                    return ExecutionLocationType.Unknown;
            }
        }

        
        /// <summary>
        /// Unknown and any unlisted location save as the tree's Unknown, so Unknown survives a
        /// round trip.
        /// </summary>
        private AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType Convert(ExecutionLocationType type)
        {
            switch (type)
            {
                case ExecutionLocationType.ClientSide:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType.ClientSide;
                case ExecutionLocationType.Default:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType.Default;
                case ExecutionLocationType.ServerSide:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType.ServerSide;
                default:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ExecutionLocationType.Unknown;
            }
        }


        /// <summary>
        /// Four named styles map one to one; any other stored value becomes Unknown.
        /// </summary>
        private UniqueNameStyleType Convert(AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType type)
        {
            switch (type)
            {
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.Default:
                    return UniqueNameStyleType.Default;
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.KeyPath:
                    return UniqueNameStyleType.KeyPath;
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.NamePath:
                    return UniqueNameStyleType.NamePath;
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.Version7X:
                    return UniqueNameStyleType.Version7X;
                default:
                    return UniqueNameStyleType.Unknown;
            }
        }


        /// <summary>
        /// Inverse of the method above. Unknown, including an uninitialized style, saves as the
        /// tree's Unknown.
        /// </summary>
        private AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType Convert(UniqueNameStyleType type)
        {
            switch (type)
            {
                case UniqueNameStyleType.Default:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.Default;
                case UniqueNameStyleType.KeyPath:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.KeyPath;
                case UniqueNameStyleType.NamePath:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.NamePath;
                case UniqueNameStyleType.Version7X:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.Version7X;
                default:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.UniqueNameStyleType.Unknown;
            }
        }


        /// <summary>
        /// Only V112 and V120 are recognized. Load replaces the Unknown returned here with V112.
        /// </summary>
        private BISVersion Convert(AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties.BISVersion type)
        {
            switch (type)
            {
                case AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties.BISVersion.V112:
                    return BISVersion.V112;
                case AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties.BISVersion.V120:
                    return BISVersion.V120;
                default:
                    return BISVersion.Unknown;
            }
        }


        /// <summary>
        /// Unknown saves as the tree's Unknown, so a BIS alias whose version was set to Unknown
        /// reloads as V112.
        /// </summary>
        private AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties.BISVersion Convert(BISVersion type)
        {
            switch (type)
            {
                case BISVersion.V112:
                    return AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties.BISVersion.V112;
                case BISVersion.V120:
                    return AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties.BISVersion.V120;
                default:
                    return AlnoLix.Tree.ProjectDataSourceDriverBISSpecificProperties.BISVersion.Unknown;
            }
        }


        /// <summary>
        /// V2000, V2005 and V2008 map one to one. Anything else, including the tree's Automatic,
        /// becomes Unknown.
        /// </summary>
        private ASVersion Convert(AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion type)
        {
            switch (type)
            {
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion.V2000:
                    return ASVersion.V2000;
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion.V2005:
                    return ASVersion.V2005;
                case AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion.V2008:
                    return ASVersion.V2008;
                default:
                    return ASVersion.Unknown;
            }
        }


        /// <summary>
        /// Unknown or any unlisted version saves as Automatic, which the method above reads back as
        /// Unknown.
        /// </summary>
        private AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion Convert(ASVersion type)
        {
            switch (type)
            {
                case ASVersion.V2000:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion.V2000;
                case ASVersion.V2005:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion.V2005;
                case ASVersion.V2008:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion.V2008;
                default:
                    return AlnoLix.Tree.ProjectDataSourceDriverASSpecificProperties.ProviderVersion.Automatic;
            }
        }

        #endregion
    }

    #endregion
}
