/*
 * Holds SQL Server connection settings in a DbConnectionStringBuilder and exposes them through
 * typed overrides of DWCoreConnectionStringBuilderBase. The default constructor loads every key of
 * SupportedKeys.DefaultValues. The string constructor first decrypts the input when IsCrypted says
 * so, then parses it and fills missing supported keys with defaults; if parsing throws
 * ArgumentException, it warns, reloads the defaults, splits the text by hand and clears the
 * password. Getters return the stored value or else the default, and setters go through
 * SetConnPropertyValue. ToString edits the builder for the duration of the call, dropping
 * credentials under integrated security, hiding the password and replacing local host names, and
 * then puts the password and data source back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Net;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;

namespace AlnoLix.ServerLibrary
{
    public class DWCoreSqlConnectionStringBuilder : DWCoreConnectionStringBuilderBase
    {
        /// <summary>
        /// Holds every setting; the keyword lookups of DbConnectionStringBuilder ignore case.
        /// </summary>
        private DbConnectionStringBuilder _ConnStrBuilder = new DbConnectionStringBuilder();

        #region CONSTRUCTORS
        public DWCoreSqlConnectionStringBuilder()
            : base()
        {
            Initialize();
        }
        /// <summary>
        /// A null or empty string skips Initialize, so the builder starts with no keys and every
        /// getter falls back to SupportedKeys.DefaultValues.
        /// </summary>
        public DWCoreSqlConnectionStringBuilder(string sConnString) : base()
        {
            if (!string.IsNullOrEmpty(sConnString))
            {
                Initialize(sConnString);
            }
        }
        #endregion

        #region CONNECTION STRING PARAMETERS
		/// <summary>
		/// Supported connection string keys and their default values.
		/// </summary>
		public static class SupportedKeys
		{
			public const string PersistSecurityInfo = "Persist Security Info";
			public const string DataSource = "Data Source"; // same as "Address",(Oracle100) "Addr", "Network Address" and "server"
			public const string UserID = "User ID"; // same as "Uid" and "user"
			public const string ConnectTimeout = "Connection Timeout"; // same as "Connect Timeout"
			public const string ConnectionLifetime = "Connection Lifetime"; // same as "ConnectionLifetime" (older)
			public const string Pooling = "Pooling";
			public const string Enlist = "Enlist";
			public const string MaxPoolSize = "Max Pool Size";
			public const string MinPoolSize = "Min Pool Size";
			public const string Password = "Password"; // same as "pwd"
			public const string InitialCatalog = "Initial Catalog"; // same as "Database"
			public const string IntegratedSecurity = "Integrated Security"; // same as "trusted_connection"
			public const string Encrypt = "Encrypt";
			public const string ConnectionReset = "Connection Reset";
            /// <summary>
            /// Keyed by the constants above with the default dictionary comparer, so lookups here
            /// are case-sensitive. Value types are mixed: some entries are bool, others are numeric
            /// text.
            /// </summary>
            public static readonly Dictionary<string, object> DefaultValues;
			static SupportedKeys()
			{
                DefaultValues = new Dictionary<string, object>();
                DefaultValues.Add(PersistSecurityInfo, true);
                DefaultValues.Add(DataSource, "localhost");
                DefaultValues.Add(UserID, string.Empty);
                DefaultValues.Add(ConnectTimeout, "15");
                DefaultValues.Add(ConnectionLifetime, "0");
                DefaultValues.Add(Pooling, false);
                DefaultValues.Add(Enlist, false);
                DefaultValues.Add(MaxPoolSize, "100");
                DefaultValues.Add(MinPoolSize, "0");
                DefaultValues.Add(Password, string.Empty);
                DefaultValues.Add(InitialCatalog, string.Empty);
                DefaultValues.Add(IntegratedSecurity, "false");
                DefaultValues.Add(Encrypt, false);
                DefaultValues.Add(ConnectionReset, true);
			}

            public static System.Collections.IEnumerable Keys
            {
                get
                {
                    return DefaultValues.Keys;
                }
            }           
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// A name absent from both the builder and DefaultValues throws KeyNotFoundException; the
        /// property accessors pass only SupportedKeys constants.
        /// </summary>
        private object GetConnPropertyValue(string name)
        {
            if (_ConnStrBuilder.ContainsKey(name))
                return _ConnStrBuilder[name];
            return SupportedKeys.DefaultValues[name];
        }

        /// <summary>
        /// A null name is ignored. A NotSupportedException is logged and swallowed, and any other
        /// exception reaches the caller.
        /// </summary>
        private void SetConnPropertyValue(string name, object value)
        {
            try
            {
                if (name != null)
                    _ConnStrBuilder.Add(name, value);
            }
            catch (System.NotSupportedException ex)
            {
                LOG.WriteError(ex);
            }

        }

        /// <summary>
        /// Any failure to add a default is rethrown as InvalidConnectionStringParameterException
        /// naming that key.
        /// </summary>
        private void FillDefaultValues()
        {
            foreach (string sKey in DWCoreSqlConnectionStringBuilder.SupportedKeys.Keys)
            {
                try
                {
                    _ConnStrBuilder.Add(sKey, DWCoreSqlConnectionStringBuilder.SupportedKeys.DefaultValues[ sKey]);
                }
                catch(System.Exception)
                {
                    throw new InvalidConnectionStringParameterException(sKey); ;
                }
            }
        }

        private void Initialize()
        {
            FillDefaultValues();
        }

        /// <summary>
        /// Order matters here: decryption first, then parsing, then normalising of the supported
        /// keys, then defaults for the ones still missing.
        /// </summary>
        private void Initialize(string sConnString)
        {
            // First, check if the connection string is crypted or not. If crypted, return decripted connection string.
            if (IsCrypted(sConnString))
                sConnString = DWCryptography.Decrypt(sConnString);

            try
            {
                //Default values
                _ConnStrBuilder.Clear();

                // Assigning a malformed string throws ArgumentException, which leads to the
                // fallback in the catch block.
                _ConnStrBuilder.ConnectionString = sConnString;
                List<string> lstKeys = new List<string>();
                List<string> parameters = new List<string>();

                //Keys
                lstKeys.AddRange(DWCoreSqlConnectionStringBuilder.SupportedKeys.DefaultValues.Keys);
                parameters.AddRange(_ConnStrBuilder.Keys as IEnumerable<string>);

                //Validate the connection string
                foreach (string sKey in lstKeys)
                {
                    // Each supported key found in the string is removed and added again with the
                    // same value, walking the keys in DefaultValues order.
                    if (_ConnStrBuilder.ContainsKey(sKey))
                    {
                        //Extract value
                        object value = _ConnStrBuilder[sKey];

                        //Delete 
                        _ConnStrBuilder.Remove(sKey);

                        //Add to the connection builder into the supported order by ADO.NET
                        _ConnStrBuilder.Add(sKey, value);
                    }
                }

                // Only the supported keys will be added to the existing ones
                foreach (string sKey in lstKeys)
                {
                    // Only canonical names count: a string that uses an alias such as Server still
                    // receives the default Data Source, because the alias keeps its own entry.
                    if (!_ConnStrBuilder.ContainsKey(sKey))
                    {
                        _ConnStrBuilder.Add(sKey, DWCoreSqlConnectionStringBuilder.SupportedKeys.DefaultValues[sKey]);
                    }
                }
            }
            catch (ArgumentException iae)
            {
                // Fallback path. The builder is rebuilt from defaults plus whatever
                // TryParsingBySplitOp can recover, and the password is always reset to its
                // default.
                string sMsg = StringResource.Singleton.GetString("Msg_Error_IncorrectConnectionString");
                LOG.WriteError(sMsg + " (" + iae.Message + ")");

                CommonBox.ShowWarning(StringResource.Singleton.GetString("Err_ErrorTitle"),
                    sMsg,iae,null);

                // Try to initialize intelligent
                _ConnStrBuilder.Clear();
                
                // First, add the default values
                FillDefaultValues();

                // Try parsing producing by splitting the connection string
                TryParsingBySplitOp(sConnString);

                // Reset the password to its default value
                SetConnPropertyValue(SupportedKeys.Password, DWCoreSqlConnectionStringBuilder.SupportedKeys.DefaultValues[SupportedKeys.Password]);
            }
        }

        /// <summary>
        /// This is a method of last resort. If everything has failed, maybe by parsing tokenizing the string would
        /// allow to get the basic parameters.
        /// </summary>
        /// <param name="sConnString"></param>
        private void TryParsingBySplitOp(string sConnString)
        {
            // Supported keys are lowered so that matching ignores case, and a part is accepted
            // only when its trimmed key is one of them. The key is stored with its original casing
            // and the value is trimmed.
            List<string> supportedKeys = new List<string>();
            foreach (string sKey in DWCoreSqlConnectionStringBuilder.SupportedKeys.Keys)
            {
                supportedKeys.Add(sKey.ToLowerInvariant());
            }

            string[] asConnParts = sConnString.Split(';');
            string[] keyValue;

            foreach (string sConnPart in asConnParts)
            {
                // Splitting into at most 2 parts keeps '=' inside values: "User ID=a=b" yields the
                // key "User ID" and the value "a=b". A part without '=', such as "Bogus", is
                // skipped.
                keyValue = sConnPart.Split(new[] { '=' }, 2);
                // keyValue can be null or just one element if there is problem with the key/value detection
                // in that case, just do not add anything
                if (keyValue.Length > 1 && keyValue.GetValue(0).ToString().ToLowerInvariant().Trim().Length > 0 && supportedKeys.Contains(keyValue.GetValue(0).ToString().ToLowerInvariant().Trim()))
                {
                    _ConnStrBuilder.Add(keyValue.GetValue(0).ToString().Trim(), keyValue.GetValue(1).ToString().Trim());
                }
            }
        }

        /// <summary>
        /// Determines the if the string is crypted or not
        /// </summary>
        /// <param name="cryptedString"></param>
        /// <returns></returns>
        private bool IsCrypted(string cryptedString)
        {
            // True when the text has no ';' at all or starts with one. "Data Source=x;User ID=y"
            // has ';' at index 13, so it is treated as plain text.
            return (cryptedString.IndexOf(';') <= 0);
        }
        private string ConvertLocalHostToDNSName(string sHostName)
        {
            // "localhost", "(local)" and "local" are matched regardless of case and replaced by
            // this machine's host name; any other name is returned unchanged.
            if (sHostName.ToLower() == "localhost" || sHostName.ToLower() == "(local)" || sHostName.ToLower() == "local")
            {
                return Dns.GetHostName();
            }
            return sHostName;
        }

        /// <summary>
        /// Accepts "yes"/"no" as well as what Convert.ToBoolean parses.
        /// </summary>
        private static bool ToBooleanValue(object value)
        {
            // Only strings get the yes/no check, and the text is trimmed and lowered first. Bool
            // defaults such as Pooling pass straight to Convert.ToBoolean, which throws
            // FormatException on text it cannot parse.
            string text = value as string;
            if (text != null)
            {
                string lowered = text.Trim().ToLowerInvariant();
                if (lowered == "yes") { return true; }
                if (lowered == "no") { return false; }
            }
            return System.Convert.ToBoolean(value);
        }

        #endregion
        #region BASE CLASS PROPERTY
        public override string ConnectionLifetime
        {
            get { return GetConnPropertyValue(SupportedKeys.ConnectionLifetime).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.ConnectionLifetime, value); }
        }

        public override string ConnectTimeout
        {
            get { return GetConnPropertyValue(SupportedKeys.ConnectTimeout).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.ConnectTimeout, value); }
        }

        public override string DataSource
        {
            // The getter returns the local-name replacement, while the stored value keeps the text
            // as it was set.
            get { return ConvertLocalHostToDNSName(GetConnPropertyValue(SupportedKeys.DataSource).ToString()); }
            set { SetConnPropertyValue(SupportedKeys.DataSource, value); }
        }

        public override bool Enlist
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.Enlist)); }
            set { SetConnPropertyValue(SupportedKeys.Enlist, value); }
        }

        public override bool PersistSecurityInfo
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.PersistSecurityInfo)); }
            set { SetConnPropertyValue(SupportedKeys.PersistSecurityInfo, value); }
        }

        public override bool Pooling
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.Pooling)); }
            set { SetConnPropertyValue(SupportedKeys.Pooling, value); }
        }

        public override string MaxPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.MaxPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.MaxPoolSize, value); }
        }

        public override string MinPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.MinPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.MinPoolSize, value); }
        }

        public override string Password
        {
            get { return GetConnPropertyValue(SupportedKeys.Password).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.Password, value); }
        }

        public override string UserID
        {
            get { return GetConnPropertyValue(SupportedKeys.UserID).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.UserID, value); }
        }

        public override bool ConnectionReset
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.ConnectionReset)); }
            set { SetConnPropertyValue(SupportedKeys.ConnectionReset, value); }
        }

        public override bool Encrypt
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.Encrypt)); }
            set { SetConnPropertyValue(SupportedKeys.Encrypt, value); }
        }

        public override string InitialCatalog
        {
            get { return GetConnPropertyValue(SupportedKeys.InitialCatalog).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.InitialCatalog, value); }
        }

        public override string IntegratedSecurity
        {
            get
            {
                // "true" and "sspi" in any casing both read back as "sspi"; every other value,
                // "yes" included, reads as "false".
                if (GetConnPropertyValue(SupportedKeys.IntegratedSecurity).ToString().ToLowerInvariant() == "sspi" || GetConnPropertyValue(SupportedKeys.IntegratedSecurity).ToString().ToLowerInvariant() == "true")
                    return "sspi";
                return "false";
            }

            set
            {
                // The value is stored lowercased, and ToString later rewrites a stored "true" to
                // "sspi".
                if (value.ToLowerInvariant() == "true")
                    SetConnPropertyValue(SupportedKeys.IntegratedSecurity, "sspi");
                SetConnPropertyValue(SupportedKeys.IntegratedSecurity, value.ToLowerInvariant());
            }
        }
        #endregion

        #region NOT IMPLEMENTED
        // Not implemented
        public override OracleDBAPrivileg DBAPrivilege
        {
            get
            {
                // This and the other overrides in this region throw MemberAccessException on any
                // use.
                throw new System.MemberAccessException();
            }
            set
            {
                throw new System.MemberAccessException();
            }
        }
        public override string DecrPoolSize
        {
            get
            {
                throw new System.MemberAccessException();
            }
            set
            {
                throw new System.MemberAccessException();
            }
        }
        public override string IncrPoolSize
        {
            get
            {
                throw new System.MemberAccessException();
            }
            set
            {
                throw new System.MemberAccessException();
            }
        }

        public override bool AdvanceDataSource
        {
            get
            {
                throw new System.MemberAccessException();
            }
            set
            {
                throw new System.MemberAccessException();
            }
        }

        public override OracleNetServiceDescription GetOracleNetServiceDescription()
        {
            throw new System.MemberAccessException();
        }
        #endregion

        public override object GetDatabase(string name, string description, bool primary, bool activated)
        {
            // The repository entry is built from the full connection string with the password
            // included, and the provider type is fixed as SqlServer2000.
            IRepositoryDatabase repoDb = ConfigurationFactory.CreateDatabase(name, DatabaseProviderType.SqlServer2000, this.ToString(true));
            repoDb.Description = description;
            return repoDb;
        }

        /// <summary>
        ///  ToString implementation, by default password is not returned with connection string
        /// If integrated security is used, "user id" and "Password" property is deleted
        /// </summary>
        /// <returns>Connection string without password</returns>
        public override string ToString()
        {
            // The password is left out by default.
            return ToString(false);
        }
        /// <summary>
        /// Return connection string
        /// </summary>
        /// <param name="bWithPassword">If set to true returns connection string with password.
        /// If is another server (not local or localhost), DataSource is set to DNS name
        /// because connections to DataBases must be create using DNS names
        /// In other case, the DataSources property is kept to local or localhost</param>
        /// <returns></returns>
        public override string ToString(bool bWithPassword)
        {
            object objectPassw = null;
            object objectAddr = null;
            bool bRestorePassw = false;

            // Lasting side effect: under integrated security a "true" value becomes "sspi", and
            // User ID and Password are removed from the builder for good, not only from the
            // returned text.
            if (_ConnStrBuilder.ContainsKey(SupportedKeys.IntegratedSecurity))
            {
                if (_ConnStrBuilder[SupportedKeys.IntegratedSecurity].ToString().ToLowerInvariant().Equals("true"))
                    _ConnStrBuilder[SupportedKeys.IntegratedSecurity] = "sspi";

                if (_ConnStrBuilder[SupportedKeys.IntegratedSecurity].ToString().ToLowerInvariant().Equals("sspi"))
                {
                    if (_ConnStrBuilder.ContainsKey(SupportedKeys.UserID))
                        _ConnStrBuilder.Remove(SupportedKeys.UserID);

                    if (_ConnStrBuilder.ContainsKey(SupportedKeys.Password))
                        _ConnStrBuilder.Remove(SupportedKeys.Password);
                }
            }

            if (_ConnStrBuilder.ContainsKey(SupportedKeys.Password) && bWithPassword == false)
            {
                // Setting a builder value to null removes the key, so the password is absent from
                // the string taken below; the saved value is written back after the string is
                // read.
                objectPassw = _ConnStrBuilder[SupportedKeys.Password];
                //Remove information about password
                _ConnStrBuilder[SupportedKeys.Password] = null;
                //Restore password
                bRestorePassw = true;
            }
            if (_ConnStrBuilder.ContainsKey(SupportedKeys.DataSource))
            {
                objectAddr = _ConnStrBuilder[SupportedKeys.DataSource];
                // Example: a Data Source of "localhost" appears in the result as this machine's
                // host name. The stored value is restored after the string is read.
                _ConnStrBuilder[SupportedKeys.DataSource] = ConvertLocalHostToDNSName(objectAddr.ToString());
            }

            string sConnString = _ConnStrBuilder.ConnectionString;

            if (bRestorePassw)
                _ConnStrBuilder[SupportedKeys.Password] = objectPassw;

            if (_ConnStrBuilder.ContainsKey(SupportedKeys.DataSource))
            {
                _ConnStrBuilder[SupportedKeys.DataSource] = objectAddr;
            }

            return  sConnString;
        }
    }
}
