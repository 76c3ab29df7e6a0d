/*
 * Three small wrappers that each pair an Oracle enum value (DBA privilege, connection type,
 * network protocol) with a display string. Each has one constructor that derives the string from
 * the value through a private SetDescription switch, and another that stores a caller-given string
 * unchanged. The protocol wrapper can also be built from the protocol's text name, which is how
 * the tnsnames parser creates it. Value and Description are read-only, so a wrapper's pair is
 * fixed once it is built.
 */
using System;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// A list of Oracle DBA Privileges
    /// </summary>
    public class OracleNetServiceDBAPrivileg
    {
        private OracleDBAPrivileg m_Value;
        private string m_Description;
        /// <summary>
        /// Description comes from SetDescription; for example SYSDBA gives "SYSDBA".
        /// </summary>
        public OracleNetServiceDBAPrivileg(OracleDBAPrivileg eValue)
        {
            m_Value = eValue;
            SetDescription();
        }
        /// <summary>
        /// Stores the caller's text as given; SetDescription is not run, so the label may differ
        /// from the value's usual one.
        /// </summary>
        public OracleNetServiceDBAPrivileg(OracleDBAPrivileg eValue, string sDescription)
        {
            m_Value = eValue;
            m_Description = sDescription;
        }
        public string Description
        {
            get { return m_Description; }
        }
        public OracleDBAPrivileg Value
        {
            get { return m_Value; }
        }
        /// <summary>
        /// Covers Default, SYSDBA and SYSOPER only; with no default branch, any other value leaves
        /// m_Description null.
        /// </summary>
        private void SetDescription()
        {
            switch (m_Value)
            {
                case OracleDBAPrivileg.Default:
                    m_Description = "Default";
                    break;
                case OracleDBAPrivileg.SYSDBA:
                    m_Description = "SYSDBA";
                    break;
                case OracleDBAPrivileg.SYSOPER:
                    m_Description = "SYSOPER";
                    break;
            }
        }
    }

    /// <summary>
    /// A list of Oracle Connection Types
    /// </summary>
    public class OracleNetServiceConnectionType
    {
        private OracleConnectionType m_Value;
        private string m_Description;
        public OracleNetServiceConnectionType(OracleConnectionType eValue)
        {
            m_Value = eValue;
            SetDescription();
        }
        /// <summary>
        /// Takes the description as given, bypassing SetDescription.
        /// </summary>
        public OracleNetServiceConnectionType(OracleConnectionType eValue, string sDescription)
        {
            m_Value = eValue;
            m_Description = sDescription;
        }
        public string Description
        {
            get { return m_Description; }
        }
        public OracleConnectionType Value
        {
            get { return m_Value; }
        }
        /// <summary>
        /// Unlike the privilege switch, an unlisted value gets an empty string rather than null.
        /// </summary>
        private void SetDescription()
        {
            switch (m_Value)
            {
                case OracleConnectionType.Default:
                    m_Description = "Default";
                    break;
                case OracleConnectionType.Dedicated:
                    m_Description = "Dedicated";
                    break;
                case OracleConnectionType.Shared:
                    m_Description = "Shared";
                    break;
                default:
                    m_Description = String.Empty;
                    break;
            }
        }
    }

    /// <summary>
    /// A list of Oracle Protocols
    /// </summary>
    public class OracleNetServiceProtocol
    {
        private string m_Description;
        private OracleProtocol m_Value;
        /// <summary>
        /// Used when the enum value is already known, as opposed to the text form below.
        /// </summary>
        public OracleNetServiceProtocol(OracleProtocol sValue)
        {
            m_Value = sValue;
            SetDescription();
        }
        /// <summary>
        /// Matches the text case-insensitively, so "tcps" gives TCPS and then "TCP/IP + SSL". Text
        /// other than TCP, TCPS, NMP or IPC assigns nothing, leaving m_Value at the enum's default
        /// value before SetDescription runs.
        /// </summary>
        public OracleNetServiceProtocol(string sValue)
        {
            switch (sValue.ToUpperInvariant())
            {
                case "TCP":
                    m_Value = OracleProtocol.TCP;
                    break;
                case "TCPS":
                    m_Value = OracleProtocol.TCPS;
                    break;
                case "NMP":
                    m_Value = OracleProtocol.NMP;
                    break;
                case "IPC":
                    m_Value = OracleProtocol.IPC;
                    break;
            }
            SetDescription();
        }
        public string Description
        {
            get { return m_Description; }
        }
        public OracleProtocol Value
        {
            get { return m_Value; }
        }
        /// <summary>
        /// Maps each protocol to its display label; any other value yields an empty string.
        /// </summary>
        private void SetDescription()
        {
            switch (m_Value)
            {
                case OracleProtocol.TCP:
                    m_Description = "TCP/IP";
                    break;
                case OracleProtocol.TCPS:
                    m_Description = "TCP/IP + SSL";
                    break;
                case OracleProtocol.NMP:
                    m_Description = "Named Pipes";
                    break;
                case OracleProtocol.IPC:
                    m_Description = "IPC";
                    break;
                default:
                    m_Description = String.Empty;
                    break;
            }
        }
    }
}
