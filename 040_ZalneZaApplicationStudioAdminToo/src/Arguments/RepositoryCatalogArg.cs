using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Arguments
{
    /// <summary>
    /// Represents the repository catalog argument.
    /// </summary>
    /// <remarks>
    /// Only this argument is allowed like this:   
    /// --repository-catalog
    /// /repository-catalog
    /// --catalog
    /// /catalog
    /// </remarks>

    internal class RepositoryCatalogArg : Argument
    {
        /// <summary>
        /// Returns the id of the argument.
        /// </summary>
        public static ArgId ID = ArgId.Create("RepositoryCatalog");

        /// <summary>
        /// Returns the id of the argument.
        /// </summary>

        public override ArgId Id
        {
            get
            {
                return ID;
            }
        }

        /// <summary>
        /// Initializes the constant data.
        /// </summary>
        private static string[] _longNames = { "repository-catalog", "catalog" };

        /// <summary>
        /// Returns the supported long names.
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            get
            {
                // The same array instance is returned on every call, so a caller that casts it
                // back and writes to it changes the names for every later parse.
                return _longNames;
            }
        }

        /// <summary>
        /// The catalog name is checked with the same rule as a user name, so a catalog name that
        /// the user-name check rejects is refused before any job runs.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgValueValidator.IsUserNameValid(value);
        }
    }
}
