/*
 * Holds the server, database, provider and optional login for the BPA user database and builds an
 * OLE DB connection string from them. The constructor registers each property with the base
 * configuration as a getter and a string setter, and passes true as the third argument for
 * UserName and Password. LoadOld and SaveOld read and write an older text form. That form is a
 * header followed by fields joined by a delimiter, each field prefixed with a four-character
 * version code and passed through Cryptography.
 */
using System;
using System.Linq;
using System.Text;

using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.BpaSsoProvider
{
    internal class BpaSsoProviderConfiguration : SsoConfiguration
    {
        /// <summary>
        /// Header2 marks the layout that also carries ShowUsersOfGroup. Each field is preceded by
        /// CodeVersion, and Delimiter separates the fields.
        /// </summary>
        private const string Header1 = "CD01";
        private const string Header2 = "CD02";
        private const string CodeVersion = "0001";
        private const string Delimiter =  "----////----";


        public BpaSsoProviderConfiguration()
            : base(SsoProviderDefinitions.DorverenBpa)
        {
            // Provider text that does not parse falls back to SqlServer.
            RegisterProperty("DatabaseProvider", typeof(ProviderType), false, () => DatabaseProvider.ToString(), v => DatabaseProvider = v.SafeParse<ProviderType>(ProviderType.SqlServer));
            RegisterProperty("Server", typeof(String), false, () => Server, v => Server = v);
            RegisterProperty("DatabaseName", typeof(String), false, () => DatabaseName, v => DatabaseName = v);
            RegisterProperty("UserName", typeof(String), true, () => UserName, v => UserName = v);
            RegisterProperty("Password", typeof(String), true, () => Password, v => Password = v);
        }


        #region Properties

        public ProviderType DatabaseProvider
        {
            get;
            set;
        }

        public String Server
        {
            get;
            set;
        }

        public String DatabaseName
        {
            get;
            set;
        }

        public String UserName
        {
            get;
            set;
        }

        public String Password
        {
            get;
            set;
        }

        /// <summary>
        /// Providers other than SQL Server and Oracle give an empty string. For SQL Server the
        /// database name becomes the initial catalog, and an empty UserName switches on integrated
        /// security, which the Windows impersonation path in BpaHelper relies on.
        /// </summary>
        public String ConnectionString
        {
            get
            {
                IConnectionStringBuilder builder = null;

                if (DatabaseProvider == ProviderType.SqlServer)
                {
                    builder = ConnectionStrings.GetConnectionStringBuilder(ProviderType.SqlServer, DataSourceType.OleDb);

                    var connectionStringBuilder = builder as ISqlConnectionStringBuilder;
                    connectionStringBuilder.InitialCatalog = this.DatabaseName;

                    if (string.IsNullOrEmpty(this.UserName))
                    {
                        connectionStringBuilder.IntegratedSecurity = true;
                    }
                }
                else if (DatabaseProvider == ProviderType.Oracle)
                {
                    builder = ConnectionStrings.GetConnectionStringBuilder(ProviderType.Oracle, DataSourceType.OleDb);
                }
                else
                {
                    return string.Empty;
                }

                // Server, user and password apply to both providers after the provider-specific
                // settings.
                builder.DataSource.Update(Server);
                builder.UserId = UserName;
                builder.Password = Password;

                return builder.GetFull();
            }
        }

        #endregion

        #region Methods

        protected override Version OldConfigurationLastVersion
        {
            get { return new Version(1, 13, 0, 0); }
        }

        /// <summary>
        /// Removes the four-character header, splits on the delimiter and strips each field's
        /// four-character version code before decrypting. For
        /// "CD02"+"0001"+enc(server)+Delimiter+"0001"+enc(driver)…, restData[0] is enc(server).
        /// Fields are read in the order server, driver, database, user and password, with a sixth
        /// ShowUsersOfGroup flag only after "CD02". Returns true whenever it does not throw.
        /// </summary>
        protected override bool LoadOld(string config)
        {
            string[] restData = config.Substring(Header1.Length).Split(new string[] { Delimiter }, StringSplitOptions.None);
            restData = restData.Select<string, string>(value => value.Substring(CodeVersion.Length)).ToArray();

            if (config.StartsWith(Header1) || config.StartsWith(Header2))
            {
                if (restData.Length > 0)
                {
                    Server = Cryptography.Decrypt(restData[0]);
                }
                if (restData.Length > 1)
                {
                    // The driver field only selects the provider: Oracle when the decrypted name
                    // contains the Oracle OLE DB driver name, and SQL Server otherwise.
                    this.DatabaseProvider = ProviderType.SqlServer;
                    var driver = Cryptography.Decrypt(restData[1]);
                    if (driver.Contains("OraOLEDB.Oracle")) this.DatabaseProvider = ProviderType.Oracle;
                }
                if (restData.Length > 2)
                {
                    DatabaseName = Cryptography.Decrypt(restData[2]);
                }
                if (restData.Length > 3)
                {
                    UserName = Cryptography.Decrypt(restData[3]);
                }
                if (restData.Length > 4)
                {
                    Password = Cryptography.Decrypt(restData[4]);
                }
            }
            if (config.StartsWith(Header2) && restData.Length > 5)
            {
                ShowUsersOfGroup = Convert.ToBoolean(Cryptography.Decrypt(restData[5]));
            }

            return true;
        }

        /// <summary>
        /// Writes the CD02 layout that LoadOld reads. The provider is stored as its OLE DB driver
        /// name so that LoadOld can map it back.
        /// </summary>
        protected override string SaveOld()
        {
            StringBuilder configBuilder = new StringBuilder();

            configBuilder.Append(Header2);
            configBuilder.Append(CodeVersion);
            configBuilder.Append(Cryptography.Encrypt(Server));
            configBuilder.Append(Delimiter);
            configBuilder.Append(CodeVersion);
            configBuilder.Append(Cryptography.Encrypt(ConnectionStrings.GetProviderDriverName(DataSourceType.OleDb, DatabaseProvider, false)));
            configBuilder.Append(Delimiter);
            configBuilder.Append(CodeVersion);
            configBuilder.Append(Cryptography.Encrypt(DatabaseName));
            configBuilder.Append(Delimiter);
            configBuilder.Append(CodeVersion);
            configBuilder.Append(Cryptography.Encrypt(UserName));
            configBuilder.Append(Delimiter);
            configBuilder.Append(CodeVersion);
            configBuilder.Append(Cryptography.Encrypt(Password)); 
            configBuilder.Append(Delimiter);
            configBuilder.Append(CodeVersion);
            configBuilder.Append(Cryptography.Encrypt(ShowUsersOfGroup.ToString()));

            return configBuilder.ToString();
        }

        #endregion
    }
}
