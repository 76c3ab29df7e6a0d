namespace ZalneZa.Repository.SqlServer
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using System.Net;
  
    using ZalneZa.Common;
    using ZalneZa.Common.Application;

    using AlnoLix.Resource;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;

    /// <summary>
    /// Keeps a SQL Server connection string as key/value pairs, fills missing supported keys with
    /// defaults, and only puts the password into the text when asked to.
    /// </summary>
    internal sealed class SqlConnectionStringBuilder : IConnectionStringBuilder
    {
        private readonly DbConnectionStringBuilder _connStrBuilder = new DbConnectionStringBuilder();

        /// <summary>
        /// Creates a new <see cref="SqlConnectionStringBuilder"/> instance with a default <see cref="SqlConnection"/> string.
        /// </summary>
        public SqlConnectionStringBuilder()
        {
            Initialize();
        }

        /// <summary>
        /// Creates a new <see cref="SqlConnectionStringBuilder"/> instance for an o./s. Database Factory with a predefined connection string.
        /// </summary>
        /// <param name="connString"> The connection string used for initiation.</param>
        public SqlConnectionStringBuilder(string connString)
        {
            // Null or empty input leaves the builder with no keys at all, not the defaults;
            // getters then fall back to DefaultValues per key.
            if (!string.IsNullOrEmpty(connString))
            {
                Initialize(connString);
            }
        }

        /// <summary>
        /// Initialiazes the <seealso cref="SqlConnectionStringBuilder"/> with a default <see cref="SqlConnection"/> connnection string.
        /// </summary>
        private void Initialize()
        {
            FillDefaultValues();
        }

        /// <summary>
        /// Initializes the <seealso cref="SqlConnectionStringBuilder"/> with a specific <paramref name="connString"/> <see cref="SqlConnection"/> connnection string.
        /// </summary>
        /// <param name="connString">A <seealso cref="SqlConnection"/> connnection string.</param>
        private void Initialize(string connString)
        {
            // A string without a ';' after its first character is taken as encrypted and decrypted
            // before parsing.
            if (IsCrypted(connString))
            {
                connString = CryptographyProxy.Decrypt(connString); 
            }
            // split and clean off the string even when no ; are at the end
            try
            {
                // Parsing rejects malformed text with ArgumentException, which the catch below
                // handles.
                _connStrBuilder.Clear();
                _connStrBuilder.ConnectionString = connString;
                var supportedKeys = new List<string>();
                var currentKeys = new List<string>();
                supportedKeys.AddRange(SupportedKeys.DefaultValues.Keys); 
                currentKeys.AddRange(_connStrBuilder.Keys as System.Collections.Generic.IEnumerable<string>); 
                // Removing and re-adding each supported key rewrites its name into the spelling
                // used in SupportedKeys, so later lookups and the output text use one form.
                foreach (var key in supportedKeys)
                {
                    // cleanup
                    if (_connStrBuilder.ContainsKey(key))
                    {
                        var value = _connStrBuilder[key];
                        _connStrBuilder.Remove(key);
                        _connStrBuilder.Add(key, value); 
                    }
                }
                // Supported keys absent from the input get their defaults; keys outside the
                // supported list are kept as given.
                foreach (var key in supportedKeys)
                {
                    if (!_connStrBuilder.ContainsKey(key))
                    {
                        _connStrBuilder.Add(key, SupportedKeys.DefaultValues[key]);
                    }
                }
            }
            catch (ArgumentException argumentException)
            {
                // log
                var message = Strings_Controls.Msg_Error_IncorrectConnectionString;
                ApplicationContext.Log.Error(GetType(), message + " (" + argumentException.Message + ")");

                // Fallback: start again from defaults and take only supported keys from a plain
                // ';' and '=' split of the text.
                _connStrBuilder.Clear();
                FillDefaultValues();
                TryParsingBySplitOp(connString);

                //cleanup the password 
                SetConnPropertyValue(SupportedKeys.Password, SupportedKeys.DefaultValues[SupportedKeys.Password]);
            }
        }

        /// <summary>
        /// Get a connection string property value.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <seealso cref="ConnectionStringProperty"/>
        private object GetConnPropertyValue(string name)
        {
            // Missing keys fall back to DefaultValues; a name outside that dictionary throws
            // KeyNotFoundException.
            if (_connStrBuilder.ContainsKey(name))
            {
                return _connStrBuilder[name];
            }
            return SupportedKeys.DefaultValues[name];
        }

        /// <summary>
        /// Set a connection string property value. 
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        /// <seealso cref="IDbConnectionStringBuilder.Add"/>
        /// <seealso cref="ConnectionStringProperty"/>
        private void SetConnPropertyValue(string name, object value)
        {
            try
            {
                // A null name is ignored; an existing key is overwritten, not duplicated.
                if (name != null) { _connStrBuilder.Add(name, value); }
            }
            catch (NotSupportedException notSupportedEx)
            {
                // log the notsupp exception
                ApplicationContext.Log.Error(GetType(), notSupportedEx);
            }
        }

        /// <summary>
        /// Fills the <see cref="_connStrBuilder"/> with all supported connection string parameters with their default values.
        /// </summary>
        /// <exception cref="InvalidConnectionStringParameterException" />
        /// <exception cref="ArgumentException" />
        private void FillDefaultValues()
        {
            // Any failure adding a default is reported as an invalid parameter for that key.
            foreach (string key in SupportedKeys.Keys)
            {
                try
                {
                    _connStrBuilder.Add(key, SupportedKeys.DefaultValues[key]);
                }
                catch (Exception)
                {
                    throw new InvalidConnectionStringParameterException(key);
                }
            }
        }

        /// <summary>
        /// Parses the text paramter string by splitting condition.
        /// </summary>
        /// <param name="connString"></param>
        private void TryParsingBySplitOp(string connString)
        {
            // Key matching is case-insensitive; the key is stored as written in the input, only
            // trimmed.
            var supportedKeys = (from string key in SupportedKeys.Keys select key.ToLowerInvariant()).ToList();
            var splitChar = new[] { ';' };
            var keyValues = connString.Split(splitChar);
            foreach (var keyValue in keyValues)
            {
                // split the connection string into key=value
                var kvc = keyValue.Split(new[] { '=' }, 2);
                // check if the left part is a key
                if (kvc.Length > 1 && kvc.GetValue(0).ToString().ToLowerInvariant().Trim().Length > 0 && supportedKeys.Contains(kvc.GetValue(0).ToString().ToLowerInvariant().Trim()))
                {
                    // add it with trimmed chars to the generator
                    _connStrBuilder.Add(kvc.GetValue(0).ToString().Trim(), kvc.GetValue(1).ToString().Trim());
                }
            }
        }

        /// <summary>
        /// Checks whether a string ist crypted that means the string not in key value pair notation
        /// or the decrypted string in key value pair notation.
        /// </summary>
        private bool IsCrypted(string cryptedString)
        {
            // A ';' at index 0 also counts as crypted, as does no ';' at all, e.g. "Data Source=x"
            // is sent to Decrypt.
            return cryptedString.IndexOf(';') <= 0;
        }

        /// <summary>
        /// Method for replace the localhost on MsSQL DB connection.
        /// </summary>
        /// <param name="hostName">Current hostname as string.</param>
        /// <returns>New hostname as string.</returns>
        private string ConvertLocalHostToDnsName(string hostName)
        {
            // "localhost", "(local)" and "local" in any case become this machine's DNS host name;
            // other names pass through.
            if (hostName.ToLower() == "localhost" || hostName.ToLower() == "(local)" || hostName.ToLower() == "local")
            {
                return Dns.GetHostName();
            }
            return hostName;
        }

        private static bool ToBooleanValue(object value)
        {
            var text = value as string;
            if (text != null)
            {
                var lowered = text.Trim().ToLowerInvariant();
                if (lowered == "yes") { return true; }
                if (lowered == "no") { return false; }
            }
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Gets or set the connection life time property value.
        /// </summary>
        /// <inheritdoc /> 
        public string ConnectionLifetime
        {
            get { return GetConnPropertyValue(SupportedKeys.ConnectionLifetime).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.ConnectionLifetime, value); }
        }

        /// <summary>
        /// Gets or sets the connection time out property value.
        /// </summary>
        /// <inheritdoc /> 
        public string ConnectTimeout
        {
            get { return GetConnPropertyValue(SupportedKeys.ConnectTimeout).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.ConnectTimeout, value); }
        }

        /// <summary>
        /// Gets or sets the instance of the database server.
        /// </summary>
        /// <inheritdoc /> 
        public string DataSource
        {
            // The getter returns the converted name; the stored value keeps the original text.
            get { return ConvertLocalHostToDnsName(GetConnPropertyValue(SupportedKeys.DataSource).ToString()); }
            set { SetConnPropertyValue(SupportedKeys.DataSource, value); }
        }


        /// <summary>
        /// Gets or sets the value that determines if the DBConnectionFactory will automatically enlist the connection to the current thread's transaction context.
        /// </summary>
        /// <inheritdoc /> 
        public bool Enlist
        {
            // Strings such as "true"/"False" or "yes"/"no" are parsed; other text throws
            // FormatException.
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.Enlist)); }
            set { SetConnPropertyValue(SupportedKeys.Enlist, value); }
        }

        /// <summary>
        /// Gets or sets the value that determines if the password is set or returned as part of the connection string when the connection is open.
        /// </summary>
        /// <inheritdoc /> 
        public bool PersistSecurityInfo
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.PersistSecurityInfo)); }
            set { SetConnPropertyValue(SupportedKeys.PersistSecurityInfo, value); }
        }

        /// <summary>
        /// Gets or sets the value that determines whether objects stored in the connection pool.
        /// </summary>
        /// <inheritdoc /> 
        public bool Pooling
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.Pooling)); }
            set { SetConnPropertyValue(SupportedKeys.Pooling, value); }
        }

        /// <summary>
        /// Gets or sets the maximum connection pool size.
        /// </summary>
        /// <inheritdoc /> 
        public string MaxPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.MaxPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.MaxPoolSize, value); }
        }

        /// <summary>
        /// Gets or sets the minimum pool size.
        /// </summary>
        /// <inheritdoc /> 
        public string MinPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.MinPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.MinPoolSize, value); }
        }

        /// <summary>
        /// Gets or sets the password for the DB user.
        /// </summary>
        /// <inheritdoc /> 
        public string Password
        {
            get { return GetConnPropertyValue(SupportedKeys.Password).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.Password, value); }
        }

        /// <summary>
        /// Gets or sets the user name of the DB user.
        /// </summary>
        /// <inheritdoc /> 
        public string UserId
        {
            get { return GetConnPropertyValue(SupportedKeys.UserId).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.UserId, value); }
        }


        /// <summary>
        /// Gets or sets the a <see cref="bool"/> value that determine whated.
        /// </summary>
        /// <inheritdoc /> 
        public bool ConnectionReset
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.ConnectionReset)); }
            set { SetConnPropertyValue(SupportedKeys.ConnectionReset, value); }
        }

        /// <summary>
        /// Gets or sets the a <see cref="bool"/> value that determine if communication with the server should be encrypted.
        /// </summary>
        /// <inheritdoc /> 
        public bool Encrypt
        {
            get { return ToBooleanValue(GetConnPropertyValue(SupportedKeys.Encrypt)); }
            set { SetConnPropertyValue(SupportedKeys.Encrypt, value); }
        }

        /// <summary>
        /// Gets or sets the name of the database for the <see cref="SqlConnection"/>.
        /// </summary>
        public string InitialCatalog
        {
            get { return GetConnPropertyValue(SupportedKeys.InitialCatalog).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.InitialCatalog, value); }
        }

        /// <summary>
        /// Gets or sets the integrated security options.
        /// </summary>
        /// <inheritdoc /> 
        public string IntegratedSecurity
        {
            get
            {
                // "true" and "sspi" read back as "sspi"; every other value reads as "false".
                if (GetConnPropertyValue(SupportedKeys.IntegratedSecurity).ToString().ToLowerInvariant() == "sspi" || GetConnPropertyValue(SupportedKeys.IntegratedSecurity).ToString().ToLowerInvariant() == "true")
                {
                    return "sspi";
                }
                else
                {
                    return "false";
                }
            }
            set
            {
                // A value of "true" is written as "sspi" and then overwritten by the next line
                // with "true"; ToString changes it to "sspi" later. A null value throws.
                if (value.ToLowerInvariant() == "true") { SetConnPropertyValue(SupportedKeys.IntegratedSecurity, "sspi"); }
                SetConnPropertyValue(SupportedKeys.IntegratedSecurity, value.ToLowerInvariant());
            }
        }

        /// <summary>
        /// Useless property, specified by the interface <see cref="AlnoLix.ServerAPI.Database.IConnectionStringBuilder"/>.
        /// </summary>
        public OracleDBAPrivileg DbaPrivilege
        {
            // These members exist only for the interface and always throw MemberAccessException
            // for this provider.
            get
            {
                throw new MemberAccessException();
            }
            set // not supported
            {
                throw new MemberAccessException();
            }
        }

        /// <summary>
        /// Useless property, specified by the interface <see cref="AlnoLix.ServerAPI.Database.IConnectionStringBuilder"/>.
        /// </summary>
        public string DecrPoolSize
        {
            get
            {
                throw new MemberAccessException();
            }
            set // not supported
            {
                throw new MemberAccessException();
            }
        }

        /// <summary>
        /// Useless property, specified by the interface <see cref="AlnoLix.ServerAPI.Database.IConnectionStringBuilder"/>.
        /// </summary>
        public string IncrPoolSize
        {
            get
            {
                throw new MemberAccessException();
            }
            set // not supported
            {
                throw new MemberAccessException();
            }
        }

        /// <summary>
        /// Useless property, specified by the interface <see cref="AlnoLix.ServerAPI.Database.IConnectionStringBuilder"/>.
        /// </summary>
        public bool AdvanceDataSource
        {
            get
            {
                throw new MemberAccessException();
            }
            set // not supported
            {
                throw new MemberAccessException();
            }
        }

        /// <summary>
        /// Useless method, specified by the interface <see cref="AlnoLix.ServerAPI.Database.IConnectionStringBuilder"/>.
        /// </summary>
        /// <returns></returns>
        public OracleNetServiceDescription GetOracleNetServiceDescription()
        {
            throw new MemberAccessException();
        }

        /// <summary>
        /// Retrieves a database specification.
        /// </summary>
        /// <param name="name">The database name to retrieve.</param>
        /// <returns>The specification object.</returns>
        public object GetDatabase(string name, string description, bool primary, bool activated)
        {
            // The stored database gets the full string including the password.
            var iNewDB = ConfigurationFactory.CreateDatabase(name, DatabaseProviderType.SqlServer2000, ToString(true));
            iNewDB.Description = description;
            return iNewDB;
        }

        /// <summary>
        /// Represents a connection string as a string.
        /// </summary>
        /// <returns>The connection string without password..</returns>
        public override string ToString()
        {
            // Default text never contains the password.
            return ToString(false);
        }

        /// <summary>
        /// The current <see cref="SqlConnection"/> connection string is constructed with or without the password.
        /// </summary>
        /// <returns>A <see cref="SqlConnection"/> connection stringt with or without the password.</returns>
        /// <param name="withPassword">Determines whether the password should be returned within the connection string.</param>
        public string ToString(bool withPassword)
        {
            object bufferedPassword = null;
            object bufferedHostName = null;

            bool passwordWasChanged = false;

            // fix illegal parameter values which we might find in the list
            if (_connStrBuilder.ContainsKey(SupportedKeys.IntegratedSecurity))
            {
                // if given true change to a uniform notation
                if (_connStrBuilder[SupportedKeys.IntegratedSecurity].ToString().ToLowerInvariant().Equals("true"))
                {
                    _connStrBuilder[SupportedKeys.IntegratedSecurity] = "sspi";
                }
                if (_connStrBuilder[SupportedKeys.IntegratedSecurity].ToString().ToLowerInvariant().Equals("sspi"))
                {
                    // With "sspi", user ID and password are removed for good, not just left out of
                    // this output.
                    if (_connStrBuilder.ContainsKey(SupportedKeys.UserId))
                    {
                        _connStrBuilder.Remove(SupportedKeys.UserId);
                    }

                    if (_connStrBuilder.ContainsKey(SupportedKeys.Password))
                    {
                        _connStrBuilder.Remove(SupportedKeys.Password);
                    }
                }
            }

            // The password is blanked only for building the text and put back afterwards, so the
            // builder keeps it.
            if (_connStrBuilder.ContainsKey(SupportedKeys.Password) && withPassword == false)
            {
                bufferedPassword = _connStrBuilder[SupportedKeys.Password];
                _connStrBuilder[SupportedKeys.Password] = null;
                passwordWasChanged = true;
            }

            // The host is swapped to the DNS name just for the output text, then restored, so
            // DataSource setters keep what the caller wrote.
            if (_connStrBuilder.ContainsKey(SupportedKeys.DataSource))
            {
                bufferedHostName = _connStrBuilder[SupportedKeys.DataSource];
                _connStrBuilder[SupportedKeys.DataSource] = ConvertLocalHostToDnsName(bufferedHostName.ToString());
            }

            // Built while the password is blanked and the host converted; both are restored below.
            string value = _connStrBuilder.ConnectionString;

            if (passwordWasChanged)
            {
                _connStrBuilder[SupportedKeys.Password] = bufferedPassword;
            }
            if (_connStrBuilder.ContainsKey(SupportedKeys.DataSource))
            {
                _connStrBuilder[SupportedKeys.DataSource] = bufferedHostName;
            }

            return value;
        }

        /// <summary>
        /// Represents a set of supported standard connection string properties.
        /// </summary>
        public static class SupportedKeys
        {
            public const string PersistSecurityInfo = "Persist Security Info";
            public const string DataSource = "Data Source";
            public const string UserId = "User ID";
            public const string ConnectTimeout = "Connection Timeout";
            public const string ConnectionLifetime = "Connection Lifetime";
            public const string Pooling = "Pooling";
            public const string Enlist = "Enlist";
            public const string MaxPoolSize = "Max Pool Size";
            public const string MinPoolSize = "Min Pool Size";
            public const string Password = "Password";
            public const string InitialCatalog = "Initial Catalog";
            public const string IntegratedSecurity = "Integrated Security";
            public const string Encrypt = "Encrypt";
            public const string ConnectionReset = "Connection Reset";

            public static readonly System.Collections.Generic.Dictionary<string, object> DefaultValues;

            static SupportedKeys()
            {
                // Insertion order here is the key order FillDefaultValues adds, so it sets the
                // default key order in the output text.
                DefaultValues = new System.Collections.Generic.Dictionary<string, object>();
                DefaultValues.Add(DataSource, "localhost");
                DefaultValues.Add(InitialCatalog, string.Empty);
                DefaultValues.Add(UserId, string.Empty);
                DefaultValues.Add(Password, string.Empty);
                DefaultValues.Add(IntegratedSecurity, "false");
                // Booleans are stored as bool, numbers as strings; getters convert or call
                // ToString either way.
                DefaultValues.Add(PersistSecurityInfo, true);
                DefaultValues.Add(ConnectTimeout, "15");
                DefaultValues.Add(ConnectionLifetime, "0");
                DefaultValues.Add(Pooling, false);
                DefaultValues.Add(Enlist, false);
                DefaultValues.Add(MaxPoolSize, "100");
                DefaultValues.Add(MinPoolSize, "0");
                DefaultValues.Add(Encrypt, false);
                DefaultValues.Add(ConnectionReset, true);
            }

            public static System.Collections.IEnumerable Keys
            {
                get { return DefaultValues.Keys; }
            }
        }
    }
}
