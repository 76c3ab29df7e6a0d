/*
 * Declares the yes/no argument "dropexisting", whose default text is taken from the first entry of
 * YesValues.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
    internal class DropExistingArg : BooleanArgument
    {
        #region public

        public static readonly ArgId ID = ArgId.Create("drop-existing");

        #endregion
        #region protected

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// Taking the default from YesValues keeps it in step with the affirmative spellings the
        /// base class holds.
        /// </summary>
        protected override string DefaultValue
        {
            get { return YesValues[0]; }
        }

        #endregion

        #region private

        private static readonly string[] longNames = new[] {"dropexisting"};

        #endregion
    }
}
