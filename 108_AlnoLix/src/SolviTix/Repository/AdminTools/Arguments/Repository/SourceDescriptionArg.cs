/*
 * Declares the text argument "sourcedescription" that carries a description for a source,
 * rejecting only a null or empty value.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    /// <summary>
    /// Argument for source's description
    /// </summary>
    internal class SourceDescriptionArg : Argument
    {
        #region public

        /// <summary>
        /// Id by which jobs request the description.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("source-description");

        #endregion
        #region protected

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }
        /// <summary>
        /// Whitespace-only text such as " " is non-empty and therefore passes.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        #endregion
        #region private

        private static readonly string[] longNames = new[] { 
            "sourcedescription"
        };

        #endregion
    }
}
