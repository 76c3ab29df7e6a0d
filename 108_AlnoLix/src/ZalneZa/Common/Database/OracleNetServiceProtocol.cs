/*
 * Pairs an OracleProtocol value with a human-readable description. The first two constructors
 * derive the description through SetDescription, one from the enum value and one from a protocol
 * keyword. The third constructor stores a caller-supplied description as given.
 */
namespace ZalneZa.Common.Database
{
    using System;

    public class OracleNetServiceProtocol
    {
        public OracleNetServiceProtocol(OracleProtocol value)
        {
            Value = value;
            SetDescription();
        }

        public OracleNetServiceProtocol(String value)
        {
            // Matching is exact and case-sensitive, so "tcp" matches no case. An unmatched string
            // leaves Value at the enum's default, and SetDescription then describes whatever that
            // default is.
            switch (value)
            {
                case "TCP":
                    Value = OracleProtocol.Tcp;
                    break;
                case "TCPS":
                    Value = OracleProtocol.TcpSecured;
                    break;
                case "NMP":
                    Value = OracleProtocol.NamedPipes;
                    break;
                case "IPC":
                    Value = OracleProtocol.Ipc;
                    break;
            }

            SetDescription();
        }

        /// <summary>
        /// SetDescription is skipped here, so the given description is kept even if it does not
        /// match the value.
        /// </summary>
        public OracleNetServiceProtocol(OracleProtocol value, string description)
        {
            Value = value;
            Description = description;
        }

        public OracleProtocol Value { get; private set; }

        // http://docs.oracle.com/cd/E11882_01/network.112/e10835/glossary.htm#g538785
        public string Description { get; private set; }

        private void SetDescription()
        {
            switch (Value)
            {
                case OracleProtocol.Tcp:
                    Description = "TCP/IP";
                    break;
                case OracleProtocol.TcpSecured:
                    Description = "TCP/IP + SSL";
                    break;
                case OracleProtocol.NamedPipes:
                    Description = "Named Pipes";
                    break;
                case OracleProtocol.Ipc:
                    Description = "IPC";
                    break;
                // Any value other than these four gets an empty description, never null.
                default:
                    Description = string.Empty;
                    break;
            }
        }
    }
}
