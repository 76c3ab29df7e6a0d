/*
 * Declares the "db-port" argument, a PortArgument whose IsDefaultValue is overridden to report
 * false.
 */
using ZalneZa.Common.Console.Arguments;
using System;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents database network port argument
    /// </summary>
    public class DbServerPortArg : PortArgument
    {
        public static readonly ArgId ID = ArgId.Create("db-port");

        protected override bool IsDefaultValue
        {
            get
            {
                // IsDefaultValue is always false here, whatever value was given.
                return false;
            }
        }
    }
}
