/*
 * An Argument subtype that only exposes a static ArgId created from "identity-id".
 */
using System.ServiceModel;

namespace ZalneZa.Common.CommandLine.Arguments.Service
{
    public class IdentityIdArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("identity-id");

        public IdentityIdArg()
        {
        }
    }
}
