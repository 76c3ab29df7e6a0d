/*
 * Implements the public ISsoProvider operations as wrappers around abstract provider hooks. Each
 * public method logs its arguments, checks that the member, user or group belongs to this provider
 * type, calls the matching protected Internal method and logs the result. Hook exceptions are
 * logged and rethrown as SsoProviderException with a localized message, except in UpdateMember,
 * which logs them and returns null. A mismatched provider type throws
 * Exception_InvalidProviderType wherever it is checked.
 */
extern alias ServerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
    /// <summary>
    /// The interface is taken from the ServerLibrary extern alias, which keeps that assembly's
    /// identically named namespace apart from this one.
    /// </summary>
    internal abstract class SsoProvider : SsoProviderBase, ServerLibrary::ZalneZa.Repository.SsoApi.ISsoProvider
    {
        protected SsoProvider(SsoDefinition.Provider providerType) : base(providerType) { }
        protected SsoProvider(Guid providerId, Guid providerGroupId, Guid providerUserId) : base(providerId, providerGroupId, providerUserId) { }

        /// <summary>
        /// A null member gives false without a lookup. Anything the hook throws, including its own
        /// SsoProviderException, is wrapped again with Exception_MemberNotValid.
        /// </summary>
        public bool IsValid(SsoMember member)
        {
            Log.Singleton.LogMethodParameter(LogId.MemberValid, ClassName, "IsValid", 1, member);

            bool result = false;

            if (member != null)
            {
                if (member.ProviderType() == this.ProviderType)
                {
                    try { result = IsMemberValid(member); }
                    catch (Exception ex)
                    {
                        Log.Singleton.Write(ex);
                        throw new SsoProviderException(ex, Strings.Exception_MemberNotValid, member.Identifier);
                    }
                }
                else
                {
                    Log.Singleton.WriteError(LogId.MemberValid, "Invalid provider type.");
                    throw new SsoProviderException(Strings.Exception_InvalidProviderType, member.ProviderType());
                }
            }

            Log.Singleton.LogResult(LogId.MemberValid, ClassName, "IsValid", result);

            return result;
        }

        /// <summary>
        /// A null user from the hook is passed back as is; any failure is wrapped with
        /// Exception_CurrentUser.
        /// </summary>
        public SsoUser GetCurrentUser(out string providerTicket)
        {
            Log.Singleton.LogMethod(LogId.CurrentUser, ClassName, "GetCurrentUser");

            providerTicket = null;
            SsoUser user = null;

            try { user = GetCurrentUserInternal(out providerTicket); }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                throw new SsoProviderException(ex, Strings.Exception_CurrentUser);
            }

            Log.Singleton.LogResult(LogId.CurrentUser, ClassName, "GetCurrentUser", user);

            return user;
        }

        /// <summary>
        /// A null user returns every group from GetAllGroupsInternal and ignores registeredGroups.
        /// A user with null registeredGroups returns null. An empty registeredGroups returns an
        /// empty array without querying the provider. Otherwise the groups are copied into a List
        /// before the hook runs.
        /// </summary>
        public IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups)
        {
            Log.Singleton.LogMethodParameter(LogId.UserGroups, ClassName, "GetUserGroups", 1, user);
            Log.Singleton.LogMethodParameter(LogId.UserGroups, ClassName, "GetUserGroups", 2, registeredGroups);

            IEnumerable<SsoGroup> groups = null;

            if (user == null)
            {
                try { groups = GetAllGroupsInternal(); }
                catch (Exception ex)
                {
                    Log.Singleton.Write(ex);
                    throw new SsoProviderException(ex, Strings.Exception_GroupsOfUser, "<ALL>");
                }
            }
            else if (registeredGroups != null)
            {
                if (user.ProviderType() == ProviderType)
                {
                    // Count() enumerates the sequence once here, and the List copy below
                    // enumerates it again.
                    if (registeredGroups.Count() == 0)
                        groups = new SsoGroup[] { };
                    else
                    {
                        try { groups = GetUserGroupsInternal(user, new List<SsoGroup>(registeredGroups)); }
                        catch (Exception ex)
                        {
                            Log.Singleton.Write(ex);
                            throw new SsoProviderException(ex, Strings.Exception_GroupsOfUser, user.Identifier);
                        }
                    }
                }
                else
                {
                    Log.Singleton.WriteError(LogId.UserGroups, "Invalid provider type.");
                    throw new SsoProviderException(Strings.Exception_InvalidProviderType, user.ProviderType());
                }
            }

            Log.Singleton.LogResult(LogId.UserGroups, ClassName, "GetUserGroups", groups);

            return groups;
        }

        /// <summary>
        /// When the configuration disables showing group users, an empty array is returned and the
        /// error log notes it; when it is enabled, a null group returns null. ShowUsersOfGroup is
        /// read first, so Configure must have succeeded.
        /// </summary>
        public IEnumerable<SsoUser> GetGroupUsers(SsoGroup group)
        {
            Log.Singleton.LogMethodParameter(LogId.FilterredUsers, ClassName, "GetGroupUsers", 1, group);

            IEnumerable<SsoUser> users = null;

            if (Configuration.ShowUsersOfGroup)
            {
                if (group != null)
                {
                    if (group.ProviderType() == ProviderType)
                    {
                        try { users = GetGroupUsersInternal(group); }
                        catch (Exception ex)
                        {
                            Log.Singleton.Write(ex);
                            throw new SsoProviderException(ex, Strings.Exception_UsersOfGroup, group.Identifier);
                        }
                    }
                    else
                    {
                        Log.Singleton.WriteError(LogId.FilterredUsers, "Invalid provider type.");
                        throw new SsoProviderException(Strings.Exception_InvalidProviderType, group.ProviderType());
                    }
                }
            }
            else
            {
                Log.Singleton.WriteError(LogId.FilterredUsers, "{0}.GetGroupUsers : not functional", ClassName);
                users = new SsoUser[] { };
            }

            Log.Singleton.LogResult(LogId.FilterredUsers, ClassName, "GetGroupUsers", users);

            return users;
        }

        /// <summary>
        /// Unlike the other wrappers, a failing hook is logged but not rethrown, so the caller gets
        /// null both for a null member and for a failed refresh.
        /// </summary>
        public SsoMember UpdateMember(SsoMember member)
        {
            Log.Singleton.LogMethodParameter(LogId.UpdateMember, ClassName, "UpdateMember", 1, member);

            SsoMember response = null;

            if (member != null)
            {
                if (member.ProviderType() == ProviderType)
                {
                    try { response = UpdateMemberInternal(member); }
                    catch (Exception ex)
                    {
                        Log.Singleton.Write(ex);
                    }
                }
                else
                {
                    Log.Singleton.WriteError(LogId.UpdateMember, "Invalid provider type.");
                    throw new SsoProviderException(Strings.Exception_InvalidProviderType, member.ProviderType());
                }
            }

            Log.Singleton.LogResult(LogId.UpdateMember, ClassName, "UpdateMember", response);

            return response;
        }

        /// <summary>
        /// Hooks that a concrete provider implements; they are reached only through the public
        /// wrappers above, after those wrappers' checks.
        /// </summary>
        protected abstract bool IsMemberValid(SsoMember member);
        protected abstract SsoUser GetCurrentUserInternal(out string providerTicket);
        protected abstract SsoMember UpdateMemberInternal(SsoMember member);
        protected abstract List<SsoGroup> GetAllGroupsInternal();
        protected abstract List<SsoGroup> GetUserGroupsInternal(SsoUser user, List<SsoGroup> registeredGroups);
        protected abstract List<SsoUser> GetGroupUsersInternal(SsoGroup group);
    }
}
