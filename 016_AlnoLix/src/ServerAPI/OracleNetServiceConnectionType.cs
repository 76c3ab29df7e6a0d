/*
 * Pairs an OracleConnectionType value with display text; both are fixed at construction and
 * exposed read-only.
 */
using System;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// Summary description for OracleNetServiceConnectionType.
    /// </summary>
    public class OracleNetServiceConnectionType
    {
        /// <summary>
        /// Nothing changes this after the constructor sets it.
        /// </summary>
        private OracleConnectionType m_Value;
        private string m_Description;

        #region Constructors and Destructors

        /// <summary>
        /// Description: Initializes a new instance of the OracleNetServiceConnectionType class.
        /// </summary>
        public OracleNetServiceConnectionType(OracleConnectionType eValue)
        {
            m_Value = eValue;
            // Derives the text from the value, so a Shared value gets the Description Shared.
            SetDescription();
        }

        /// <summary>
        /// Description: Initializes a new instance of the OracleNetServiceConnectionType class.
        /// </summary>
        public OracleNetServiceConnectionType(OracleConnectionType eValue, String sDescription)
        {
            // Uses the caller's text as given, even when it does not match the value, because
            // SetDescription is not called.
            m_Value = eValue;
            m_Description = sDescription;
        }

        #endregion

        #region Properties

        public string Description
        {
            get { return m_Description; }
        }

        public OracleConnectionType Value
        {
            get
            {
                return m_Value;
            }
        }

        #endregion

        #region Rest of them

        /// <summary>
        /// Maps Default, Dedicated and Shared to their own names; any other value, such as an
        /// integer cast outside the enum, gets an empty string.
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
                    m_Description = string.Empty;
                    break;
            }
        }
        #endregion
    }
}
