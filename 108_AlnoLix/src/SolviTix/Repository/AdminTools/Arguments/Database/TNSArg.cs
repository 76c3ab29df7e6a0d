/*
 * Declares the argument with id tns for a local Oracle Net name. It sets no long names of its own
 * and refuses blank values.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class TNSArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("tns");

        public override string HelpDescription
        {
            get { return "Local Oracle Net name"; }
        }

        /// <summary>
        /// Null, empty and whitespace-only values are refused.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !String.IsNullOrWhiteSpace(value);
        }
    }
}
