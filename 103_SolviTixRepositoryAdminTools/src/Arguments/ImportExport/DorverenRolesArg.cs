/*
 * Defines the roles argument, a comma-separated list of role names under three long aliases. The
 * base ListArgument receives an OpenedUniverse and a MultiSelection from the constructor, and no
 * IsValueValid override is added here.
 */
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
    class DorverenRolesArg : ListArgument
    {
        public static readonly ArgId ID = ArgId.Create("DorverenRoles");

        public DorverenRolesArg()
            : base(new OpenedUniverse(), new MultiSelection())
        {
        }

        public override ArgId Id { get { return ID; } }

        private static readonly string[] longNames = new[] { "dorveren-roles", "inforroles", "roles" };
        protected override IEnumerable<string> LongNames { get { return longNames; } }

        public override string HelpDescription
        {
            get { return "Comma separated list of Dorveren role names"; }
        }
    }
}
