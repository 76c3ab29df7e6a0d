using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Arguments
{
    /// <summary>
    /// Represents the filename argument.
    /// </summary>
    /// <remarks>
    /// Only these argument forms are allowed:   
    /// 1. (-|/)filename:filename
    /// </remarks>
    internal class FilenameArg : Argument
    {
        /// <summary>
        /// The argument Id
        /// </summary>
        public static ArgId ID = ArgId.Create("Filename");

        /// <summary>
        /// The argument id.
        /// </summary>
        public override ArgId Id
        {
            get { return ID; }
        }

        /// <summary>
        /// Long names.
        /// </summary>
        private static string[] _longNames = { "filename", "file" };

        /// <summary>
        /// Returns the long names of the argument.
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            // Both "filename" and "file" are accepted, which is wider than the single form listed
            // in the remarks.
            get
            {
                return _longNames;
            }
        }

        /// <summary>
        /// Checks validity
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override bool IsValueValid(string value)
        {
            // Only the existence of the file is checked here; its content is first read during the
            // import, so a bad package fails there, not at parse time.
            return ArgValueValidator.IsFileExist(value);
        }
    }
}
