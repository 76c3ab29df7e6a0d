/*
 * Declares the myday-version argument, which accepts only MyDay11 or MyDay12, maps the choice to a
 * PmSecurityVersion, and lists the allowed values in its help. Validation, mapping and help text
 * all draw on the same two constants.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    class MyDayVersionArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("myday-version");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }
        private const string MyDay11 = "MyDay11";
        private const string MyDay12 = "MyDay12";

        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsOneOf(value, supportedValues, true);
        }

        /// <summary>
        /// Comparison here ignores case, as validation does, so a value like "myday11" maps too;
        /// otherwise ver is left unchanged.
        /// </summary>
        public bool TryGetEnum(ref PmSecurityVersion ver)
        {
            bool result;
            // MyDay11 gives Security22 and MyDay12 gives Security23; any other Value returns
            // false.
            if (string.Compare(Value, MyDay11, true) == 0)
            {
                result = true;
                ver = PmSecurityVersion.Security22;
            }
            else if (string.Compare(Value, MyDay12, true) == 0)
            {
                result = true;
                ver = PmSecurityVersion.Security23;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private static readonly string[] LongNamesList =
            new string[] { "mydayversion" };
        /// <summary>
        /// Read by both IsValueValid and the help note, so adding a version here also needs a
        /// matching branch in TryGetEnum.
        /// </summary>
        private static readonly string[] supportedValues =
            new string[] { MyDay11, MyDay12 };

        /// <summary>
        /// Appends a note listing the supported values, built by ToCommaSeparatedList, after the
        /// help produced by the base class.
        /// </summary>
        protected override void DoBuildHelp(ZalneZa.Common.Console.Help.IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            argdoc.Notes.Add(new ZalneZa.Common.Console.Help.TextUnit(
                "Supported values: One of: {0}",
                ZalneZa.Common.Extenders.StringExtender.ToCommaSeparatedList(supportedValues)));
        }
    }
}
