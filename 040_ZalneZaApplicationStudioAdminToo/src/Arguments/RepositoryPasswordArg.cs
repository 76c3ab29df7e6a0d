using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Arguments
{
    /// <summary>
    /// Represents the repository password argument
    /// </summary>
    /// <remarks>
    /// Only these arguments are allowed: 
    /// 1. 
    /// --repository-password
    /// /repository-password
    /// --repo-pwd
    /// /repo-pwd
    /// </remarks>
    internal class RepositoryPasswordArg : PasswordArgument
    {
        /// <summary>
        /// Argument ID
        /// </summary>
        public static ArgId ID = ArgId.Create("RepositoryPassword");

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
        private static string[] _longNames = { "repository-password", "repo-pwd" };

        /// <summary>
        /// Returns the supported long names
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            // The names are given without prefix; the remarks show both the double dash and the
            // slash forms accepted for each.
            get { return _longNames; }
        }

        /// <summary>
        /// Validation is delegated to the shared password rule; the password value itself is read
        /// later through the Password property, not through GetValue.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgValueValidator.IsPasswordValid(value);
        }
    }
}
