namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Resources;
    using System;
    using System.Collections;
    using System.Linq;
    
    /// <summary>
    /// This collection represents all the SSO property data types that exists in the systems repository.
    /// </summary>
    public class SsoPropertyDataTypes : DataCollectionBase<SsoPropertyDataType>
    {
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it tries the cache visible to the
        /// registration's user, then a single-id select.
        /// </summary>
        internal static SsoPropertyDataType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoPropertyDataType member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<SsoPropertyDataType>(user, id, out member, checkTypeConsistency))
                {

                    return member;
                }
                else
                {
                    var memberCollection = repository.Factory.CreateSsoPropertyDataTypes(null, true);
                    if (memberCollection != null)
                    {
                        memberCollection.Init(id);
                        return memberCollection.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the SsoPropertyDataTypes class.
        /// </summary>
        /// <param name="parent"><see cref="DataObjectBase"/> object which will serve as a parent of this collection.</param>
        protected internal SsoPropertyDataTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Returns the <see cref="SsoPropertyDataType"/> with the name property equal to <paramref name="memberName"/> from this collection.
        /// </summary>
        /// <param name="memberName">Name of the <see cref="SsoPropertyDataType"/> member to return. </param>
        /// <returns>The <see cref="SsoPropertyDataType"/> with the name property equal to <paramref name="memberName"/>.</returns>
        public SsoPropertyDataType this[string memberName]
        {
            get
            {
                SsoPropertyDataType member = this.Name(memberName);
                // Throws only if the repository's indexer-throw setting is on.
                if (member == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }

                return member;
            }
        }

        /// <summary>
        /// Determines whether this list contains the specified Name.
        /// </summary>
        /// <param name="name">The name of the object to seek.</param>
        /// <returns>bool</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Gets the object with the specified name.
        /// </summary>
        /// <param name="name">The name of the object to seek.</param>
        /// <param name="item">When this method returns, contains the object associated with the specified name, if the object if found; otherwise, <b>null</b>.</param>
        /// <returns>true if the object implementing IId has been found.</returns>
        public bool TryGet(string name, out SsoPropertyDataType item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets the object with the specified name.
        /// </summary>
        /// <param name="name">The name of the object to seek.</param> 
        /// <returns>The specified object, if the object if found; otherwise, <b>null</b>.</returns>
        public SsoPropertyDataType TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Returns the <see cref="SsoPropertyDataType"/> with the name property equal to <paramref name="membername"/> from this collection.
        /// </summary>
        /// <param name="membername">Name of the <see cref="SsoPropertyDataType"/> member to return. </param>
        /// <returns>The <see cref="SsoPropertyDataType"/> with the name property equal to <paramref name="membername"/>.</returns>
        private SsoPropertyDataType Name(string membername)
        {
            // A null name always returns null.
            if (membername == null)
            {
                return null;
            }

            // The first member matching ignoring case wins. Members with a null Name are skipped.
            foreach (SsoPropertyDataType member in this)
            {
                if (member != null && member.Name != null)
                {
                    if (member.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return member;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the <see cref="SsoPropertyDataType"/> with the specified <see cref="ESsoPropertyDataType"/> enum value.
        /// </summary>
        /// <param name="enumKey">The specified element of the specified <see cref="ESsoPropertyDataType"/> enumeration.</param>
        /// <returns>The <see cref="SsoPropertyDataType"/> with the specified <see cref="ESsoPropertyDataType"/> enum value.</returns>
        public SsoPropertyDataType this[ESsoPropertyDataType enumKey]
        {
            // The enum is turned into a name by Id() and resolved by the name indexer, so it
            // throws or returns null exactly as a name lookup would.
            get { return this[enumKey.Id()]; }
        }

        /// <summary>
        /// Gets the type of the object for which this collection stores objects.
        /// </summary>
        /// <returns>The type of the object stored in this collection.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoPropertyDataType;
        }

        /// <summary>
        /// Creates a new <see cref="SsoPropertyDataType"/> object that novelongs into this collection and it add into it (without database operation).
        /// </summary>
        /// <param name="data">The data that contain the data..</param>
        /// <param name="loadingType">The loading type indicating the level of the preloaded data.</param>
        /// <returns>A newly created <see cref="SsoPropertyDataType"/> that belongs into this collections.</returns>
        internal override SsoPropertyDataType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The Id column's string form must parse as an ObjectId.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = this.Repository.Factory.CreateSsoPropertyDataType(id);
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        /// Gets a value indicating whether the meadows repository can use standard refresh when repository values have been changed.
        /// </summary>
        /// <value><c>True</c>, if it is valid to use the standard refresh; otherwise, <c>False</c>.</value>
        internal override bool IsStandardRefresh
        {
            get
            {
                // Returning false means this collection does not use the standard refresh when
                // repository values change.
                return false;
            }
        }

        /// <summary>
        /// Creates a new <see cref="SsoPropertyDataType"/> object and it add in to this collection (with a database operation).
        /// </summary>
        /// <returns>A newly created <see cref="SsoPropertyDataType"/> that belongs into this collections.</returns>
        public SsoPropertyDataType Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="SsoPropertyDataType"/> object and it add in to this collection (with a database operation).
        /// </summary>
        /// <param name="id">Id of the object to create.</param>
        /// <returns>A newly created <see cref="SsoPropertyDataType"/> that belongs into this collections.</returns>
        public SsoPropertyDataType Add(ObjectId id)
        {
            SsoPropertyDataType member = null;

            // A read-only collection throws; otherwise the result is null when the factory gives a
            // valid or null object.
            if (!this.IsReadOnly)
            {
                var newMember = this.Repository.Factory.CreateSsoPropertyDataType(id);
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();
                    this.AddMemberToCollection(newMember, true);
                    member = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Respond to message that this instance's parent has added a new object of the type of this collection.
        /// </summary>
        /// <param name="notification">The notification that contain the data about the new object.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored for read-only views and for collections waiting for a
            // refresh.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // Assumes the notification's Id slot is an ObjectId.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = this.Repository.Factory.CreateSsoPropertyDataType(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    this.AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>
        /// Gets the view factory that is used to create new views of this collection.
        /// <remarks>
        /// Example use:
        /// myCollection.ViewFactory.CreateFilteredView( mySelectionFilter ).
        /// </remarks>
        /// </summary>
        /// <value>The view factory.</value>
        public SsoPropertyDataTypesViewFactory ViewFactory
        {
            get
            {
                return new SsoPropertyDataTypesViewFactory(this);
            }
        }

        public sealed class SsoPropertyDataTypesViewFactory : CollectionViewFactory<SsoPropertyDataTypes, SsoPropertyDataType>
        {
            internal SsoPropertyDataTypesViewFactory(SsoPropertyDataTypes collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a view of this collection that contains the <see cref="SsoPropertyDataType"/> that match the specified custom filter.
            /// </summary>
            /// <param name="filter">The custom filter that specifies the objects returned by this view (must not be null).</param>
            /// <returns>A view of this collection that contains filtered <see cref="SsoPropertyDataType"/>.</returns>
            public SsoPropertyDataTypes CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected.
                ArgumentValidator.IsNotNull("filter", filter);

                SsoPropertyDataTypes view = Collection.Repository.Factory.CreateSsoPropertyDataTypes(null, true);
                if (view != null)
                {
                    // Copies the source selection, adds the filter text and makes the view
                    // read-only.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
    }
}
