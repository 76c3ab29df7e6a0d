/*
 * Implements the Windows single sign-on provider: every operation builds an AdHelper from the
 * current WindowsSsoProviderConfiguration and delegates the directory work to it. Authentication
 * does not use a supplied user name or password. It resolves either the process's current Windows
 * user or, inside the repository service, a user named in the additional data. Failures from the
 * helper are wrapped in SsoProviderException or SsoProviderConfigurationException, so callers see
 * provider-level errors. Browsing and search are scoped by a context string, which is a domain
 * name taken from GetContextsInternal.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Principal;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.WindowsSsoProvider
{
    internal class WindowsSsoProvider : SsoProviderBase
    {
        #region Members

        /// <summary>
        /// Uses "as", so this yields null rather than throwing when the base holds a configuration
        /// of another type; CreateConfiguration is what ensures the type matches.
        /// </summary>
        private WindowsSsoProviderConfiguration Configuration
        {
            get { return base.Configuration as WindowsSsoProviderConfiguration; }
        }

        #endregion

        #region Construction

        public WindowsSsoProvider()
            : base(SsoProviderDefinitions.Windows)
        {
        }

        #endregion

        #region Overrides

        #region Display Properties

        /// <summary>
        /// The UI needs neither credential field, because authentication always resolves a Windows
        /// account on its own.
        /// </summary>
        public override bool NeedsUserName { get { return false; } }
        public override bool NeedsPassword { get { return false; } }
        public override bool SupportsCurrentUser { get { return true; } }

        #endregion

        /// <summary>
        /// The base class gets this concrete type, which the Configuration cast and the explicit
        /// cast in ValidateConfigurationInternal both depend on.
        /// </summary>
        protected override SsoConfiguration CreateConfiguration()
        {
            return new WindowsSsoProviderConfiguration();
        }

        protected override void ValidateConfigurationInternal(SsoConfiguration configuration)
        {
            // An explicit cast, so a configuration of another type throws InvalidCastException
            // here rather than producing null.
            var config = (WindowsSsoProviderConfiguration)configuration;

            // If there is a named a.d. user, see if the credentials can work
            if(!string.IsNullOrEmpty(config.AdminUser))
            {
                var helper = new AdHelper(config);

                try
                {
                    // Any exception from the credential check is rewrapped below: an
                    // InvalidOperationException carrying the localized message and the original
                    // error becomes the inner exception of SsoProviderConfigurationException. With
                    // no AdminUser, validation passes without contacting the directory.
                    helper.ValidateCredentials(config.AdminUser, config.AdminUserPassword);
                }
                catch (Exception ex)
                {
                    throw new SsoProviderConfigurationException(GetType(), Type, new InvalidOperationException(Strings_Exceptions.Exp_SsoProvider_WindowsInvalidAdminCredentials, ex));
                }
            }
        }

        protected override SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData)
        {
            SsoUser ssoUser = null;
            List<SsoGroup> ssoGroups = null;

            // Keep it simple for now, support only the current user
            try
            {
                // The identity is used only in the log messages below; the user and groups come
                // from AdHelper.
                var loginIdentity = WindowsIdentity.GetCurrent();
                var helper = new AdHelper(Configuration);

                // Some special handling for server-service
                if(additionalData != null && additionalData.Length == 2 && 
                    ApplicationContext.Descriptor.Realm == ApplicationRealm.Repository && 
                    ApplicationContext.Descriptor.Type == ApplicationType.RepositoryService)
                {
                    // Running on server, so we need to replace the current user with the override
                    ApplicationContext.Log.Info(GetType(), 2450, "Service-side authentication of user '{0}'. Current identity is '{1}'.", 
                        additionalData[0], loginIdentity != null ? loginIdentity.Name : "<none>");

                    // The service path runs only when exactly two extra values are given and the
                    // application is the repository service. Item 0 becomes the user name and item
                    // 1 is passed as the fourth SsoUser argument, with null in between.
                    ssoUser = new SsoUser(Provider, additionalData[0], null, additionalData[1]);
                    ssoGroups = helper.GetUserGroups(ssoUser);
                }
                else
                {
                    ApplicationContext.Log.Info(GetType(), 2450, "Authenticating current user '{0}' ({1}).", 
                        loginIdentity != null ? loginIdentity.Name : "<none>", loginIdentity != null ? loginIdentity.AuthenticationType : "<na_auth>");

                    ssoUser = helper.GetCurrentUser();
                    ssoGroups = helper.GetCurrentUserGroups();
                }
            }
            catch (Exception ex)
            {
                // Everything inside the try, including the logging calls, surfaces as one
                // authentication SsoProviderException that keeps the cause as its inner exception.
                throw new SsoProviderException(GetType(), ex, Strings_Exceptions.Exp_SsoProvider_Authentication);
            }

            // This check sits outside the try, so a null user or group list raises the same
            // message without an inner exception and is not wrapped twice.
            if(ssoUser == null || ssoGroups == null)
            {
                throw new SsoProviderException(GetType(), Strings_Exceptions.Exp_SsoProvider_Authentication);
            }

            // Success
            return new SsoAuthentication(ssoUser, ssoGroups);
        }

        protected override bool ValidateMemberInternal(SsoMember member)
        {
            // Check account
            var helper = new AdHelper(Configuration);
            // Both the display name and the identifier are handed to the helper, which decides
            // whether they still describe a valid account.
            return helper.IsIdentifierValid(member.Name, member.Identifier);
        }

        protected override SsoMember UpdateMemberInternal(SsoMember member)
        {
            var helper = new AdHelper(Configuration);

            // Cannot update well-known members
            if(helper.IsWellKnown(member.Identifier))
            {
                // Returning null tells the caller that no updated member is available; only
                // accounts that are not well-known are looked up again.
                return null;
            }

            return helper.GetMember(member.Name, member.Identifier);
        }

        protected override List<string> GetContextsInternal()
        {
            var helper = new AdHelper(Configuration);
            // The returned domain names are the context values that the browse and search methods
            // below require.
            return helper.GetDomains();
        }

        protected override List<SsoGroup> GetGroupsInternal(string context, SsoMember member)
        {
            var helper = new AdHelper(Configuration);

            // If no member specified, this is the root call, so return a list of containers within the current container
            if(member == null)
            {
                // Root call: a null member means "top level", so a domain is mandatory and its
                // groups are listed.
                ArgumentValidator.IsNotNullOrEmpty("context", context, "Domain must be specified.");

                return helper.GetDomainGroups(context);
            }

            // Only users that are children of groups can have groups
            if(member.MemberType == SsoMemberType.User)
            {
                return helper.GetUserGroups(member as SsoUser);
            }

            // Only groups that are children of groups can have groups
            if(member.MemberType == SsoMemberType.Group)
            {
                // The flag pair (true, false) asks for group members only; Cast<SsoGroup> throws
                // InvalidCastException if any returned member is not an SsoGroup. Member types
                // other than User or Group fall through to the null return.
                return helper.GetGroupMembers(member as SsoGroup, true, false).Cast<SsoGroup>().ToList();
            }

            return null;
        }

        protected override List<SsoUser> GetUsersInternal(string context, SsoGroup group)
        {
            var helper = new AdHelper(Configuration);

            // If no group specified, this is the root call, so return a list of users within the current container
            if(group == null)
            {
                ArgumentValidator.IsNotNullOrEmpty("context", context, "Domain must be specified.");

                // Same root-call rule as GetGroupsInternal: without a group, the domain's users
                // are listed.
                return helper.GetDomainUsers(context);
            }

            // Get the users
            return helper.GetGroupMembers(group, false, true).Cast<SsoUser>().ToList();
        }

        protected override List<SsoMember> SearchMembersInternal(string context, SsoMember example, bool searchBoth, int limit)
        {
            // Checked before the example is touched, so an empty domain fails even when the
            // example carries search terms.
            ArgumentValidator.IsNotNullOrEmpty("context", context, "Domain must be specified.");

            var helper = new AdHelper(Configuration);

            // Check account
            if(!string.IsNullOrEmpty(example.Identifier))
            {
                // An identifier takes precedence over a name. The fourth argument is true when
                // searchBoth is set or the example is a group, and the fifth when searchBoth is
                // set or it is a user. For example, an SsoUser example with searchBoth false
                // passes (false, true).
                return helper.SearchMembersByAccount(context, example.Identifier, limit, 
                    searchBoth || example is SsoGroup, searchBoth || example is SsoUser);
            }

            // Check name
            if(!string.IsNullOrEmpty(example.Name))
            {
                return helper.SearchMembersByName(context, example.Name, limit, 
                    searchBoth || example is SsoGroup, searchBoth || example is SsoUser);
            }

            // An example with neither an identifier nor a name yields null rather than an empty
            // list.
            return null;
        }

        #endregion
    }
}
