using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
	/// <summary>
	/// Abstract base class for the SSO provider settings.
	/// </summary>
	internal abstract class SsoConfiguration
	{
		#region Private helper class

		/// <summary>
		/// Helper class for property descriptions.
		/// </summary>
		private class PropertyDescriptor
		{
			#region Properties

			/// <summary>
		  /// Gets or sets the name.
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// Gets or sets the type.
			/// </summary>
			public Type Type { get; set; }
			/// <summary>
			/// Gets or sets a value indicating whether the property should be crypted in the LDAP Core.
			/// </summary>
			public bool Crypted { get; set; }
			/// <summary>
			/// Gets or sets the getter.
			/// </summary>
			public Func<object> Getter {get; set;}
			/// <summary>
			/// Gets or sets the setter.
			/// </summary>
			public Action<string> Setter{ get; set;}

			#endregion
		}

		#endregion
		
		#region Constant

		/// <summary>
		/// Saved layout, one line per entry: "ProviderConfiguration=&lt;provider&gt;\n" followed by
		/// "Name=value\n", or "Name#=&lt;encrypted&gt;\n" for encrypted values.
		/// </summary>
		private const char Delimiter = '=';
		private const char Separator = '\n';
		private const char CryptPrefix = '#';
		private const string Header = "ProviderConfiguration=";

		#endregion

		#region Private fields

		/// <summary>
		/// Container for the properties.
		/// </summary>
		private readonly Dictionary<string, PropertyDescriptor> _properties;

		#endregion

		#region Protected constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SsoConfiguration"/> class.
		/// </summary>
		/// <param name="providerType">Type of the provider.</param>
		protected SsoConfiguration(SsoDefinition.Provider providerType, ISsoCryptography cryptographyService)
			: this(providerType.ToString(), cryptographyService)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SsoConfiguration"/> class.
		/// </summary>
		/// <param name="providerType">Type of the provider.</param>
		/// <param name="cryptographyService">Service of the Cryptography for the seiralize and deserialize settings</param>
		protected SsoConfiguration(string providerType, ISsoCryptography cryptographyService)
		{
			Provider = providerType;
			Cryptography = cryptographyService;
			// Property names are matched case-insensitively. Registering the same name twice
			// throws, because Dictionary.Add rejects duplicate keys.
			_properties = new Dictionary<string, PropertyDescriptor>(StringComparer.CurrentCultureIgnoreCase);
			// Every configuration carries this base property, so derived classes must not register
			// "ShowUsersOfGroup" again.
			RegisterProperty("ShowUsersOfGroup", typeof(bool), false,
				() => ShowUsersOfGroup,
				v => ShowUsersOfGroup = bool.Parse(v));
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the <see cref="bool"/> value indicating whether the group users are shown if a group is 
		/// is passed to the <see cref="ISsoProvider.ShowUserList"/> method.
		/// </summary>
		public bool ShowUsersOfGroup { get; set; }

		/// <summary>
		/// Gets the provider specific configuration definition.
		/// </summary>
		public IEnumerable<Tuple<string, Type>> Definition
		{
			get { return _properties.Select(property => new Tuple<string, Type>(property.Value.Name, property.Value.Type)); }
		}

		#endregion

		#region Public methods

		public bool Load(string config)
		{
			// An empty or null configuration counts as success and keeps the current defaults.
			if (string.IsNullOrEmpty(config))
				return true;
			// Text without the header goes to LoadOld; the base version of LoadOld always rejects
			// it.
			if (!config.StartsWith(Header))
			{
				if (!LoadOld(config))
				{
					Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
					return false;
				}
				return true;
			}

			// RemoveEmptyEntries drops blank lines, including the one left by the trailing
			// separator that Save writes.
			var properties = new List<string>(config.Split(new[] {Separator}, StringSplitOptions.RemoveEmptyEntries));
			// The header line and at least one property line are required.
			if (properties.Count < 2)
			{
				Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
				return false;
			}
			var pHeader = properties[0];
			if (!pHeader.StartsWith(Header))
			{
				Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
				return false;
			}
			var provider = pHeader.Substring(Header.Length);
			if (provider != Provider)
			{
				Log.Singleton.WriteError(LogId.Initialize, "Configuration does not belong to this provider.");
				return false;
			}
			// The header line passes this check too, because it contains '=' after its name.
			// Requiring the delimiter at an index above zero means every name is non-empty, so the
			// character read at index-1 below always exists.
			if (!properties.All(p => p.IndexOf(Delimiter) > 0))
			{
				Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
				return false;
			}

			// The header line is also processed here, but its name, "ProviderConfiguration",
			// normally matches no registered property and is skipped.
			foreach (var setting in properties)
			{
				var index = setting.IndexOf(Delimiter);
				// '#' just before '=' marks an encrypted value, so a property name must not end in
				// '#'.
				var isCrypted = setting[index - 1] == CryptPrefix;

				var name = setting.Substring(0, isCrypted ? index - 1 : index);
				// The value is everything after the first '=', so values may themselves contain
				// '='. A value containing '\n' would break the line format.
				var value = isCrypted ? Cryptography.Decrypt(setting.Substring(index + 1)) : setting.Substring(index + 1);

				// Unknown names are ignored, so older or newer configurations still load. A setter
				// that fails to parse, such as bool.Parse, throws out of Load instead of returning
				// false.
				if (_properties.TryGetValue(name, out PropertyDescriptor p))
					p.Setter(value);
			}

			return true;
		}

		public string Save(bool old)
		{
			if (old)
			{
				// The old format is used only when SaveOld returns text; a null or empty result
				// falls through to the new format.
				var config = SaveOld();
				if (!string.IsNullOrEmpty(config))
					return config;
			}

			var newconfig = new StringBuilder();
			newconfig.AppendFormat("{0}{1}{2}", Header, Provider, Separator);
			foreach (var property in _properties.Values)
			{
				var value = property.Getter();
				// Encrypted values have a null getter result turned into an empty string before
				// encryption, so a null value comes back as an empty string after loading.
				if (property.Crypted)
					newconfig.AppendFormat("{0}{1}{2}{3}{4}", property.Name, CryptPrefix, Delimiter,
						Cryptography.Encrypt(value != null ? value.ToString() : string.Empty), Separator);
				else
					newconfig.AppendFormat("{0}{1}{2}{3}", property.Name, Delimiter, value ?? string.Empty, Separator);
			}

			return newconfig.ToString();
		}

		public void SetValues(List<Tuple<string, string>> values)
		{
			foreach (var v in values)
			{
				// Names are matched case-insensitively, as in Load, and unknown names are silently
				// ignored.
				if (_properties.TryGetValue(v.Item1, out PropertyDescriptor p))
					p.Setter(v.Item2);
			}
		}

		#endregion

		#region Private abstract methods

		/// <summary>
		/// Gets the provider type.
		/// </summary>
		protected string Provider { get; private set; }
	
		/// <summary>
		/// Gets the service for cryptography of properties
		/// </summary>
		protected ISsoCryptography Cryptography { get; private set; }

		/// <summary>
		/// Loads the provider specific configuration string.
		/// </summary>
		/// <param name="config">The provider specific configuration string.</param>
		/// <returns><c>True</c> if old configuration string was read, otherwise <c>false</c>.</returns>
		protected virtual bool LoadOld(string config)
		{
			return false;
		}

		/// <summary>
		/// Saves the current configuration as a old one.
		/// </summary>
		/// <returns>The zero or old configuration string.</returns>
		protected virtual string SaveOld()
		{
			return null;
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Registers a property by setting its name and getter- and setter-access.
		/// </summary>
		/// <param name="name">Name of the property.</param>
		/// <param name="type">The type.</param>
		/// <param name="crypted">if set to <c>true</c> [crypted].</param>
		/// <param name="getter">Delegate for getting the value.</param>
		/// <param name="setter">Delegate for settting the value.</param>
		protected void RegisterProperty(string name, Type type, bool crypted, Func<object> getter, Action<string> setter)
		{
			// Entries are written out by Save in the dictionary's enumeration order.
			_properties.Add(name, new PropertyDescriptor {Name = name, Type = type, Crypted = crypted, Getter = getter, Setter = setter});
		}

		#endregion
	}
}
