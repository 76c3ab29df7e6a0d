/*
 * Splits one command-line token into a prefix kind, a name and a value, and rebuilds tokens from
 * those parts. A "/" or a single "-" marks a short name, which must be one character long, and
 * "--" marks a long name. When mustHavePrefix is false, a bare token counts as long. Tokens that
 * break these rules keep a null name, and IsValid reports false for them.
 */
namespace ZalneZa.Common.Console
{
    using System.Diagnostics;

    /// <summary>
    ///     Represents a single command-line argument split into its name and value.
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
        ///     Gets the argument name without its prefix.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        ///     Gets the argument value, with surrounding quotes removed.
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        ///     Gets a value indicating whether the argument was given with a short prefix.
        /// </summary>
        public bool IsShortName
        {
            get { return _isShortName; }
        }

        /// <summary>
        ///     Gets a value indicating whether the argument was given with a long prefix.
        /// </summary>
        public bool IsLongName
        {
            get { return _isLongName; }
        }

        /// <summary>
        ///     Gets a value indicating whether the argument has a name and exactly one kind of prefix.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Parse never sets both flags, so this reduces to: a name was found and some
                // prefix was recognised.
                return !string.IsNullOrWhiteSpace(_name)
                    && (_isLongName && !_isShortName || !_isLongName && _isShortName);
            }
        }

        private string DebuggerDisplay
        {
            get
            {
                return string.Format("{0}: {1}", GetType().Name,
                    IsValid ? Build(_name, Prefix.None, _value) : string.Empty);
            }
        }

        private void Parse(string rawArg, bool mustHavePrefix)
        {
            // Null or empty input leaves every field unset, so the argument is invalid.
            if (string.IsNullOrEmpty(rawArg))
            {
                return;
            }
            int start = 0;
            if (rawArg[0] == '/')
            {
                _isShortName = true;
                start = 1;
            }
            else if (rawArg[0] == '-')
            {
                if (rawArg.Length > 1 && rawArg[1] == '-')
                {
                    _isLongName = true;
                    start = 2;
                }
                else
                {
                    _isShortName = true;
                    start = 1;
                }
            }
            // Without a prefix, and when none is required, the whole token is treated as a long
            // name: for example, "job=help" gives name "job" and value "help".
            if (!mustHavePrefix && start == 0)
            {
                _isLongName = true;
            }
            if (_isLongName || _isShortName)
            {
                // The first "=" splits the name from the value, so "--a=b=c" gives name "a" and
                // value "b=c".
                int eq = rawArg.IndexOf('=');
                // An "=" at position 0 is not treated as a separator; the whole token then becomes
                // the name.
                if (eq > 0)
                {
                    int nameLength = eq - start;
                    // Short names longer than one character are rejected: for example, "-ab=1" has
                    // a name length of 2 and leaves the name null.
                    if (_isShortName && nameLength > 1)
                    {
                        return;
                    }
                    _name = rawArg.Substring(start, nameLength);
                    _value = TreatQuotes(rawArg.Substring(eq + 1));
                    return;
                }
                // The same one-character rule applies without a value: "-a" is accepted, but "-ab"
                // is not.
                if (_isShortName && rawArg.Length - start > 1)
                {
                    return;
                }
                _name = rawArg.Substring(start);
                _value = string.Empty;
            }
        }

        /// <summary>
        /// Strips one matching pair of outer double or single quotes, so "'x y'" becomes "x y",
        /// while "'x"" stays as given.
        /// </summary>
        private static string TreatQuotes(string value)
        {
            int length = value.Length;
            if (length >= 2)
            {
                char first = value[0];
                char last = value[length - 1];
                if (first == last)
                {
                    if (first == '"' || first == '\'')
                    {
                        value = value.Substring(1, length - 2);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// The token is rebuilt and sent through Parse, so a multi-character name with isLongName
        /// false yields an invalid argument.
        /// </summary>
        internal static RawArgument Create(string name, bool isLongName, string value = null)
        {
            string rawArg = Build(name, isLongName ? Prefix.Long : Prefix.Short, value);
            return new RawArgument(rawArg, true);
        }

        /// <summary>
        /// Rewrites any valid argument with the "--" prefix, so "/a=1" becomes "--a=1"; an invalid
        /// argument gives an empty string.
        /// </summary>
        internal string ToLongNameString()
        {
            string result = IsValid ? Build(_name, Prefix.Long, _value) : string.Empty;
            return result;
        }

        private static string Build(string name, string prefix, string value)
        {
            // Null and empty values both omit the "=" part, so Build("job", "--", "help") gives
            // "--job=help" and Build("job", "--", "") gives "--job".
            string valuePart = value == null
                ? string.Empty
                : !string.IsNullOrEmpty(value) ? string.Format("={0}", value) : string.Empty;
            string result = string.Format("{0}{1}{2}", prefix, name, valuePart);
            return result;
        }

        private static class Prefix
        {
            public const string None = "";
            public const string Short = "-";
            public const string Long = "--";
        }
    }
}
