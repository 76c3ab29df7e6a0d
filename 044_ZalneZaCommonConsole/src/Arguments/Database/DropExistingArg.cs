using System;

using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents an argument that controls dropping of the existing database
    /// </summary>
    [Obsolete()]
    public class DropExistingArg : BooleanArgument
    {
        /// <summary>
        /// Kept for old command lines; the help says that for Oracle it drops the tablespace and
        /// user too.
        /// </summary>
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("drop-existing");

        /// <summary>
        /// String description that describes how the argument can be used
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "Drop existing database. Oracle: drop existing tablespace and user";
            }
        }
    }
}
