using System;
using System.Linq;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Oracle protocols wrapper that adds string descrptions
    /// </summary>
    public class OracleNetServiceProtocol
    {
        /// <summary>
        /// Creates a new instance of the OracleNetServiceProtocol class
        /// </summary>
        /// <param name="value">OracleProtocol value to wrap</param>
        public OracleNetServiceProtocol(OracleProtocol value)
        {
            this.Value = value;

            // Description is derived only from Value here; an enum value outside the four known
            // protocols gets an empty description.
            this.SetDescription();
        }

        /// <summary>
        /// Creates a new instance of the OracleNetServiceProtocol class
        /// Translates a string value into the right OracleProtocol value
        /// </summary>
        /// <param name="value">"TCP", "TCPS", "NMP" or "IPC"</param>
        public OracleNetServiceProtocol(string value)
        {
            // The value is upper-cased before matching, so "tcps" is accepted as well; any other
            // string, or null, leaves Value at the enum's default and yields whatever description
            // that default maps to.
            switch (value == null ? null : value.ToUpperInvariant())
            {
                case "TCP":
                    this.Value = OracleProtocol.Tcp;
                    break;
                case "TCPS":
                    this.Value = OracleProtocol.TcpSecured;
                    break;
                case "NMP":
                    this.Value = OracleProtocol.NamedPipes;
                    break;
                case "IPC":
                    this.Value = OracleProtocol.Ipc;
                    break;
            }

            // Runs after the switch so the description always follows the Value actually stored,
            // even when no case matched.
            this.SetDescription();
        }

        /// <summary>
        /// Creates a new instance of the OracleNetServiceProtocol class
        /// </summary>
        /// <param name="value">OracleProtocol value to wrap</param>
        /// <param name="description">Custom string description</param>
        public OracleNetServiceProtocol(OracleProtocol value, string description)
        {
            this.Value = value;
            // The custom description is kept as given and is never recomputed from Value.
            this.Description = description;
        }

        /// <summary>
        /// OracleProtocol value
        /// </summary>
        public OracleProtocol Value { get; private set; }

        /// <summary>
        /// String represntation of the current OracleProtocol value
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Sets the description variable with the right string value from the current OracleProtocol value
        /// </summary>
        private void SetDescription()
        {
            // Each known protocol maps to a fixed display text; keep this switch in step with the
            // string constructor when protocols are added.
            switch (Value)
            {
                case OracleProtocol.Tcp:
                    this.Description = "TCP/IP";
                    break;
                case OracleProtocol.TcpSecured:
                    this.Description = "TCP/IP + SSL";
                    break;
                case OracleProtocol.NamedPipes:
                    this.Description = "Named Pipes";
                    break;
                case OracleProtocol.Ipc:
                    this.Description = "IPC";
                    break;
                default:
                    this.Description = String.Empty;
                    break;
            }
        }
    }
}
