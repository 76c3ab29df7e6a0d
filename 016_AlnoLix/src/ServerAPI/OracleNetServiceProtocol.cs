/*
 * Wraps an OracleProtocol value together with a readable name, built either from the enum directly
 * or from protocol text such as the value read from a tnsnames entry. Both constructors finish by
 * calling SetDescription, so the two fields always agree, and neither changes afterwards.
 */
using System;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// Summary description for OracleNetServiceProtocol.
    /// </summary>
    public class OracleNetServiceProtocol
    {
        // Variables
        string m_Description;
        /// <summary>
        /// Left at the enum's default value when the text constructor receives a name it does not
        /// know.
        /// </summary>
        OracleProtocol m_Value;
        
        #region Constructors and Destructors

        public OracleNetServiceProtocol(OracleProtocol sValue)
        {
            m_Value = sValue;
            SetDescription();
        }

        public OracleNetServiceProtocol(string sValue)
        {
            // Matching ignores case, so tcps and TCPS both give OracleProtocol.TCPS; a null
            // argument throws from ToUpperInvariant.
            switch (sValue.ToUpperInvariant())
            {
                case "TCP": // TCP Protocol
                    m_Value = OracleProtocol.TCP; 
                    break;
                case "TCPS": // TCPS Secured Protocol
                    m_Value = OracleProtocol.TCPS; 
                    break;
                case "NMP": // NMP Protocol
                    m_Value = OracleProtocol.NMP; 
                    break;
                case "IPC": // IPC Inter Process Communications
                    m_Value = OracleProtocol.IPC; 
                    break;
            }
            SetDescription();
        }

        #endregion

        #region Properties
        
        public string Description
        {
            get { return m_Description; }
        }

        public OracleProtocol Value
        {
            get 
            { 
                return m_Value; 
            }
        }
        
        #endregion

        #region Rest of them
        
        /// <summary>
        /// Maps each protocol to display text, for example NMP to Named Pipes; any value outside
        /// the four cases gets an empty string.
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
                    m_Description = string.Empty;
                    break;
            }
        }
        #endregion
    }
}
