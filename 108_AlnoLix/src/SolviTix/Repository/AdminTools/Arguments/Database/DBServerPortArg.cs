/*
 * Declares the integer database port argument with id db-port. It is accepted as serverport, port,
 * dbport or short name P. When no port is given, its default is taken from the selected database
 * provider.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using SolviTix.Repository.AdminTools.Jobs.Internal;
using SolviTix.Repository.AdminTools.Jobs.SqlExec;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class DBServerPortArg : IntegerArgument
    {
        public static readonly ArgId ID = ArgId.Create("db-port");

        private static readonly string[] longNames = new string[]
            {
                "serverport",
                "port",
                "dbport",
            };

        private static readonly string[] shortNames = new string[]
        {
            "P"
        };

        protected override IEnumerable<string> LongNames { get { return longNames; } }

        protected override IEnumerable<string> ShortNames { get { return shortNames; } }

        /// <summary>
        /// Computed on every read: runs a ProviderInfoService through the ProviderArg of the same
        /// argument set and returns that provider's port as text. A ProviderArg must therefore be
        /// reachable through Arguments whenever the default is read.
        /// </summary>
        protected override string DefaultValue
        {
            get
            {
                ProviderInfo providerInfo = Arguments.GetArgument<ProviderArg>().RunService(new ProviderInfoService());

                return providerInfo.Port.ToString();
            }
        }

        /// <summary>
        /// Besides the inherited integer handling, the value must pass the shared server-port
        /// check.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerPortValid(value);
        }

        public DBServerPortArg()
        {
        }
    }
}
