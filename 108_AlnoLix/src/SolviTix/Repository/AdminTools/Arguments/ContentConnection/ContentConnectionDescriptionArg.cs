using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.ContentConnection
{
    /// <summary>
    /// Provides description for specified content connection.
    /// </summary>
    internal class ContentConnectionDescriptionArg : Argument
    {
        #region Constants

        public static readonly ArgId ID = ArgId.Create("content-connection-description");

        /// <summary>
        /// Alias for Option <see cref="ContentConnectionDescriptionArg"/>
        /// </summary>
        private static readonly string[] LongNamesList = {
			"ContentConnectionDescription"
		};

        #endregion Constants

        #region Properties

        /// <summary>
        /// List of Long Names
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return LongNamesList; } }

    

        #endregion Properties

        #region Constructors

        /// <summary>
        /// No validation override, so any value, including an empty one, is accepted as the
        /// description.
        /// </summary>
        public ContentConnectionDescriptionArg()
        {

        }

        #endregion constructors
    }
}
