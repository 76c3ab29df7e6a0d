using System.Diagnostics;

namespace ZalneZa.Common.CommandLine
{
	/// <summary>
	/// A class that represents a raw argument typed by a user. Models properties like: Name, Value and whether is
	/// long form or short form. Can also check whether an argument complies with all necessary rules.
	/// <para>
	/// Example: <c>-name="value"</c>
	/// </para>
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public class RawArgument
	{
		private string _name;

		private string _value;

		private bool _isShortName;

		private bool _isLongName;

		internal RawArgument(string rawArg, bool mustHavePrefix = true)
		{
			Parse(rawArg, mustHavePrefix);
		}

		/// <summary>
		/// Gets the name of the argument.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Gets the value of the argument.
		/// </summary>
		public string Value
		{
			get
			{
				return _value;
			}
		}

		/// <summary>
		/// Gets whether the arguments follows the short convention.
		/// Example: <c>-name="value"</c>
		/// </summary>
		public bool IsShortName
		{
			get
			{
				return _isShortName;
			}
		}

		/// <summary>
		/// Gets whether the arguments follows the long convention.
		/// Example: <c>--name="value"</c>
		/// </summary>
		public bool IsLongName
		{
			get
			{
				return _isLongName;
			}
		}

		/// <summary>
		/// Gets the validation status of the arguments. Checks for argument having either long or short forms.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return !string.IsNullOrWhiteSpace(_name) && ((_isLongName && !_isShortName) || (!_isLongName && _isShortName));
			}
		}

		private string DebuggerDisplay
		{
			get
			{
				return string.Format("{0}: {1}", GetType().Name, IsValid ? Build(_name, string.Empty, _value) : string.Empty);
			}
		}

		/// <summary>
		/// Indexes rawArg[0], and rawArg[1] after a dash, when present. A "/" or a single
		/// "-" marks a short name and "--" a long one. Without a prefix the name stays null unless
		/// mustHavePrefix is false.
		/// </summary>
		private void Parse(string rawArg, bool mustHavePrefix)
		{
			var nameStartIdx = 0;

			if (rawArg.Length > 0 && rawArg[0] == '/')
			{
				_isShortName = true;
				nameStartIdx = 1;
			}
			else if (rawArg.Length > 0 && rawArg[0] == '-')
			{
				if (rawArg.Length > 1 && rawArg[1] == '-')
				{
					_isLongName = true;
					nameStartIdx = 2;
				}
				else
				{
					_isShortName = true;
					nameStartIdx = 1;
				}
			}

			// With no prefix allowed, a bare word counts as a long-form name.
			if (!mustHavePrefix && nameStartIdx == 0)
			{
				_isLongName = true;
			}

			if (_isLongName || _isShortName)
			{
				var assignerIdx = rawArg.IndexOf('=');

				// Splits at the first '='. For "--a=b=c" the name is "a" and the value "b=c".
				if (assignerIdx > 0)
				{
					_name = rawArg.Substring(nameStartIdx, assignerIdx - nameStartIdx);
					_value = TreatQuotes(rawArg.Substring(assignerIdx + 1));
				}
				else
				{
					_name = rawArg.Substring(nameStartIdx);
					_value = string.Empty;
				}
			}
		}

		/// <summary>
		/// Strips one pair of matching outer quotes; for example "'x'" becomes "x", while "'x\"" is
		/// left as it is.
		/// </summary>
		private static string TreatQuotes(string value)
		{
			var len = value.Length;

			if (len >= 2)
			{
				char first = value[0], last = value[len - 1];

				if (first == last && (first == '"' || first == '\''))
				{
					value = value.Substring(1, len - 2);
				}
			}

			return value;
		}

		internal static RawArgument Create(string name, bool isLongName, string value = null)
		{
			var rawArgumentString = Build(name, isLongName ? Prefix.Long : Prefix.Short, value);

			return new RawArgument(rawArgumentString);
		}

		internal string ToLongNameString()
		{
			var str = IsValid ? Build(_name, Prefix.Long, _value) : string.Empty;

			return str;
		}

		private static string Build(string name, string prefix, string value)
		{
			// Both null and empty values leave out the "=" part, so "-n=" comes back as "-n".
			var valueComponent = value == null ? string.Empty : !string.IsNullOrEmpty(value) ? string.Format("={0}", value) : string.Empty;
			var statement = string.Format("{0}{1}{2}", prefix, name, valueComponent);

			return statement;
		}

		private static class Prefix
		{
			public const string None = "";

			public const string Short = "-";

			public const string Long = "--";
		}
	}
}
