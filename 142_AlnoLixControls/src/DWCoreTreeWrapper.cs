/*
 * Adapts the root object's SSO management to a tree view. It lists manual users, custom users and
 * custom groups from providers, manual groups and roles, and wraps users and custom groups into
 * SsoObject display objects. It also creates, edits, links, unlinks and deletes these items.
 * Writes use a checkout, edit, checkin sequence, with UndoCheckout on failure. New link records
 * are added and checked in, and are deleted and checked in again when that fails. The constructor
 * reads a non-public data object by reflection; the fast-load methods use it to preload several
 * types before a burst of reads. SetFilters must run before GetSsoObjects or GetGroups, because
 * both dereference the stored filters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Resource;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Holds the SsoManagement of the root plus the two filters, and turns native SSO records into
    /// SsoObject instances using the base class's providers, imageManager and GetProvider helpers.
    /// </summary>
    public class DWCoreTreeWrapper : DWCoreTreeWrapperBase
    {
        /// <summary>
        /// Taken from the root after reflection runs in the constructor; every SSO read and write
        /// in this class goes through it.
        /// </summary>
        private SsoManagement m_refSsoManagement;
        /// <summary>
        /// Filled by RetrieveFlatRootSso; stays null when the root type has no non-public SsoData
        /// property. The IDWCoreDataObject accessor retries the lookup, but the fast-load methods
        /// read this field directly.
        /// </summary>
        private IDWCoreDataObject m_IDWCoreDataObject = null;
        /// <summary>
        /// Set only by SetFilters; GetSsoObjects calls DoesMatch on it without a null check.
        /// </summary>
        private SsoFilter2 m_refMembersFilter;
        /// <summary>
        /// Set only by SetFilters; GetGroups calls DoesMatchFilter on it without a null check.
        /// </summary>
        private NameFilter m_refGroupsFilter;
        /// <summary>
        /// One-shot retry flag shared by both GetManualUsers overloads. It starts true and is only
        /// ever set to false, so at most one EmptyMemberPropertyException per instance leads to a
        /// refresh and retry.
        /// </summary>
        private bool m_bSecond = true;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dwCoreRoot">Root object</param>
        public DWCoreTreeWrapper(Root dwCoreRoot)
            : base(dwCoreRoot)
        {
            // Runs before m_refSsoManagement is assigned; it only needs m_refDWCoreRoot from the
            // base class, so the order of these two lines can be swapped without effect.
            RetrieveFlatRootSso();
            m_refSsoManagement = m_refDWCoreRoot.SsoManagement;
        }

        #region Main Controls

        /// <summary>
        /// Stores references only. GetSsoObjects reads membersFilter and GetGroups reads nameFilter
        /// on every call, so later changes to these filter objects affect later listings.
        /// </summary>
        public void SetFilters(SsoFilter2 membersFilter, NameFilter nameFilter)
        {
            m_refMembersFilter = membersFilter;
            m_refGroupsFilter = nameFilter;
        }

        /// <summary>
        /// Read straight through from the root on each access; nothing is cached here.
        /// </summary>
        public Guid CosID
        {
            get { return m_refDWCoreRoot.CosID; }
        }

        /// <summary>
        /// True only when the object's ID equals the root's UserObjectID, so exactly one listed
        /// member can be the current user.
        /// </summary>
        public bool IsLoggedIn(SsoObject ssoObject)
        {
            if (ssoObject.ID == m_refDWCoreRoot.UserObjectID)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Evaluated on each read through SsoManagement, so the value reflects the rights at the
        /// moment of the query.
        /// </summary>
        public bool IsSsoAdministrator
        {
            get { return m_refSsoManagement.HasAdminRight(); }
        }

        /// <summary>
        /// Like IsSsoAdministrator, this asks SsoManagement on every read.
        /// </summary>
        public bool CanChangePassword
        {
            get { return m_refSsoManagement.HasEditPasswordRight(); }
        }

        /// <summary>
        /// Returns whatever SsoManagement.ChangePassword reports; the old password is handed over
        /// for that call to check.
        /// </summary>
        public bool ChangeCurrentUserPassword(string oldPassword, string newPassword)
        {
            return m_refSsoManagement.ChangePassword(oldPassword, newPassword);
        }

        /// <summary>
        /// Overload for a specific manual user; no old password is passed, unlike
        /// ChangeCurrentUserPassword.
        /// </summary>
        public bool ChangeUserPassword(SsoManualUser oUser, string newPassword)
        {
            return m_refSsoManagement.ChangePassword(oUser, newPassword);
        }

        /// <summary>
        /// A name is valid only if no existing manual user has it, ignoring case. For example,
        /// "Admin" is rejected when "admin" exists. Custom users are not checked, and an empty
        /// collection accepts every name, including an empty one.
        /// </summary>
        public bool IsManualUserNameValid(string name)
        {
            foreach (SsoManualUser manualUser in m_refSsoManagement.ManualUsers)
                if (string.Compare(manualUser.Name, name, true) == 0)
                    return false;
            return true;
        }

        /// <summary>
        /// Same case-insensitive uniqueness test as IsManualUserNameValid, applied only to manual
        /// groups.
        /// </summary>
        public bool IsManualGroupNameValid(string name)
        {
            foreach (SsoManualGroup manualGroup in m_refSsoManagement.ManualGroups)
                if (string.Compare(manualGroup.Name, name, true) == 0)
                    return false;
            return true;
        }

        /// <summary>
        /// Rebuilds provider-side member descriptions from stored custom records of one provider
        /// type. Users are added first, then groups, each built with the definition from
        /// SsoProviderTypes. An unknown provider ID yields an empty array.
        /// </summary>
        private SsoMember[] GetProviderKnownMembers(Guid providerID)
        {
            ArrayList members = new ArrayList();
            foreach (SsoCustomUser user in m_refSsoManagement.CustomUsers)
                if (user.SSOType == providerID)
                    members.Add(new SsoUser(SsoProviderTypes.Definition(providerID), user.Name, user.Description, user.Identifier));
            foreach (SsoCustomGroup group in m_refSsoManagement.CustomGroups)
                if (group.SSOType == providerID)
                    members.Add(new SsoGroup(SsoProviderTypes.Definition(providerID), group.Name, group.Description, group.Identifier));
            // ArrayList.ToArray with the element type gives a typed SsoMember array, so the
            // SsoUser and SsoGroup entries must derive from SsoMember.
            return (SsoMember[])members.ToArray(typeof(SsoMember));
        }

        /// <summary>
        /// Opens the provider's add dialog and merges the chosen members into the custom users and
        /// groups. A cancelled dialog returns an empty list. New members are created, checked in
        /// and returned as wrapped objects. Members that already exist are updated in place when
        /// their name or description differs, but are not added to the result, so the list holds
        /// only records created by this call.
        /// </summary>
        public ArrayList AddProviderMembers(SsoProviderWrapper provider, ISsoProviderMessage message, ISsoProviderHelp ssoProviderHelp)
        {
            // The provider is looked up by the wrapper's ID; ProviderType from this looked-up
            // object becomes the SSOType of every record created below.
            ISsoProviderInformation ssoProviderWrapper = m_refSsoManagement.Providers[provider.ID];
            ArrayList members = new ArrayList();
            // The user context is set from the root's ticket before ShowAddDialog, so the dialog
            // runs for the logged-in session.
            ssoProviderWrapper.SetUserContext(m_refDWCoreRoot.Ticket);
            IEnumerable<SsoMember> ssoMembers;
            if (!ssoProviderWrapper.ShowAddDialog(message, ssoProviderHelp, out ssoMembers))
                return members;
            foreach (SsoMember si in ssoMembers)
            {
                switch (si.MemberType)
                {
                    case SsoMemberType.User:
                        // The lookup uses both identifier and provider type, so the same
                        // identifier from two providers maps to two separate custom users.
                        SsoCustomUser user = m_refSsoManagement.CustomUsers.GetByIdentifier(si.Identifier, ssoProviderWrapper.ProviderType);
                        // Null means the provider member is not stored yet; it gets a new record
                        // with every field copied from the dialog result.
                        if (user == null)
                        {
                            user = m_refSsoManagement.CustomUsers.Add();
                            user.Name = si.Name;
                            user.Description = si.Description;
                            user.Identifier = si.Identifier;
                            user.SSOType = ssoProviderWrapper.ProviderType;
                            // A MemberAlreadyExistsException from Checkin is swallowed, so that
                            // member is silently left out of the result and the loop moves on to
                            // the next selection.
                            try
                            {
                                user.Checkin();
                                members.Add(CreateCustomUserSsoObject(user));
                            }
                            catch (MemberAlreadyExistsException)
                            {}
                            catch (Exception ex)
                            {
                                // Any other failure discards the pending new record with
                                // UndoCheckout(false) and rethrows, which stops processing of the
                                // remaining selections; members already checked in stay.
                                user.UndoCheckout(false);
                                throw ex;
                            }
                        }
                        else
                        {
                            // Only a differing name or description triggers a write. An unchanged
                            // member causes no checkout at all.
                            if ((user.Name != si.Name) || (user.Description != si.Description))
                            {
                                try
                                {
                                    user.Checkout();
                                    user.Name = si.Name;
                                    // An empty description from the provider keeps the stored one.
                                    // For example, stored "Sales"/"EU team" and provider
                                    // "Sales"/"" still checks out and in, but the description
                                    // stays "EU team".
                                    if (si.Description.Length > 0)
                                        user.Description = si.Description;
                                    user.Checkin();
                                }
                                catch (Exception ex)
                                {
                                    // The checkout is undone before rethrowing, so a failed update
                                    // does not leave the existing user checked out.
                                    user.UndoCheckout(false);
                                    throw ex;
                                }
                            }
                        }
                        break;
                    // Mirrors the user branch for groups: lookup by identifier and provider type,
                    // create and wrap when missing, update name and description otherwise.
                    case SsoMemberType.Group:
                        SsoCustomGroup group = m_refSsoManagement.CustomGroups.GetByIdentifier(si.Identifier, ssoProviderWrapper.ProviderType);
                        if (group == null)
                        {
                            group = m_refSsoManagement.CustomGroups.Add();
                            group.Name = si.Name;
                            group.Description = si.Description;
                            group.Identifier = si.Identifier;
                            group.SSOType = ssoProviderWrapper.ProviderType;
                            try
                            {
                                group.Checkin();
                                members.Add(CreateCustomGroupSsoObject(group));
                            }
                            catch (MemberAlreadyExistsException)
                            { }
                            catch (Exception ex)
                            {
                                group.UndoCheckout(false);
                                throw ex;
                            }
                        }
                        else
                        {
                            if ((group.Name != si.Name) || (group.Description != si.Description))
                            {
                                try
                                {
                                    group.Checkout();
                                    group.Name = si.Name;
                                    // An empty provider description is not written over the stored
                                    // group description.
                                    if (si.Description.Length > 0)
                                        group.Description = si.Description;
                                    group.Checkin();
                                }
                                catch (Exception ex)
                                {
                                    group.UndoCheckout(false);
                                    throw ex;
                                }
                            }
                        }
                        break;
                }
            }
            return members;
        }


        /// <summary>
        /// Returns the new item from ManualUsers.Add without setting any fields or checking it in.
        /// </summary>
        public SsoManualUser CreateManualUser()
        {
            return m_refSsoManagement.ManualUsers.Add();
        }

        /// <summary>
        /// Returns the new item from ManualGroups.Add untouched, like CreateManualUser.
        /// </summary>
        public SsoManualGroup CreateManualGroup()
        {
            return m_refSsoManagement.ManualGroups.Add();
        }

        /// <summary>
        /// Manual users are shown with the fixed image index 6 and the first entry of the base
        /// providers list. GetSsoObjects passes that same providers[0] entry to the filter for
        /// manual users.
        /// </summary>
        public SsoObject CreateManualUserSsoObject(SsoManualUser manualUser)
        {
            ManualUserSsoObject ssoObject = new ManualUserSsoObject(manualUser, 6, providers[0]);
            return ssoObject;
        }

        /// <summary>
        /// Both branches return the "Mnu_Properties" resource string, so the title does not depend
        /// on the object type.
        /// </summary>
        public string GetNameDescriptionDialogTitle(SsoObject ssoObject)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser) return StringResource.Singleton.GetString("Mnu_Properties");
            return StringResource.Singleton.GetString("Mnu_Properties");
        }

        /// <summary>
        /// The maximum name length comes from property attributes. A custom user uses its own
        /// type's metadata; any other native object, manual users included, falls through to the
        /// custom-group metadata.
        /// </summary>
        public int GetNameMaximumLength(SsoObject ssoObject)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
                return DWCorePropertyAttributes.GetPropertyLength(SsoCustomUser.ObjectName(), "Name");
            return DWCorePropertyAttributes.GetPropertyLength(SsoCustomGroup.ObjectName(), "Name");
        }

        /// <summary>
        /// Chosen the same way as GetNameMaximumLength, but for the Description property.
        /// </summary>
        public int GetDescriptionMaximumLength(SsoObject ssoObject)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
                return DWCorePropertyAttributes.GetPropertyLength(SsoCustomUser.ObjectName(), "Description");
            return DWCorePropertyAttributes.GetPropertyLength(SsoCustomGroup.ObjectName(), "Description");
        }

        /// <summary>
        /// Only custom users and custom groups are checked out. Any other native type, such as a
        /// manual user, is left as it is without an error.
        /// </summary>
        public void CheckoutSsoObject(SsoObject ssoObject)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
                (ssoObject.DWCoreTreeNativeObject as SsoCustomUser).Checkout();
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomGroup)
                (ssoObject.DWCoreTreeNativeObject as SsoCustomGroup).Checkout();
        }

        /// <summary>
        /// Checks in a custom user and then writes every changed property value. The user is
        /// checked in first, and its value list is refreshed, so the existing values can be matched
        /// by definition ID. For custom groups this only checks in the group; other types are
        /// ignored.
        /// </summary>
        public void CheckinSsoObject(SsoObject ssoObject)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
            {
                SsoCustomUser user = ssoObject.DWCoreTreeNativeObject as SsoCustomUser;
                user.Checkin();
                user.SsoCustomUserPropertyValues.Refresh();
                // Properties is walked by index through Values. Only entries flagged Changed are
                // written, so untouched properties cost no round trip.
                for (int i = 0; i < ssoObject.Properties.Count; i++)
                {
                    SsoProperty ssoProperty = ssoObject.Properties.Values[i];
                    if (ssoProperty.Changed)
                    {
                        try
                        {
                            SsoCustomUserPropertyValue customUserPropertyValue = null;
                            // A linear search for a stored value with the same definition ID; the
                            // first match is checked out and reused for the write.
                            for (int j = 0; j < user.SsoCustomUserPropertyValues.Count; j++)
                            {
                                if (user.SsoCustomUserPropertyValues[j].SsoPropertyDefinitionID == ssoProperty.Definition.ID)
                                {
                                    customUserPropertyValue = user.SsoCustomUserPropertyValues[j];
                                    customUserPropertyValue.Checkout();
                                    break;
                                }
                            }
                            // No stored value for this definition yet, so one is added and bound
                            // to the definition before it is filled.
                            if (customUserPropertyValue == null)
                            {
                                customUserPropertyValue = user.SsoCustomUserPropertyValues.Add();
                                customUserPropertyValue.SsoPropertyDefinition = ssoProperty.Definition;
                            }
                            // The runtime type of Value must match the declared data type: a
                            // string for String and Xml, and a byte array for Binary. Otherwise
                            // the cast throws and the catch below drops this property. Other data
                            // types are checked in without a value being set.
                            switch (ssoProperty.Definition.SsoPropertyDataTypeEnum)
                            {
                                case ESsoPropertyDataType.String:
                                    customUserPropertyValue.StringValue = (string)ssoProperty.Value;
                                    break;
                                case ESsoPropertyDataType.Xml:
                                    customUserPropertyValue.XmlValue = (string)ssoProperty.Value;
                                    break;
                                case ESsoPropertyDataType.Binary:
                                    customUserPropertyValue.BinaryValue = (byte[])ssoProperty.Value;
                                    break;
                            }
                            customUserPropertyValue.Checkin();
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomGroup)
                (ssoObject.DWCoreTreeNativeObject as SsoCustomGroup).Checkin();
        }

        /// <summary>
        /// throwException is passed through to UndoCheckout for both custom types. Other native
        /// types are ignored.
        /// </summary>
        public void UndocheckoutSsoObject(SsoObject ssoObject, bool throwException)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
                (ssoObject.DWCoreTreeNativeObject as SsoCustomUser).UndoCheckout(throwException);
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomGroup)
                (ssoObject.DWCoreTreeNativeObject as SsoCustomGroup).UndoCheckout(throwException);
        }

        /// <summary>
        /// Only sets fields on the custom user or group held by the SsoObject; manual users match
        /// neither test and are not changed. The values are persisted by CheckinSsoObject after
        /// CheckoutSsoObject, the same checkout, edit, checkin order AddProviderMembers uses.
        /// </summary>
        public void SetSsoObjectNameDescription(SsoObject ssoObject, string name, string description, bool accountdisabled, string validity)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
            {
                SsoCustomUser user = ssoObject.DWCoreTreeNativeObject as SsoCustomUser;
                user.Name = name;
                user.Description = description;
                user.AccountDisabled = accountdisabled;
                user.Validity = validity;
            }
            if (ssoObject.DWCoreTreeNativeObject is SsoCustomGroup)
            {
                SsoCustomGroup group = ssoObject.DWCoreTreeNativeObject as SsoCustomGroup;
                group.Name = name;
                group.Description = description;
                group.AccountDisabled = accountdisabled;
                group.Validity = validity;
            }
        }
        #endregion

        #region Flat Sso Data
        /// <summary>
        /// Looks for a non-public instance property named SsoData on the runtime type of the root,
        /// invokes its getter through reflection, and casts the result to IDWCoreDataObject. If the
        /// property does not exist, the field is set to null and no exception is raised.
        /// </summary>
        protected void RetrieveFlatRootSso()
        {
            PropertyInfo myPropInfo = m_refDWCoreRoot.GetType().GetProperty("SsoData", BindingFlags.Instance | BindingFlags.NonPublic);
            if (myPropInfo != null)
            {
                // GetGetMethod(true) also returns a non-public getter, which is required here
                // because the property was found with BindingFlags.NonPublic.
                MethodInfo myGetMethod = myPropInfo.GetGetMethod(true);
                m_IDWCoreDataObject = (IDWCoreDataObject)myGetMethod.Invoke(m_refDWCoreRoot, null);
            }
            else
            {
                m_IDWCoreDataObject = null;
            }

        }

        /// <summary>
        /// Lazy access that retries the reflection lookup while the field is still null;
        /// GetSsoObjects reads the database time through it.
        /// </summary>
        internal IDWCoreDataObject IDWCoreDataObject
        {
            get
            {
                if (m_IDWCoreDataObject == null)
                    RetrieveFlatRootSso();
                return m_IDWCoreDataObject;
            }
        }

        /// <summary>
        /// Performance optimizing method
        /// Use external fast load function taking advantage of the fact that the
        /// special server api will fast-load all types in a single database round-trip.
        /// All subsequent calls of all methods, returning the corresponding collections
        /// of these types, rely on cached date (i.e. no further roundtrips required).
        /// Use this method as required prior to calling the performance sensitive methods.
        /// </summary>
        public void ActivateMembersFastLoad()
        {
            // ActivateFastLoad may return null. Then nothing is preloaded and later reads simply
            // go to the server one by one.
            IDWCoreFastLoad myFastLoad = m_IDWCoreDataObject.ActivateFastLoad();
            if (myFastLoad != null)
            {
                // Type names preloaded before member listings. The manual-user and custom-group
                // link types are included, so the group and role lookups that GetSsoObjects and
                // the assignment checks do afterwards can be served from the preloaded data.
                string[] typeNames =
                                       {
                                           SsoManualUser.ObjectName(),
                                           SsoManualGroup.ObjectName(),
                                           SsoRole.ObjectName(),
                                           SsoManualUserManualGroup.ObjectName(),
                                           SsoManualUserRole.ObjectName(),
                                           SsoCustomUser.ObjectName(),
                                           SsoCustomUserManualGroup.ObjectName(),
                                           SsoRole.ObjectName(),
                                           SsoCustomGroup.ObjectName(),
                                           SsoCustomGroupManualGroup.ObjectName()
                                       };

                // All listed types are requested in one Load call; the meaning of the true flag
                // belongs to IDWCoreFastLoad.
                myFastLoad.Load(true, typeNames);

                string[] tableList =
                                       {
                                           "sObjStatic",
                                           "sObjInitial"
                                       };

                // The same two tables are loaded in all three fast-load methods, right after the
                // type preload.
                myFastLoad.LoadTables(tableList);
            }
        }

        /// <summary>
        /// Groups specific performance optimizer
        /// The same remarks apply as for ActivateMembersFastLoad()
        /// </summary>
        public void ActivateGroupsFastLoad()
        {
            // Same pattern as ActivateMembersFastLoad; a null fast-load object again means no
            // preload.
            IDWCoreFastLoad myFastLoad = m_IDWCoreDataObject.ActivateFastLoad();
            if (myFastLoad != null)
            {
                // Differs from the member list by SsoManualGroupRole in place of
                // SsoManualUserRole, matching the group-to-role lookups that group views perform.
                string[] typeNames =
                                       {
                                           SsoManualGroup.ObjectName(),
                                           SsoManualUser.ObjectName(),
                                           SsoRole.ObjectName(),
                                           SsoManualUserManualGroup.ObjectName(),
                                           SsoManualGroupRole.ObjectName(),
                                           SsoCustomUser.ObjectName(),
                                           SsoCustomUserManualGroup.ObjectName(),
                                           SsoCustomGroup.ObjectName(),
                                           SsoCustomGroupManualGroup.ObjectName()
                                       };

                myFastLoad.Load(true, typeNames);

                string[] tableList =
                                       {
                                           "sObjStatic",
                                           "sObjInitial"
                                       };

                myFastLoad.LoadTables(tableList);
            }
        }
        
        /// <summary>
        /// Roles specific performance optimizer
        /// The same remarks apply as for ActivateMembersFastLoad()
        /// </summary>
        public void ActivateRolesFastLoad()
        {
            IDWCoreFastLoad myFastLoad = m_IDWCoreDataObject.ActivateFastLoad();
            if (myFastLoad != null)
            {
                // Adds permission and role-permission types and drops the manual-group link types,
                // fitting GetRolePermissions and the role member lists.
                string[] typeNames =
                                       {
                                           SsoManualUser.ObjectName(),
                                           SsoManualUserRole.ObjectName(),
                                           SsoManualGroup.ObjectName(),
                                           SsoCustomUser.ObjectName(),
                                           SsoCustomGroup.ObjectName(),
                                           SsoRole.ObjectName(),
                                           SsoPermission.ObjectName(),
                                           SsoRolePermission.ObjectName()
                                       };

                myFastLoad.Load(true, typeNames);

                string[] tableList =
                                       {
                                           "sObjStatic",
                                           "sObjInitial"
                                       };

                myFastLoad.LoadTables(tableList);
            }
        }

        /// <summary>
        /// Ends the fast-load mode begun by one of the Activate methods. It uses the field
        /// directly, so it depends on the constructor having found the data object.
        /// </summary>
        public void DeactivateFastLoad()
        {
            m_IDWCoreDataObject.DeactivateFastLoad();
        }

        /// <summary>
        /// Builds the filtered list of manual users, custom users and custom groups. Each item gets
        /// a status text that is "Disabled" when its AccountDisabled flag is set or its validity
        /// date fails at the database time, and "Active" otherwise. totalCount is the unfiltered
        /// sum of the three collection counts.
        /// </summary>
        public ArrayList GetSsoObjects(out int totalCount)
        {
            ArrayList ssoObjects = new ArrayList();
            // The three collections are reloaded before counting and listing, so totalCount and
            // the items come from the same refresh.
            m_refSsoManagement.ManualUsers.Refresh(true);
            m_refSsoManagement.CustomUsers.Refresh(true);
            m_refSsoManagement.CustomGroups.Refresh(true);
            //Find server time
            DateTime currentTime = IDWCoreDataObject.GetCurrentDBTime();

            // Counted before filtering and before unknown providers are skipped. For example, 3
            // manual users, 2 custom users and 1 custom group give 6, even if only 2 objects are
            // returned.
            totalCount = m_refSsoManagement.ManualUsers.Count + m_refSsoManagement.CustomUsers.Count + m_refSsoManagement.CustomGroups.Count;
            string accountStatus;
            foreach (SsoManualUser ssoManualUser in m_refSsoManagement.ManualUsers)
            {
                // The localized status string itself goes to DoesMatch, so the filter compares
                // against the display text.
                accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Active");
                if (ssoManualUser.AccountDisabled)
                    accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Disabled");
                else if (!ssoManualUser.ValidityDate.IsValidDate(currentTime)) accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Disabled");
                // The second argument tells the filter whether the item is a user: true here and
                // for custom users, false for custom groups.
                if (m_refMembersFilter.DoesMatch(ssoManualUser.Name, true, accountStatus, providers[0], ssoManualUser.IsStatic, ssoManualUser.IsInitial))
                    ssoObjects.Add(CreateManualUserSsoObject(ssoManualUser));
            }
            foreach (SsoCustomUser customUser in m_refSsoManagement.CustomUsers)
            {
                try
                {
                    // Custom users whose provider type has no registered provider are hidden, but
                    // they are still included in totalCount.
                    if (!DoesProviderExist(customUser.SSOType))
                        continue;
                    accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Active");
                    if (customUser.AccountDisabled)
                        accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Disabled");
                    else if (!customUser.ValidityDate.IsValidDate(currentTime)) accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Disabled");
                    if (m_refMembersFilter.DoesMatch(customUser.Name, true, accountStatus, GetProvider(customUser.SSOType), customUser.IsStatic, customUser.IsInitial))
                        ssoObjects.Add(CreateCustomUserSsoObject(customUser));
                }
                catch (Exception)
                { }
            }
            foreach (SsoCustomGroup customGroup in m_refSsoManagement.CustomGroups)
            {
                try
                {
                    if (!DoesProviderExist(customGroup.SSOType))
                        continue;
                    accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Active");
                    if (customGroup.AccountDisabled)
                        accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Disabled");
                    else if (!customGroup.ValidityDate.IsValidDate(currentTime)) accountStatus = StringResource.Singleton.GetString("Msg_UserStatus_Disabled");
                    // Custom groups are matched with the user flag false, so a filter that tells
                    // users from groups can separate them.
                    if (m_refMembersFilter.DoesMatch(customGroup.Name, false, accountStatus, GetProvider(customGroup.SSOType), customGroup.IsStatic, customGroup.IsInitial))
                        ssoObjects.Add(CreateCustomGroupSsoObject(customGroup));
                }
                catch (Exception)
                { }
            }
            return ssoObjects;
        }

        /// <summary>
        /// Lists all users without the member filter. One manual user is left out when its Name
        /// equals the literal below exactly, since != is case-sensitive. Custom users need an
        /// existing provider, and any exception skips that user.
        /// </summary>
        public ArrayList GetSsoUsers()
        {
            ArrayList ssoObjects = new ArrayList();
            m_refSsoManagement.ManualUsers.Refresh(true);
            m_refSsoManagement.CustomUsers.Refresh(true);
            foreach (SsoManualUser ssoManualUser in m_refSsoManagement.ManualUsers)
            {
                if (ssoManualUser.Name != "AleaInternal")
                    ssoObjects.Add(CreateManualUserSsoObject(ssoManualUser));
            }
            foreach (SsoCustomUser customUser in m_refSsoManagement.CustomUsers)
            {
                try
                {
                    if (DoesProviderExist(customUser.SSOType))
                        ssoObjects.Add(CreateCustomUserSsoObject(customUser));
                }
                catch (Exception)
                { }
            }
            return ssoObjects;
        }

        /// <summary>
        /// Filters manual groups by name, static and initial flags. The result holds the native
        /// SsoManualGroup objects, not SsoObject wrappers. totalCount is taken before filtering.
        /// </summary>
        public ArrayList GetGroups(out int totalCount)
        {
            m_refSsoManagement.ManualGroups.Refresh(true);
            totalCount = m_refSsoManagement.ManualGroups.Count;
            ArrayList manualGroups = new ArrayList();
            foreach (SsoManualGroup manualGroup in m_refSsoManagement.ManualGroups)
            {
                if (m_refGroupsFilter.DoesMatchFilter(manualGroup.Name, manualGroup.IsStatic, manualGroup.IsInitial))
                    manualGroups.Add(manualGroup);
            }
            return manualGroups;
        }

        /// <summary>
        /// Reloads and copies every role without any filter; an empty role collection gives an
        /// empty list.
        /// </summary>
        public ArrayList GetRoles()
        {
            ArrayList roles = new ArrayList();
            m_refSsoManagement.Roles.Refresh(true);
            foreach (SsoRole role in m_refSsoManagement.Roles)
            {
                roles.Add(role);
            }
            return roles;
        }

        /// <summary>
        /// Reads the counts without a refresh, so the value reflects the last time the collections
        /// were loaded.
        /// </summary>
        public int SsoObjectsTotalCount
        {
            get
            { return m_refSsoManagement.ManualUsers.Count + m_refSsoManagement.CustomUsers.Count + m_refSsoManagement.CustomGroups.Count; }
        }

        /// <summary>
        /// Like SsoObjectsTotalCount, this is the cached count with no refresh.
        /// </summary>
        public int GroupsTotalCount
        {
            get
            { return m_refSsoManagement.ManualGroups.Count; }
        }

        /// <summary>
        /// Returns the roles linked to a member, after refreshing the matching link collection. A
        /// native object that is neither a manual nor a custom user is treated as a custom group;
        /// any other type makes the as cast yield null and the call throw.
        /// </summary>
        public ArrayList GetMemberRoles(SsoObject member)
        {
            ArrayList roles = new ArrayList();
            if (member.DWCoreTreeNativeObject is SsoManualUser)
            {
                SsoManualUser manualUser = member.DWCoreTreeNativeObject as SsoManualUser;
                manualUser.SsoManualUserRoles.Refresh(true);
                foreach (SsoManualUserRole role in manualUser.SsoManualUserRoles)
                {
                    roles.Add(role.SsoRole);
                }
            }
            else if (member.DWCoreTreeNativeObject is SsoCustomUser)
            {
                SsoCustomUser customUser = member.DWCoreTreeNativeObject as SsoCustomUser;
                customUser.SsoCustomUserRoles.Refresh(true);
                foreach (SsoCustomUserRole role in customUser.SsoCustomUserRoles)
                {
                    roles.Add(role.SsoRole);
                }
            }
            else
            {
                SsoCustomGroup customGroup = member.DWCoreTreeNativeObject as SsoCustomGroup;
                customGroup.SsoCustomGroupRoles.Refresh(true);
                foreach (SsoCustomGroupRole role in customGroup.SsoCustomGroupRoles)
                {
                    roles.Add(role.SsoRole);
                }
            }
            return roles;
        }

        /// <summary>
        /// Returns the manual groups a member belongs to. The manual-user and custom-user branches
        /// refresh their link collections first, while the custom-group branch reads the loaded
        /// links without a refresh.
        /// </summary>
        public ArrayList GetMemberGroups(SsoObject member)
        {
            ArrayList groups = new ArrayList();
            if (member.DWCoreTreeNativeObject is SsoManualUser)
            {
                SsoManualUser manualUser = member.DWCoreTreeNativeObject as SsoManualUser;
                manualUser.SsoManualUserManualGroups.Refresh(true);
                foreach (SsoManualUserManualGroup group in manualUser.SsoManualUserManualGroups)
                {
                    groups.Add(group.SsoManualGroup);
                }
            }
            else if (member.DWCoreTreeNativeObject is SsoCustomUser)
            {
                SsoCustomUser customUser = member.DWCoreTreeNativeObject as SsoCustomUser;
                customUser.SsoCustomUserManualGroups.Refresh(true);
                foreach (SsoCustomUserManualGroup group in customUser.SsoCustomUserManualGroups)
                {
                    groups.Add(group.SsoManualGroup);
                }
            }
            else
            {
                SsoCustomGroup customGroup = member.DWCoreTreeNativeObject as SsoCustomGroup;
                foreach (SsoCustomGroupManualGroup group in customGroup.SsoCustomGroupManualGroups)
                {
                    groups.Add(group.SsoManualGroup);
                }
            }
            return groups;
        }

        /// <summary>
        /// Every manual group not returned by GetMemberGroups. Membership is tested with
        /// ArrayList.Contains, that is, with Equals on the native group objects, against the
        /// ManualGroups collection as currently loaded.
        /// </summary>
        public ArrayList GetUnassignedManualGroups(SsoObject ssoObject)
        {
            ArrayList assignedMemberManualGroups = GetMemberGroups(ssoObject);
            ArrayList unassignedManualGroups = new ArrayList();
            foreach (SsoManualGroup manualGroup in m_refSsoManagement.ManualGroups)
            {
                if (!assignedMemberManualGroups.Contains(manualGroup))
                    unassignedManualGroups.Add(manualGroup);
            }
            return unassignedManualGroups;
        }
        
        /// <summary>
        /// For a basic object, every role it lacks is offered. For any other object, only the role
        /// whose ID matches the fixed string is offered. Guid.ToString gives lowercase hex, so
        /// ToUpper is needed for the comparison with the uppercase literal to succeed.
        /// </summary>
        public ArrayList GetUnassignedRoles(SsoObject ssoObject)
        {
            ArrayList assignedMemberRoles = GetMemberRoles(ssoObject);
            ArrayList unassignedRoles = new ArrayList();
            foreach (SsoRole role in m_refSsoManagement.Roles)
            {
                if (!assignedMemberRoles.Contains(role))
                {
                    if (ssoObject.IsBasic)
                        unassignedRoles.Add(role);
                    else
                        if (role.ID.ToString().ToUpper() == "87E411C6-D391-4BDB-B535-9199541A0897")
                            unassignedRoles.Add(role);
                }
            }
            return unassignedRoles;
        }
        
        /// <summary>
        /// Reads the group's role links without a refresh and returns the SsoRole of each link.
        /// </summary>
        public ArrayList GetGroupRoles(SsoManualGroup group)
        {
            ArrayList roles = new ArrayList();
            foreach (SsoManualGroupRole role in group.SsoManualGroupRoles)
            {
                roles.Add(role.SsoRole);
            }
            return roles;
        }
        
        /// <summary>
        /// Wraps every member of a manual group. Manual users are added unconditionally; custom
        /// users and groups are added only when their provider exists, so members of removed
        /// providers drop out of the list.
        /// </summary>
        public ArrayList GetGroupMembers(SsoManualGroup group)
        {
            ArrayList members = new ArrayList();
            foreach (SsoManualUserManualGroup manualUser in group.SsoManualUserManualGroups)
            {
                members.Add(CreateManualUserSsoObject(manualUser.SsoManualUser));
            }
            foreach (SsoCustomUserManualGroup customUser in group.SsoCustomUserManualGroups)
            {
                if (DoesProviderExist(customUser.SsoCustomUser.SSOType))
                    members.Add(CreateCustomUserSsoObject(customUser.SsoCustomUser));
            }
            foreach (SsoCustomGroupManualGroup customGroup in group.SsoCustomGroupManualGroups)
            {
                if (DoesProviderExist(customGroup.SsoCustomGroup.SSOType))
                    members.Add(CreateCustomGroupSsoObject(customGroup.SsoCustomGroup));
            }
            return members;
        }
        
        /// <summary>
        /// Every user or custom group not yet linked to the group, compared by Equals. Custom items
        /// whose wrapping throws DWCoreSsoProviderException are skipped, and the whole collections
        /// are used without a refresh.
        /// </summary>
        public ArrayList GetUnassignedSsoObjects(SsoManualGroup manualGroup)
        {
            ArrayList assignedManualUsers = GetManualUsers(manualGroup);
            ArrayList assignedCustomUsers = GetCustomUsers(manualGroup);
            ArrayList assignedCustomGroups = GetCustomGroups(manualGroup);
            ArrayList unassignedSsoObjects = new ArrayList();

            foreach (SsoManualUser manualUser in m_refSsoManagement.ManualUsers)
            {
                if (!assignedManualUsers.Contains(manualUser))
                    unassignedSsoObjects.Add(CreateManualUserSsoObject(manualUser));
            }
            foreach (SsoCustomUser customUser in m_refSsoManagement.CustomUsers)
            {
                if (!assignedCustomUsers.Contains(customUser))
                {
                    try
                    {
                        unassignedSsoObjects.Add(CreateCustomUserSsoObject(customUser));
                    }
                    catch (DWCoreSsoProviderException)
                    { }
                }
            }
            foreach (SsoCustomGroup customGroup in m_refSsoManagement.CustomGroups)
            {
                if (!assignedCustomGroups.Contains(customGroup))
                {
                    try
                    {
                        unassignedSsoObjects.Add(CreateCustomGroupSsoObject(customGroup));
                    }
                    catch (DWCoreSsoProviderException)
                    { }
                }
            }
            return unassignedSsoObjects;
        }
        
        /// <summary>
        /// Every role not linked to the group, using GetGroupRoles as the assigned set.
        /// </summary>
        public ArrayList GetUnassignedRoles(SsoManualGroup manualGroup)
        {
            ArrayList unassignedRoles = new ArrayList();
            ArrayList assignedRoles = GetGroupRoles(manualGroup);
            foreach (SsoRole role in m_refSsoManagement.Roles)
            {
                if (!assignedRoles.Contains(role))
                    unassignedRoles.Add(role);
            }
            return unassignedRoles;
        }
        
        /// <summary>
        /// Reads the role's manual-group links without a refresh.
        /// </summary>
        public ArrayList GetRoleGroups(SsoRole role)
        {
            ArrayList groups = new ArrayList();
            foreach (SsoManualGroupRole group in role.SsoManualGroupRoles)
            {
                groups.Add(group.SsoManualGroup);
            }
            return groups;
        }
        
        /// <summary>
        /// Same wrapping rules as GetGroupMembers, applied to the links of a role.
        /// </summary>
        public ArrayList GetRoleMembers(SsoRole role)
        {
            ArrayList members = new ArrayList();
            foreach (SsoManualUserRole manualUser in role.SsoManualUserRoles)
            {
                members.Add(CreateManualUserSsoObject(manualUser.SsoManualUser));
            }
            foreach (SsoCustomUserRole customUser in role.SsoCustomUserRoles)
            {
                if (DoesProviderExist(customUser.SsoCustomUser.SSOType))
                    members.Add(CreateCustomUserSsoObject(customUser.SsoCustomUser));
            }
            foreach (SsoCustomGroupRole customGroup in role.SsoCustomGroupRoles)
            {
                if (DoesProviderExist(customGroup.SsoCustomGroup.SSOType))
                    members.Add(CreateCustomGroupSsoObject(customGroup.SsoCustomGroup));
            }
            return members;
        }
        
        /// <summary>
        /// Returns the SsoPermission of each role-permission link, in collection order.
        /// </summary>
        public ArrayList GetRolePermissions(SsoRole role)
        {
            ArrayList roles = new ArrayList();
            foreach (SsoRolePermission permission in role.SsoRolePermissions)
            {
                roles.Add(permission.SsoPermission);
            }
            return roles;
        }

        /// <summary>
        /// Role counterpart of the group overload. Here there is no try around the custom wrappers,
        /// so a provider error while wrapping propagates to the caller.
        /// </summary>
        public ArrayList GetUnassignedSsoObjects(SsoRole role)
        {
            ArrayList assignedManualUsers = GetManualUsers(role);
            ArrayList assignedCustomUsers = GetCustomUsers(role);
            ArrayList assignedCustomGroups = GetCustomGroups(role);
            ArrayList unassignedSsoObjects = new ArrayList();

            foreach (SsoManualUser manualUser in m_refSsoManagement.ManualUsers)
            {
                if (!assignedManualUsers.Contains(manualUser))
                    unassignedSsoObjects.Add(CreateManualUserSsoObject(manualUser));
            }
            foreach (SsoCustomUser customUser in m_refSsoManagement.CustomUsers)
            {
                if (!assignedCustomUsers.Contains(customUser))
                    unassignedSsoObjects.Add(CreateCustomUserSsoObject(customUser));
            }
            foreach (SsoCustomGroup customGroup in m_refSsoManagement.CustomGroups)
            {
                if (!assignedCustomGroups.Contains(customGroup))
                    unassignedSsoObjects.Add(CreateCustomGroupSsoObject(customGroup));
            }
            return unassignedSsoObjects;
        }
        
        /// <summary>
        /// Every manual group not already linked to the role, compared by Equals.
        /// </summary>
        public ArrayList GetUnassignedGroups(SsoRole role)
        {
            ArrayList unassignedGroups = new ArrayList();
            ArrayList assignedGroups = GetRoleGroups(role);
            foreach (SsoManualGroup manualGroup in m_refSsoManagement.ManualGroups)
            {
                if (!assignedGroups.Contains(manualGroup))
                    unassignedGroups.Add(manualGroup);
            }
            return unassignedGroups;
        }
        
        /// <summary>
        /// Links each object to every listed group by dispatching on its native type; anything that
        /// is not a manual or custom user is handled as a custom group. Links that already exist
        /// are skipped by the helpers.
        /// </summary>
        public void AssignSsoObjectsToGroups(ArrayList ssoObjects, ArrayList manualGroups)
        {
            foreach (SsoObject ssoObject in ssoObjects)
            {
                if (ssoObject.DWCoreTreeNativeObject is SsoManualUser)
                    AssignManualUserToManualGroups(ssoObject.DWCoreTreeNativeObject as SsoManualUser, manualGroups);
                else if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
                    AssignCustomUserToManualGroups(ssoObject.DWCoreTreeNativeObject as SsoCustomUser, manualGroups);
                else
                    AssignCustomGroupToManualGroups(ssoObject.DWCoreTreeNativeObject as SsoCustomGroup, manualGroups);
            }
        }
        
        /// <summary>
        /// Same dispatch as AssignSsoObjectsToGroups, creating role links instead of group links.
        /// </summary>
        public void AssignSsoObjectsToRoles(ArrayList ssoObjects, ArrayList roles)
        {
            foreach (SsoObject ssoObject in ssoObjects)
            {
                if (ssoObject.DWCoreTreeNativeObject is SsoManualUser)
                    AssignManualUserToRoles(ssoObject.DWCoreTreeNativeObject as SsoManualUser, roles);
                else if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
                    AssignCustomUserToRoles(ssoObject.DWCoreTreeNativeObject as SsoCustomUser, roles);
                else
                    AssignCustomGroupToRoles(ssoObject.DWCoreTreeNativeObject as SsoCustomGroup, roles);
            }
        }
        
        /// <summary>
        /// Creates the missing group-to-role links, role by role. An integrity violation on checkin
        /// is treated as the link already existing: the pending record is deleted and checked in,
        /// and the loop continues. Any other error discards the pending record and rethrows, while
        /// links checked in earlier remain.
        /// </summary>
        public void AssignGroupsToRoles(ArrayList groups, ArrayList roles)
        {
            foreach (SsoRole role in roles)
            {
                foreach (SsoManualGroup manualGroup in groups)
                {
                    if (!IsManualGroupAssignedToRole(manualGroup, role))
                    {
                        SsoManualGroupRole manualGroupRole = null;
                        try
                        {
                            manualGroupRole = role.SsoManualGroupRoles.Add();
                            manualGroupRole.SsoRole = role;
                            manualGroupRole.SsoManualGroup = manualGroup;
                            // Unlike the per-object assignment helpers, this checkin passes true,
                            // and the Add call sits inside the try.
                            manualGroupRole.Checkin(true);
                        }
                        catch (DWCoreDatabaseException ex)
                        {
                            if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCoreRepositoryIntegrityConstraintViolation)
                            {
                                manualGroupRole.Delete(false);
                                manualGroupRole.Checkin(false);
                                continue;
                            }
                            manualGroupRole.Delete(false);
                            manualGroupRole.Checkin(false);
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            manualGroupRole.Delete(false);
                            manualGroupRole.Checkin(false);
                            throw ex;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Deletes a user or custom group with its dependent records inside one transaction. The
        /// parent collection, manual groups and roles are force-refreshed first, so the recursive
        /// checkout sees the current links. Any failure rolls the transaction back and rethrows.
        /// </summary>
        public void DeleteSsoObject(SsoObject ssoObject)
        {
            try
            {
                if (ssoObject.DWCoreTreeNativeObject is SsoManualUser)
                {
                    SsoManualUser manualUser = ssoObject.DWCoreTreeNativeObject as SsoManualUser;
                    m_refDWCoreRoot.BeginTransaction();
                    manualUser.Parent.ForceRefresh();
                    m_refSsoManagement.ManualGroups.ForceRefresh();
                    m_refSsoManagement.Roles.ForceRefresh();
                    // The order checkout, delete, checkin must stay: the recursive delete works on
                    // checked-out records, and the recursive checkin writes the deletions inside
                    // the open transaction.
                    manualUser.CheckoutRecursive(false);
                    manualUser.DeleteRecursive();
                    manualUser.CheckinRecursive();
                    m_refDWCoreRoot.CommitTransaction();
                }
                else if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
                {
                    SsoCustomUser customUser = ssoObject.DWCoreTreeNativeObject as SsoCustomUser;
                    m_refDWCoreRoot.BeginTransaction();
                    customUser.Parent.ForceRefresh();
                    m_refSsoManagement.ManualGroups.ForceRefresh();
                    m_refSsoManagement.Roles.ForceRefresh();
                    customUser.CheckoutRecursive(false);
                    customUser.DeleteRecursive();
                    customUser.CheckinRecursive();
                    m_refDWCoreRoot.CommitTransaction();
                }
                else
                {
                    SsoCustomGroup customGroup = ssoObject.DWCoreTreeNativeObject as SsoCustomGroup;
                    m_refDWCoreRoot.BeginTransaction();
                    customGroup.Parent.ForceRefresh();
                    m_refSsoManagement.ManualGroups.ForceRefresh();
                    m_refSsoManagement.Roles.ForceRefresh();
                    customGroup.CheckoutRecursive(false);
                    customGroup.DeleteRecursive();
                    customGroup.CheckinRecursive();
                    m_refDWCoreRoot.CommitTransaction();
                }
            }
            catch (Exception ex)
            {
                // The rollback covers every branch above, so a partial recursive delete is not
                // committed.
                m_refDWCoreRoot.RollbackTransaction();
                throw ex;
            }
        }
        
        /// <summary>
        /// Recursive delete of a manual group in its own transaction, without the refreshes
        /// DeleteSsoObject does first.
        /// </summary>
        public void DeleteGroup(SsoManualGroup manualGroup)
        {
            m_refDWCoreRoot.BeginTransaction();
            try
            {
                manualGroup.CheckoutRecursive(false);
                manualGroup.DeleteRecursive();
                manualGroup.CheckinRecursive();
                m_refDWCoreRoot.CommitTransaction();
            }
            catch (Exception ex)
            {
                m_refDWCoreRoot.RollbackTransaction();
                throw ex;
            }
        }
        
        /// <summary>
        /// Removes a member's link to one manual group. Links whose IsValid is false are skipped,
        /// and only the first link with a matching group ID is checked out, deleted and checked in
        /// before returning. No match is a silent no-op, and a failure undoes the checkout and
        /// rethrows.
        /// </summary>
        public void RemoveSsoObjectFromGroup(SsoObject ssoObject, SsoManualGroup manualGroup)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoManualUser)
            {
                SsoManualUser manualUser = ssoObject.DWCoreTreeNativeObject as SsoManualUser;
                foreach (SsoManualUserManualGroup ssoManualUserManualGroup in manualUser.SsoManualUserManualGroups)
                {
                    if (ssoManualUserManualGroup.IsValid)
                    {
                        if (ssoManualUserManualGroup.SsoManualGroupID == manualGroup.ID)
                        {
                            try
                            {
                                ssoManualUserManualGroup.Checkout();
                                ssoManualUserManualGroup.Delete();
                                ssoManualUserManualGroup.Checkin();
                                return;
                            }
                            catch (Exception ex)
                            {
                                ssoManualUserManualGroup.UndoCheckout(false);
                                throw ex;
                            }
                        }
                    }
                }
            }
            else if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
            {
                SsoCustomUser customUser = ssoObject.DWCoreTreeNativeObject as SsoCustomUser;
                foreach (SsoCustomUserManualGroup ssoCustomUserManualGroup in customUser.SsoCustomUserManualGroups)
                {
                    if (ssoCustomUserManualGroup.IsValid)
                    {
                        if (ssoCustomUserManualGroup.SsoManualGroupID == manualGroup.ID)
                        {
                            try
                            {
                                ssoCustomUserManualGroup.Checkout();
                                ssoCustomUserManualGroup.Delete();
                                ssoCustomUserManualGroup.Checkin();
                                return;
                            }
                            catch (Exception ex)
                            {
                                ssoCustomUserManualGroup.UndoCheckout(false);
                                throw ex;
                            }
                        }
                    }
                }
            }
            else
            {
                SsoCustomGroup customGroup = ssoObject.DWCoreTreeNativeObject as SsoCustomGroup;
                foreach (SsoCustomGroupManualGroup ssoCustomGroupManualGroup in customGroup.SsoCustomGroupManualGroups)
                {
                    if (ssoCustomGroupManualGroup.IsValid)
                    {
                        if (ssoCustomGroupManualGroup.SsoManualGroupID == manualGroup.ID)
                        {
                            try
                            {
                                ssoCustomGroupManualGroup.Checkout();
                                ssoCustomGroupManualGroup.Delete();
                                ssoCustomGroupManualGroup.Checkin();
                                return;
                            }
                            catch (Exception ex)
                            {
                                ssoCustomGroupManualGroup.UndoCheckout(false);
                                throw ex;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Role version of RemoveSsoObjectFromGroup: same dispatch on the native type, the same
        /// IsValid check, and only the first matching link is removed.
        /// </summary>
        public void RemoveSsoObjectFromRole(SsoObject ssoObject, SsoRole role)
        {
            if (ssoObject.DWCoreTreeNativeObject is SsoManualUser)
            {
                SsoManualUser manualUser = ssoObject.DWCoreTreeNativeObject as SsoManualUser;
                foreach (SsoManualUserRole ssoManualUserRole in manualUser.SsoManualUserRoles)
                {
                    if (ssoManualUserRole.IsValid)
                    {
                        if (ssoManualUserRole.SsoRoleID == role.ID)
                        {
                            try
                            {
                                ssoManualUserRole.Checkout();
                                ssoManualUserRole.Delete();
                                ssoManualUserRole.Checkin();
                                return;
                            }
                            catch (Exception ex)
                            {
                                ssoManualUserRole.UndoCheckout(false);
                                throw ex;
                            }
                        }
                    }
                }
            }
            else if (ssoObject.DWCoreTreeNativeObject is SsoCustomUser)
            {
                SsoCustomUser customUser = ssoObject.DWCoreTreeNativeObject as SsoCustomUser;
                foreach (SsoCustomUserRole ssoCustomUserRole in customUser.SsoCustomUserRoles)
                {
                    if (ssoCustomUserRole.IsValid)
                    {
                        if (ssoCustomUserRole.SsoRoleID == role.ID)
                        {
                            try
                            {
                                ssoCustomUserRole.Checkout();
                                ssoCustomUserRole.Delete();
                                ssoCustomUserRole.Checkin();
                                return;
                            }
                            catch (Exception ex)
                            {
                                ssoCustomUserRole.UndoCheckout(false);
                                throw ex;
                            }
                        }
                    }
                }
            }
            else
            {
                SsoCustomGroup customGroup = ssoObject.DWCoreTreeNativeObject as SsoCustomGroup;
                foreach (SsoCustomGroupRole ssoCustomGroupRole in customGroup.SsoCustomGroupRoles)
                {
                    if (ssoCustomGroupRole.IsValid)
                    {
                        if (ssoCustomGroupRole.SsoRoleID == role.ID)
                        {
                            try
                            {
                                ssoCustomGroupRole.Checkout();
                                ssoCustomGroupRole.Delete();
                                ssoCustomGroupRole.Checkin();
                                return;
                            }
                            catch (Exception ex)
                            {
                                ssoCustomGroupRole.UndoCheckout(false);
                                throw ex;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Unlike the member removals, this first collects every valid link to the role and then
        /// deletes all of them. Collecting first keeps the deletes out of the enumeration of
        /// group.SsoManualGroupRoles.
        /// </summary>
        public void RemoveGroupFromRole(SsoManualGroup group, SsoRole role)
        {
            ArrayList roleGroupsToRemove = new ArrayList();
            foreach (SsoManualGroupRole ssoManualGroupRole in group.SsoManualGroupRoles)
            {
                if (ssoManualGroupRole.IsValid)
                {
                    if (ssoManualGroupRole.SsoRoleID == role.ID)
                    {
                        roleGroupsToRemove.Add(ssoManualGroupRole);
                    }
                }
            }
            foreach (SsoManualGroupRole ssoManualGroupRole in roleGroupsToRemove)
            {
                try
                {
                    ssoManualGroupRole.Checkout();
                    ssoManualGroupRole.Delete();
                    ssoManualGroupRole.Checkin();
                }
                catch (Exception ex)
                {
                    // A failure undoes only the current link's checkout; links deleted earlier in
                    // the loop stay deleted.
                    ssoManualGroupRole.UndoCheckout(false);
                    throw ex;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The image index depends on the user kind and the provider type, and the provider comes
        /// from GetProvider. GetUnassignedSsoObjects for a group catches DWCoreSsoProviderException
        /// around this call.
        /// </summary>
        private CustomUserSsoObject CreateCustomUserSsoObject(SsoCustomUser ssoCustomUser)
        {
            CustomUserSsoObject ssoObject = new CustomUserSsoObject(ssoCustomUser, imageManager.GetImageIndex(SsoImageKind.User, ssoCustomUser.SSOType), GetProvider(ssoCustomUser.SSOType));
            return ssoObject;
        }

        /// <summary>
        /// Group counterpart of CreateCustomUserSsoObject, using the group image kind.
        /// </summary>
        private CustomGroupSsoObject CreateCustomGroupSsoObject(SsoCustomGroup ssoCustomGroup)
        {
            CustomGroupSsoObject ssoObject = new CustomGroupSsoObject(ssoCustomGroup, imageManager.GetImageIndex(SsoImageKind.Group, ssoCustomGroup.SSOType), GetProvider(ssoCustomGroup.SSOType));
            return ssoObject;
        }        

        /// <summary>
        /// Adds one link per role the user lacks. Each check refreshes the role, then a link is
        /// added with both ends set and checked in. An integrity violation counts as already
        /// linked: the pending record is deleted and checked in, and the next role follows. Any
        /// other error does the same cleanup and rethrows.
        /// </summary>
        private void AssignManualUserToRoles(SsoManualUser manualUser, ArrayList roles)
        {
            SsoManualUserRole manualUserRole = null;
            foreach (SsoRole role in roles)
            {
                if (!IsManualUserAssignedToRole(manualUser, role))
                {
                    manualUserRole = role.SsoManualUserRoles.Add();
                    manualUserRole.SsoRole = role;
                    manualUserRole.SsoManualUser = manualUser;
                    try
                    {
                        manualUserRole.Checkin();
                    }
                    catch (DWCoreDatabaseException ex)
                    {
                        if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCoreRepositoryIntegrityConstraintViolation)
                        {
                            manualUserRole.Delete(false);
                            manualUserRole.Checkin(false);
                            continue;
                        }
                        else
                        {
                            manualUserRole.Delete(false);
                            manualUserRole.Checkin(false);
                            throw ex;
                        }
                    }
                    catch (Exception ex)
                    {
                        manualUserRole.Delete(false);
                        manualUserRole.Checkin(false);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as AssignManualUserToRoles, using the custom-user link collection of each
        /// role.
        /// </summary>
        private void AssignCustomUserToRoles(SsoCustomUser customUser, ArrayList roles)
        {
            SsoCustomUserRole userRole = null;
            foreach (SsoRole role in roles)
            {
                if (!IsCustomUserAssignedToRole(customUser, role))
                {
                    userRole = role.SsoCustomUserRoles.Add();
                    userRole.SsoRole = role;
                    userRole.SsoCustomUser = customUser;
                    try
                    {
                        userRole.Checkin();
                    }
                    catch (DWCoreDatabaseException ex)
                    {
                        if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCoreRepositoryIntegrityConstraintViolation)
                        {
                            userRole.Delete(false);
                            userRole.Checkin(false);
                            continue;
                        }
                        else
                        {
                            userRole.Delete(false);
                            userRole.Checkin(false);
                            throw ex;
                        }
                    }
                    catch (Exception ex)
                    {
                        userRole.Delete(false);
                        userRole.Checkin(false);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow again for custom groups. An integrity violation skips that role, and other
        /// errors stop the loop after cleanup.
        /// </summary>
        private void AssignCustomGroupToRoles(SsoCustomGroup customGroup, ArrayList roles)
        {
            SsoCustomGroupRole groupRole = null;
            foreach (SsoRole role in roles)
            {
                if (!IsCustomGroupAssignedToRole(customGroup, role))
                {
                    groupRole = role.SsoCustomGroupRoles.Add();
                    groupRole.SsoRole = role;
                    groupRole.SsoCustomGroup = customGroup;
                    try
                    {
                        groupRole.Checkin();
                    }
                    catch (DWCoreDatabaseException ex)
                    {
                        if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCoreRepositoryIntegrityConstraintViolation)
                        {
                            groupRole.Delete(false);
                            groupRole.Checkin(false);
                            continue;
                        }
                        else
                        {
                            groupRole.Delete(false);
                            groupRole.Checkin(false);
                            throw ex;
                        }
                    }
                    catch (Exception ex)
                    {
                        groupRole.Delete(false);
                        groupRole.Checkin(false);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Group counterpart of the role helpers: adds a manual-user link to each listed group that
        /// lacks one.
        /// </summary>
        private void AssignManualUserToManualGroups(SsoManualUser manualUser, ArrayList manualGroups)
        {
            SsoManualUserManualGroup userGroup = null;
            foreach (SsoManualGroup manualGroup in manualGroups)
            {
                if (!IsManualUserAssignedToManualGroup(manualUser, manualGroup))
                {
                    userGroup = manualGroup.SsoManualUserManualGroups.Add();
                    userGroup.SsoManualGroup = manualGroup;
                    userGroup.SsoManualUser = manualUser;
                    try
                    {
                        // The link is created from the group's side with Add, and then both
                        // references are set before this checkin.
                        userGroup.Checkin();
                    }
                    catch (DWCoreDatabaseException ex)
                    {
                        if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCoreRepositoryIntegrityConstraintViolation)
                        {
                            userGroup.Delete(false);
                            userGroup.Checkin(false);
                            continue;
                        }
                        else
                        {
                            userGroup.Delete(false);
                            userGroup.Checkin(false);
                            throw ex;
                        }
                    }
                    catch (Exception ex)
                    {
                        userGroup.Delete(false);
                        userGroup.Checkin(false);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Adds custom-user links to the manual groups that lack one, with the same cleanup rules
        /// as the other helpers.
        /// </summary>
        private void AssignCustomUserToManualGroups(SsoCustomUser customUser, ArrayList manualGroups)
        {
            SsoCustomUserManualGroup userGroup = null;
            foreach (SsoManualGroup manualGroup in manualGroups)
            {
                if (!IsCustomUserAssignedToManualGroup(customUser, manualGroup))
                {
                    userGroup = manualGroup.SsoCustomUserManualGroups.Add();
                    userGroup.SsoManualGroup = manualGroup;
                    userGroup.SsoCustomUser = customUser;
                    try
                    {
                        userGroup.Checkin();
                    }
                    catch (DWCoreDatabaseException ex)
                    {
                        if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCoreRepositoryIntegrityConstraintViolation)
                        {
                            userGroup.Delete(false);
                            userGroup.Checkin(false);
                            continue;
                        }
                        else
                        {
                            userGroup.Delete(false);
                            userGroup.Checkin(false);
                            throw ex;
                        }
                    }
                    catch (Exception ex)
                    {
                        userGroup.Delete(false);
                        userGroup.Checkin(false);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Adds custom-group links to the manual groups that lack one. The checkin and cleanup
        /// order matches the other five assignment helpers.
        /// </summary>
        private void AssignCustomGroupToManualGroups(SsoCustomGroup customGroup, ArrayList manualGroups)
        {
            SsoCustomGroupManualGroup groupGroup = null;
            foreach (SsoManualGroup manualGroup in manualGroups)
            {
                if (!IsCustomGroupAssignedToManualGroup(customGroup, manualGroup))
                {
                    groupGroup = manualGroup.SsoCustomGroupManualGroups.Add();
                    groupGroup.SsoManualGroup = manualGroup;
                    groupGroup.SsoCustomGroup = customGroup;
                    try
                    {
                        groupGroup.Checkin();
                    }
                    catch (DWCoreDatabaseException ex)
                    {
                        if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCoreRepositoryIntegrityConstraintViolation)
                        {
                            groupGroup.Delete(false);
                            groupGroup.Checkin(false);
                            continue;
                        }
                        else
                        {
                            groupGroup.Delete(false);
                            groupGroup.Checkin(false);
                            throw ex;
                        }
                    }
                    catch (Exception ex)
                    {
                        groupGroup.Delete(false);
                        groupGroup.Checkin(false);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the group, then scans its links by user ID. Each assignment calls this once
        /// per group, so 3 objects assigned to 2 groups cause 6 refreshes.
        /// </summary>
        private bool IsManualUserAssignedToManualGroup(SsoManualUser mu, SsoManualGroup mg)
        {
            mg.Refresh(false);
            foreach (SsoManualUserManualGroup mumg in mg.SsoManualUserManualGroups)
                if (mumg.SsoManualUserID == mu.ID) return true;
            return false;
        }

        /// <summary>
        /// Same refresh and ID scan as the manual-user check, over custom-user links.
        /// </summary>
        private bool IsCustomUserAssignedToManualGroup(SsoCustomUser cu, SsoManualGroup mg)
        {
            mg.Refresh(false);
            foreach (SsoCustomUserManualGroup cumg in mg.SsoCustomUserManualGroups)
                if (cumg.SsoCustomUserID == cu.ID) return true;
            return false;
        }

        /// <summary>
        /// Same refresh and ID scan, over custom-group links.
        /// </summary>
        private bool IsCustomGroupAssignedToManualGroup(SsoCustomGroup cg, SsoManualGroup mg)
        {
            mg.Refresh(false);
            foreach (SsoCustomGroupManualGroup cgmg in mg.SsoCustomGroupManualGroups)
                if (cgmg.SsoCustomGroupID == cg.ID) return true;
            return false;
        }

        /// <summary>
        /// Refreshes the role before scanning, so links created by other sessions are seen; a
        /// concurrent insert is still caught by the integrity-violation handling.
        /// </summary>
        private bool IsManualUserAssignedToRole(SsoManualUser mu, SsoRole role)
        {
            role.Refresh(false);
            foreach (SsoManualUserRole mur in role.SsoManualUserRoles)
                if (mur.SsoManualUserID == mu.ID) return true;
            return false;
        }

        /// <summary>
        /// Same refresh and scan over the role's custom-user links.
        /// </summary>
        private bool IsCustomUserAssignedToRole(SsoCustomUser cu, SsoRole role)
        {
            role.Refresh(false);
            foreach (SsoCustomUserRole cur in role.SsoCustomUserRoles)
                if (cur.SsoCustomUserID == cu.ID) return true;
            return false;
        }

        /// <summary>
        /// Same refresh and scan over the role's custom-group links.
        /// </summary>
        private bool IsCustomGroupAssignedToRole(SsoCustomGroup cg, SsoRole role)
        {
            role.Refresh(false);
            foreach (SsoCustomGroupRole cgr in role.SsoCustomGroupRoles)
                if (cgr.SsoCustomGroupID == cg.ID) return true;
            return false;
        }

        /// <summary>
        /// Used by AssignGroupsToRoles; it scans the role's manual-group links by group ID after a
        /// refresh.
        /// </summary>
        private bool IsManualGroupAssignedToRole(SsoManualGroup mg, SsoRole role)
        {
            role.Refresh(false);
            foreach (SsoManualGroupRole mgr in role.SsoManualGroupRoles)
                if (mgr.SsoManualGroupID == mg.ID) return true;
            return false;
        }

        /// <summary>
        /// Collects the manual users linked to a group. If reading a link's user throws
        /// EmptyMemberPropertyException while m_bSecond is still true, the flag is cleared, the
        /// group is refreshed and the whole scan restarts. Once the flag is false, such links are
        /// simply skipped.
        /// </summary>
        private ArrayList GetManualUsers(SsoManualGroup manualGroup)
        {
            ArrayList users = new ArrayList();
            foreach (SsoManualUserManualGroup mumg in manualGroup.SsoManualUserManualGroups)
            {
                try
                {
                    users.Add(mumg.SsoManualUser);
                }
                catch (EmptyMemberPropertyException)
                {
                    if (m_bSecond)
                    {
                        m_bSecond = false;
                        manualGroup.Refresh();
                        return GetManualUsers(manualGroup);
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// No exception handling here: any failure while reading a link propagates to
        /// GetUnassignedSsoObjects.
        /// </summary>
        private ArrayList GetCustomUsers(SsoManualGroup manualGroup)
        {
            ArrayList users = new ArrayList();
            foreach (SsoCustomUserManualGroup cumg in manualGroup.SsoCustomUserManualGroups)
                users.Add(cumg.SsoCustomUser);
            return users;
        }

        /// <summary>
        /// Collects the custom group of each link, again without any exception handling.
        /// </summary>
        private ArrayList GetCustomGroups(SsoManualGroup manualGroup)
        {
            ArrayList groups = new ArrayList();
            foreach (SsoCustomGroupManualGroup cgmg in manualGroup.SsoCustomGroupManualGroups)
                groups.Add(cgmg.SsoCustomGroup);
            return groups;
        }

        /// <summary>
        /// Role version of the retry scan. It shares m_bSecond with the group overload, so a retry
        /// used up in one overload disables retries in the other.
        /// </summary>
        private ArrayList GetManualUsers(SsoRole role)
        {
            ArrayList users = new ArrayList();
            foreach (SsoManualUserRole mur in role.SsoManualUserRoles)
            {
                try
                {
                    users.Add(mur.SsoManualUser);
                }
                catch (EmptyMemberPropertyException)
                {
                    if (m_bSecond)
                    {
                        m_bSecond = false;
                        role.Refresh();
                        return GetManualUsers(role);
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// Reads the custom user of each link as loaded, with no refresh.
        /// </summary>
        private ArrayList GetCustomUsers(SsoRole role)
        {
            ArrayList users = new ArrayList();
            foreach (SsoCustomUserRole cur in role.SsoCustomUserRoles)
                users.Add(cur.SsoCustomUser);
            return users;
        }

        /// <summary>
        /// Reads the custom group of each link as loaded, with no refresh.
        /// </summary>
        private ArrayList GetCustomGroups(SsoRole role)
        {
            ArrayList groups = new ArrayList();
            foreach (SsoCustomGroupRole cgr in role.SsoCustomGroupRoles)
                groups.Add(cgr.SsoCustomGroup);
            return groups;
        }
        #endregion

    }
}
