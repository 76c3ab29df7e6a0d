using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    /// <summary>
    /// Provides flag whether specified database comes with integrated security 
    /// and if so which part of security token is used:
    /// <list type="bullet">
    /// <item>
    ///     <term>0 or "false"</term>
    ///     <description>Does not come with integrated security ( False ) [default].</description>
    /// </item>
    /// <item>
    ///     <term>1 or "sspi" or "true"</term>
    ///     <description>Whether Windows authentication is used</description>
    /// </item>
    /// </list>
    /// </summary>
    internal class IntegratedSecurityArg : BooleanArgument
    {
        #region Constants

        public static readonly ArgId ID = ArgId.Create("integrated-security");

        /// <summary>
        /// Alias for Option <see cref="IntegratedSecurityArg"/>
        /// </summary>
        private static readonly string[] longNames = {
			"IntegratedSecurity",
            "integratedsecurity",
            "trusted_connection"
		};

        private const string NameSspi = "sspi";
        
        #endregion Constants

        #region Properties

        /// <summary>
        /// List of long names.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return longNames; } }

        public override bool IsTrue
        {
            // "sspi" in any case counts as true on top of whatever the base boolean parsing
            // accepts.
            get { return base.IsTrue || string.Compare(Value, NameSspi, true) == 0; }
        }

        public override string HelpDescription { get { return "Whether Windows authentication is used to connect to the SQL Server or User ID and Password"; } }

        protected override bool IsValueValid(string value)
        {
            // Must stay in step with IsTrue: "sspi" has to pass validation before IsTrue can ever
            // see it.
            return base.IsValueValid(value) || string.Compare(value, NameSspi, true) == 0;
        }

        #endregion Properties
    }
}
