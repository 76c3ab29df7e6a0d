/*
 * Defines the command-line argument that names the database. It can be given under one id and
 * three long names, and it rejects a value that is null, empty or made only of whitespace.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    /// <summary>
    /// Provides Database name where repository is integrated ([InitCatalog]).
    /// </summary>
    internal class DBInitCatalogArg : Argument
    {
        #region Fields

        public static readonly ArgId ID = ArgId.Create("db-init-catalog");

        /// <summary>
        /// Alias for Option <see cref="DBInitCatalogArg"/>
        /// </summary>
        private static readonly string[] longNames = {
			"DBInitCatalog",  
            "init-catalog",
            "init-database"
		};

        #endregion Fields

        #region Constructors

        public DBInitCatalogArg()
        {
        }

        /// <summary>
        /// Hands the given RawArgument to the base constructor, unlike the parameterless
        /// constructor above, which passes nothing to the base.
        /// </summary>
        internal DBInitCatalogArg(RawArgument rawArg) : base(rawArg)
        {

        }

        #endregion Constructors

        #region Methods

        protected override bool IsValueValid(string value)
        {
            // A value of "", of "   " or of null returns false here, so blank text is never
            // accepted as a database name by this argument.
            return !string.IsNullOrWhiteSpace(value);
        }

        #endregion

        #region Properties

        /// <summary>
        /// List of long names.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return longNames; } }

        public override string HelpDescription { get { return "Name of the database associated with the connection."; } }

        #endregion Properties
    }
}
