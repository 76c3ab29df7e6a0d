using System.Collections.Generic;

namespace ZalneZa.Common.Database.Connection.Internal
{
    /// <summary>
    /// One builder setting: the key it is written under (Name), the other keys accepted for it
    /// when parsing, and the value it has when the string holds none of them. Unsupported marks a
    /// setting that a connection-string flavour has no key for; it is never read or written.
    /// </summary>
    internal sealed class ConnectionProperty
    {
        public static readonly ConnectionProperty Unsupported = new ConnectionProperty(null, new string[0]);

        public ConnectionProperty(object defaultValue, params string[] names)
        {
            DefaultValue = defaultValue;
            Names = names;
        }

        public object DefaultValue { get; private set; }

        public IList<string> Names { get; private set; }

        public string Name
        {
            get { return Names.Count > 0 ? Names[0] : null; }
        }

        public override string ToString()
        {
            return Name ?? "<unsupported>";
        }
    }
}
