namespace ZalneZa.Common.Database  {
    /// <summary>
    /// Pairs an Oracle connection type with display text; an unknown value gets an empty
    /// description.
    /// </summary>
    public sealed class OracleNetServiceConnectionType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNetServiceConnectionType"/> class.
        /// </summary>
        /// <param name="value">The Value.</param>
        public OracleNetServiceConnectionType(OracleConnectionType value)
        {
            Value = value;
            switch (Value)
            {
                case OracleConnectionType.Default:
                    Description = "Default";
                    break;
                case OracleConnectionType.Dedicated:
                    Description = "Dedicated";
                    break;
                case OracleConnectionType.Shared:
                    Description = "Shared";
                    break;
                default: Description = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNetServiceConnectionType"/> class.
        /// </summary>
        /// <param name="value">The Value.</param>
        /// <param name="description">The Description.</param>
        public OracleNetServiceConnectionType(OracleConnectionType value, string description)
        {
            // Stores the given description as is, without checking it against the value.
            Value = value;
            Description = description;
        }

        /// <summary>
        /// Gets the Value.
        /// </summary>
        public OracleConnectionType Value { get; private set; }

        /// <summary>
        /// Gets the Description.
        /// </summary>
        public string Description { get; private set; }
    }

    /// <summary>
    /// Pairs an Oracle DBA privilege with display text such as "SYSDBA".
    /// </summary>
    public class OracleNetServiceDbaPrivileg
    {
        private OracleDbaPrivilege _dbaPrivilegeValue;

        private string _description;

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNetServiceDbaPrivileg"/> class,
        /// </summary>
        /// <param name="value">Dba privilege value.</param>
        public OracleNetServiceDbaPrivileg(OracleDbaPrivilege value)
        {
            _dbaPrivilegeValue = value;
            SetDescription();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNetServiceDbaPrivileg"/> class.
        /// </summary>
        /// <param name="value">The dba privilege value.</param>
        /// <param name="description">The description.</param>
        public OracleNetServiceDbaPrivileg(OracleDbaPrivilege value, string description)
        {
            _dbaPrivilegeValue = value;
            _description = description;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// Gets the Dba Privilege Value.
        /// </summary>
        public OracleDbaPrivilege Value
        {
            get
            {
                return _dbaPrivilegeValue;
            }
        }


        /// <summary>
        /// Sets the description.
        /// </summary>
        private void SetDescription()
        {
            // A value other than the three listed leaves the description null, unlike the
            // connection type, which uses an empty string.
            switch (_dbaPrivilegeValue)
            {
                case OracleDbaPrivilege.Default: _description = "Default"; break;
                case OracleDbaPrivilege.SysDba: _description = "SYSDBA"; break;
                case OracleDbaPrivilege.SysOper: _description = "SYSOPER"; break;
            }
        }
    }
}
