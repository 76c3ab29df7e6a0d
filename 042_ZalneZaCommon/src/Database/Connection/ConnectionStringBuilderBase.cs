using System;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using ZalneZa.Common.Database.Connection.Internal;

namespace ZalneZa.Common.Database.Connection
{
    /// <summary>
    /// Shared part of the connection-string builders. A derived builder names its keys in a
    /// property table (Properties), parses with its own DbConnectionStringBuilder (CreateBuilder)
    /// and describes the server with its own data source description (CreateDataSource). A
    /// setting reads its key, or any alias of it, and falls back to the table's default; keys the
    /// table does not know are kept as they were parsed. Output is written from a copy, which
    /// CoerceOutput brings into the form the provider expects, so the builder itself is never
    /// changed by GetFull or GetWithoutPassword.
    /// </summary>
    internal abstract class ConnectionStringBuilderBase : IConnectionStringBuilder
    {
        private DbConnectionStringBuilder _builder;
        private DataSourceDescriptionBase _dataSource;

        protected ConnectionStringBuilderBase()
        {
            Initialize();
        }

        /// <summary>
        /// The copy starts from the other builder's full output, so pending data source changes
        /// are carried over.
        /// </summary>
        protected ConnectionStringBuilderBase(ConnectionStringBuilderBase other)
        {
            Initialize(other.GetFull());
        }

        #region Derived builders

        public abstract ProviderType ProviderType { get; }

        public abstract DataSourceType DataSourceType { get; }

        protected internal abstract IConnectionProperties Properties { get; }

        protected abstract DbConnectionStringBuilder CreateBuilder(string connectionString);

        protected abstract DataSourceDescriptionBase CreateDataSource(string dataSource);

        /// <summary>
        /// Runs after a string is parsed and the data source description is filled from it.
        /// </summary>
        protected virtual void OnInitialized()
        {
        }

        /// <summary>
        /// Brings the output copy into its final form; the base writes the data source
        /// description under the data source key.
        /// </summary>
        protected virtual void CoerceOutput(DbConnectionStringBuilder builder)
        {
            if (Properties.DataSource == ConnectionProperty.Unsupported)
                return;

            string dataSource = DataSource.ToString();
            if (string.IsNullOrEmpty(dataSource))
                RemoveProperty(builder, Properties.DataSource);
            else
                SetValue(builder, Properties.DataSource, dataSource, Properties.DataSource.Name);
        }

        protected DbConnectionStringBuilder Builder
        {
            get { return _builder; }
        }

        #endregion

        #region IConnectionStringBuilder

        public void Initialize(string connectionString = null)
        {
            _builder = NewBuilder(connectionString);
            _dataSource = CreateDataSource(GetValue<string>(Properties.DataSource));
            _dataSource.Update(GetValue<string>(Properties.DataSource));
            OnInitialized();
        }

        public virtual string UserId
        {
            get { return GetValue<string>(Properties.UserId, "UserId"); }
            set { SetValue(Properties.UserId, value, "UserId"); }
        }

        public int ConnectionLifetime
        {
            get { return GetValue<int>(Properties.ConnectionLifetime, "ConnectionLifetime"); }
            set { SetValue(Properties.ConnectionLifetime, value, "ConnectionLifetime"); }
        }

        public int ConnectTimeout
        {
            get { return GetValue<int>(Properties.ConnectTimeout, "ConnectTimeout"); }
            set { SetValue(Properties.ConnectTimeout, value, "ConnectTimeout"); }
        }

        public DataSourceDescriptionBase DataSource
        {
            get { return _dataSource; }
        }

        public bool Enlist
        {
            get { return GetValue<bool>(Properties.Enlist, "Enlist"); }
            set { SetValue(Properties.Enlist, value, "Enlist"); }
        }

        public int MaxPoolSize
        {
            get { return GetValue<int>(Properties.MaxPoolSize, "MaxPoolSize"); }
            set { SetValue(Properties.MaxPoolSize, value, "MaxPoolSize"); }
        }

        public int MinPoolSize
        {
            get { return GetValue<int>(Properties.MinPoolSize, "MinPoolSize"); }
            set { SetValue(Properties.MinPoolSize, value, "MinPoolSize"); }
        }

        public string Password
        {
            get { return GetValue<string>(Properties.Password, "Password"); }
            set { SetValue(Properties.Password, value, "Password"); }
        }

        public bool Pooling
        {
            get { return GetValue<bool>(Properties.Pooling, "Pooling"); }
            set { SetValue(Properties.Pooling, value, "Pooling"); }
        }

        public IConnectionStringBuilder DeepCopy()
        {
            // Every builder has a public copy constructor taking its own kind.
            return (IConnectionStringBuilder)Activator.CreateInstance(GetType(), this);
        }

        public string GetFull()
        {
            return CreateOutput().ConnectionString;
        }

        public string GetWithoutPassword()
        {
            var builder = CreateOutput();
            RemoveProperty(builder, Properties.Password);
            return builder.ConnectionString;
        }

        public void RemoveProperty(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
                _builder.Remove(name);
        }

        public override string ToString()
        {
            return GetWithoutPassword();
        }

        #endregion

        #region Values

        protected T GetValue<T>(ConnectionProperty property, string propertyName = null)
        {
            return GetValue<T>(_builder, property);
        }

        protected void SetValue(ConnectionProperty property, object value, string propertyName = null)
        {
            SetValue(_builder, property, value, propertyName);
        }

        /// <summary>
        /// A setting the flavour does not support is ignored. The value goes under the alias
        /// already present, otherwise under the main name; null removes the setting.
        /// </summary>
        protected void SetValue(DbConnectionStringBuilder builder, ConnectionProperty property, object value, string propertyName)
        {
            if (property == ConnectionProperty.Unsupported)
                return;

            if (value == null)
            {
                RemoveProperty(builder, property);
                return;
            }

            string key = property.Names.FirstOrDefault(builder.ContainsKey) ?? property.Name;
            builder[key] = value;
        }

        /// <summary>
        /// True when the flavour supports the setting and it has a value, parsed or default.
        /// </summary>
        protected bool HasValue(ConnectionProperty property)
        {
            return property != ConnectionProperty.Unsupported &&
                   (ContainsProperty(_builder, property) || property.DefaultValue != null);
        }

        protected bool ContainsProperty(DbConnectionStringBuilder builder, ConnectionProperty property)
        {
            return property.Names.Any(builder.ContainsKey);
        }

        protected void RemoveProperty(DbConnectionStringBuilder builder, ConnectionProperty property)
        {
            foreach (var name in property.Names)
                builder.Remove(name);
        }

        private static T GetValue<T>(DbConnectionStringBuilder builder, ConnectionProperty property)
        {
            if (property == ConnectionProperty.Unsupported)
                return default(T);

            string key = property.Names.FirstOrDefault(builder.ContainsKey);
            object value = (key != null) ? builder[key] : property.DefaultValue;
            return (value == null) ? default(T) : ConvertValue<T>(value);
        }

        private static T ConvertValue<T>(object value)
        {
            if (value is T)
                return (T)value;

            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (typeof(T) == typeof(bool))
            {
                // "true", "yes" and "1" in any case read as true; any other text reads as false.
                text = text.ToLowerInvariant();
                return (T)(object)(text == "true" || text == "yes" || text == "1");
            }
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), text, true);
            if (text.Length == 0 && typeof(T).IsValueType)
                return default(T);

            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        #endregion

        private DbConnectionStringBuilder CreateOutput()
        {
            var builder = NewBuilder(_builder.ConnectionString);
            CoerceOutput(builder);
            return builder;
        }

        private DbConnectionStringBuilder NewBuilder(string connectionString)
        {
            try
            {
                return CreateBuilder(connectionString);
            }
            catch (NotImplementedException)
            {
                // Mono has no OLE DB: its OleDbConnectionStringBuilder throws, and the general
                // builder parses and prints the same key=value list.
                return new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            }
        }
    }
}
