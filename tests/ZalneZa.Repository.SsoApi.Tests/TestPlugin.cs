/*
 * A minimal provider plug-in of the LDAP type. Its factory creates the provider, and the provider
 * creates a configuration that registers three properties, Server, Port and Groups, each with a
 * getter and a setter from text. Only group listing does real work, by splitting the configured
 * Groups text on commas. Every other operation accepts any input or returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.SsoApi.Tests
{
    // A provider plug-in in the shape of the suite's own (an internal factory, provider and
    // configuration), found in this assembly the way the repository finds a plug-in.
    internal sealed class TestSsoProviderFactory : SsoProviderFactory
    {
        public override ISsoProvider Create()
        {
            return new TestSsoProvider();
        }
    }

    internal sealed class TestSsoProviderConfiguration : SsoConfiguration
    {
        /// <summary>
        /// The configuration declares the LDAP provider definition, so saved text naming another
        /// provider is not its own.
        /// </summary>
        public TestSsoProviderConfiguration() : base(SsoProviderDefinitions.Ldap)
        {
            RegisterProperty(nameof(Server), typeof(string), false, () => Server, value => Server = value);
            // The setter parses with int.Parse, so text such as "many" throws instead of being
            // stored, and Port is read back as text such as "389".
            RegisterProperty(nameof(Port), typeof(int), false, () => Port, value => Port = int.Parse(value));
            RegisterProperty(nameof(Groups), typeof(string), false, () => Groups, value => Groups = value);
        }

        public string Server { get; set; }
        public int Port { get; set; }
        public string Groups { get; set; }

        protected override Version OldConfigurationLastVersion
        {
            get { return new Version(1, 0); }
        }
    }

    internal sealed class TestSsoProvider : SsoProviderBase
    {
        public TestSsoProvider() : base(SsoProviderDefinitions.Ldap) { }

        public override bool NeedsUserName { get { return true; } }
        public override bool NeedsPassword { get { return true; } }
        public override bool SupportsCurrentUser { get { return false; } }

        protected override SsoConfiguration CreateConfiguration()
        {
            return new TestSsoProviderConfiguration();
        }

        /// <summary>
        /// Any configuration passes validation here.
        /// </summary>
        protected override void ValidateConfigurationInternal(SsoConfiguration configuration) { }

        protected override SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData)
        {
            // Authentication always returns null, so no user is ever signed in through this
            // provider.
            return null;
        }

        protected override bool ValidateMemberInternal(SsoMember member)
        {
            return true;
        }

        protected override SsoMember UpdateMemberInternal(SsoMember member)
        {
            return member;
        }

        protected override List<SsoGroup> GetGroupsInternal(string context, SsoMember member)
        {
            // The cast holds only for the configuration that CreateConfiguration makes; a null
            // Groups would throw here.
            var groups = ((TestSsoProviderConfiguration)Configuration).Groups;
            // Each comma-separated name, spaces included, becomes one group whose identifier and
            // name are both that text; "Sales,Admins" gives Sales, then Admins.
            return groups.Split(',').Select(name => new SsoGroup(Provider, name, null, name)).ToList();
        }

        protected override List<SsoUser> GetUsersInternal(string context, SsoGroup group)
        {
            return null;
        }
    }
}
