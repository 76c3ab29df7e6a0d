/*
 * Keeps a provider's settings as named properties and converts them to and from one text block.
 * Each property is registered with a type, an encryption flag and getter and setter delegates.
 * Save writes a header line naming the provider, then one name=value line per property; encrypted
 * values go through the cryptography service and get a '#' after their name. Load checks the
 * header and provider, then feeds each known line to its setter. Text without the header goes to
 * LoadOld, which subclasses can override to read another format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalneZa.Repository.SsoApi;
using static ZalneZa.Repository.Sso.SsoDefinition;

namespace ZalneZa.Repository.SsoProvider
{
    internal abstract class SsoConfiguration
    {
        /// <summary>
        /// Binds a setting name to the delegates that read its current value and parse text back
        /// into it.
        /// </summary>
        private class PropertyDescriptor
        {
            public string Name { get; set; }
            public Type Type { get; set; }
            public bool Crypted { get; set; }
            public Func<object> Getter { get; set; }
            public Action<string> Setter { get; set; }
        }

        /// <summary>
        /// carachter separator for the properties
        /// </summary>
        private const char Delimiter = '=';
        /// <summary>
        /// Each line ends with this separator, so a stored value must not contain it, or Load would
        /// split that value into separate entries.
        /// </summary>
        private const char Separator = '\n';
        /// <summary>
        /// Placed directly before the delimiter, as in "Name#=cipher", to mark a value that Load
        /// must decrypt.
        /// </summary>
        private const char CryptPrefix = '#';
        private const string Header = "ProviderConfiguration=";

        /// <summary>
        /// adds the specified providertype to the configuration property 'Provider'
        /// </summary>
        /// <param name="providerType"></param>
        /// <param name="cryptographyService"></param>
        protected SsoConfiguration(Provider providerType, ISsoCryptography cryptographyService) : this(providerType.ToString(), cryptographyService) { }

        /// <summary>
        /// adds the specified providertype to the configuration property 'Provider'
        /// </summary>
        /// <param name="providerType"></param>
        /// <param name="cryptographyService"></param>
        protected SsoConfiguration(string providerType, ISsoCryptography cryptographyService)
        {
            Provider = providerType;
            Cryptography = cryptographyService;
            // Names are matched ignoring case under the current culture, so "showusersofgroup" in
            // stored text still reaches the ShowUsersOfGroup setter.
            _properties = new Dictionary<string, PropertyDescriptor>(StringComparer.CurrentCultureIgnoreCase);

            // bool.Parse accepts the "True" and "False" that Save writes through bool.ToString, in
            // any letter case. Any other text throws out of Load.
            RegisterProperty("ShowUsersOfGroup", typeof(bool), false,
                () => { return ShowUsersOfGroup; },
                (string value) => { ShowUsersOfGroup = bool.Parse(value); }
                );
        }

        /// <summary>
        /// contains all the properties which participate in configuration with their types and default values
        /// </summary>
        private Dictionary<string, PropertyDescriptor> _properties;

        protected string Provider
        {
            get;
            private set;
        }

        protected ISsoCryptography Cryptography
        {
            get;
            private set;
        }

        public bool ShowUsersOfGroup { get; set; }

        /// <summary>
        /// Evaluated on each enumeration, so it lists the properties registered at that moment.
        /// </summary>
        public IEnumerable<Tuple<string, Type>> Definition
        {
            get
            {
                return _properties.Select(property => new Tuple<string, Type>(property.Value.Name, property.Value.Type));
            }
        }

        /// <summary>
        /// parses the configuration and puts all the properties with their types to the property list. each type has a default value!
        /// </summary>
        /// <param name="config">the configuration with all the configuration data in the form like "Sso_Timeout=5\nSso_ProviderState=00000000-0000-0000-0000-000000000000".</param>
        /// <returns>true if the configuration was parsed succesful, otherwise false</returns>
        public bool Load(string config)
        {
            if (string.IsNullOrEmpty(config))
                return true;

            // no new configuration?
            if (!config.StartsWith(Header))
            {
                // old configuration string?
                if (!LoadOld(config))
                {
                    Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
                    return false;
                }
                else
                {
                    return true;
                }
            }

            // Drops empty lines, including the one after the trailing separator that Save writes;
            // at least the header and one property line must remain.
            List<string> properties = new List<string>(config.Split(new char[] { Separator }, StringSplitOptions.RemoveEmptyEntries));

            if (properties.Count < 2)
            {
                Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
                return false;
            }

            string headerProvider = properties[0];
            if (!headerProvider.StartsWith(Header))
            {
                Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
                return false;
            }

            string provider = headerProvider.Substring(Header.Length);
            if (provider != Provider)
            {
                Log.Singleton.WriteError(LogId.Initialize, "Configuration does not belong to this provider.");
                return false;
            }

            // Every line needs a '=' after its first character, so a line with an empty name fails
            // the whole load; the header line passes because it contains one too.
            if (!properties.All(p => p.IndexOf(Delimiter) > 0))
            {
                Log.Singleton.WriteError(LogId.Initialize, "Invalid configuration.");
                return false;
            }

            int pos;
            bool crypted;
            string name, value;
            PropertyDescriptor property;
            // The header line also goes through this loop but is ignored unless a property named
            // ProviderConfiguration is registered. Only the first '=' splits, so values may
            // contain '='. Example: "Pwd#=abc" gives pos 4, crypted true, name "Pwd", and
            // decrypted "abc" as the value. Unregistered names are skipped.
            foreach (string property0 in properties)
            {
                // format: "Sso_Timeout=5"
                pos = property0.IndexOf(Delimiter);

                crypted = property0[pos - 1] == CryptPrefix;
                name = property0.Substring(0, crypted ? pos - 1 : pos);
                value = crypted ? Cryptography.Decrypt(property0.Substring(pos + 1)) : property0.Substring(pos + 1);

                if (_properties.TryGetValue(name, out property))
                {
                    property.Setter(value);
                }
            }

            return true;
        }

        /// <summary>
        /// puts all the configuration properties to a single string in the form like "<property>=<value>\n" for all properties
        /// </summary>
        /// <returns></returns>
        public string Save(bool old)
        {
            // With old set, the text from SaveOld is returned when a subclass supplies it; a null
            // or empty result falls through to the current format.
            if (old)
            {
                string oldConfig = SaveOld();
                if (!string.IsNullOrEmpty(oldConfig))
                    return oldConfig;
            }

            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}{1}{2}", Header, Provider, Separator);

            object value;
            // Lines follow the dictionary's enumeration order, which Load does not depend on. A
            // null value is written as an empty string, and for encrypted properties that empty
            // string is itself encrypted.
            foreach (PropertyDescriptor property in _properties.Values)
            {
                value = property.Getter();

                if (property.Crypted)
                {
                    sb.AppendFormat("{0}{1}{2}{3}{4}", property.Name, CryptPrefix, Delimiter, Cryptography.Encrypt(value != null ? value.ToString() : string.Empty), Separator);
                }
                else
                {
                    sb.AppendFormat("{0}{1}{2}{3}", property.Name, Delimiter, value ?? string.Empty, Separator);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Applies name and text pairs through the same setters Load uses and skips unknown names;
        /// values are not decrypted here.
        /// </summary>
        public void SetValues(List<Tuple<string, string>> values)
        {
            PropertyDescriptor property;
            foreach (var value in values)
            {
                if (_properties.TryGetValue(value.Item1, out property))
                {
                    property.Setter(value.Item2);
                }
            }
        }

        protected virtual bool LoadOld(string config)
        {
            return false;
        }

        protected virtual string SaveOld()
        {
            return null;
        }

        protected void RegisterProperty(string name, Type type, bool crypted, Func<object> getter, Action<string> setter)
        {
            // Dictionary.Add throws ArgumentException when the name is already registered in any
            // letter case, which includes ShowUsersOfGroup from the base constructor.
            _properties.Add(name, new PropertyDescriptor() { Name = name, Type = type, Crypted = crypted, Getter = getter, Setter = setter });
        }
    }
}
