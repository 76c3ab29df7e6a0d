/*
 * Declares the command-line argument that carries a server location. It is registered under one id
 * and one long-name alias, and its value is accepted only when the shared validator reports a
 * valid server name.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Broker
{
    /// <summary>
    /// Provides Broker location (MPS Server).
    /// </summary>
    internal class BrokerServerArg : Argument
    {
        #region Constants

        public static readonly ArgId ID = ArgId.Create("broker-server");

        /// <summary>
        /// Alias for Server
        /// </summary>
        private static readonly string[] LongNamesList = { "brokerserver" };

        #endregion

        #region Protected Properties

        protected override System.Collections.Generic.IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        protected override bool IsValueValid(string value)
        {
            // The rule for what counts as a valid server name lives in ArgumentValueValidator, so
            // any change to the accepted spellings belongs there and not here.
            return ArgumentValueValidator.IsServerNameValid(value);
        }

        #endregion
    }
}
