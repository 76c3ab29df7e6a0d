/*
 * Exposes SQL Server connection-string settings as typed properties over one
 * DbConnectionStringBuilder, where each setting may be stored under any of several alias keys.
 * Getters take the first alias present and convert its value to the property type; setters
 * overwrite that alias or add the setting under its main name, then raise Changed. The output
 * methods all work on a deep copy from ValidateOutput, which resolves a local host name to the
 * machine's DNS name and lets passwords, providers or catalogs be dropped without touching this
 * instance. Defaults are filled in for settings that have no alias present after construction or
 * Initialize.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database
{
    internal sealed class SqlConnectionStringBuilder : ISqlConnectionStringBuilder
    {
        /// <summary>
        /// Each descriptor lists the accepted key spellings for one setting; the first is the main
        /// name used whenever the setting has to be added, and the rest are aliases recognised when
        /// reading.
        /// </summary>
        private static readonly PropertyDescriptor PersistSecurityInfoProperty = new PropertyDescriptor("Persist Security Info", "PersistSecurityInfo");
        private static readonly PropertyDescriptor DataSourceProperty = new PropertyDescriptor("Data Source", "Server", "Address", "Addr", "Network Address");
        private static readonly PropertyDescriptor UserIdProperty = new PropertyDescriptor("User ID", "UID");
        private static readonly PropertyDescriptor ConnectTimeoutProperty = new PropertyDescriptor("Connection Timeout", "Connect Timeout", "Timeout");
        private static readonly PropertyDescriptor ConnectionLifetimeProperty = new PropertyDescriptor("Connection Lifetime", "Load Balance Timeout");
        private static readonly PropertyDescriptor PoolingProperty = new PropertyDescriptor("Pooling");
        private static readonly PropertyDescriptor EnlistProperty = new PropertyDescriptor("Enlist");
        private static readonly PropertyDescriptor MaxPoolSizeProperty = new PropertyDescriptor("Max Pool Size");
        private static readonly PropertyDescriptor MinPoolSizeProperty = new PropertyDescriptor("Min Pool Size");
        private static readonly PropertyDescriptor PasswordProperty = new PropertyDescriptor("Password", "PWD");
        private static readonly PropertyDescriptor InitialCatalogProperty = new PropertyDescriptor("Initial Catalog", "Database");
        private static readonly PropertyDescriptor IntegratedSecurityProperty = new PropertyDescriptor("Integrated Security", "Trusted_Connection");

        private static readonly PropertyDescriptor EncryptProperty = new PropertyDescriptor("Encrypt");
        private static readonly PropertyDescriptor ConnectionResetProperty = new PropertyDescriptor("Connection Reset");
        private static readonly PropertyDescriptor ProviderProperty = new PropertyDescriptor("Provider");

        /// <summary>
        /// Settings missing from this table (user ID, password, initial catalog, provider) get no
        /// default, so their getters return null until they are set. Values are stored with their
        /// own types (bool, int) rather than as text.
        /// </summary>
        private static readonly Dictionary<PropertyDescriptor, object> DefaultValues = new Dictionary<PropertyDescriptor, object>
        {
            { DataSourceProperty, "localhost"},
            { IntegratedSecurityProperty, false },
            { PersistSecurityInfoProperty, true },
            { ConnectTimeoutProperty, 15 },
            { ConnectionLifetimeProperty, 0 },
            { PoolingProperty, true },
            { EnlistProperty, false },
            { MaxPoolSizeProperty, 100 },
            { MinPoolSizeProperty, 0 },
            { EncryptProperty, false },
            { ConnectionResetProperty, true }
        };

        /// <summary>
        /// Raised by every property setter and by Initialize.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Holds all the settings of this instance; only the private copy constructor puts a
        /// different builder here.
        /// </summary>
        private readonly DbConnectionStringBuilder _connStrBuilder = new DbConnectionStringBuilder();

        public SqlConnectionStringBuilder()
        {
            InitDefaultValues();
        }
        /// <summary>
        /// A null, empty or whitespace string gives a builder holding only the defaults; anything
        /// else goes through Initialize, which also raises Changed.
        /// </summary>
        public SqlConnectionStringBuilder(string connString)
        {
            if (!string.IsNullOrWhiteSpace(connString))
            {
                Initialize(connString);
            }
            else
            {
                InitDefaultValues();
            }
        }
        /// <summary>
        /// Used by DeepCopy. No defaults are added, so the new instance holds exactly the keys that
        /// were copied into the builder, and it starts with no Changed subscribers.
        /// </summary>
        private SqlConnectionStringBuilder(DbConnectionStringBuilder builder)
        {
            _connStrBuilder = builder;
        }

        public int ConnectionLifetime
        {
            get { return GetConnPropertyValue<int>(_connStrBuilder, ConnectionLifetimeProperty); }
            set { SetConnPropertyValue(_connStrBuilder, ConnectionLifetimeProperty, value); }
        }

        public int ConnectTimeout
        {
            get { return GetConnPropertyValue<int>(_connStrBuilder, ConnectTimeoutProperty); }
            set { SetConnPropertyValue(_connStrBuilder, ConnectTimeoutProperty, value); }
        }

        public string DataSource
        {
            // "localhost", "(local)" and "local" in any letter case are reported as the machine's
            // DNS host name; the stored value itself is left as written.
            get { return ConvertLocalHostToDnsName(GetConnPropertyValue<string>(_connStrBuilder, DataSourceProperty)); }
            set { SetConnPropertyValue(_connStrBuilder, DataSourceProperty, value); }
        }

        public bool Enlist
        {
            get { return GetConnPropertyValue<bool>(_connStrBuilder, EnlistProperty); }
            set { SetConnPropertyValue(_connStrBuilder, EnlistProperty, value); }
        }

        public bool PersistSecurityInfo
        {
            get { return GetConnPropertyValue<bool>(_connStrBuilder, PersistSecurityInfoProperty); }
            set { SetConnPropertyValue(_connStrBuilder, PersistSecurityInfoProperty, value); }
        }

        public bool Pooling
        {
            get { return GetConnPropertyValue<bool>(_connStrBuilder, PoolingProperty); }
            set { SetConnPropertyValue(_connStrBuilder, PoolingProperty, value); }
        }

        public string Provider
        {
            get { return GetConnPropertyValue<string>(_connStrBuilder, ProviderProperty); }
            set { SetConnPropertyValue(_connStrBuilder, ProviderProperty, value); }
        }

        public int MaxPoolSize
        {
            get { return GetConnPropertyValue<int>(_connStrBuilder, MaxPoolSizeProperty); }
            set { SetConnPropertyValue(_connStrBuilder, MaxPoolSizeProperty, value); }
        }

        public int MinPoolSize
        {
            get { return GetConnPropertyValue<int>(_connStrBuilder, MinPoolSizeProperty); }
            set { SetConnPropertyValue(_connStrBuilder, MinPoolSizeProperty, value); }
        }

        public string Password
        {
            get { return GetConnPropertyValue<string>(_connStrBuilder, PasswordProperty); }
            set { SetConnPropertyValue(_connStrBuilder, PasswordProperty, value); }
        }

        public string UserId
        {
            get { return GetConnPropertyValue<string>(_connStrBuilder, UserIdProperty); }
            set { SetConnPropertyValue(_connStrBuilder, UserIdProperty, value); }
        }

        public bool ConnectionReset
        {
            get { return GetConnPropertyValue<bool>(_connStrBuilder, ConnectionResetProperty); }
            set { SetConnPropertyValue(_connStrBuilder, ConnectionResetProperty, value); }
        }

        public bool Encrypt
        {
            get { return GetConnPropertyValue<bool>(_connStrBuilder, EncryptProperty); }
            set { SetConnPropertyValue(_connStrBuilder, EncryptProperty, value); }
        }

        public string InitialCatalog
        {
            get { return GetConnPropertyValue<string>(_connStrBuilder, InitialCatalogProperty); }
            set { SetConnPropertyValue(_connStrBuilder, InitialCatalogProperty, value); }
        }

        /// <summary>
        /// The stored value is read as text, so the default bool false reads as "False". The getter
        /// returns true for "sspi" or for true, yes or 1 in any case, and the setter stores "sspi"
        /// or "False".
        /// </summary>
        public bool IntegratedSecurity
        {
            get
            {
                string value = GetConnPropertyValue<string>(_connStrBuilder, IntegratedSecurityProperty).ToLowerInvariant();
                if (value == "sspi" || IsValueTrue(value))
                {
                    return true;
                }
                return false;
            }

            set
            {
                SetConnPropertyValue(_connStrBuilder, IntegratedSecurityProperty, value ? "sspi" : "False");
            }
        }

        /// <summary>
        /// The manager is built from GetFull, so it receives the password and the resolved host
        /// name. With throwException set, any failure is rethrown with its original stack trace;
        /// otherwise it turns into false.
        /// </summary>
        public bool TryConnection(bool throwException)
        {
            try
            {
                CommonDatabase.VerifyIsAvailable(ProviderType);

                ISqlServerManager sqlServerManager = CommonDatabase.GetSqlServerManager(GetFull());
                return sqlServerManager.TryConnection(true);
            }
            catch
            {
                if (throwException)
                {
                    throw;
                }

                return false;
            }
        }
        public bool TryConnection()
        {
            return TryConnection(false);
        }
        public ProviderType ProviderType
        {
            get { return ProviderType.SqlServer; }
        }

        /// <summary>
        /// The string is decrypted before it is parsed. Clearing first means no key from an earlier
        /// string survives, and defaults are added only after parsing, so they fill only the
        /// settings the string leaves out.
        /// </summary>
        public void Initialize(string connectionString)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);
            connectionString = CommonDatabase.DecryptConnectionString(connectionString);

            _connStrBuilder.Clear();
            _connStrBuilder.ConnectionString = connectionString;
            InitDefaultValues();
            FireChanged();
        }

        /// <summary>
        /// Copies each of the fifteen known settings under whichever alias spellings are present,
        /// so keys outside these descriptors are not carried into the copy. The copy shares no
        /// builder with this instance.
        /// </summary>
        public IConnectionStringBuilder DeepCopy()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            CopyProperty(builder, _connStrBuilder, DataSourceProperty);
            CopyProperty(builder, _connStrBuilder, InitialCatalogProperty);
            CopyProperty(builder, _connStrBuilder, ProviderProperty);
            CopyProperty(builder, _connStrBuilder, UserIdProperty);
            CopyProperty(builder, _connStrBuilder, PasswordProperty);
            CopyProperty(builder, _connStrBuilder, IntegratedSecurityProperty);
            CopyProperty(builder, _connStrBuilder, EncryptProperty);
            CopyProperty(builder, _connStrBuilder, PersistSecurityInfoProperty);
            CopyProperty(builder, _connStrBuilder, ConnectTimeoutProperty);
            CopyProperty(builder, _connStrBuilder, ConnectionResetProperty);
            CopyProperty(builder, _connStrBuilder, EnlistProperty);
            CopyProperty(builder, _connStrBuilder, PoolingProperty);
            CopyProperty(builder, _connStrBuilder, MinPoolSizeProperty);
            CopyProperty(builder, _connStrBuilder, MaxPoolSizeProperty);
            CopyProperty(builder, _connStrBuilder, ConnectionLifetimeProperty);
            return new SqlConnectionStringBuilder(builder);
        }

        /// <summary>
        /// Every alias present is copied, so a source holding both "Server" and "Data Source" gives
        /// a target with both keys.
        /// </summary>
        private void CopyProperty(DbConnectionStringBuilder target, DbConnectionStringBuilder source, PropertyDescriptor property)
        {
            foreach (string propertyName in property.Names)
            {
                if (source.ContainsKey(propertyName))
                {
                    target.Add(propertyName, source[propertyName]);
                }
            }
        }
        /// <summary>
        /// Includes the password and has local host names replaced by the DNS host name.
        /// </summary>
        public string GetFull()
        {
            return ValidateOutput().ToString();
        }

        public string GetWithoutPassword()
        {
            // The password key is kept but its value is set to empty rather than being removed.
            DbConnectionStringBuilder builder = ValidateOutput();
            // Written without firing Changed because only the throwaway copy is changed, so this
            // instance's listeners are not told.
            SetConnPropertyValue(builder, PasswordProperty, string.Empty, false);
            return builder.ToString();
        }
        public string GetWithoutProvider()
        {
            // Removes every alias of the provider setting from the copy only.
            DbConnectionStringBuilder builder = ValidateOutput();
            RemoveProperty(builder, ProviderProperty, false);
            return builder.ToString();
        }

        public string GetWithoutInitialCatalog()
        {
            // Removes every alias of the initial catalog from the copy only, for example to
            // connect to the server without choosing a database.
            DbConnectionStringBuilder builder = ValidateOutput();
            RemoveProperty(builder, InitialCatalogProperty, false);
            return builder.ToString();
        }
        /// <summary>
        /// Removes raw key names from the stored settings without mapping them to aliases, so
        /// removing "Server" leaves "Data Source" in place. A null or empty first name is skipped,
        /// and Changed is not raised here.
        /// </summary>
        public void RemoveProperty(string propertyName, params string[] propertyNames)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                _connStrBuilder.Remove(propertyName);
            }

            if (propertyNames != null)
            {
                foreach (string name in propertyNames)
                {
                    _connStrBuilder.Remove(name);
                }
            }
        }

        public override string ToString()
        {
            // Gives the same text as GetWithoutPassword, so the password value is empty in the
            // result.
            return GetWithoutPassword();
        }

        private DbConnectionStringBuilder ValidateOutput()
        {
            // The cast holds because DeepCopy always constructs a SqlConnectionStringBuilder;
            // working on the copy leaves this instance's stored host name untouched.
            SqlConnectionStringBuilder builder = (SqlConnectionStringBuilder)DeepCopy();
            DbConnectionStringBuilder csb = builder._connStrBuilder;

            if (ContainsProperty(csb, DataSourceProperty))
            {
                var value = (string)GetConnPropertyValue<string>(csb, DataSourceProperty);
                SetConnPropertyValue(csb, DataSourceProperty, ConvertLocalHostToDnsName(value), false);
            }

            return csb;
        }

        public bool Equals(SqlConnectionStringBuilder other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the stored key/value pairs without regard to order; keys are compared as
            // written, so "Server=x" and "Data Source=x" are not equal.
            return other._connStrBuilder.EquivalentTo(_connStrBuilder);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact type, so an instance of any other type is never equal to this
            // one.
            if (obj.GetType() != typeof(SqlConnectionStringBuilder))
            {
                return false;
            }
            return Equals((SqlConnectionStringBuilder)obj);
        }

        /// <summary>
        /// Only key names are hashed, never values, and XOR makes the result independent of key
        /// order.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the key names case-insensitively, so builders that Equals treats as equal
            // share a hash.
            return _connStrBuilder == null ? 0 : _connStrBuilder.Keys.Cast<string>().Aggregate(0, (h, k) => h ^ StringComparer.OrdinalIgnoreCase.GetHashCode(k));
        }

        /// <summary>
        /// The main name is added only when no alias is present, so a string containing
        /// "Server=db1" keeps that key and no "Data Source" default is added.
        /// </summary>
        private void InitDefaultValues()
        {
            foreach (KeyValuePair<PropertyDescriptor, object> pair in DefaultValues)
            {
                if (!ContainsProperty(_connStrBuilder, pair.Key))
                {
                    _connStrBuilder.Add(pair.Key.MainName, pair.Value);
                }
            }
        }

        /// <summary>
        /// Aliases are tried in descriptor order and the first present wins. With none present the
        /// result is default(T): null for strings, 0 for ints and false for bools.
        /// </summary>
        private T GetConnPropertyValue<T>(DbConnectionStringBuilder builder, PropertyDescriptor property)
        {
            foreach (string propertyName in property.Names)
            {
                if (builder.ContainsKey(propertyName))
                {
                    return ConvertValue<T>(builder[propertyName]);
                }
            }
            return default(T);
        }
        /// <summary>
        /// Only the first alias found is written, so with both "Data Source" and "Server" present
        /// only "Data Source" is updated. Callers that change a throwaway copy pass false for
        /// fireChanged so this instance's listeners are not told.
        /// </summary>
        private void SetConnPropertyValue(DbConnectionStringBuilder builder, PropertyDescriptor property, object value, bool fireChanged = true)
        {
            bool found = false;
            foreach (string propertyName in property.Names)
            {
                if (builder.ContainsKey(propertyName))
                {
                    builder[propertyName] = value;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                builder.Add(property.MainName, value);
            }

            if (fireChanged)
            {
                FireChanged();
            }
        }

        /// <summary>
        /// True when any one of the setting's spellings is present as a key.
        /// </summary>
        private bool ContainsProperty(DbConnectionStringBuilder builder, PropertyDescriptor property)
        {
            return property.Names.Any(builder.ContainsKey);
        }
        /// <summary>
        /// Every alias is removed, not just the first, and Changed is raised only if at least one
        /// key was actually removed and fireChanged allows it.
        /// </summary>
        private void RemoveProperty(DbConnectionStringBuilder builder, PropertyDescriptor property, bool fireChanged = true)
        {
            bool removed = false;

            foreach (string propertyName in property.Names)
            {
                if (builder.ContainsKey(propertyName))
                {
                    builder.Remove(propertyName);
                    removed = true;
                }
            }

            if (removed && fireChanged)
            {
                FireChanged();
            }
        }

        /// <summary>
        /// Values already of type T are returned as they are, bools go through IsValueTrue, and
        /// anything else goes through Convert.ChangeType, so the string "30" becomes 30 as an int
        /// while "abc" makes the conversion throw.
        /// </summary>
        private T ConvertValue<T>(object value)
        {
            if (typeof(T) == value.GetType())
            {
                return (T)value;
            }
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)IsValueTrue(value);
            }

            return (T)Convert.ChangeType(value, typeof(T));
        }

        private string ConvertLocalHostToDnsName(string hostName)
        {
            // The comparison ignores letter case, so "LocalHost" is replaced as well.
            if (hostName.ToLower() == "localhost" || hostName.ToLower() == "(local)" || hostName.ToLower() == "local")
            {
                hostName = Dns.GetHostName();
            }
            return hostName;
        }

        /// <summary>
        /// A bool passes straight through; any other value counts as true only when its text is
        /// true, yes or 1 in any case, so "on" or "sspi" give false here.
        /// </summary>
        private bool IsValueTrue(object value)
        {
            if (value is bool)
            {
                return (bool)value;
            }
            string stringValue = value.ToString().ToLowerInvariant();
            return (stringValue == "true" || stringValue == "yes" || stringValue == "1");

        }

        /// <summary>
        /// Subscribers receive this instance as sender and EventArgs.Empty.
        /// </summary>
        private void FireChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A descriptor is compared by reference when used as a dictionary key, so each setting
        /// needs its single static instance. MainName reads the first name, so a descriptor must be
        /// built with at least one name.
        /// </summary>
        private class PropertyDescriptor
        {
            private List<string> _names;
            public PropertyDescriptor(params string[] names)
            {
                _names = new List<string>(names);
            }
            public string MainName
            {
                get
                {
                    return _names[0];
                }
            }
            public IEnumerable<string> Names
            {
                get
                {
                    return _names;
                }
            }
        }
    }
}
