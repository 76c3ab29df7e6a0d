/*
 * Connects the BPA user table to the single sign-on framework by overriding the base provider's
 * hooks and passing each one to BpaHelper with the typed configuration. Logon requires a name and
 * a password and offers no current-user mode. Authentication returns the user with its single
 * group and wraps helper failures in SsoProviderException. Members are validated by identifier,
 * updates return the member unchanged, and listings follow the fixed one-group model.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.BpaSsoProvider
{
    internal class BpaSsoProvider : SsoProviderBase
    {
        public BpaSsoProvider()
            : base(SsoProviderDefinitions.DorverenBpa)
        { }


        public override bool NeedsUserName
        {
            get { return true; }
        }

        public override bool NeedsPassword
        {
            get { return true; }
        }

        public override bool SupportsCurrentUser
        {
            get { return false; }
        }


        protected override SsoConfiguration CreateConfiguration()
        {
            return new BpaSsoProviderConfiguration();
        }

        /// <summary>
        /// The first catch rethrows the not-a-BPA-database exception as is, so it is not wrapped
        /// twice; any other failure, such as a connection that cannot open, becomes
        /// SsoProviderConfigurationException.
        /// </summary>
        protected override void ValidateConfigurationInternal(SsoConfiguration configuration)
        {
            try
            {
                if (!BpaHelper.IsBpaDatabase(configuration as BpaSsoProviderConfiguration))
                {
                    throw new SsoProviderConfigurationException(GetType(), Type, new InvalidOperationException(Strings_Exceptions.Exp_SsoProvider_BpaNotValidDatabase));
                }
            }
            catch (SsoProviderConfigurationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SsoProviderConfigurationException(GetType(), Type, ex);
            }
        }

        /// <summary>
        /// additionalData is ignored. GetCurrentUser throws when the credentials fail, and that
        /// exception is wrapped with the authentication message.
        /// </summary>
        protected override SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData)
        {
            SsoUser ssoUser = null;
            List<SsoGroup> ssoGroups = null;

            try
            {
                ssoUser = BpaHelper.GetCurrentUser(Configuration, user, password);
                if (ssoUser != null)
                {
                    ssoGroups = BpaHelper.GetUserGroups(Configuration, ssoUser);
                }
            }
            catch (Exception ex)
            {
                throw new SsoProviderException(GetType(), ex, Strings_Exceptions.Exp_SsoProvider_Authentication);
            }

            // Raised without an inner exception when no user or no group list came back.
            if (ssoUser == null || ssoGroups == null)
            {
                throw new SsoProviderException(GetType(), Strings_Exceptions.Exp_SsoProvider_Authentication);
            }

            return new SsoAuthentication(ssoUser, ssoGroups);
        }

        protected override bool ValidateMemberInternal(SsoMember member)
        {
            if (member is SsoGroup)
            {
                return BpaHelper.IsGroupIdentifierValid(Configuration, member);
            }
            else if (member is SsoUser)
            {
                return BpaHelper.IsUserIdentifierValid(Configuration, member);
            }

            return false;
        }

        /// <summary>
        /// Nothing is refreshed from the database; the member is returned as passed.
        /// </summary>
        protected override SsoMember UpdateMemberInternal(SsoMember member)
        {
            return member;
        }

        /// <summary>
        /// A null member lists all groups and a user gets its groups. A group or any other member
        /// type gets null. context is not used.
        /// </summary>
        protected override List<SsoGroup> GetGroupsInternal(string context, SsoMember member)
        {
            if (member == null)
            {
                return BpaHelper.GetGroups(Configuration);
            }
            else if (member.MemberType == SsoMemberType.User)
            {
                return BpaHelper.GetUserGroups(Configuration, member as SsoUser);
            }
            else if (member.MemberType == SsoMemberType.Group)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// context is ignored, and because group members are all users, both branches return the
        /// full user list.
        /// </summary>
        protected override List<SsoUser> GetUsersInternal(string context, SsoGroup group)
        {
            if (group == null)
            {
                return BpaHelper.GetUsers(Configuration);
            }
            else
            {
                return BpaHelper.GetGroupMembers(Configuration, group);
            }
        }

        /// <summary>
        /// Typed view of the base configuration; null if the base holds another configuration type.
        /// </summary>
        private BpaSsoProviderConfiguration Configuration
        {
            get { return base.Configuration as BpaSsoProviderConfiguration; }
        }
    }
}
