/*
 * Implements the LDAP sign-on provider behind the shared SsoProvider base, which checks arguments,
 * logs and wraps errors before calling the overrides here. Each override builds a fresh LdapHelper
 * from the credentials stored by InitializeContext and from the LDAP configuration, so Configure
 * and InitializeContext must run before any directory query. Member checks search with the
 * configured admin account. The current-user lookup binds with the user's own name and password,
 * so a bad password yields no user rather than an error.
 */
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoProvider;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlnoLix.LdapSsoProvider
{
    internal class LdapSsoProvider : ZalneZa.Repository.SsoProvider.SsoProvider
    {
        internal LdapSsoProvider()
            : base(SsoDefinition.Provider.Ldap)
        {
            // Registers the LDAP icon names before any image property is read; a later provider
            // leaves the first registered set in place.
            Images.Init();
        }

        protected override SsoConfiguration CreateConfiguration()
        {
            // Receives whatever crypto service is assigned to the base Cryptography property at
            // the time of the call.
            return new LdapSsoProviderConfiguration(Cryptography);
        }

        protected override void CloseInternal() { }

        /// <summary>
        /// Returns true only for exactly one directory hit, searched by identifier with the admin
        /// credentials. Zero hits give false, and a member that is neither group nor user is never
        /// searched and also gives false. More than one hit throws, but the handler below catches
        /// that too and rewraps it with the LdapSsoProvider4 message, as it does any search
        /// failure.
        /// </summary>
        protected override bool IsMemberValid(ZalneZa.Repository.SsoApi.SsoMember member)
        {
            LdapHelper helper = CreateLdapHelper();
            bool exists = false;

            try
            {
                if (member is ZalneZa.Repository.SsoApi.SsoGroup)
                {
                    string filter = helper.GetGroupIdFilter(member.Identifier);
                    LdapHelper.MemberAttributes attributes = LdapHelper.MemberAttributes.CreateGroupAttributes(Configuration);
                    var searcher = helper.GetSearchResultCollection(filter, attributes, Configuration.AdminUserName, Configuration.AdminPassword);

                    if (searcher.Count > 1)
                    {
                        Log.Singleton.WriteError(LogId.MemberValid, "{0}.IsValid: LdapSsoProviderIdentifierIsNotUniqueException <Member.Name:{1}>, <Member.Identifier:{2}>", ClassName, member.Name, member.Identifier);
                        throw new SsoProviderException(Strings.LdapSsoProvider1, member.Identifier, member.Name);
                    }

                    if (searcher.Count == 1)
                        exists = true;
                }
                else if (member is ZalneZa.Repository.SsoApi.SsoUser)
                {
                    string filter = helper.GetUserIdFilter(member.Identifier);
                    LdapHelper.MemberAttributes attributes = LdapHelper.MemberAttributes.CreateUserAttributes(Configuration);
                    var searcher = helper.GetSearchResultCollection(filter, attributes, Configuration.AdminUserName, Configuration.AdminPassword);

                    if (searcher.Count > 1)
                    {
                        Log.Singleton.WriteError(LogId.MemberValid, "{0}.IsValid: LdapSsoProviderIdentifierIsNotUniqueException <Member.Name:{1}>, <Member.Identifier:{2}>", ClassName, member.Name, member.Identifier);
                        throw new SsoProviderException(Strings.LdapSsoProvider1, member.Identifier, member.Name);
                    }

                    if (searcher.Count == 1)
                        exists = true;
                }
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                throw new SsoProviderException(ex, Strings.LdapSsoProvider4, member.Name);
            }

            return exists;
        }

        protected override ZalneZa.Repository.SsoApi.SsoUser GetCurrentUserInternal(out string providerTicket)
        {
            providerTicket = null;

            try
            {
                LdapHelper helper = CreateLdapHelper();
                string filter = helper.GetUserNameFilter(UserName);
                LdapHelper.MemberAttributes attributes = LdapHelper.MemberAttributes.CreateUserAttributes(Configuration);

                var result = helper.GetSearchResultCollection(filter, attributes, UserName, UserPassword);

                if (result.Count > 1)
                {
                    Log.Singleton.WriteError(LogId.CurrentUser, "{0}.GetCurrentUserInternal: LdapSsoProviderIdentifierIsNotUniqueException <m_Username:{1}>", ClassName, UserName);
                    throw new SsoProviderException(Strings.LdapSsoProvider1, UserName, UserName);
                }

                // No entry for this user name means no current user, not an error.
                if (result.Count == 0)
                    return null;

                // The display name comes from the configured description attribute and the
                // identifier from the configured id attribute of the single match; UserName stays
                // the login name.
                string name = LdapHelper.GetDescriptionString(result[0], LdapHelper.MemberAttributes.CreateUserAttributes(Configuration).Description);
                string identifier = LdapHelper.GetIdString(result[0], LdapHelper.MemberAttributes.CreateUserAttributes(Configuration).Id);

                return new ZalneZa.Repository.SsoApi.SsoUser(SsoMemberProvider.Definition(ProviderType), UserName, name, identifier);
            }
            catch (System.Runtime.InteropServices.ExternalException eex)
            {
                if (eex.ErrorCode == -2147023570 /*The user name or password is incorrect.*/
                    || eex.ErrorCode == -2147016654 /*Bad user name or password*/)
                {
                    Log.Singleton.WriteError(LogId.CurrentUser, eex.ToString());
                    return null;
                }
                else
                    throw;
            }
            catch (Exception ex)
            {
                // Anything else, including the non-unique exception thrown above, is wrapped here,
                // and the base GetCurrentUser wraps it once more.
                throw new SsoProviderException(ex, "CurrentUserException");
            }
        }

        protected override List<ZalneZa.Repository.SsoApi.SsoGroup> GetAllGroupsInternal()
        {
            return CreateLdapHelper().GetAllGroups(null).ToList();
        }

        /// <summary>
        /// Maps the group identifiers that the directory reports for the user onto the caller's
        /// registered groups. A registered group matches when its identifier equals a reported one
        /// directly or when its GetGroupFqn form does, so groups stored in either form are found.
        /// SelectMany runs per reported identifier, so a registered group matching two of them
        /// appears twice.
        /// </summary>
        protected override List<ZalneZa.Repository.SsoApi.SsoGroup> GetUserGroupsInternal(ZalneZa.Repository.SsoApi.SsoUser user, List<ZalneZa.Repository.SsoApi.SsoGroup> registeredGroups)
        {
            LdapHelper helper = CreateLdapHelper();

            return helper.GetUserGroups(user)
                .SelectMany(groupIdentifier =>
                    registeredGroups.Where(registeredGroup =>
                        registeredGroup.Identifier == groupIdentifier || helper.GetGroupFqn(registeredGroup.Identifier) == groupIdentifier
                    )
                ).ToList();
        }

        protected override List<ZalneZa.Repository.SsoApi.SsoUser> GetGroupUsersInternal(ZalneZa.Repository.SsoApi.SsoGroup group)
        {
            return CreateLdapHelper().GetGroupUsers(group);
        }

        protected override ZalneZa.Repository.SsoApi.SsoMember UpdateMemberInternal(ZalneZa.Repository.SsoApi.SsoMember member)
        {
            LdapHelper helper = CreateLdapHelper();

            // Re-reads the member from the directory; the base UpdateMember turns any exception
            // here into a null result.
            return helper.GetMember(member.MemberType, member.Name, member.Identifier);
        }

        /// <summary>
        /// The as cast gives null before Configure succeeds or if another configuration type is
        /// stored.
        /// </summary>
        private LdapSsoProviderConfiguration Configuration { get { return base.Configuration as LdapSsoProviderConfiguration; } }

        private LdapHelper CreateLdapHelper()
        {
            return new LdapHelper(UserName, UserPassword, Configuration, ProviderType);
        }
    }
}
