/*
 * Declares the broker-server argument with the long name brokerserver, accepting a value only when
 * it passes the server-name check.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Broker
{
    class BrokerServerArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("broker-server");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Delegates entirely to ArgumentValueValidator.IsServerNameValid, so its rules decide
        /// which host names pass.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }

        private static readonly string[] LongNamesList =
            new string[] { "brokerserver" };
    }
}
