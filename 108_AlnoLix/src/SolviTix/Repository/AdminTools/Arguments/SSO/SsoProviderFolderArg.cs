using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;

namespace SolviTix.Repository.AdminTools.Arguments.SSO
{
    /// <summary>
    /// Provides location (folder) where can be found SSO provider binaries.
    /// </summary>
    internal class SsoProviderFolderArg : FilenameArg
    {
        #region Constants

        public static readonly ArgId ID = ArgId.Create("sso-folder");

        /// <summary>
        /// Alias for Option <see cref="SsoProviderFolderArg"/>
        /// </summary>
        private static readonly string[] longNames = 
        {
            "sso-provider-folder"
            , "ssoproviderfolder"
        };

        #endregion

        #region Properties

        /// <summary>
        /// List of long names.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return longNames; } }

        public override string HelpDescription { get { return "Provides folder where provider binaries can be found. e.g. y:\\bin"; } }

        #endregion

        #region Methods

        protected override bool IsValueValid(string v)
        {
            // The folder must already exist at parse time.
            return ArgumentValueValidator.IsDirExist(v);
        }

        #endregion Methods
    }
}
