/*
 * Signs a user in through a custom single-sign-on provider and builds the authentication ticket,
 * together with the application contexts and object ids the user is authorized for. DoLogin
 * authenticates the credentials, or rebuilds the identity from an existing ticket.
 * TryGetCustomAuthenticationObjects then reads the stored custom user and the valid custom groups
 * the user belongs to, follows their links to manual groups, and walks manual-group parents
 * upward. The helpers share three accumulators: the manual-group names that become the contexts,
 * the authorization object ids, and a queue of parent manual-group ids still to be expanded.
 * Validity checks use one database time read at the start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Core.Connection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Sso;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Common.Security;
using AuthenticationException = ZalneZa.Common.Security.AuthenticationException;
using SecurityException = ZalneZa.Common.Security.SecurityException;
namespace ZalneZa.Repository.Core.Authentication
{
    internal class CustomProviderAuthenticationHelper : AuthenticationHelper
    {
        /// <summary>
        /// Upper bound on ids per generated in-filter; id sets are split into batches of this size
        /// so that each query stays bounded.
        /// </summary>
        private const int MaxInClauseSize = 70;
        /// <summary>
        /// Shared zero-length array passed to the ticket for a list that this helper always leaves
        /// empty.
        /// </summary>
        private static readonly string[] EmptyStringArray = new string[0];
        internal CustomProviderAuthenticationHelper(RepositoryBase ssoConnection)
            : base(ssoConnection)
        {
        }

        protected override AuthenticationTicket DoLogin(AuthenticationCredentials credentials)
        {
            ArgumentValidator.IsNotNull("credentials", credentials);
            ArgumentValidator.IsNotNull("credentials.ProviderInfo", credentials.Provider);
            // A username may be empty only when the provider can supply the current user itself;
            // otherwise it is required.
            ArgumentValidator.IsTrue("credentials.Username",
                                     credentials.Provider.Provider.SupportsCurrentUser ||
                                     !string.IsNullOrEmpty(credentials.UserName));
            // The password must be non-null even for ticket logins, because it is also handed to
            // the resulting ticket.
            ArgumentValidator.IsNotNull("credentials.Password", credentials.Password);

            SsoAuthentication authentication;
            // Ticket logins skip the provider call: the user and its custom groups are rebuilt
            // from the names and identifiers already carried in the ticket, tied to the same
            // provider definition.
            if (credentials.IsTicketAuthentication)
            {
                var user = new SsoUser(credentials.Provider.Definition, credentials.Ticket.Name, null,
                                       credentials.Ticket.Identifier);
                authentication = new SsoAuthentication(user,
                                                       credentials.Ticket.CustomGroups.Cast<CustomGroup>()
                                                                  .Select(
                                                                      g =>
                                                                      new SsoGroup(credentials.Provider.Definition,
                                                                                   g.Name, null, g.Identifier)).
                                                                  ToList());
            }
            else
            {
                // Fresh logins leave the credential check to the provider, passing any extension
                // values as an array.
                authentication = credentials.Provider.AuthenticateUser(credentials.UserName, credentials.Password,
                                                                       credentials.Extensions.ToArray());
            }
            // A null result means the provider rejected the credentials; it gets the same
            // wrong-username-or-password message used later when no usable custom user or group is
            // found.
            if (authentication == null)
                throw new AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);

            SsoUser authenticationUser;
            bool customUserExists;
            CustomGroups groups;
            List<ObjectId> idsList;
            var applicationContexts = TryGetCustomAuthenticationObjects(credentials.Provider, authentication,
                                                                        out authenticationUser, out customUserExists,
                                                                        out groups, out idsList);
            // The collected ids become this helper's authorization object ids before the ticket is
            // built.
            AuthorizationObjectIds = idsList.ToArray();
            //The context is set as custom string
            string context = credentials.IsTicketAuthentication
                                 ? credentials.ApplicationContext //Already validated
                                 : ValidateApplicationContext(credentials.ApplicationContext);
            // The ticket is keyed by this connection's SSO id; the application context, when
            // present, is wrapped in a one-element array, and a null or empty context gives an
            // empty array.
            var result = new AuthenticationTicket(SsoId.ToString(), ValidMinutes, CurrentTime,
                                                  string.Empty,
                                                  customUserExists, authenticationUser, groups,
                                                  applicationContexts.ToArray(),
                                                  authentication.SsoTicket, credentials.Provider.Definition.UserTypeId,
                                                  credentials.Provider.Definition.Type.Name, credentials.Password,
                                                  EmptyStringArray, string.IsNullOrEmpty(context)
                                                                        ? new string[0]
                                                                        : new[] {context});
            return result;
        }

        private IList<string> TryGetCustomAuthenticationObjects(SsoProvider ssoCustomProvider,
                                                                SsoAuthentication authentication,
                                                                out SsoUser user, out bool customUserExists,
                                                                out CustomGroups groups, out List<ObjectId> idsList)
        {
            var contexts = new HashList<string>();
            groups = new CustomGroups();
            idsList = new List<ObjectId>();
            var parentGroupList = new List<ObjectId>();
            // Read once, so that the custom user, the custom groups and the manual groups are all
            // judged against the same database instant.
            DateTime ssoDatabaseTime = SsoConnection.CurrentSsoDatabaseTime;
            // Runs first and may already add the custom user's id, its manual groups and their
            // parent ids to the accumulators before any group processing starts.
            customUserExists = ReadCustomUser(ssoCustomProvider, authentication, ssoDatabaseTime, contexts,
                                                            idsList, parentGroupList, out user);
            List<ArrayList> allCustomGroupsOfType;
            // The returned list holds only groups that pass the disabled and validity checks; the
            // out list keeps every raw row of this provider, valid or not, and supplies ids and
            // original names below.
            var customGroups = GetValidCustomGroups(ssoCustomProvider, ssoDatabaseTime, out allCustomGroupsOfType);
            // Membership comes from the provider's authentication result; intersecting with the
            // valid groups (by SsoGroup equality) drops groups that are unknown here, disabled or
            // expired.
            var memberCustomGroups =
                authentication.Groups.Intersect(customGroups.EmptyIfNull()).ToArray();
            // A user with neither a usable custom user record nor any valid group membership is
            // rejected as if the credentials were wrong.
            if (memberCustomGroups.Length == 0 && !customUserExists)
                throw new AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
            // We need only the groups in which the user belongs to.
            // These are only the Valid CustomGroups
            var result=
            (allCustomGroupsOfType ?? new List<ArrayList>()).Where(row =>
                                            memberCustomGroups.Any(
                                                memberGroup =>
                                                row.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Identifier.Index) ==
                                                memberGroup.Identifier)).
                                      ToList();
            // Each matched custom group is added to the ticket's group list, and its id is added
            // both to the authorization ids and to the set that drives the link queries.
            var existingIds = new HashList<ObjectId>();
            foreach (var arr in result)
            {
                var name = arr.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Name.Index);
                var identifier = arr.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Identifier.Index);
                var original = arr.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Original.Index, string.Empty);
                groups.Add(new CustomGroup(name, original, identifier));
                idsList.Add(arr.ReadObjectId(ObjectProperties.IdProperty.Index));
                existingIds.Add(arr.ReadObjectId(ObjectProperties.IdProperty.Index));
            }

            // Ceiling division gives the batch count: for 150 ids, (150 + 69) / 70 = 3 batches
            // starting at offsets 0, 70 and 140; with no ids it is 0 and no query runs.
            int size = (existingIds.Count + MaxInClauseSize - 1) / MaxInClauseSize;
            for (int i = 0; i < size; i++)
            {
                IEnumerable<ObjectId> arrtmp =
                    CopyRange(existingIds, i * MaxInClauseSize,
                              MaxInClauseSize);
                // Each batch selects the link rows that tie these custom groups to manual groups.
                string whereConditionHGNames = CreateSelectInFilter(ObjectDescriptors.SsoCustomGroupManualGroup.Properties.IDCustomGroup,
                                                                    arrtmp);
                var manualGroupIdsCusts =
                    SsoConnection.SelectObjects(ObjectDescriptors.SsoCustomGroupManualGroup, whereConditionHGNames,
                                                DataLoadingType.List, DataReturnType.Schema);
                // Batches whose custom groups link to no manual group add nothing.
                if (manualGroupIdsCusts == null || manualGroupIdsCusts.Count == 0)
                    continue;
                var newParentManualGroup = new HashList<ObjectId>();
                foreach (var obj in manualGroupIdsCusts)
                {
                    var idManualGroup = obj.ReadObjectId(ObjectDescriptors.SsoCustomGroupManualGroup.Properties.IDManualGroup.Index);
                    newParentManualGroup.Add(idManualGroup);
                }
                // The linked manual-group ids are batched again with the same ceiling division,
                // because one batch of custom groups can link to more than 70 manual groups.
                int parentLength = (newParentManualGroup.Count + MaxInClauseSize - 1) / MaxInClauseSize;
                for (int parentI = 0; parentI < parentLength; parentI++)
                {
                    IEnumerable<ObjectId> arr =
                        CopyRange(newParentManualGroup, parentI * MaxInClauseSize, MaxInClauseSize);
                    // Each batch loads the manual groups themselves, adds the usable ones to the
                    // contexts and ids, and queues their parent ids.
                    SelectManualGroups(arr, ssoDatabaseTime, contexts, idsList, parentGroupList);
                }
            }
            // Parent manual groups are expanded level by level: each round takes the ids queued so
            // far, clears the queue, and lets AddManualGroups queue the next level, until a round
            // queues nothing.
            while (parentGroupList.Count > 0)
            {
                var settingsIds = new SelectionSettings(parentGroupList);
                parentGroupList.Clear();
                AddManualGroups(settingsIds, contexts, idsList, parentGroupList);
            }
            // The collected manual-group names are returned as the ticket's application contexts.
            return contexts;
        }

        private List<SsoGroup> GetValidCustomGroups(SsoProvider ssoCustomProvider, DateTime servertime, out List<ArrayList> allCustomGroups)
        {
            var customGroups = new List<SsoGroup>();
            var customGroupCondition = new SelectionSettings(ObjectDescriptors.SsoCustomGroup.Properties.SSOType,
                                                             ssoCustomProvider.Id.ToString());
            // Loads every custom group whose SSO type equals this provider's id, compared as text.
            allCustomGroups = SsoConnection.SelectObjects(ObjectDescriptors.SsoCustomGroup, customGroupCondition, DataLoadingType.List, DataReturnType.Schema);
            if (allCustomGroups != null && allCustomGroups.Any())
                foreach (ArrayList arrCustomGroup in allCustomGroups)
                {
                    // DisabledDate and Validity
                    if (CanUseGroup(arrCustomGroup, servertime, false, ObjectDescriptors.SsoCustomGroup.Properties.AccountDisabled.Index, ObjectDescriptors.SsoCustomGroup.Properties.Validity.Index))
                    {
                        var customGroupName = arrCustomGroup.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Name.Index);
                        var customGroupIdentifier = arrCustomGroup.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Identifier.Index);
                        // Valid groups are rebuilt as SsoGroup values of this provider so that
                        // they can be intersected with the groups in the authentication result.
                        customGroups.Add(new SsoGroup(ssoCustomProvider.Definition, customGroupName, null, customGroupIdentifier));
                    }
                }
            return customGroups;
        }

        private bool ReadCustomUser(SsoProvider ssoCustomProvider, SsoAuthentication authentication, DateTime servertime, HashList<string> manualGroups, List<ObjectId> idsList, List<ObjectId> parentGroups, out SsoUser user)
        {
            // Defaults to the provider's user; it is replaced only when the stored record carries
            // a different identifier.
            user = authentication.User;
            // Looks up custom users by the authenticated identifier, restricted to this provider.
            var customUserCondition = NameTypeWhereClause(ObjectDescriptors.SsoCustomUser.Properties.Identifier.Name, authentication.User.Identifier, ssoCustomProvider.Id);
            var customUserData = SsoConnection.SelectObjects(ObjectDescriptors.SsoCustomUser, customUserCondition, DataLoadingType.List, DataReturnType.Schema);

            bool customUserExists = customUserData != null && customUserData.Count > 0;

            if (customUserExists)
                {
                    // Only the first matching row is considered.
                    ArrayList arrCustomUser = customUserData[0];

                    // AccountDisabled
                    bool accountDisabled = ZalneZa.Common.Database.Common.DataConversion.ToBoolean(arrCustomUser[ObjectDescriptors.SsoCustomUser.Properties.AccountDisabled.Index]);
                    // A disabled account counts as no custom user; otherwise the record must also
                    // be valid at the database time.
                    if (accountDisabled)
                    {
                        customUserExists = false;
                    }
                    else
                    {
                        // DisabledDate and Validity
                        customUserExists = arrCustomUser.IsValidDate(ObjectDescriptors.SsoCustomUser.Properties.Validity.Index, servertime);
                    }

                    if (customUserExists)
                    {
                        var idCustomUser = arrCustomUser[ObjectProperties.IdProperty.Index] as ObjectId;
                        idsList.Add(idCustomUser);
                        var identifier = arrCustomUser[ObjectDescriptors.SsoCustomUser.Properties.Identifier.Index] as string;
                        
                        // When the stored identifier differs from the authenticated one, the user
                        // is copied with the stored identifier, keeping its provider, name and
                        // description.
                        if (authentication.User.Identifier != identifier)
                        {
                            user = new SsoUser(authentication.User.Provider, authentication.User.Name, authentication.User.Description, identifier);
                        }
                        
                        // Reads the manual groups linked to this custom user through the
                        // user-to-manual-group link, feeding the same accumulators.
                        ReadUserGroups(idCustomUser, ObjectDescriptors.SsoCustomUserManualGroup, ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDCustomUser, ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDManualGroup.Index, manualGroups, idsList, parentGroups);
                    }
                }
            return customUserExists;
        }

        private void SelectManualGroups(IEnumerable<ObjectId> arrtmp, DateTime servertime,
                                                HashList<string> manualGroups, List<ObjectId> idsList,
                                                List<ObjectId> parentGroups)
        {
            var whereConditionHG = CreateSelectInFilter(ObjectProperties.IdProperty, arrtmp);
            var manualGroupDatas =
                SsoConnection.SelectObjects(ObjectDescriptors.SsoManualGroup, whereConditionHG,
                                               DataLoadingType.List, DataReturnType.Schema);
            foreach (ArrayList arrManualGroup in manualGroupDatas)
            {
                bool canUse = false;
                // A manual group is usable only when it is not disabled and its validity covers
                // the database time.
                if (!arrManualGroup.ReadBool(ObjectDescriptors.SsoManualGroup.Properties.AccountDisabled.Index))
                {
                    // DisabledDate and Validity
                    canUse = arrManualGroup.IsValidDate(ObjectDescriptors.SsoManualGroup.Properties.Validity.Index, servertime);
                }
                if (canUse)
                {
                    var manualGroupName =
                        arrManualGroup.ReadString(ObjectDescriptors.SsoManualGroup.Properties.Name.Index);
                    // Names are the dedupe key: the first usable group with a given name wins, and
                    // later rows with the same name add neither their id nor their parent.
                    if (!manualGroups.Contains(manualGroupName))
                    {
                        manualGroups.Add(manualGroupName);
                        idsList.Add(
                            arrManualGroup.ReadObjectId(ObjectProperties.IdProperty.Index));
                        var parentManualGroup =
                            arrManualGroup.ReadObjectId(
                                ObjectDescriptors.SsoManualGroup.Properties.IDParentManualGroup.Index);
                        // Only non-null parent ids are queued for the upward walk.
                        if (parentManualGroup != null)
                        {
                            parentGroups.Add(parentManualGroup);
                        }
                    }
                }
            }
        }

        private static string CreateSelectInFilter(PropertyDescriptor property, IEnumerable<ObjectId> objectIds)
        {
            // Each id is turned into a string, and the ids are passed to ToDecoratedList with a
            // single quote as prefix and suffix and a comma as separator.
            string idsList = objectIds.Select(id => id.ToString()).
                ToDecoratedList("'", "'", ",");
            // Two ids give "@@<property name> in ('id1','id2')"; an empty id set gives an empty
            // string rather than an empty in-list.
            string whereClause = idsList.Length > 0 ? string.Format("@@{0} in ({1})", property.Name, idsList) : string.Empty;
            return whereClause;
        }
    }
}
