/*
 * Defines the "project" argument and rejects null or empty values through its IsValueValid
 * override.
 */
using ZalneZa.Common.CommandLine;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    // Specifies project name.
    internal class ProjectArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("project");


        #region Methods

        /// <summary>
        /// Any non-empty string passes, including text made only of whitespace.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        #endregion
    }
}
