/*
 * Declares a multi-selection list argument of strings with the identifier "sso-user-members" and
 * the long name "ssousermembers".
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SSO
{
    // Server-wide SSO User members.
    internal class SsoUserMembersArg : ListArgument<string>
    {
        public static readonly new ArgId ID = ArgId.Create("sso-user-members");

        private static readonly String[] longNames = { "ssousermembers" };


        /// <summary>
        /// The cast selects the base constructor overload that takes an
        /// IListItemConverter&lt;string&gt;, and passes null for that converter.
        /// </summary>
        public SsoUserMembersArg()
            : base(SelectionType.Multi, (IListItemConverter<string>)null)
        {
        }


        protected override IEnumerable<String> LongNames { get { return longNames; } }

        public override String HelpDescription { get { return "Comma separated list of users of specified provider to register."; } }

    }
}
