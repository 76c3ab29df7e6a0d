/*
 * Edits and renders Oracle connection strings on top of a DbConnectionStringBuilder, with one
 * typed property per known key. A PropertyDescriptor gives each key one or more accepted names;
 * reads, writes, copies and removals check those names in order, and a new key is added under the
 * first one. Defaults fill in missing keys at construction and on Initialize. The output methods
 * work on a deep copy, swapping localhost aliases for the machine name and dropping a Default DBA
 * privilege without touching stored values. Setters and Initialize raise Changed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database
{
    internal sealed class OracleConnectionStringBuilder : IOracleConnectionStringBuilder
    {
        /// <summary>
        /// Holds every key and value. All the properties read from and write to this builder, and
        /// the private constructor swaps in an already prepared one.
        /// </summary>
        private readonly DbConnectionStringBuilder _connStrBuilder = new DbConnectionStringBuilder();

        public OracleConnectionStringBuilder()
        {
            InitDefaultValues();
        }

        /// <summary>
        /// A null, empty or whitespace string gives a builder holding only the defaults. Any other
        /// text is parsed through Initialize.
        /// </summary>
        public OracleConnectionStringBuilder(string connString)
        {
            if (!string.IsNullOrWhiteSpace(connString))
                Initialize(connString);
            else
                InitDefaultValues();
        }

        /// <summary>
        /// Used by DeepCopy to wrap a builder that is already filled. No defaults are added here,
        /// so the copy holds exactly the keys that were copied.
        /// </summary>
        private OracleConnectionStringBuilder(DbConnectionStringBuilder builder)
        {
            _connStrBuilder = builder;
        }

        #region Properties

        private static readonly PropertyDescriptor PersistSecurityInfoProperty
            = new PropertyDescriptor("Persist Security Info");

        /// <summary>
        /// The alias Server is also accepted. Lookups try Data Source first, and a key that is
        /// missing under both names is added as Data Source.
        /// </summary>
        private static readonly PropertyDescriptor DataSourceProperty
            = new PropertyDescriptor("Data Source", "Server");

        private static readonly PropertyDescriptor UserIdProperty
            = new PropertyDescriptor("User ID");

        private static readonly PropertyDescriptor ConnectTimeoutProperty
            = new PropertyDescriptor("Connection Timeout");

        private static readonly PropertyDescriptor ConnectionLifetimeProperty
            = new PropertyDescriptor("Connection Lifetime");

        private static readonly PropertyDescriptor PoolingProperty
            = new PropertyDescriptor("Pooling");

        private static readonly PropertyDescriptor EnlistProperty
            = new PropertyDescriptor("Enlist");

        private static readonly PropertyDescriptor MaxPoolSizeProperty
            = new PropertyDescriptor("Max Pool Size");

        private static readonly PropertyDescriptor MinPoolSizeProperty
            = new PropertyDescriptor("Min Pool Size");

        private static readonly PropertyDescriptor PasswordProperty
            = new PropertyDescriptor("Password");

        private static readonly PropertyDescriptor DbaPrivilegeProperty
            = new PropertyDescriptor("DBA Privilege");

        #endregion

        #region Not defined in SqlConnectionStringBuilder

        /// <summary>
        /// Provider has no entry in DefaultValues, so it is present only when the parsed text or
        /// the setter supplies it.
        /// </summary>
        private static readonly PropertyDescriptor DecrPoolSizeProperty
            = new PropertyDescriptor("Decr Pool Size");

        private static readonly PropertyDescriptor IncrPoolSizeProperty
            = new PropertyDescriptor("Incr Pool Size");

        private static readonly PropertyDescriptor ProviderProperty
            = new PropertyDescriptor("Provider");

        #endregion

        /// <summary>
        /// InitDefaultValues adds these only for keys that are absent under every alias. They are
        /// stored as typed objects, such as int 15, whereas parsed text stores strings such as
        /// "15"; ConvertValue accepts both.
        /// </summary>
        private static readonly Dictionary<PropertyDescriptor, object> DefaultValues = new Dictionary<PropertyDescriptor, object>
                                                                                           {
                                                                                               { DataSourceProperty, string.Empty },
                                                                                               { UserIdProperty, string.Empty },
                                                                                               { PasswordProperty, string.Empty },
                                                                                               { PersistSecurityInfoProperty, true },
                                                                                               { ConnectTimeoutProperty, 15 },
                                                                                               { ConnectionLifetimeProperty, 0 },
                                                                                               { PoolingProperty, true },
                                                                                               { EnlistProperty, false },
                                                                                               { MaxPoolSizeProperty, 100 },
                                                                                               { MinPoolSizeProperty, 0 },
                                                                                               { DbaPrivilegeProperty, "Default" },
                                                                                               { DecrPoolSizeProperty, 1 },
                                                                                               { IncrPoolSizeProperty, 5 }
                                                                                           };

        #region Convenience Properties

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
            // Reading maps localhost, (local) and local, in any letter case, to this machine's
            // host name. The stored value keeps the alias.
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

        public int DecrPoolSize
        {
            get { return GetConnPropertyValue<int>(_connStrBuilder, DecrPoolSizeProperty); }
            set { SetConnPropertyValue(_connStrBuilder, DecrPoolSizeProperty, value); }
        }

        public int IncrPoolSize
        {
            get { return GetConnPropertyValue<int>(_connStrBuilder, IncrPoolSizeProperty); }
            set { SetConnPropertyValue(_connStrBuilder, IncrPoolSizeProperty, value); }
        }

        public OracleDbaPrivilege DbaPrivilege
        {
            get
            {
                var privilege = GetConnPropertyValue<string>(_connStrBuilder, DbaPrivilegeProperty);
                // The stored text, such as "Default" from the defaults, is parsed by name. The
                // setter stores the enum object itself, and GetConnPropertyValue turns it back
                // into its name through Convert.ChangeType before the parse.
                return (OracleDbaPrivilege) Enum.Parse(typeof (OracleDbaPrivilege), privilege);
            }
            set { SetConnPropertyValue(_connStrBuilder, DbaPrivilegeProperty, value); }
        }

        public bool AdvanceDataSource
        {
            // Detection is an ordinal substring match, so "(description=" or "(DESCRIPTION =" does
            // not count as a descriptor.
            get { return DataSource.IndexOf(@"(DESCRIPTION=", StringComparison.Ordinal) > -1; }
        }

        public OracleNetServiceDescription GetOracleNetServiceDescription()
        {
            // Returns null for a plain host or alias. For a descriptor, the TryParse result is not
            // checked, and the description is returned as the attempt left it.
            if (AdvanceDataSource)
            {
                var description = new OracleNetServiceDescription();
                description.TryParse(DataSource);
                return description;
            }
            return null;
        }

        #endregion

        #region Implementation of IConnectionStringBuilder

        /// <summary>
        /// First checks that the Oracle provider is available, then connects using the full string,
        /// password included. Any exception is rethrown when throwException is true and turned into
        /// false otherwise.
        /// </summary>
        public bool TryConnection(bool throwException)
        {
            try
            {
                CommonDatabase.VerifyIsAvailable(ProviderType);
                var oraManager = CommonDatabase.GetOracleManager(GetFull());
                return oraManager.TryConnection(true);
            }
            catch
            {
                if (throwException)
                    throw;
                return false;
            }
        }

        public bool TryConnection()
        {
            return TryConnection(false);
        }

        public ProviderType ProviderType
        {
            get { return ProviderType.Oracle; }
        }

        public void Initialize(string connectionString)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);

            // check if the connection string is encrypted
            connectionString = CommonDatabase.DecryptConnectionString(connectionString);

            // re-initialize everything
            _connStrBuilder.Clear();
            _connStrBuilder.ConnectionString = connectionString;
            // Defaults are applied after parsing, so they fill only the keys that the string left
            // out under every alias.
            InitDefaultValues();

            // Raised once for the whole reparse, not once per key.
            FireChanged();
        }

        /// <summary>
        /// Copies the fourteen known keys under whichever aliases are present. Any other key, such
        /// as an unrecognized option that came from parsing, is left out of the copy, and so are
        /// subscribers to Changed.
        /// </summary>
        public IConnectionStringBuilder DeepCopy()
        {
            var newBuilder = new DbConnectionStringBuilder();
            CopyProperty(newBuilder, _connStrBuilder, DataSourceProperty);
            CopyProperty(newBuilder, _connStrBuilder, ProviderProperty);
            CopyProperty(newBuilder, _connStrBuilder, UserIdProperty);
            CopyProperty(newBuilder, _connStrBuilder, PasswordProperty);
            CopyProperty(newBuilder, _connStrBuilder, DbaPrivilegeProperty);

            CopyProperty(newBuilder, _connStrBuilder, PersistSecurityInfoProperty);
            CopyProperty(newBuilder, _connStrBuilder, ConnectTimeoutProperty);
            CopyProperty(newBuilder, _connStrBuilder, EnlistProperty);
            CopyProperty(newBuilder, _connStrBuilder, PoolingProperty);
            CopyProperty(newBuilder, _connStrBuilder, MinPoolSizeProperty);
            CopyProperty(newBuilder, _connStrBuilder, MaxPoolSizeProperty);
            CopyProperty(newBuilder, _connStrBuilder, DecrPoolSizeProperty);
            CopyProperty(newBuilder, _connStrBuilder, IncrPoolSizeProperty);
            CopyProperty(newBuilder, _connStrBuilder, ConnectionLifetimeProperty);

            return new OracleConnectionStringBuilder(newBuilder);
        }

        private void CopyProperty(DbConnectionStringBuilder target, DbConnectionStringBuilder source, PropertyDescriptor property)
        {
            // Every alias found is copied, so a source holding both Data Source and Server gives a
            // target that also holds both.
            foreach (var name in property.Names)
            {
                if (source.ContainsKey(name))
                    target.Add(name, source[name]);
            }
        }

        public string GetFull()
        {
            // The text comes from a validated copy, so it contains the password and the host-name
            // substitution while this builder stays unchanged.
            DbConnectionStringBuilder result = ValidateOutput();
            return result.ToString();
        }

        public string GetWithoutPassword()
        {
            DbConnectionStringBuilder result = ValidateOutput();
            // The password is blanked rather than removed. fireChanged is false because only the
            // copy changes, and raising Changed here would notify subscribers of this builder.
            SetConnPropertyValue(result, PasswordProperty, string.Empty, false);
            return result.ToString();
        }

        public string GetWithoutProvider()
        {
            DbConnectionStringBuilder result = ValidateOutput();
            RemoveProperty(result, ProviderProperty, false);
            return result.ToString();
        }

        /// <summary>
        /// Works on raw key names, not descriptors, so removing "Data Source" leaves a "Server"
        /// entry in place. It does not raise Changed.
        /// </summary>
        public void RemoveProperty(string propertyName, params string[] propertyNames)
        {
            if (!string.IsNullOrEmpty(propertyName))
                _connStrBuilder.Remove(propertyName);

            if (propertyNames != null)
                foreach (var item in propertyNames)
                    _connStrBuilder.Remove(item);
        }

        public override string ToString()
        {
            // remove password just in-case someone tries to print this out
            return GetWithoutPassword();
        }
        #endregion

        private DbConnectionStringBuilder ValidateOutput()
        {
            // Working on a deep copy keeps the substitutions below out of the stored values. It
            // also means keys outside the known descriptors never reach the output.
            DbConnectionStringBuilder result = ((OracleConnectionStringBuilder) DeepCopy())._connStrBuilder;

            // ensure the hostname is correct in the connection string
            if (ContainsProperty(result, DataSourceProperty))
            {
                var hostName = GetConnPropertyValue<string>(result, DataSourceProperty);
                // The value is written back under the alias already present, because
                // SetConnPropertyValue updates the first matching name.
                SetConnPropertyValue(result, DataSourceProperty, ConvertLocalHostToDnsName(hostName), false);
            }

            // default dba privilege should be omitted
            if (ContainsProperty(result, DbaPrivilegeProperty))
            {
                var privilege = GetConnPropertyValue<string>(result, DbaPrivilegeProperty);
                // "Default" or "DEFAULT", whether from the defaults or from the enum setter, is
                // removed so the output omits the key. Any other privilege stays.
                if (privilege.ToLowerInvariant() == "default")
                    RemoveProperty(result, DbaPrivilegeProperty, false);
            }

            return result;
        }

        #region Overrides & Equals
        public bool Equals(OracleConnectionStringBuilder other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Compares key/value content regardless of key order; GetHashCode below hashes the
            // key names, so equal builders share a hash.
            return other._connStrBuilder.EquivalentTo(_connStrBuilder);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != typeof(OracleConnectionStringBuilder))
                return false;

            return Equals((OracleConnectionStringBuilder)obj);
        }

        public override int GetHashCode()
        {
            // XOR of the case-insensitive key hashes does not depend on key order. Values take no
            // part, so builders that differ only in their values share a hash.
            return _connStrBuilder == null ? 0 : _connStrBuilder.Keys.Cast<string>().Aggregate(0, (h, k) => h ^ StringComparer.OrdinalIgnoreCase.GetHashCode(k));
        }
        #endregion

        private void InitDefaultValues()
        {
            // initialize all the default values
            foreach (var defaultValue in DefaultValues)
            {
                // All aliases are checked, so a string that used Server does not also gain an
                // empty Data Source.
                if (!ContainsProperty(_connStrBuilder, defaultValue.Key))
                    _connStrBuilder.Add(defaultValue.Key.MainName, defaultValue.Value);
            }
        }

        #region Private Methods

        /// <summary>
        /// Returns the value under the first alias present, converted to T. When no alias is
        /// present the result is default(T): 0, false or null.
        /// </summary>
        private T GetConnPropertyValue<T>(DbConnectionStringBuilder builder, PropertyDescriptor property)
        {
            foreach (var name in property.Names)
            {
                if (builder.ContainsKey(name))
                    return ConvertValue<T>(builder[name]);
            }
            return default(T);
        }

        public event EventHandler Changed;

        /// <summary>
        /// Updates the first alias already present and stops there. Only when none exists is the
        /// value added under the main name, so the existing alias spelling is kept.
        /// </summary>
        private void SetConnPropertyValue(DbConnectionStringBuilder builder, PropertyDescriptor property, object value, bool fireChanged = true)
        {
            bool found = false;
            foreach (var name in property.Names)
            {
                if (builder.ContainsKey(name))
                {
                    builder[name] = value;
                    found = true;
                    break;
                }
            }

            if (!found)
                builder.Add(property.MainName, value);

            if (fireChanged)
                FireChanged();
        }

        private bool ContainsProperty(DbConnectionStringBuilder builder, PropertyDescriptor property)
        {
            return property.Names.Any(name => builder.ContainsKey(name));
        }

        /// <summary>
        /// Removes every alias present and raises Changed at most once, only when something was
        /// actually removed.
        /// </summary>
        private void RemoveProperty(DbConnectionStringBuilder builder, PropertyDescriptor property, bool fireChanged = true)
        {
            bool found = false;

            foreach (var name in property.Names)
            {
                if (builder.ContainsKey(name))
                {
                    builder.Remove(name);
                    found = true;
                }
            }

            if (found)
            {
                if (fireChanged)
                    FireChanged();
            }
        }

        /// <summary>
        /// A value parsed from text arrives as a string, so "15" read as an int goes through
        /// Convert.ChangeType. Booleans go through IsValueTrue so that "yes" and "1" also count as
        /// true.
        /// </summary>
        private T ConvertValue<T>(object value)
        {
            if (typeof(T) == value.GetType())
                return (T)value;
            else if (typeof(T) == typeof(bool))
                return (T)(object)IsValueTrue(value);
            else
                return (T)Convert.ChangeType(value, typeof(T));
        }

        private string ConvertLocalHostToDnsName(string hostName)
        {
            if (hostName.ToLower() == "localhost" || hostName.ToLower() == "(local)" || hostName.ToLower() == "local")
                return Dns.GetHostName();

            return hostName;
        }

        private bool IsValueTrue(object value)
        {
            if (value is bool)
                return (bool)value;

            var s = value.ToString().ToLowerInvariant();
            // Any text other than true, yes or 1, in any case, reads as false; for example "no",
            // "0" and "on" all give false.
            return (s == "true" || s == "yes" || s == "1");
        }

        private void FireChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Names one connection-string key together with its accepted aliases. The first name is
        /// the one used whenever the key is added.
        /// </summary>
        class PropertyDescriptor
        {
            private List<string> _names;

            public PropertyDescriptor(params string[] names)
            {
                _names = new List<string>(names);
            }

            public string MainName { get { return _names[0]; } }

            public IEnumerable<string> Names { get { return _names; } }
        }
    }
}
