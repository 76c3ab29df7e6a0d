using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.SsoApi.Provider
{
	/// <summary>
	/// Implements a simple key-value store to store provider-specific configuration data.
	/// </summary>
	/// <remarks>
	///   <para>
	///     This type is intended to be inherited and extended with strongly-typed
	///     properties for various configuration options the provider requires.
	///   </para>
	///   <para>
	///     Each provider has its own way of storing configuration data. To simplify
	///     the process, this class acts as abstraction. When initializing the
	///     configuration object, the associated provider calls <see cref="Load(string)" />
	///     with a serialized state of the configuration object (it does not have to be
	///     a string, it may as well be XML, JSON, CSV, or any other form. When the
	///     state should be saved, the provider calls <see cref="Save(Version)" /> to
	///     get the serialized state of the configuration.
	///   </para>
	///   <para>
	///     Inherit from this type and provide custom properties to store additional
	///     configuration settings. The type must also provide a parameterless
	///     constructor. It should be sealed if you don't expect that this type will
	///     be inherited by another type.
	///   </para>
	/// </remarks>
	public abstract class SsoConfiguration
	{
		/// <summary>
		/// Stores the registered configuration properties as key-value pairs.
		/// </summary>
		/// <remarks>
		/// The name of the configuration is used as a key to distinguish the
		/// individual configuration properties. The property descriptor provides
		/// access to the type the configuration value is (to simplify the UI
		/// generation) and also provides accessors to the value.
		/// </remarks>
		private readonly Dictionary<string, PropertyDescriptor> _properties;

		/// <summary>
		/// Stores a reference to the associated provider.
		/// </summary>
		/// <remarks>
		/// Actual providers inheriting from this type should take advantage of
		/// the fact that providers can be inherited. The provider instances are
		/// singletons, meaning that only one exists per provider type (it does
		/// not exist until the type is used though).
		/// </remarks>
		protected SsoProviderDefinition Provider { get; private set; }

		/// <summary>
		/// Stores the provider for this configuration.
		/// </summary>
		/// <param name="provider"></param>
		protected SsoConfiguration(SsoProviderDefinition provider)
		{
			ArgumentValidator.IsNotNull("provider", provider);

			Provider = provider;
			// Property names match case-insensitively under the current culture, so "Host" and
			// "host" collide and a second RegisterProperty with either throws.
			_properties = new Dictionary<string, PropertyDescriptor>(StringComparer.CurrentCultureIgnoreCase);

			// Every configuration carries this property; Boolean.Parse throws on anything but
			// "true" or "false", so a bad stored value fails Load.
			RegisterProperty("ShowUsersOfGroup", typeof(bool), false, () => ShowUsersOfGroup, value => ShowUsersOfGroup = Boolean.Parse(value));
		}

		public bool ShowUsersOfGroup { get; set; }

		/// <summary>
		/// Gets the definition of the individual configuration properties as an
		/// enumeration of name-type tuples.
		/// </summary>
		public IEnumerable<Tuple<string, Type>> Definition
		{
			get
			{
				// Order follows the dictionary's enumeration order, which is not guaranteed to be
				// registration order.
				return _properties
					.Select(property => new Tuple<string, Type>(property.Value.Name, property.Value.Type));
			}
		}

		#region Load / Save

		/// <summary>
		/// Gets the version of the stored configuration.
		/// </summary>
		/// <remarks>
		/// Configurations that do not store a version are treated as version 1.
		/// </remarks>
		protected int Version { get; set; }

		/// <summary>
		/// Called by the provider when it needs to configure this configuration.
		/// </summary>
		/// <remarks>
		/// Inheriting types MAY contain logic to setup a default configuration,
		/// which is used when there is no stored configuration yet.
		/// 
		/// Inheriting types MAY contain logic that is executed after succesfully
		/// loading the configuration.
		/// </remarks>
		/// <param name="config"></param>
		public void Load(string config)
		{
			// Null or empty input means nothing is stored yet, so only defaults are applied and
			// Version is left untouched.
			if (string.IsNullOrEmpty(config))
			{
				SetDefaults();
				return;
			}

			// Check whether this is a new configuration type or an old one

			if (!config.StartsWith(Header))
			{
				// Anything without the header is handed to the subclass; the bool returned by
				// LoadOld is ignored, so an unreadable old config loads silently as nothing.
				LoadOld(config);
				return;
			}

			// Process the configuration, which is stored a conf file

			List<string> lines = new List<string>(config.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries));
			// At least the header and one more line are needed, because the next step reads
			// lines[0] after removing the header.
			if (lines.Count < 2)
			{
				throw new SsoProviderConfigurationException(GetType(), Provider.Type, "Missing required header.");
			}

			// Check the header (must be according to the specification)
			string tmp = lines[0];
			if (!tmp.StartsWith(Header))
			{
				throw new SsoProviderConfigurationException(GetType(), Provider.Type, "Mising required header.");
			}
			string foundProvider = tmp.Substring(Header.Length);
			// The name after the header must equal the provider type name exactly, case included,
			// e.g. "ProviderConfiguration=LdapProvider".
			if (foundProvider != Provider.Type.Name)
			{
				throw new SsoProviderConfigurationException(GetType(), Provider.Type, "Configuration does not belong to this provider.");
			}
			lines.RemoveAt(0);

			// Check the version, if it is stored

			Version = 1;

			tmp = lines[0];
			if (tmp.StartsWith(VersionProperty))
			{
				int version;
				// Skips the name plus one character for the delimiter, so "Version=3" gives 3; any
				// line starting with "Version", even an unrelated property name, is taken as the
				// version line.
				if (!int.TryParse(tmp.Substring(VersionProperty.Length + 1), out version))
				{
					throw new SsoProviderConfigurationException(GetType(), Provider.Type, "Configuration does not belong to this provider.");
				}
				Version = version;
				lines.RemoveAt(0);
			}

			// Validate all the lines

			if (!lines.All(p => p.IndexOf(Delimiter) > 0))
			{
				throw new SsoProviderConfigurationException(GetType(), Provider.Type, "Unexpected property format.");
			}

			// Split the properties apart and load them

			foreach (var line in lines)
			{
				// Line is in form Name=Value|HexaValue
				int pos = line.IndexOf(Delimiter);
				// A '#' just before '=' marks an encrypted value, e.g. "Password#=..." gives key
				// "Password" and the decrypted rest.
				bool isCrypted = line[pos - 1] == CryptPrefix;
				string key = line.Substring(0, isCrypted ? pos - 1 : pos);
				// Only the first '=' splits, so values may themselves contain '='; a value
				// containing '\n' cannot survive the round trip since lines are split on it.
				string value = isCrypted ? Cryptography.Decrypt(line.Substring(pos + 1)) : line.Substring(pos + 1);

				PropertyDescriptor d;
				if (_properties.TryGetValue(key, out d))
					d.Setter(value);
				else
					HandleObsoleteProperty(key, value);
			}
		}

		/// <summary>
		/// Gets the stored configuration of this configuration.
		/// </summary>
		/// <param name="interfaceVersion">The version of the interface that requires the configuration.</param>
		/// <returns>The serialized configuration.</returns>
		public string Save(Version interfaceVersion)
		{
			// Early exit in case we support old interface
			if (interfaceVersion <= OldConfigurationLastVersion)
			{
				// Old interfaces get the old format only if the subclass produces one; null or
				// empty falls through to the new format.
				var res = SaveOld();
				if (!string.IsNullOrEmpty(res))
				{
					return res;
				}
			}

			StringBuilder sb = new StringBuilder();

			// Header and version are always written first, matching the order Load expects.
			sb.AppendFormat("{0}{1}{2}", Header, Provider.Type.Name, Separator);

			// Save the version
			sb.AppendFormat("{0}{1}{2}{3}", VersionProperty, Delimiter, Version, Separator);

			#region Propertise from the child

			foreach (PropertyDescriptor d in _properties.Values)
			{
				object value = d.Getter();
				if (d.Crypted)
				{
					// encrypt the value
					sb.AppendFormat("{0}{1}{2}{3}{4}", 
						d.Name, 
						CryptPrefix, 
						Delimiter, 
						Cryptography.Encrypt(value != null ? value.ToString() : string.Empty), 
						Separator);
				}
				else
				{
					sb.AppendFormat("{0}{1}{2}{3}", 
						d.Name, 
						Delimiter, 
						value ?? string.Empty, 
						Separator);
				}

			}

			#endregion

			return sb.ToString();
		}

		#endregion

		#region GetValues / SetValues

		/// <summary>
		/// Values are returned as plain text, including properties marked as crypted.
		/// </summary>
		public List<Tuple<string, string>> GetValues()
		{
			var res = new List<Tuple<string, string>>();
			foreach (PropertyDescriptor property in _properties.Values)
			{
				var value = property.Getter();
				res.Add(new Tuple<string, string>(property.Name, value != null ? value.ToString() : string.Empty));
			}
			return res;
		}

		public void SetValues(List<Tuple<string, string>> values)
		{
			// Unknown names are ignored; setter parse errors propagate to the caller.
			foreach (var value in values)
			{
				PropertyDescriptor descriptor;
				if (_properties.TryGetValue(value.Item1, out descriptor))
				{
					descriptor.Setter(value.Item2);
				}
			}
		}

		#endregion

		#region Inheritance

		private class PropertyDescriptor
		{
			public string Name { get; set; }
			public Type Type { get; set; }
			public bool Crypted { get; set; }
			public Func<object> Getter { get; set; }
			public Action<string> Setter { get; set; }
		}

		/// <summary>
		/// This virtual method is allows inheritors to specify default values
		/// of some configuration properties, if any is required.
		/// </summary>
		protected virtual void SetDefaults()
		{
		}

		/// <summary>
		/// This method is called to load old configurations. It should be
		/// implemented by inherited instances.
		/// </summary>
		/// <param name="config">The serialized confgiuration.</param>
		/// <returns>True if the config could be loaded, false otherwise.</returns>
		protected virtual bool LoadOld(string config)
		{
			return false;
		}

		/// <summary>
		/// This method is called to load deprecated properties.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		protected virtual void HandleObsoleteProperty(string name, string value)
		{

		}

		/// <summary>
		/// This method is called to save old configurations. It should be
		/// implemented by inherited instances.
		/// </summary>
		/// <returns>The serialized configuration.</returns>
		protected virtual string SaveOld()
		{
			return null;
		}

		/// <summary>
		/// Gets the version of the old configuration. Old configuration are
		/// not saved anymore, but support is still required for consumers that
		/// have not yet updated their code.
		/// </summary>
		protected abstract Version OldConfigurationLastVersion
		{
			get;
		}

		/// <summary>
		/// Registers a configuration property with its type and accessors.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="crypted"></param>
		/// <param name="getter"></param>
		/// <param name="setter"></param>
		protected void RegisterProperty(string name, Type type, bool crypted, Func<object> getter, Action<string> setter)
		{
			// Dictionary.Add throws on a duplicate name, including one differing only in case.
			_properties.Add(name,
				new PropertyDescriptor()
				{
					Name = name,
					Type = type,
					Crypted = crypted,
					Getter = getter,
					Setter = setter
				});
		}

		/// <summary>
		/// Registers a configuration property; one whose value is not to be described in plain text
		/// (noDescribe) is stored encrypted.
		/// </summary>
		protected void RegisterProperty(string name, Type type, Func<object> getter, Action<string> setter, bool noDescribe = false)
		{
			RegisterProperty(name, type, noDescribe, getter, setter);
		}

		#endregion

		#region Constants

		/// <summary>
		/// Stores the delimiter that separates name and value of each line.
		/// </summary>
		private const char Delimiter = '=';

		/// <summary>
		/// Stores the separator that separates all the lines.
		/// </summary>
		private const char Separator = '\n';

		/// <summary>
		/// Identifies that the following property was encrypted.
		/// </summary>
		private const char CryptPrefix = '#';

		/// <summary>
		/// Stores the required header that identifies a new-style configuration
		/// then serializing and deserializing a configuration.
		/// </summary>
		private const string Header = "ProviderConfiguration=";

		/// <summary>
		/// Store a property that identifies the configuration version.
		/// </summary>
		private const string VersionProperty = "Version";

		#endregion
	}
}
