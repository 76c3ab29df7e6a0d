using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Arguments
{
    /// <summary>
    /// Represents the repository name argument.
    /// </summary>
    /// <remarks>
    /// Only this argument is allowed like this:   
    /// --repository-name
    /// /repository-name
    /// --repository
    /// /repository
    /// </remarks>

    internal class RepositoryNameArg : Argument
    {
        /// <summary>
        /// Returns the id of the argument.
        /// </summary>
        public static ArgId ID = ArgId.Create("RepositoryName");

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
        private static string[] _longNames = { "repository-name", "repository" };

        /// <summary>
        /// Returns the supported long names.
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            get
            {
                // Both names resolve to RepositoryName, so giving the argument twice under
                // different forms refers to the same ID.
                return _longNames;
            }
        }

        /// <summary>
        /// The repository name is checked with the user-name rule; the value is later used as a key
        /// into the application's object stores.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgValueValidator.IsUserNameValid(value);
        }
    }
}
