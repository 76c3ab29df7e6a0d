/*
 * Holds a provider's named settings, each with a declared type and a string value. Lookup by name
 * ignores case and returns null for unknown names. Internal code adds settings and reads them back
 * as name-value pairs through GetValues. Each setting stores its value as a string and converts it
 * on access for booleans, integers and enums.
 */
namespace ZalneZa.Repository.Metadata.Administration
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Common.Extenders;

	public sealed class SsoProviderSettings : IEnumerable<SsoProviderSettings.SsoProviderSetting>
	{
		private List<SsoProviderSetting> _settings;

		internal SsoProviderSettings()
		{
			_settings = new List<SsoProviderSetting>();
		}

		public SsoProviderSetting this[string name]
		{
			// When names repeat, the first setting added wins.
			get { return _settings.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.InvariantCultureIgnoreCase)); }
		}

		public IEnumerator<SsoProviderSetting> GetEnumerator()
		{
			return _settings.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal void Add(string name, Type type)
		{
			_settings.Add(new SsoProviderSetting(name, type));
		}

		internal void Add(string name, Type type, string value)
		{
			_settings.Add(new SsoProviderSetting(name, type, value));
		}

		internal List<Tuple<string, string>> GetValues()
		{
			return _settings.Select(s => new Tuple<string, string>(s.Name, s.Value)).ToList();
		}

		public sealed class SsoProviderSetting
		{
			internal SsoProviderSetting(string name, Type type)
			{
				Name = name;
				Type = type;
			}

			internal SsoProviderSetting(string name, Type type, string value)
			{
				Name = name;
				Type = type;
				Value = value;
			}

			public string Name { get; private set; }

			public Type Type { get; private set; }

			public string Value { get; set; }

			public bool BoolValue
			{
				// bool.Parse throws on a null or unparsable Value, for example a setting added
				// without a value; IntValue behaves the same with int.Parse.
				get { return bool.Parse(Value); }
				set { Value = value.ToString(); }
			}

			public int IntValue
			{
				get { return int.Parse(Value); }
				set { Value = value.ToString(); }
			}

			public T GetEnumValue<T>() where T : struct
			{
				// Enum reads pass default(T) to SafeParse as the fallback value.
				return ZalneZa.Common.Extenders.StringExtender.SafeParse(Value, default(T));
			}

			public void SetEnumValue<T>(T value) where T : struct
			{
				Value = value.ToString();
			}

			public override string ToString()
			{
				return string.Format("{0} = {1}", Name, Value);
			}
		}
	}
}
