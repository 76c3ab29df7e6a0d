/*
 * Declares the boolean "as-sys-dba" argument, marked Obsolete. It exposes two alternative long
 * names through LongNames, and its help adds an Oracle-only provider note.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete]
    public class OracleAsSysDbaArg : BooleanArgument
    {
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("as-sys-dba");

        /// <summary>
        /// This array is public and static, so the same two names are shared by every instance and
        /// are visible to other code.
        /// </summary>
        public static readonly string[] LongNamesList = new string[] { "sysdba", "sys-dba" };

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);
            // This is added after the boolean values note from the base help.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
        }
    }
}
