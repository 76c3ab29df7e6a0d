/*
 * Parses one command-line token such as "-x", "/x" or "--name=value" into a name, an optional
 * value and a short or long flag, and can turn it back into text. The constructor runs Parse once,
 * and the getters only expose what it stored. Create builds a token with Build and then parses it,
 * so created and parsed arguments take the same path. IsValid decides whether the string
 * conversions produce text or an empty string.
 */
namespace QuateTo.Tools.CliTools
{
    using System.Diagnostics;

    [DebuggerDisplay("RawArgument: {ToDebuggerString()}}")]
    public class RawArgument
    {
        private enum Prefix
        {
            None,
            Short,
            Long
        }

        private string _name;
        private string _value;
        private bool _isShortName;
        private bool _isLongName;

        internal RawArgument(string rawArg)
        {
            Parse(rawArg);
        }

        public string Name
        {
            get { return _name; }
        }

        public string Value
        {
            get { return _value; }
        }

        public bool IsShortName
        {
            get { return _isShortName; }
        }

        public bool IsLongName
        {
            get { return _isLongName; }
        }

        public bool IsValid
        {
            // A token without a prefix sets neither flag and leaves the name null, so it is
            // invalid. A prefixed token is valid only with a non-blank name.
            get { return !string.IsNullOrWhiteSpace(_name) && ((_isLongName && !_isShortName) || (!_isLongName && _isShortName)); }
        }

        private void Parse(string rawArg)
        {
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
                // A "-" followed by a second "-" marks a long name. A lone "-" or a leading "/"
                // marks a short name.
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

            if (start > 0)
            {
                // The search starts at position 0, where the prefix is, so any '=' gives index >
                // 0. For example, "--mode='a b'" gives the name "mode" and the value "a b".
                int index = rawArg.IndexOf('=');

                if (index > 0)
                {
                    _name = rawArg.Substring(start, index - start);
                    _value = TreatQuotes(rawArg.Substring(index + 1));
                }
                else
                {
                    _name = rawArg.Substring(start);
                    _value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Strips one pair of matching outer double or single quotes. Mismatched quotes and values
        /// shorter than two characters are returned unchanged.
        /// </summary>
        private static string TreatQuotes(string value)
        {
            int len = value.Length;

            if (len >= 2)
            {
                char start = value[0], end = value[len - 1];

                if (start == end)
                {
                    if (start == '"' || start == '\'')
                    {
                        value = value.Substring(1, len - 2);
                    }
                }
            }

            return value;
        }

        internal static RawArgument Create(string name, bool isLongName, string value = null)
        {
            string rawArg = Build(name, isLongName ? Prefix.Long : Prefix.Short, value);
            return new RawArgument(rawArg);
        }

        internal string ToLongNameString()
        {
            // Always writes "--", so a token parsed as "/v=1" comes back as "--v=1".
            string rawArg = IsValid ? Build(_name, Prefix.Long, _value) : string.Empty;
            return rawArg;
        }

        private string ToDebuggerString()
        {
            string rawArg = IsValid ? Build(_name, Prefix.None, _value) : string.Empty;
            return rawArg;
        }

        private static string Build(string name, Prefix prefix, string value)
        {
            // A null value and an empty value both drop the "=" part, so "-x=" is rebuilt as "-x".
            string val = value == null ? string.Empty : !string.IsNullOrEmpty(value) ? string.Format("={0}", value) : string.Empty;
            string pref = prefix == Prefix.Long ? "--" : prefix == Prefix.Short ? "-" : string.Empty;

            string rawArg = string.Format("{0}{1}{2}", pref, name, val);

            return rawArg;
        }
    }
}
