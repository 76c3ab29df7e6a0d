/*
 * Authenticates users and answers membership queries against an LDAP directory through
 * OaFrameworkHelper, using settings from OaSsoProviderConfiguration. Each operation builds a fresh
 * helper from the current configuration, so no directory state is kept between calls.
 * Authentication takes the user name only from an encrypted token in the first additional-data
 * entry. It decrypts that token with TripleDES using the configured key and IV, then requires
 * exactly one directory match plus that match's groups. Group and user listings return everything
 * when no member is given and narrow to one member otherwise; member search returns null and
 * update returns the member unchanged.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Security.Cryptography;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.OaSsoProvider
{
    internal class OaSsoProvider : SsoProviderBase
    {
        #region Public Constructors

        /// <summary>
        /// Passes the same OaFramework definition that OaSsoProviderConfiguration uses, so the
        /// provider and its settings refer to one definition.
        /// </summary>
        public OaSsoProvider() : base(SsoProviderDefinitions.OaFramework)
        {
        }
        #endregion

        #region Properties
        public override bool NeedsUserName => true;
        public override bool NeedsPassword => true;
        public override bool SupportsCurrentUser => false;
        #endregion
        
        #region Protected Methods
        /// <summary>
        /// Must return this type, because the private Configuration property casts with as and
        /// would be null for any other configuration class.
        /// </summary>
        protected override SsoConfiguration CreateConfiguration()
        {
            return new OaSsoProviderConfiguration();
        }

        /// <summary>
        /// Accepts every configuration without any checks.
        /// </summary>
        protected override void ValidateConfigurationInternal(SsoConfiguration configuration)
        {
        }

        protected override SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData)
        {
            var ssoUser = default(SsoUser);
            var groups = default(List<SsoGroup>);
            var helper = new OaFrameworkHelper(Configuration);
            // The user and password arguments are overwritten here. The lookup name comes only
            // from the decrypted first additional-data entry, and the password is never used; with
            // no additional data the filter is built from a null name.
            user = null;
            password = null;
            if ((additionalData != null) && (additionalData.Length > 0))
            {
                // Base64 or decryption errors are wrapped in the same authentication exception as
                // lookup failures, so callers see one exception type for both.
                try
                {
                    user = DecryptUserName(additionalData[0]);
                }
                catch (Exception ex)
                {
                    throw new SsoProviderException(GetType(), ex, Strings_Exceptions.Exp_SsoProvider_Authentication);
                }
            }
            try
            {
                using (var searchResults = helper.GetSearchResultCollection(helper.GetUserNameFilter(user), Configuration.UserAttributeList))
                {
                    // Zero or several matches leave ssoUser null, which the check after the search
                    // turns into an authentication failure; for example, two entries with the same
                    // name never authenticate.
                    if (searchResults.Count == 1)
                    {
                        var result = searchResults[0];
                        ssoUser = helper.ToSsoUser(result);
                        groups = helper.GetUserGroups(ssoUser);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SsoProviderException(GetType(),ex,Strings_Exceptions.Exp_SsoProvider_Authentication);
            }
            // Also fails when GetUserGroups returned null; an empty group list still passes.
            if ((ssoUser == null) || (groups == null))
                throw new SsoProviderException(GetType(), Strings_Exceptions.Exp_SsoProvider_Authentication);
            return new SsoAuthentication(ssoUser, groups);
        }
        /// <summary>
        /// A member is valid when a search by its identifier finds exactly one entry. Groups and
        /// users use different filters and attribute lists, and any other member type returns
        /// false.
        /// </summary>
        protected override bool ValidateMemberInternal(SsoMember member)
        {
            var helper = new OaFrameworkHelper(Configuration);
            if (member is SsoGroup)
            {
                var groupFilter = helper.GetGroupIdFilter(member.Identifier);
                using (var searchResults = helper.GetSearchResultCollection(groupFilter, Configuration.GroupAttributeList))
                    return (searchResults.Count == 1);
            }
            if (member is SsoUser)
            {
                var userFilter = helper.GetUserIdFilter(member.Identifier);
                using (var searchResults = helper.GetSearchResultCollection(userFilter, Configuration.UserAttributeList))
                    return (searchResults.Count == 1);
            }
            return false;
        }

        protected override SsoMember UpdateMemberInternal(SsoMember member)
        {
            return member;
        }
        protected override List<SsoGroup> GetGroupsInternal(string context, SsoMember member)
        {
            var helper = new OaFrameworkHelper(Configuration);
            // A null member lists all groups and a user gives its own groups; a group or any other
            // member type falls through to null.
            if (member == null)
                return helper.GetAllGroups();
            switch (member.MemberType)
            {
                case SsoMemberType.User:
                    return helper.GetUserGroups(member as SsoUser);
                case SsoMemberType.Group:
                    break;
            }
            return null;
        }

        protected override List<SsoUser> GetUsersInternal(string context, SsoGroup group)
        {
            var helper = new OaFrameworkHelper(Configuration);
            // A null group lists every user; otherwise only that group's users are returned.
            if (group == null)
                return helper.GetAllUsers();
            return helper.GetGroupUsers(group);
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Every helper in this class is built from this cast value, which is null when the base
        /// holds a configuration of another type.
        /// </summary>
        private OaSsoProviderConfiguration Configuration => base.Configuration as OaSsoProviderConfiguration;

        protected override List<SsoMember> SearchMembersInternal(string context, SsoMember example, bool searchBoth, int limit)
        {
            // This provider doesn't suppor this function since there is no user searches
            return null;
        }
        #endregion

        #region Decryt UserId
        /// <summary>
        /// Decodes the Base64 token, decrypts it with TripleDES and reads the plain bytes as
        /// UTF-16. The SecretKey and InitVector strings pass through ToBase64 and
        /// Convert.FromBase64String to become the byte arrays the decryptor takes.
        /// </summary>
        private string DecryptUserName(string encryptedUserName)
        {
            var data = Convert.FromBase64String(encryptedUserName);
            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoAlg = new TripleDESCryptoServiceProvider())
                using (var decryptor = cryptoAlg.CreateDecryptor(Convert.FromBase64String(Configuration.SecretKey.ToBase64()), Convert.FromBase64String(Configuration.InitVector.ToBase64())))
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(data, 0, data.Length);
                    // FlushFinalBlock writes the last block and removes padding; reading
                    // memoryStream before it would miss the final bytes. A padding mismatch throws
                    // here.
                    cryptoStream.FlushFinalBlock();
                    var result = System.Text.Encoding.Unicode.GetString(memoryStream.ToArray());
                    return result;
                }
            }
        }
        #endregion
    }
}
