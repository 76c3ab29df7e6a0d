/*
 * Declares the database connection timeout in seconds. It is named db-timeout or timeout, defaults
 * to 15 and accepts only positive whole numbers.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
	internal class ConnectTimeoutArg : IntegerArgument
	{
		public new static readonly ArgId ID = ArgId.Create("ConnectTimeout");

        private static readonly string[] longNames = new[]
                                                     {
                                                         "db-timeout", "timeout"
                                                     };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

		/// <summary>
		/// The default is given as the string "15" because DefaultValue is string-typed.
		/// </summary>
		protected override string DefaultValue
		{
			get { return 15.ToString(); }
		}

        /// <summary>
        /// A value must parse as an int and be above zero. For example "30" passes, while "0",
        /// "-5", "abc" and numbers too large for int fail.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            var res = false;
            int intVal;
            if (int.TryParse(value, out intVal))
            {
                res = intVal > 0;
            }
            return res;
        }

	    public override string HelpDescription
		{
			get { return "Length of time (in seconds) to wait for a connection to the server before terminating the attempt and generating an error."; }
		}
	}
}
