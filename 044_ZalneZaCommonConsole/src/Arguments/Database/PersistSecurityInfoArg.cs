/*
 * Declares a yes/no argument stating whether the data source may persist sensitive authentication
 * information such as a password.
 */
namespace ZalneZa.Common.Console.Arguments.Database {
    public class PersistSecurityInfoArg : BooleanArgument {
        public static readonly ArgId ID = ArgId.Create("persist-security-info");

        public override string HelpDescription {
            get { return @"Whether the data source can persist sensitive authentication information such as a password"; }
        }
    }
}
