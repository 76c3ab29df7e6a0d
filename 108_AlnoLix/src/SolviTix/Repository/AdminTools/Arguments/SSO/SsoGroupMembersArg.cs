/*
 * Defines a multi-value string argument that lists the provider groups to register. Apart from its
 * long name and selection mode, it only supplies help text, which documents an @ALL wildcard.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Arguments.SSO
{
    class SsoGroupMembersArg: ListArgument<string>
    {
        public static readonly ArgId ID = ArgId.Create("sso-group-members");

        private static readonly string[] longNames = new[]{"ssogroupmembers"};

        public SsoGroupMembersArg()
            : base(SelectionType.Multi, null)
        { }

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return longNames;
            }
        }

        public override string HelpDescription
        {
            get
            {
                return  "Comma separated list of groups of specified provider to register.";
            }
        }

        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            { 
                // Nothing in this class interprets @ALL; the help only documents it. The example
                // prints it after the first long name, giving --ssogroupmembers=@ALL.
                using (ctx.Text.AppendPara("Wildcard '{0}' can be used to register ALL groups of specified provider.", "@ALL"))
                {
                    ctx.Text.AppendLine("Example: --{0}={1}", longNames[0], "@ALL");
                }
            }
        }
    }
}
