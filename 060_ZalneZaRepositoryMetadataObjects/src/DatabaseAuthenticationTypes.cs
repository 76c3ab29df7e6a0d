using System.Collections;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a predefined set of common repository authorization object identifiers.
    /// </summary>
    public class DefaultAuthorizationObjectID
    {
        /// <summary>
        /// The private constructor keeps this a holder of static identifiers only; no instance is
        /// ever created.
        /// </summary>
        private DefaultAuthorizationObjectID() { }

        /// <summary>
        /// The id of the pre-defined 'System' repository authorization object.
        /// </summary>
        public static readonly ObjectId System = new ObjectId("a2268ff4-aaf4-46fc-bbc4-deb34f76d66c");

        /// <summary>
        /// The id of the pre-defined 'Dorveren EPM' repository authorization object.
        /// </summary>
        public static readonly ObjectId EverySSOUser = new ObjectId("122f93f5-9f7f-4491-9492-0d6becaa3f33");

        /// <summary>
        /// The id of the pre-defined 'Guest' repository authorization object.
        /// </summary>
        public static readonly ObjectId Guest = new ObjectId("ba978a52-e3c4-4158-88fa-3c352d13bffa");

        /// <summary>
        /// The id of the pre-defined 'Alea Internal' repository authorization object.
        /// </summary>
        public static readonly ObjectId AleaInternal = new ObjectId("06b0f99b-da39-4d18-a289-2c4ce55cc25d");

        /// <summary>
        /// The id of the pre-defined 'Dorveren EPM Administrator' repository authorization object.
        /// </summary>
        public static readonly ObjectId Admin = new ObjectId("54fcd190-6d5d-4829-9d6a-082fec943ebf");

        /// <summary>
        /// The id of the pre-defined 'Report Designer' repository authorization object.
        /// </summary>
        public static readonly ObjectId ReportDesigner = new ObjectId("75c0bb59-3fc0-4a3c-a5bd-16580110ce95");

        /// <summary>
        /// The id of the pre-defined 'Dorveren EPM Studio User' repository authorization object.
        /// </summary>
        public static readonly ObjectId ReportViewer = new ObjectId("101e0f7d-67b2-4ade-a296-14be984e4afd");
    }

    /// <summary>
    /// Provides a predefined set of common repository authorization object type identifiers.
    /// </summary>
    public class DefaultAuthorizationObjectTypeID
    {
        /// <summary>
        /// Private so the type only serves as a namespace for the static type identifiers.
        /// </summary>
        private DefaultAuthorizationObjectTypeID() { }

        /// <summary>
        /// The id of the pre-defined 'Unknown' repository authorization object type.
        /// </summary>
        public static readonly ObjectId Unknown = new ObjectId("08e39d29-09cc-4638-9e14-e50b066a5399");

        /// <summary>
        /// The id of the pre-defined 'ZalneZaS/Dorveren EPM/Alea User' repository authorization object type.
        /// </summary>
        public static readonly ObjectId ManualUser = new ObjectId("cbdf3849-24f6-4162-a1cf-40820e174bfa");

        /// <summary>
        /// The id of the pre-defined 'ZalneZaS/Dorveren EPM/Alea Group' repository authorization object type.
        /// </summary>
        public static readonly ObjectId ManualGroup = new ObjectId("57e2f1aa-9e96-46b4-9e11-c437711f1a98");
    }

    /// <summary>
    /// Provides a predefined set of common repository SSO identities
    /// </summary>
    public class DefaultSsoObjectID
    {
        /// <summary>
        /// Private; this type and its nested classes exist only to group static SSO identifiers.
        /// </summary>
        private DefaultSsoObjectID() { }

        /// <summary>
        /// Contantant identifier for sso users.
        /// </summary>
        public class SsoUser
        {
            /// <summary>
            /// Private so the user identifiers are reached only through the static fields.
            /// </summary>
            private SsoUser() { }

            /// <summary>
            /// The id of the pre-defined sso 'Dorveren EPM Administrator' user.
            /// </summary>
            public static readonly ObjectId Admin = new ObjectId("f2fe4593-3ea6-49d1-8d21-cb1213176491");

            /// <summary>
            /// The id of the pre-defined sso 'Alea Internal' user.
            /// </summary>
            public static readonly ObjectId AleaInternal = new ObjectId("fcc7901b-3725-4e21-aa04-d5c899950c15");

            /// <summary>
            /// The id of the pre-defined sso 'Guest' user.
            /// </summary>
            public static readonly ObjectId Guest = new ObjectId("6439137b-f774-414c-8e86-451cd7cddbc9");

            /// <summary>
            /// The id of the pre-defined sso 'System' user.
            /// </summary>
            public static readonly ObjectId System = new ObjectId("fe4b3aad-6e53-49ee-b6ff-b5329ad8d8b6");
        }

        /// <summary>
        /// Contantant identifier for sso groups.
        /// </summary>
        public class SsoGroup
        {
            /// <summary>
            /// Private so the group identifiers are reached only through the static fields.
            /// </summary>
            private SsoGroup() { }

            /// <summary>
            /// The id of the pre-defined sso 'Dorveren EPM Report Designer' group.
            /// </summary>
            public static readonly ObjectId ReportDesigner = new ObjectId("c5a27011-eda2-4b2e-9eaa-1d3b93363bfb");

            /// <summary>
            /// The id of the pre-defined sso 'Dorveren EPM Report Viewer' group.
            /// </summary>
            public static readonly ObjectId ReportViewer = new ObjectId("8b3f26b5-4ee0-4f8e-b038-98a38b6aa28a");

            /// <summary>
            /// The id of the pre-defined sso 'Every Dorveren EPM User' group.
            /// </summary>
            public static readonly ObjectId EverySSOUser = new ObjectId("d991d942-6fe6-4f29-9537-0d0b2095d4a9");
        }

        /// <summary>
        /// Contantant identifier for sso roles.
        /// </summary>
        public class SsoRole
        {
            /// <summary>
            /// Private so the role identifiers are reached only through the static fields.
            /// </summary>
            private SsoRole() { }

            /// <summary>
            /// The id of the pre-defined sso 'FarmAdministrator' role.
            /// </summary>
            public static readonly ObjectId FarmAdministrator = new ObjectId("545600c0-d10d-43e8-a2bf-6f6fd2eeabb8");

            /// <summary>
            /// The id of the pre-defined sso 'ApplicationCreator' role.
            /// </summary>
            public static readonly ObjectId ApplicationCreator = new ObjectId("66599df1-c854-4d7f-b50a-a825667e1bba");

            /// <summary>
            /// The id of the pre-defined sso 'DesignerUser' role.
            /// </summary>
            public static readonly ObjectId DesignerUser = new ObjectId("85b5f76f-d113-4156-8f56-634f7e9b4fa4");

            /// <summary>
            /// The id of the pre-defined sso 'ChangePassword' role.
            /// </summary>
            public static readonly ObjectId ChangePassword = new ObjectId("b02a61c8-53ae-4cab-a689-92577dc08684");

            /// <summary>
            /// The id of the pre-defined sso 'LogAdministrator' role.
            /// </summary>
            public static readonly ObjectId LogAdministrator = new ObjectId("b6c2cc0a-f34b-466b-b03f-05d483c6338e");

            /// <summary>
            /// The id of the pre-defined sso 'LogOnAs' role.
            /// </summary>
            public static readonly ObjectId LogOnAs = new ObjectId("6ac79f5f-12c5-43c0-87ee-fe49c338a62b");

            /// <summary>
            /// The id of the pre-defined sso 'LogViewer' role.
            /// </summary>
            public static readonly ObjectId LogViewer = new ObjectId("72aa8b99-b7cc-4f3e-afa8-ec4733721080");

            /// <summary>
            /// The id of the pre-defined sso 'RepositoryAdministrator' role.
            /// </summary>
            public static readonly ObjectId RepositoryAdministrator = new ObjectId("87e411c6-d391-4bdb-b535-9199541a0897");

            /// <summary>
            /// The id of the pre-defined sso 'StudioUser' role.
            /// </summary>
            public static readonly ObjectId StudioUser = new ObjectId("9e9a3e38-7044-4518-8b5a-c9cf9f584af6");

            /// <summary>
            /// The id of the pre-defined sso 'SupremeAdministrator' role.
            /// </summary>
            public static readonly ObjectId SupremeAdministrator = new ObjectId("a0884562-3afa-404a-9cba-291687e95347");

            /// <summary>
            /// The id of the pre-defined 'UserManagementLinkAdministrator' role.
            /// </summary>
            public static readonly ObjectId UserManagementLinkAdministrator = new ObjectId("d71f7cec-2b58-4f43-9950-3d109066ab4f");

            /// <summary>
            /// Returns true, if the specified role is visible for none SOA Administrators.
            /// </summary>
            /// <param name="roleId">The identifier of the role to be checked.</param>
            public static bool IsRoleVisibleForNonSOA(ObjectId roleId)
            {
                // A role is hidden if it is one of the SOA-only roles, or if it is LogOnAs or
                // StudioUser. Every other identifier, including an unknown one, counts as visible.
                return !IsSOARoleOnly(roleId) && roleId != LogOnAs && roleId != StudioUser;
            }

            /// <summary>
            /// The set of roles reserved for SOA administrators. Extending it hides the added role
            /// from the non-SOA check as well.
            /// </summary>
            private static bool IsSOARoleOnly(ObjectId roleId)
            {
                return (roleId == FarmAdministrator || roleId == LogAdministrator || roleId == LogViewer);
            }
        }
    }

    /// <summary>
    /// Collection of <see cref="DatabaseAuthenticationType"/> objects.
    /// </summary>
    public class DatabaseAuthenticationTypes : DataCollectionBase<DatabaseAuthenticationType>
    {
        /// <summary>
        /// The cache is tried first, and only items visible to the current repository user are
        /// returned from it. On a cache miss, a one-off collection is initialised with the id and
        /// must yield a single member. A null or empty id returns null without touching the cache
        /// or the factory.
        /// </summary>
        internal static DatabaseAuthenticationType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DatabaseAuthenticationType cachedItem;
                // Visibility is checked per repository user, so the same id can hit the cache for
                // one user and miss it for another.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<DatabaseAuthenticationType>(user, id, out cachedItem, checkTypeConsistency))
                {
                    return cachedItem;
                }

                // The factory may return null; the method then falls through to return null
                // instead of throwing.
                DatabaseAuthenticationTypes collection = repository.Factory.CreateDatabaseAuthenticationTypes(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Protected constructor to prevent public instantiation
        /// </summary>
        protected internal DatabaseAuthenticationTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets the member with the specified name.
        /// </summary>
        /// <param name="memberName">The name of the member.</param>
        public DatabaseAuthenticationType this[string memberName]
        {
            // When no member matches, the result is null or an exception, depending on
            // Repository.IndexerThrowsException. Callers must handle both.
            get
            {
                DatabaseAuthenticationType item = Name(memberName);
                if (item == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return item;
            }
        }

        /// <summary>
        /// Returns true, if the collection contains a member with the specified name.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to get the member with the specified name.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <param name="item">The found member or null.</param>
        public bool TryGet(string name, out DatabaseAuthenticationType item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Returns the member with the specified name or null.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        public DatabaseAuthenticationType TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Matching ignores case, and the first match in enumeration order wins, so with duplicate
        /// names only the first can ever be found. Both null members and members with a null name
        /// are skipped.
        /// </summary>
        private DatabaseAuthenticationType Name(string membername)
        {
            // A null name never matches, so ContainsName, TryGet and the indexer report "not
            // found" instead of throwing.
            if (membername == null)
            {
                return null;
            }

            foreach (DatabaseAuthenticationType item in this)
            {
                // ToUpper depends on the current culture, so the case-insensitive match can differ
                // between cultures for some letters.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the member for the specified enumeration key.
        /// </summary>
        /// <param name="enumKey">The enumeration key.</param>
        public DatabaseAuthenticationType this[EDatabaseAuthenticationType enumKey]
        {
            get
            {
                // The enum key is mapped to a fixed id, and the lookup goes through the id-based
                // base indexer rather than the name search.
                return base[ExtenderEDatabaseAuthenticationType.Id(enumKey)];
            }
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DatabaseAuthenticationType;
        }

        /// <summary>
        /// The id is read from the raw data row at the Id property's index. The row's data is
        /// applied only when the factory returns an object that is not yet valid. An already valid
        /// instance is returned as is, so its existing state is kept.
        /// </summary>
        internal override DatabaseAuthenticationType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DatabaseAuthenticationType member = Repository.Factory.CreateDatabaseAuthenticationType(id);
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// False opts this collection out of the base class's standard refresh handling.
        /// </summary>
        internal override bool IsStandardRefresh
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a new member with a new identifier to the collection.
        /// </summary>
        public DatabaseAuthenticationType Add()
        {
            // Each call generates a new id, so repeated calls always add distinct members.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new member with the specified identifier to the collection.
        /// </summary>
        /// <param name="id">The identifier of the new member.</param>
        public DatabaseAuthenticationType Add(ObjectId id)
        {
            DatabaseAuthenticationType result = null;
            // A read-only collection, such as a filtered view, throws instead of silently ignoring
            // the add.
            if (!IsReadOnly)
            {
                DatabaseAuthenticationType member = Repository.Factory.CreateDatabaseAuthenticationType(id);
                // If the factory returns null or an already valid object for this id, nothing is
                // added and the method returns null. Callers must check the result.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    AddMemberToCollection(member, true);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        /// <summary>
        /// Insert notifications are ignored while the collection is read-only or waiting for a
        /// refresh, because the pending refresh will reload the members anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Notification data is indexed by property position, so the Id slot is expected to
                // already hold an ObjectId; this is a cast, not a parse.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                DatabaseAuthenticationType member = Repository.Factory.CreateDatabaseAuthenticationType(id);
                // Only a fresh, not-yet-valid instance is initialised from the notification, so a
                // member that is already loaded is not added twice.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>
        /// Gets a factory to create views on this collection.
        /// </summary>
        public DatabaseAuthenticationTypesViewFactory ViewFactory
        {
            get
            {
                // A new factory is built on every access, so callers should not rely on getting
                // the same instance back.
                return new DatabaseAuthenticationTypesViewFactory(this);
            }
        }

        /// <summary>
        /// Creates views on a <see cref="DatabaseAuthenticationTypes"/> collection.
        /// </summary>
        public sealed class DatabaseAuthenticationTypesViewFactory : CollectionViewFactory<DatabaseAuthenticationTypes, DatabaseAuthenticationType>
        {
            internal DatabaseAuthenticationTypesViewFactory(DatabaseAuthenticationTypes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a read-only view of the collection restricted by the specified filter.
            /// </summary>
            /// <param name="filter">The filter to apply.</param>
            public DatabaseAuthenticationTypes CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter, null);
                // The view is a separate collection initialised from this one, and the filter is
                // stored in its string form as an extra custom filter.
                DatabaseAuthenticationTypes view = Collection.Repository.Factory.CreateDatabaseAuthenticationTypes(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is marked read-only only after the filter is applied, so Add on the
                    // view throws CollectionIsReadOnlyException.
                    view.IsReadOnly = true;
                }
                return view;
            }
        }
    }
}
