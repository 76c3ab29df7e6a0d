/*
 * Declares the broker-port argument, adding only its id to PortArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Broker
{
    class BrokerPortArg :
        PortArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("broker-port");
    }
}
