using System;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// Description: Enumeration class representing Oracle Database Administrator Privilege types
    /// </summary>
    public class OracleNetServiceDBAPrivileg
    {
        // Variables
        private OracleDBAPrivileg m_Value;
        /// <summary>
        /// Filled by SetDescription, or set directly by the second constructor.
        /// </summary>
        private string m_Description;
                
        #region Constructors and Destructors

        /// <summary>
        /// Description: Initializes a new instance of the OracleNetServiceDBAPrivileg class.
        /// </summary>
        public OracleNetServiceDBAPrivileg(OracleDBAPrivileg eValue)
        {
            m_Value = eValue;
            SetDescription();
        }

        /// <summary>
        /// Description: Initializes a new instance of the OracleNetServiceDBAPrivileg class.
        /// </summary>
        public OracleNetServiceDBAPrivileg(OracleDBAPrivileg eValue, String sDescription)
        {
            m_Value = eValue;
            m_Description = sDescription;
        }

        #endregion

        #region Properties
        
        public string Description
        {
            get { return m_Description; }
        }

        public OracleDBAPrivileg Value
        {
            get
            {
                return m_Value;
            }
        }
        
        #endregion

        #region Rest of them

        /// <summary>
        /// A value with no case leaves the description null, because this switch has no default.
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
        #endregion
    }
}
