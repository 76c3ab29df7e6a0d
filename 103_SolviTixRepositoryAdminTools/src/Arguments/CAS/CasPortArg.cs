/*
 * Declares the cas-port argument, adding only its id to PortArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    class CasPortArg :
        PortArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("cas-port");
    }
}
