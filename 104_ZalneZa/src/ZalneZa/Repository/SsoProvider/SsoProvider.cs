/*
 * Wraps each provider operation in one pattern. It traces the inputs and rejects arguments whose
 * provider type differs from this provider's. It then calls the abstract Internal method a
 * subclass supplies and traces the result. Exceptions from the Internal methods are logged and
 * rethrown wrapped in SsoProviderException, except in UpdateMember, which logs them and returns
 * null. Type mismatches are thrown outside the try blocks, so they are not wrapped twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Sso.SsoDefinition;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
    internal abstract class SsoProvider : SsoProviderBase, ISsoProvider
    {
        protected SsoProvider(Provider providerType)
            : base(providerType)
        {
        }

        protected SsoProvider(Guid providerId, Guid providerGroupId, Guid providerUserId)
            : base(providerId, providerGroupId, providerUserId)
        {
        }

        /// <summary>
        /// A null member is not an error; it yields false without calling IsMemberValid.
        /// </summary>
        public bool IsValid(SsoMember member)
        {
            Log.Singleton.LogMethodParameter(LogId.MemberValid, ClassName, "IsValid", 1, member);

            bool result = false;

            if (member != null)
            {
                if (member.ProviderType == ProviderType)
                {
                    try
                    {
                        result = IsMemberValid(member);
                    }
                    catch (Exception ex)
                    {
                        Log.Singleton.Write(ex);
                        throw new SsoProviderException(ex, Strings.Exception_MemberNotValid, member.Identifier);
                    }
                }
                else
                {
                    Log.Singleton.WriteError(LogId.MemberValid, "Invalid provider type.");
                    throw new SsoProviderException(Strings.Exception_InvalidProviderType, member.ProviderType);
                }
            }

            Log.Singleton.LogResult(LogId.MemberValid, ClassName, "IsValid", result);

            return result;
        }

        public SsoUser GetCurrentUser(out string providerTicket)
        {
            Log.Singleton.LogMethod(LogId.CurrentUser, ClassName, "GetCurrentUser");

            providerTicket = null;

            SsoUser result = null;
            try
            {
                // The subclass sets both the returned user and the ticket; a failure is logged and
                // rethrown with the original exception inside.
                result = GetCurrentUserInternal(out providerTicket);
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                throw new SsoProviderException(ex, Strings.Exception_CurrentUser);
            }

            Log.Singleton.LogResult(LogId.CurrentUser, ClassName, "GetCurrentUser", result);

            return result;
        }

        /// <summary>
        /// A null user asks for all of the provider's groups. A user with registeredGroups asks
        /// which of those groups the user belongs to. A user with null registeredGroups returns
        /// null without the provider type being checked.
        /// </summary>
        public IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups)
        {
            Log.Singleton.LogMethodParameter(LogId.UserGroups, ClassName, "GetUserGroups", 1, user);
            Log.Singleton.LogMethodParameter(LogId.UserGroups, ClassName, "GetUserGroups", 2, registeredGroups);

            IEnumerable<SsoGroup> result = null;

            if (user == null)
            {
                try
                {
                    result = GetAllGroupsInternal();
                }
                catch (Exception ex)
                {
                    Log.Singleton.Write(ex);
                    throw new SsoProviderException(ex, Strings.Exception_GroupsOfUser, "<ALL>");
                }
            }
            else if (registeredGroups != null)
            {
                if (user.ProviderType == ProviderType)
                {
                    // An empty registered list returns an empty array at once without calling the
                    // subclass. Count() and the List copy each walk the sequence, so a lazy
                    // sequence is enumerated twice.
                    if (registeredGroups.Count() == 0)
                    {
                        result = new SsoGroup[0];
                    }
                    else
                    {
                        try
                        {
                            result = GetUserGroupsInternal(user, new List<SsoGroup>(registeredGroups));
                        }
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
                    throw new SsoProviderException(Strings.Exception_InvalidProviderType, user.ProviderType);
                }
            }

            Log.Singleton.LogResult(LogId.UserGroups, ClassName, "GetUserGroups", result);

            return result;
        }

        /// <summary>
        /// When ShowUsersOfGroup is off, no lookup is made: an error entry is logged and an empty
        /// array returned. When it is on, a null group returns null.
        /// </summary>
        public IEnumerable<SsoUser> GetGroupUsers(SsoGroup group)
        {
            Log.Singleton.LogMethodParameter(LogId.FilterredUsers, ClassName, "GetGroupUsers", 1, group);

            IEnumerable<SsoUser> result = null;


            if (Configuration.ShowUsersOfGroup)
            {
                if (group != null)
                {
                    if (group.ProviderType == ProviderType)
                    {
                        try
                        {
                            result = GetGroupUsersInternal(group);
                        }
                        catch (Exception ex)
                        {
                            Log.Singleton.Write(ex);
                            throw new SsoProviderException(ex, Strings.Exception_UsersOfGroup, group.Identifier);
                        }
                    }
                    else
                    {
                        Log.Singleton.WriteError(LogId.FilterredUsers, "Invalid provider type.");
                        throw new SsoProviderException(Strings.Exception_InvalidProviderType, group.ProviderType);
                    }
                }
            }
            else
            {
                Log.Singleton.WriteError(LogId.FilterredUsers, "{0}.GetGroupUsers : not functional", ClassName);
                result = new SsoUser[0];
            }

            Log.Singleton.LogResult(LogId.FilterredUsers, ClassName, "GetGroupUsers", result);

            return result;
        }

        public SsoMember UpdateMember(SsoMember member)
        {
            Log.Singleton.LogMethodParameter(LogId.UpdateMember, ClassName, "UpdateMember", 1, member);

            SsoMember result = null;

            if (member != null)
            {
                if (member.ProviderType == ProviderType)
                {
                    try
                    {
                        // Unlike the other operations, a failure here is logged but not rethrown,
                        // so callers get null both for a null member and for a failed update.
                        result = UpdateMemberInternal(member);
                    }
                    catch (Exception ex)
                    {
                        Log.Singleton.Write(ex);
                    }
                }
                else
                {
                    Log.Singleton.WriteError(LogId.UpdateMember, "Invalid provider type.");
                    throw new SsoProviderException(Strings.Exception_InvalidProviderType, member.ProviderType);
                }
            }

            Log.Singleton.LogResult(LogId.UpdateMember, ClassName, "UpdateMember", result);

            return result;
        }

        /// <summary>
        /// Hooks that take a member, user or group are called only with a non-null argument whose
        /// provider type matches ProviderType. GetUserGroupsInternal also gets a non-empty list
        /// copy of the registered groups.
        /// </summary>
        protected abstract bool IsMemberValid(SsoMember member);
        protected abstract SsoUser GetCurrentUserInternal(out string providerTicket);

        protected abstract SsoMember UpdateMemberInternal(SsoMember member);

        protected abstract List<SsoGroup> GetAllGroupsInternal();
        protected abstract List<SsoGroup> GetUserGroupsInternal(SsoUser user, List<SsoGroup> registeredGroups);
        protected abstract List<SsoUser> GetGroupUsersInternal(SsoGroup group);
    }
}
