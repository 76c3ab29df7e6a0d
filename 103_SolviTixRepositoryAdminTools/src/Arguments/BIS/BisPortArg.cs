/*
 * Declares the bis-port argument, adding only its id to PortArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    class BisPortArg :
        PortArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("bis-port");
    }
}
