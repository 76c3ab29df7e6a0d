/*
 * Holds Oracle connection settings in a DbConnectionStringBuilder and exposes them as typed
 * properties, falling back to a fixed table of defaults for any key that is absent. Building from
 * a string decrypts it when it holds no key separator, then parses it, respells and completes the
 * supported keys, and falls back to a plain ';' and '=' split when the standard parser rejects the
 * text. AdvanceDataSource follows the Data Source value and decides whether a net service
 * description is resolved. ToString renders the settings without the password unless asked for,
 * replaces local host aliases with the machine name, and leaves out a default DBA Privilege.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using System.Net;

namespace AlnoLix.ProviderODP
{
	sealed class OracleConnectionStringBuilder : IConnectionStringBuilder
	{
		/// <summary>
		/// Key names the builder recognises, with their defaults; only these keys survive the
		/// fallback parser and get filled in when missing.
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

			public const string DbaPrivilege = "DBA Privilege";

			public const string DecrPoolSize = "Decr Pool Size";

			public const string IncrPoolSize = "Incr Pool Size";

			/// <summary>
			/// Filled once by the static constructor; flags and the privilege are stored as typed
			/// values and numeric settings as strings, so getters convert through ToString or
			/// Convert.ToBoolean.
			/// </summary>
			public static readonly Dictionary<string, object> DefaultValues;

			public static System.Collections.IEnumerable Keys
			{
				get { return DefaultValues.Keys; }
			}

			static SupportedKeys()
			{
				DefaultValues = new Dictionary<string, object>();
				DefaultValues.Add(DataSource, string.Empty);
				DefaultValues.Add(UserId, string.Empty);
				DefaultValues.Add(Password, string.Empty);
				DefaultValues.Add(PersistSecurityInfo, true);
				DefaultValues.Add(ConnectTimeout, "15");
				DefaultValues.Add(ConnectionLifetime, "0");
				DefaultValues.Add(Pooling, false);
				DefaultValues.Add(Enlist, false);
				DefaultValues.Add(MaxPoolSize, "100");
				DefaultValues.Add(MinPoolSize, "0");

				DefaultValues.Add(DbaPrivilege, OracleDBAPrivileg.Default);
				DefaultValues.Add(DecrPoolSize, "1");
				DefaultValues.Add(IncrPoolSize, "5");
			}
		}

		#region Fields

		/// <summary>
		/// Single store for every setting; the wrapper properties read and write it by key name.
		/// </summary>
		private readonly DbConnectionStringBuilder _connStrBuilder =
			new DbConnectionStringBuilder();

		#endregion

		#region Ctors

		public OracleConnectionStringBuilder()
		{
			Initialize();
		}

		/// <summary>
		/// A null or empty string skips initialisation and leaves the store empty, so every getter
		/// returns the value from DefaultValues.
		/// </summary>
		public OracleConnectionStringBuilder(string connString)
		{
			if (!string.IsNullOrEmpty(connString))
				Initialize(connString);
		}

		#endregion

		#region Initializiers

		private void Initialize()
		{
			AdvanceDataSource = false;
			FillDefaultValues();
		}

		private void Initialize(string connString)
		{
			AdvanceDataSource = false;
			// A string with no ';' after its first character is treated as encrypted; e.g. 'Data
			// Source=x;User ID=y' has ';' at index 13 and is parsed as is.
			if (IsCrypted(connString))
				connString = Crypter.Decrypt(connString);

			try
			{
				_connStrBuilder.Clear();
				_connStrBuilder.ConnectionString = connString;

				var keysNotToRemove = new List<string>();
				var actualKeys = new List<string>();

				keysNotToRemove.AddRange(SupportedKeys.DefaultValues.Keys);
				actualKeys.AddRange(_connStrBuilder.Keys as IEnumerable<string>);

				// The builder matches keys without regard to case, so removing and re-adding
				// stores each supported key present under the spelling from SupportedKeys with its
				// parsed value, e.g. a key written 'user id' ends up as 'User ID'.
				foreach (var key in keysNotToRemove)
				{
					if (_connStrBuilder.ContainsKey(key))
					{
						var oldKeyValue = _connStrBuilder[key];
						_connStrBuilder.Remove(key);
						_connStrBuilder.Add(key, oldKeyValue);
					}
				}

				// Supported keys missing from the text get their defaults, so after this loop
				// every key in DefaultValues is present, DBA Privilege included.
				foreach (var key in keysNotToRemove)
				{
					if (!_connStrBuilder.ContainsKey(key))
						_connStrBuilder.Add(key, SupportedKeys.DefaultValues[key]);
				}

				// An Oracle descriptor such as '(DESCRIPTION=(ADDRESS=...))' in Data Source marks
				// the source as advanced; a plain alias leaves the flag false.
				if (_connStrBuilder.ContainsKey("Data Source"))
				{
					string dataSource = _connStrBuilder["Data Source"].ToString();
					if (dataSource.ToUpperInvariant().IndexOf("(DESCRIPTION=") > -1)
					{
						AdvanceDataSource = true;
					}
				}
			}
			catch (ArgumentException argEx)
			{
				// Reached when the standard parser rejects the text: the store is reset to
				// defaults, supported pairs are copied from a plain split, and the password is
				// then put back to its default, so a password read on this path is not kept.
				ApplicationContext.Log.Error(GetType(), argEx, Strings_Controls.Msg_Error_IncorrectConnectionString);
				_connStrBuilder.Clear();
				FillDefaultValues();
				TryParsingBySplitOp(connString);
				SetConnPropertyValue("Password", SupportedKeys.DefaultValues["Password"]);
			}
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Returns the stored value, or the default when the key is absent; a name outside
		/// DefaultValues throws KeyNotFoundException from the dictionary.
		/// </summary>
		private object GetConnPropertyValue(string name)
		{
			if (_connStrBuilder.ContainsKey(name))
				return _connStrBuilder[name];
			else
			{
				return SupportedKeys.DefaultValues[name];
			}
		}

		/// <summary>
		/// Add on DbConnectionStringBuilder overwrites an existing key, so this acts as a setter; a
		/// null name is ignored, and a NotSupportedException is logged rather than rethrown.
		/// </summary>
		private void SetConnPropertyValue(string name, object value)
		{
			try
			{
				if (name != null)
					_connStrBuilder.Add(name, value);

			}
			catch (NotSupportedException nsEx)
			{
				ApplicationContext.Log.Error(GetType(), nsEx, null);
			}
		}


		/// <summary>
		/// Writes every default into the store and reports a failing key as
		/// InvalidConnectionStringParameterException; with DBA Privilege dropped afterwards, its
		/// getter falls back to the default entry.
		/// </summary>
		private void FillDefaultValues()
		{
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
            _connStrBuilder.Remove("DBA Privilege"); // Oracle shall not fail getting connection for the DBA privilege
		}

		/// <summary>
		/// Keeps pairs whose trimmed key matches a supported key in any case, storing key and value
		/// trimmed; e.g. ' Pooling = true ;Foo=1' adds Pooling with 'true' and ignores Foo.
		/// </summary>
		private void TryParsingBySplitOp(string connString)
		{
			List<string> validKeys = SupportedKeys.Keys.Cast<string>().Select(key => key.ToLowerInvariant()).ToList();

			string[] keyValuePairs = connString.Split(';');
			foreach (string keyValuePair in keyValuePairs)
			{
				String[] split = keyValuePair.Split('=');
				if (split.GetValue(0).ToString().ToLowerInvariant().Trim().Length > 0 &&
					validKeys.Contains(split.GetValue(0).ToString().ToLowerInvariant().Trim()))
					_connStrBuilder.Add(split.GetValue(0).ToString().Trim(), split.GetValue(1).ToString().Trim());
			}
		}



		/// <summary>
		/// True when the string has no ';' or starts with one; the constructors never pass null or
		/// empty here.
		/// </summary>
		bool IsCrypted(string cryptedString)
		{
			return cryptedString.IndexOf(';') <= 0;

		}

		private string ConvertLocalHostToDnsName(string hostName)
		{
			// Converts localhost to dns name to make the connectionstring location transparent
			if ((hostName.ToLower() == "localhost") ||
				(hostName.ToLower() == "(local)") || (hostName.ToLower() == "local"))
			{
				return Dns.GetHostName();
			}
			else
			return hostName;
		}
		#endregion

		#region Wrapper property accessors

		public string ConnectionLifetime
		{
			get { return GetConnPropertyValue(SupportedKeys.ConnectionLifetime).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.ConnectionLifetime, value); }
		}

		public string ConnectTimeout
		{
			get { return GetConnPropertyValue(SupportedKeys.ConnectTimeout).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.ConnectTimeout, value); }
		}

		public string DataSource
		{
			get
			{
				// Reads replace local host aliases, but the stored text stays as written.
				return ConvertLocalHostToDnsName(GetConnPropertyValue(SupportedKeys.DataSource).ToString());
			}
			set
			{
				// Every assignment recomputes AdvanceDataSource from the new text, matching the
				// descriptor marker in any case.
				AdvanceDataSource = value.ToUpperInvariant().IndexOf("(DESCRIPTION=") > -1;
				SetConnPropertyValue(SupportedKeys.DataSource, value);
			}
		}

		public bool Enlist
		{
			get { return Convert.ToBoolean(GetConnPropertyValue(SupportedKeys.Enlist)); }
			set { SetConnPropertyValue(SupportedKeys.Enlist, value); }
		}

		public bool PersistSecurityInfo
		{
			get { return Convert.ToBoolean(GetConnPropertyValue(SupportedKeys.PersistSecurityInfo)); }
			set { SetConnPropertyValue(SupportedKeys.PersistSecurityInfo, value); }
		}

		public bool Pooling
		{
			get { return Convert.ToBoolean(GetConnPropertyValue(SupportedKeys.Pooling)); }
			set { SetConnPropertyValue(SupportedKeys.Pooling, value); }
		}

		public string MaxPoolSize
		{
			get { return GetConnPropertyValue(SupportedKeys.MaxPoolSize).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.MaxPoolSize, value); }
		}

		public string MinPoolSize
		{
			get { return GetConnPropertyValue(SupportedKeys.MinPoolSize).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.MinPoolSize, value); }
		}

		public string Password
		{
			get { return GetConnPropertyValue(SupportedKeys.Password).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.Password, value); }
		}

		public string UserId
		{
			get { return GetConnPropertyValue(SupportedKeys.UserId).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.UserId, value); }
		}

		/// <summary>
		/// Members of the interface that this builder does not support throw MemberAccessException
		/// on both get and set.
		/// </summary>
		public bool ConnectionReset
		{
			get { throw new MemberAccessException(); }
			set { throw new MemberAccessException(); }
		}

		public bool Encrypt
		{
			get { throw new MemberAccessException(); }
			set { throw new MemberAccessException(); }
		}

		public string InitialCatalog
		{
			get { throw new MemberAccessException(); }
			set { throw new MemberAccessException(); }
		}

		public string IntegratedSecurity
		{
			get { throw new MemberAccessException(); }
			set { throw new MemberAccessException(); }
		}

		public OracleDBAPrivileg DbaPrivilege
		{
			// The stored value may be the enum itself or parsed text, so it is round-tripped
			// through its name; when the key was removed, OracleDBAPrivileg.Default from the
			// defaults is used.
			get { return (OracleDBAPrivileg)Enum.Parse(typeof(OracleDBAPrivileg), GetConnPropertyValue(SupportedKeys.DbaPrivilege).ToString()); }
			set { SetConnPropertyValue(SupportedKeys.DbaPrivilege, value); }
		}

		public string DecrPoolSize
		{
			get { return GetConnPropertyValue(SupportedKeys.DecrPoolSize).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.DecrPoolSize, value); }
		}

		public string IncrPoolSize
		{
			get { return GetConnPropertyValue(SupportedKeys.IncrPoolSize).ToString(); }
			set { SetConnPropertyValue(SupportedKeys.IncrPoolSize, value); }
		}


		/// <summary>
		/// Set only by Initialize and the DataSource setter; the empty constructor path leaves it
		/// false.
		/// </summary>
		public bool AdvanceDataSource { get; set; }

		/// <summary>
		/// Returns null unless Data Source holds a descriptor; the text passes through the
		/// DataSource getter, with its alias replacement, first.
		/// </summary>
		public OracleNetServiceDescription GetOracleNetServiceDescription()
		{
			if (AdvanceDataSource)
				return OracleNetServiceNameLoader.GetOracleNetServiceDescription(DataSource);
			return null;
		}
		#endregion

		#region Methods

		public object GetDatabase(string name, string description, bool primary, bool activated)
		{
			IRepositoryDatabase database;
			// The stored connection string is passed with its password included, under the
			// Oracle9i provider type.
			database = ConfigurationFactory.CreateDatabase(name, AlnoLix.Tools.Configuration.DatabaseProviderType.Oracle9i,ToString(true));
			database.Description = description;
			return database;
		}

		public override string ToString()
		{
			// Leaves the password out by default.
			return ToString(false);
		}

		/// <summary>
		/// Temporarily alters the store to render the string, then restores the password and Data
		/// Source; assigning null to a key removes it from a DbConnectionStringBuilder, which is
		/// how the password is left out.
		/// </summary>
		public string ToString(bool withPassword)
		{
			object pwValue = null;
			object dsValue = null;
			bool injectPassword = false;

			if (_connStrBuilder.ContainsKey(SupportedKeys.Password) && !withPassword)
			{
				pwValue = _connStrBuilder[SupportedKeys.Password];
				_connStrBuilder[SupportedKeys.Password] = null;
				injectPassword = true;
			}

			if (_connStrBuilder.ContainsKey(SupportedKeys.DataSource))
			{
				dsValue = _connStrBuilder[SupportedKeys.DataSource];
				_connStrBuilder[SupportedKeys.DataSource] = ConvertLocalHostToDnsName(dsValue.ToString());
			}

			// A DBA Privilege equal to 'default' in any case is removed and not restored, so later
			// DbaPrivilege reads fall back to the default entry.
			if (_connStrBuilder.ContainsKey(SupportedKeys.DbaPrivilege) && _connStrBuilder[SupportedKeys.DbaPrivilege].ToString().ToLowerInvariant() == "default")
				_connStrBuilder.Remove(SupportedKeys.DbaPrivilege);

			// E.g. Data Source=localhost and Password=p with withPassword false renders Data
			// Source as the machine name and no Password entry.
			var result = _connStrBuilder.ConnectionString;

			if (injectPassword)
			{
				_connStrBuilder[SupportedKeys.Password] = pwValue;
			}
			if (_connStrBuilder.ContainsKey(SupportedKeys.DataSource))
				_connStrBuilder[SupportedKeys.DataSource] = dsValue;

			return result;
		}

		#endregion
	}
}
