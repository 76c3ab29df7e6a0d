/*
 * Defines the obsolete use-existing boolean argument. Only its id and help text are set here;
 * parsing and value handling come from BooleanArgument.
 */
using System;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete]
    public class UseExistingArg : BooleanArgument
    {
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("use-existing");

        public override string HelpDescription
        {
            get
            {
                return "Use existing database. Oracle: use existing tablespace and user";
            }
        }
    }
}
