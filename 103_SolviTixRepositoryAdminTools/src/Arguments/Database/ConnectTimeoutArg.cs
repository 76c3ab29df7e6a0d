/*
 * Integer command-line argument for the connection timeout in seconds. It defaults to 15 and
 * accepts only positive whole numbers. The connection string builders copy it into ConnectTimeout
 * only when it is present.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;


namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class ConnectTimeoutArg : IntegerArgument
    {
        public static readonly ArgId ID = ArgId.Create( "ConnectTimeout" );

        private static readonly string[] longNames = { "db-timeout" ,
                                                       "timeout" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        protected override string DefaultValue
        {
            get { return 15.ToString(); }
        }

        /// <summary>
        /// Accepts only strings that parse as Int32 and are above zero. "30" passes, while "0",
        /// "-5", "abc" or a number beyond the Int32 range all fail.
        /// </summary>
        protected override Boolean IsValueValid( String value )
        {
            Boolean valid = false;

            int intValue;
            if ( Int32.TryParse( value, out intValue ) )
            {
                valid = intValue > 0;
            }

            return valid;
        }

        public override string HelpDescription
        {
            get
            {
                return "Length of time (in seconds) to wait for a connection " +
                       "to the server before terminating the attempt and " +
                       "generating an error.";
            }
        }
    }
}
