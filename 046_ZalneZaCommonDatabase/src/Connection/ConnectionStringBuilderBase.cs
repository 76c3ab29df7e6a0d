using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Connection
{
	/// <summary>
	/// Wraps a DbConnectionStringBuilder and maps each logical setting to one or more key aliases.
	/// Setters raise Changed, and output methods work on a copy, so the live builder is never
	/// rewritten by them.
	/// </summary>
	internal abstract class ConnectionStringBuilderBase : IConnectionStringBuilder
	{
		private readonly System.Data.Common.DbConnectionStringBuilder _connStrBuilder = new System.Data.Common.DbConnectionStringBuilder();

		private EventHandler _changed;

		#region constructors & initialization

		protected ConnectionStringBuilderBase()
		{
			InitDefaultValues();
		}

		protected ConnectionStringBuilderBase(string connectionString)
		{
			// A blank string falls back to provider defaults only, because Initialize rejects null
			// and whitespace.
			if (!String.IsNullOrWhiteSpace(connectionString))
				Initialize(connectionString);
			else
				InitDefaultValues();
		}

		protected ConnectionStringBuilderBase(System.Data.Common.DbConnectionStringBuilder builder)
		{
			// No defaults are applied here. This constructor receives an already populated copy
			// from DeepCopy.
			_connStrBuilder = builder;
		}

		/// <summary>
		/// Groups key aliases for one setting. The first name is the one written when the key is
		/// missing, so at least one name must be given or MainName throws.
		/// </summary>
		protected class PropertyDescriptor
		{
			private List<string> _names;

			public PropertyDescriptor(params string[] names)
			{
				_names = new List<string>(names);
			}

			public string MainName
			{
				get { return _names[0]; }
			}

			public IEnumerable<string> Names
			{
				get { return _names; }
			}
		}

		#endregion

		#region properties

		protected System.Data.Common.DbConnectionStringBuilder ConnectionStringBuilder
		{
			get { return _connStrBuilder; }
		}
		#endregion

		#region events
		#endregion

		#region methods
		protected abstract Dictionary<PropertyDescriptor, object> GetDefaultValues();


		#endregion

		#region IConnectionStringBuilder

		public event EventHandler Changed
		{
			add { _changed += value; }
			remove { _changed -= value; }
		}

		public abstract ProviderType ProviderType { get; }

		/// <summary>
		/// determines the time that connection are cached before they are targetted to be removed
		/// 
		/// default value is 0
		/// </summary>
		public int ConnectionLifetime
		{
			get { return GetConnPropertyValue<int>(_connStrBuilder, ConnectionLifetimePropertyDesc); }
			set { SetConnPropertyValue(_connStrBuilder, ConnectionLifetimePropertyDesc, value); }
		}
		protected abstract PropertyDescriptor ConnectionLifetimePropertyDesc { get; }

		/// <summary>
		/// determins the time that the initialization of a connection should take before it sends an exception
		/// 
		/// default value is 15
		/// </summary>
		public int ConnectTimeout
		{
			get { return GetConnPropertyValue<int>(_connStrBuilder, ConnectTimeoutPropertyDesc); }
			set { SetConnPropertyValue(_connStrBuilder, ConnectTimeoutPropertyDesc, value); }
		}
		protected abstract PropertyDescriptor ConnectTimeoutPropertyDesc { get; }


		/// <summary>
		/// defines the name of the server, oracle can have advance connection string values as the property value
		/// 
		/// default value is empty string
		/// </summary>
		public string DataSource
		{
			// "localhost", "(local)" and "local" are swapped for the machine name on every read. A
			// null data source throws here because of the ToLower call.
			get { return ConvertLocalHostToDnsName(GetConnPropertyValue<string>(_connStrBuilder, DataSourcePropertyDesc)); }
			set { SetConnPropertyValue(_connStrBuilder, DataSourcePropertyDesc, value); }
		}

		protected abstract PropertyDescriptor DataSourcePropertyDesc { get; }

		/// <summary>
		/// determines if the connection string should enlist a new connection into the connection transacted scope
		/// 
		/// default value is false
		/// </summary>
		public bool Enlist
		{
			get { return GetConnPropertyValue<bool>(_connStrBuilder, EnlistProperty); }
			set { SetConnPropertyValue(_connStrBuilder, EnlistProperty, value); }
		}

		/// <summary>
		/// determines the maximum number of connection objects that can be held in one pool
		/// 
		/// default value is 100
		/// </summary>
		public int MaxPoolSize
		{
			get { return GetConnPropertyValue<int>(_connStrBuilder, MaxPoolSizeProperty); }
			set { SetConnPropertyValue(_connStrBuilder, MaxPoolSizeProperty, value); }
		}

		/// <summary>
		/// determines the minimum number of connection objects that can be held in one pool
		/// 
		/// default value is 0
		/// </summary>
		public int MinPoolSize
		{
			get { return GetConnPropertyValue<int>(_connStrBuilder, MinPoolSizeProperty); }
			set { SetConnPropertyValue(_connStrBuilder, MinPoolSizeProperty, value); }
		}

		/// <summary>
		/// defines the password of the user that should be connected
		/// 
		/// default value is empty string
		/// </summary>
		public string Password
		{
			get { return GetConnPropertyValue<string>(_connStrBuilder, PasswordPropertyDesc); }
			set { SetConnPropertyValue(_connStrBuilder, PasswordPropertyDesc, value); }
		}

		protected abstract PropertyDescriptor PasswordPropertyDesc { get; }

		/// <summary>
		/// determines if the password hash should be returned when the connection string is returned, or if
		/// it is more like the password is removed from the connection string as the password is set to null
		/// 
		/// default value is true
		/// </summary>
		public bool PersistSecurityInfo
		{
			get { return GetConnPropertyValue<bool>(_connStrBuilder, PersistSecurityInfoPropertyDesc); }
			set { SetConnPropertyValue(_connStrBuilder, PersistSecurityInfoPropertyDesc, value); }
		}

		protected abstract PropertyDescriptor PersistSecurityInfoPropertyDesc { get; }


		/// <summary>
		/// determines if a connection should be pooled (used and kept alive for reuse if the same connection is requested again)
		/// or if the connection should be always be reopened and closed
		/// 
		/// default value is true
		/// </summary>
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


		/// <summary>
		/// defines the user that should be connnected to the data source.  For SQLServer, this could be a SQL user account, or a trusted connection used in 
		/// using windows impersonation
		/// 
		/// default value is an empty string for Oracle, based on the connection, this property may need to be set manually
		/// </summary>
		public string UserId
		{
			get { return GetConnPropertyValue<string>(_connStrBuilder, UserIdPropertyDesc); }
			set { SetConnPropertyValue(_connStrBuilder, UserIdPropertyDesc, value); }
		}

		protected abstract PropertyDescriptor UserIdPropertyDesc { get; }

		public void Initialize(string connectionString)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);

			//Assume we've received an encrypted connection string, decrypt it first before trying to use it.
			connectionString = CommonDatabase.DecryptConnectionString(connectionString);

			// Clear runs before the string is assigned so old keys cannot survive. Defaults are
			// then added only for keys the new string lacks, so parsed values always win.
			_connStrBuilder.Clear();
			_connStrBuilder.ConnectionString = connectionString;
			InitDefaultValues();

			FireChanged();
		}

		/// <summary>
		/// Only the keys listed in DeepCopyProperties are copied, under whatever alias they were
		/// stored as. Other keys in the builder are dropped from the copy and so from every output.
		/// </summary>
		public IConnectionStringBuilder DeepCopy()
		{
			var newBuilder = new System.Data.Common.DbConnectionStringBuilder();

			foreach (var property in DeepCopyProperties)
			{
				CopyProperty(newBuilder, _connStrBuilder, property);
			}

			return CreateNewBuilder(newBuilder);
		}

		public string GetFull()
		{
			return ValidateOutput().ToString();
		}

		public string GetWithoutPassword()
		{
			var builder = ValidateOutput();

			// An empty value is written instead of removing the key, so the output still shows a
			// Password entry but the secret is gone.
			SetConnPropertyValue(builder, PasswordPropertyDesc, String.Empty, fireChanged: false);

			return builder.ToString();
		}

		public string GetWithoutProvider()
		{
			var builder = ValidateOutput();

			RemoveProperty(builder, ProviderProperty, fireChanged: false);

			return builder.ToString();
		}

		public void RemoveProperty(string propertyName, params string[] propertyNames)
		{
			if (!string.IsNullOrEmpty(propertyName))
				_connStrBuilder.Remove(propertyName);

			if (propertyNames != null)
			{
				foreach (string prop in propertyNames)
					_connStrBuilder.Remove(prop);
			}
		}

		public bool TryConnection()
		{
			return TryConnection(false);
		}

		public bool TryConnection(bool throwException)
		{
			try
			{
				CommonDatabase.VerifyIsAvailable(ProviderType);

				IDatabaseManager dbManager = CommonDatabase.GetDatabaseManager(GetFull(), ProviderType);
				// Any failure, including an unavailable provider, returns false unless
				// throwException asks for the exception to be rethrown.
				return dbManager.TryConnection(true);
			}
			catch
			{
				if (throwException)
					throw;

				return false;
			}
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			if (obj.GetType() != GetType())
				return false;

			return Equals((ConnectionStringBuilderBase) obj);
		}

		public override int GetHashCode()
		{
			// The hash is built from the key names only, independent of order and case, so
			// builders that Equals treats as equal hash the same.
			if (_connStrBuilder == null)
				return 0;

			int hash = 0;
			foreach (string key in _connStrBuilder.Keys)
				hash ^= StringComparer.OrdinalIgnoreCase.GetHashCode(key);

			return hash;
		}

		public override string ToString()
		{
			return GetWithoutPassword();
		}

		public bool Equals(ConnectionStringBuilderBase other)
		{
			if (ReferenceEquals(null, other))
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// EquivalentTo compares keys and values regardless of order.
			return other._connStrBuilder.EquivalentTo(_connStrBuilder);
		}

		private void InitDefaultValues()
		{
			foreach (KeyValuePair<PropertyDescriptor, object> var in GetDefaultValues())
			{
				if (!ContainsProperty(_connStrBuilder, var.Key))
					_connStrBuilder.Add(var.Key.MainName, var.Value);
			}
		}

		protected T GetConnPropertyValue<T>(System.Data.Common.DbConnectionStringBuilder builder, PropertyDescriptor property)
		{
			// Aliases are tried in declared order and the first one present wins. A missing key
			// yields default(T), for example 0, false or null.
			foreach (string name in property.Names)
			{
				if (builder.ContainsKey(name))
					return ConvertValue<T>(builder[name]);
			}

			return default(T);
		}

		protected void SetConnPropertyValue(System.Data.Common.DbConnectionStringBuilder builder, PropertyDescriptor property, object value, bool fireChanged = true)
		{
			bool propCreated = false;
			foreach (string name in property.Names)
			{
				// An existing alias is updated in place so the key keeps the user's spelling.
				// MainName is only added when no alias is present.
				if (builder.ContainsKey(name))
				{
					builder[name] = value;
					propCreated = true;
					break;
				}
			}

			if (!propCreated)
				builder.Add(property.MainName, value);

			if(fireChanged)
				FireChanged();
		}
		protected abstract ConnectionStringBuilderBase CreateNewBuilder(System.Data.Common.DbConnectionStringBuilder builder);

		protected bool ContainsProperty(System.Data.Common.DbConnectionStringBuilder builder, PropertyDescriptor property)
		{
			return property.Names.Any(builder.ContainsKey);
		}

		protected void RemoveProperty(System.Data.Common.DbConnectionStringBuilder builder, PropertyDescriptor property, bool fireChanged = true)
		{
			bool removed = false;
			foreach (var name in property.Names)
			{
				if (builder.ContainsKey(name))
				{
					builder.Remove(name);
					removed = true;
				}
			}

			if (removed)
			{
				if(fireChanged)
					FireChanged();
			}
		}

		protected abstract IEnumerable<PropertyDescriptor> DeepCopyProperties { get; }

		private void CopyProperty(System.Data.Common.DbConnectionStringBuilder target, System.Data.Common.DbConnectionStringBuilder source, PropertyDescriptor property)
		{
				foreach (string name in property.Names)
				{
					if (source.ContainsKey(name))
						target.Add(name, source[name]);
				}
		}

		private T ConvertValue<T>(object value)
		{
			// A null value stored in the builder throws here because of the GetType call.
			if (typeof(T) == value.GetType())
				return (T) value;

			if (typeof(T) == typeof(bool))
				return (T) (object) IsValueTrue(value);

			return (T) Convert.ChangeType(value, typeof(T));

		}

		private string ConvertLocalHostToDnsName(string hostName)
		{
			if (hostName.ToLower() == "localhost" || hostName.ToLower() == "(local)" || hostName.ToLower() == "local")
			{
				return Dns.GetHostName();
			}
			return hostName;
		}

		protected bool IsValueTrue(object value)
		{
			if (value is bool)
				return (bool) value;

			// Accepts "true", "yes" and "1" in any case. Every other text, including "on", reads
			// as false.
			string trimmedValue = value.ToString().ToLowerInvariant();
			return (trimmedValue == "true" || trimmedValue == "yes" || trimmedValue == "1");
		}

		private void FireChanged()
		{
			if (_changed != null)
				_changed(this, EventArgs.Empty);
		}
		protected System.Data.Common.DbConnectionStringBuilder ValidateOutput()
		{
			// Works on a deep copy so that localhost replacement and any provider cleanup never
			// change the live builder or raise Changed.
			System.Data.Common.DbConnectionStringBuilder builder = ((ConnectionStringBuilderBase) DeepCopy())._connStrBuilder;

			if (ContainsProperty(builder, DataSourcePropertyDesc))
			{
				string dataSource = GetConnPropertyValue<string>(builder, DataSourcePropertyDesc);
				SetConnPropertyValue(builder, DataSourcePropertyDesc, ConvertLocalHostToDnsName(dataSource), fireChanged:false);
			}

			DoSpecificOutputValidation(builder);

			return builder;
		}

		protected virtual void DoSpecificOutputValidation(System.Data.Common.DbConnectionStringBuilder builder)
		{
			
		}

		#endregion

		#region shared properties
		protected static readonly PropertyDescriptor PoolingProperty = new PropertyDescriptor("Pooling");
		protected static readonly PropertyDescriptor EnlistProperty = new PropertyDescriptor("Enlist");
		protected static readonly PropertyDescriptor MaxPoolSizeProperty = new PropertyDescriptor("Max Pool Size");
		protected static readonly PropertyDescriptor MinPoolSizeProperty = new PropertyDescriptor("Min Pool Size");


		#endregion

		#region forwarded properties
		protected static readonly PropertyDescriptor ProviderProperty = new PropertyDescriptor("Provider");


		#endregion
	}
}
