using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Arguments
{
    /// <summary>
    /// Represents the repository username argument.
    /// </summary>
    /// <remarks>
    /// Only this argument is allowed like this:   
    /// --repository-user
    /// /repository-user
    /// --repo-user
    /// /repo-user
    /// </remarks>
    internal class RepositoryUserArg : Argument
    {
        /// <summary>
        /// Returns the id of the argument.
        /// </summary>
        public static ArgId ID = ArgId.Create("RepositoryUser");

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
        private static string[] _longNames = { "repository-user", "repo-user" };

        /// <summary>
        /// Returns the supported long names.
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            get
            {
                return _longNames;
            }
        }

        protected override bool IsValueValid(string value)
        {
            return ArgValueValidator.IsUserNameValid(value);
        }
    }
}
