using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    /// <summary>
    /// Provides custom Connection string for DBA connection if any.
    /// </summary>
    internal class DBACustomConnStringArg : Argument
    {
        #region Fields

        /// <summary>
        /// This id is the only one in these files written in mixed case without hyphens; its long
        /// names are the hyphenated and lower-case forms.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("DBACustomConnectionString");
                
        /// <summary>
        /// Alias for Option <see cref="DBACustomConnStringArg"/>
        /// </summary>
        private static readonly string[] longNames = 
        {
            "dba-custom-connection-string"
            , "dbacustomconnectionstring"
        };

        #endregion Fields

        #region Properties

        /// <summary>
        /// List of long names.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return longNames; } }

        /// <summary>
        /// No value validation is done, so any string, including an empty one, is accepted as the
        /// connection string.
        /// </summary>
        public override string HelpDescription { get { return "Connection-string for Custom driver of Relational provider."; } }

        #endregion Properties
    }
}
