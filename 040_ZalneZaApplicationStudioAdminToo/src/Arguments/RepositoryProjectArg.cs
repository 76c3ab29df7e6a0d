using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Arguments
{
    /// <summary>
    /// Represents the repository project argument.
    /// </summary>
    /// <remarks>
    /// Only this argument is allowed like this:   
    /// --repository-project
    /// /repository-project
    /// --project
    /// /project
    /// </remarks>

    internal class RepositoryProjectArg : Argument
    {
        /// <summary>
        /// Returns the id of the argument.
        /// </summary>
        public static ArgId ID = ArgId.Create("RepositoryProject");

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
        private static string[] _longNames = { "repository-project", "project" };

        /// <summary>
        /// Returns the supported long names.
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            get
            {
                // Both the long form and the short form map to the same ID, so a job sees one
                // value whichever form was typed.
                return _longNames;
            }
        }

        /// <summary>
        /// The project name is checked with the user-name rule, so any project that rule rejects
        /// cannot be passed, even though a missing project is created later.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgValueValidator.IsUserNameValid(value);
        }
    }
}
