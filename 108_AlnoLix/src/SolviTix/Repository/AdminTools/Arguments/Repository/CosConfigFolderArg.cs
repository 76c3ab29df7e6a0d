/*
 * Defines a filename-style argument that names a folder, accepted under three long names, and
 * requires the folder to exist.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using AlnoLix.Tools.Configuration;


namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class CosConfigFolderArg : FilenameArg
    {
        public static readonly ArgId ID = ArgId.Create("cos-folder");
        
        private static readonly string[] longNames = new[] 
        { 
            "cosfolder", "cos-config-folder", "cosconfigfolder" 
        };

        protected override IEnumerable<string> LongNames { get { return longNames; } }

        /// <summary>
        /// The help text is built at runtime from DWCoreConfiguration.ConfigurationFileName, so it
        /// names the configuration file that the folder is expected to contain.
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return string.Format("Folder which contains file {0}", DWCoreConfiguration.ConfigurationFileName);
            }
        }

        /// <summary>
        /// Overrides the inherited filename check: the value must be an existing directory, not a
        /// file.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            return ZalneZa.Common.CommandLine.Arguments.ArgumentValueValidator.IsDirExist(v);
        }
    }
}
