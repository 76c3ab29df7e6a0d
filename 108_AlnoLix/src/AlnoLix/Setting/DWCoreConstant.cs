namespace AlnoLix.Setting
{
    /// <summary>
    /// Sealed class DWCoreConstant.
    /// </summary>
    public sealed class DWCoreConstant
    {
        /// <summary>
        /// Key names used to store server settings. Changing a value changes which stored setting
        /// is read.
        /// </summary>
        public const string Group = "DWServer";
        public const string Culture = "Culture";

        public const string TCPPort = "TCP Port";


        public const string DBCount = "Database Count";
        public const string DBType = "DatabaseType";
        public const string DBConnect = "DatabaseConnect";
        /// <summary>
        /// These database type names match the Const_ values in DWCoreDefinition.
        /// </summary>
        public const string SQLServer = "SQL Server";
        public const string Oracle8i = "Oracle8i";
        public const string Oracle9i = "Oracle9i";

        public const string DBCompare = "Database Compare";

        /// <summary>
        /// Private default constructor to avoid creation of this wrapper class.
        /// </summary>
        private DWCoreConstant()
        { }
    }
}
