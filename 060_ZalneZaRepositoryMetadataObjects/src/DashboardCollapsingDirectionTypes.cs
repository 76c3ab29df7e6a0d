namespace ZalneZa.Repository.Metadata.Objects
{
   using System;
   using System.Collections;
   using System.Linq.Expressions;
   using ZalneZa.Common;
   using ZalneZa.Common.Validation;
   using ZalneZa.Repository.Common;
   using ZalneZa.Repository.Common.Metadata;
   using ZalneZa.Repository.Common.Metadata.Selection;
   using ZalneZa.Repository.Contracts.DataContracts;
   using ZalneZa.Repository.Contracts.DataContracts.Notifications;
   using ZalneZa.Repository.Metadata.Exceptions;
   using ZalneZa.Repository.Metadata.Objects.View;

    /// <summary>
    /// Provides a collection of a <see cref="DashboardCollapsingDirectionType" /> member objects.
    /// </summary>
   /// <remarks>
   /// See online help or <see cref="ObjectDescriptors.DashboardCollapsingDirectionType">metadata model</see> for details.
   /// </remarks>
   public class DashboardCollapsingDirectionTypes : DataCollectionBase<DashboardCollapsingDirectionType>
    {
    
        #region statics

        /// <summary>
        /// Returns null for a null or empty id without going to the cache or the repository.
        /// </summary>
        internal static DashboardCollapsingDirectionType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id))
                return null;

            DashboardCollapsingDirectionType item;
            var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            // A cached object that the repository user can see is returned before any load is
            // tried.
            if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out item, checkTypeConsistency))
            {
                return item;
            }

         // Otherwise a fresh container is limited to this id, and at most one member is taken from
         // it.
         var container = repository.Factory.CreateDashboardCollapsingDirectionTypes(null, true);
            if (container != null)
            {
                container.Init(id);
                return container.GetOnlyOne();
            }

            return null;
        }


        #endregion
      

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCollapsingDirectionTypes"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal DashboardCollapsingDirectionTypes(DataObjectBase parent) : base(parent)
        {
        }

        #endregion
       
        #region public virtuals


        /// <summary>
        /// Gets the <see cref="DashboardCollapsingDirectionType"/> with its name equal to memberName from the collection.
        /// </summary>
        public DashboardCollapsingDirectionType this[String memberName]
        {
            get
            {
                // An unknown name gives null unless the repository is set to make indexers throw.
                var item = Name(memberName);

                if (item == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(),
                                            this.GetObjectType(),
                                            memberName);
                }
                return item;
            }
        }

        /// <summary>
        /// Returns a value indicating whether a member within the collection with the Name property equal to the name parameter exists.
        /// </summary>
        /// <param name="name">The name value of the member in the collection.</param>
        /// <returns></returns>
        public bool ContainsName(String name)
        {
            return Name(name) != null;
        }
        /// <summary>
        /// Tries to get the <see cref="DashboardCollapsingDirectionType"/> with its name equal to name from the collection.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="item">The item.</param>
        /// <returns>The <see cref="DashboardCollapsingDirectionType"/> with its name equal to name from the collection. If not found null.</returns>
        public bool TryGet(String name, out DashboardCollapsingDirectionType item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to get the <see cref="DashboardCollapsingDirectionType"/> with its name equal to name from the collection.
        /// </summary>
        /// <param name="name">The name.</param>
        public DashboardCollapsingDirectionType TryGet(String name)
        {
            return Name(name);
        }

        /// <summary>
        /// Gets the member whose name equals membername, ignoring case.
        /// </summary>
        private DashboardCollapsingDirectionType Name(String membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (DashboardCollapsingDirectionType item in this)
            {
                // The match ignores case by upper-casing both sides, so names "left" and "LEFT"
                // are the same key. Entries with a null Name are skipped, and the first match in
                // enumeration order wins when names repeat.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }

            return null;
        }
      
        #endregion

        #region enumbased get

        /// <summary>
        /// Gets the <see cref="DashboardCollapsingDirectionType"/> with its Id equal to enumKey from the collection.
        /// </summary>
        public DashboardCollapsingDirectionType this[EDashboardCollapsingDirectionType enumKey]
        {
            get
            {
                // Turns the enum into its Id and goes through the id-based indexer, not the name
                // lookup.
                return this[enumKey.Id()];
            }
        }

        

        #endregion  
        #region DataCollectionBase implementation

        /// <summary>
        /// Return the object descriptor base.
        /// </summary>
        /// <returns></returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DashboardCollapsingDirectionType;
        }

        /// <summary>
        /// Creates the member.
        /// </summary>
        /// <param name="data">The data.</param>
        internal override DashboardCollapsingDirectionType CreateMember(ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
        {
            // The id is rebuilt from the id column's string form, so the column must hold
            // something ObjectId can parse.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var item = Repository.Factory.CreateDashboardCollapsingDirectionType(id);
            // An instance that is already valid, such as one from the cache, keeps its data and is
            // not overwritten by this row.
            if (item != null && !item.IsValid)
            {
                item.InitObjectData(data, loadingType);
            }
            return item;
        }

        /// <summary>
        /// Gets the standard refresh flag.
        /// </summary>
        internal override bool IsStandardRefresh
        {
            get
            {
                return false;
            }
        }

      

        #endregion
        #region New , Add

        /// <summary>
        /// Adds a new 'Dashboard collapsing direction type' object to the collection.
        /// </summary>
        /// <remarks>In case the the collection is checked out the new objects will be also checked out.</remarks>
        public DashboardCollapsingDirectionType Add()
        {
            // Each call makes a new id, so repeated calls always create separate members.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new 'Dashboard collapsing direction type' object to the collection.
        /// </summary>
        /// <remarks>In case the the collection is checked out the new objects will be also checked out.</remarks>
        /// <returns>New member object</returns>
        public DashboardCollapsingDirectionType Add(ObjectId id)
        {
            DashboardCollapsingDirectionType dashboardCollapsingDirectionType = null;
            // A read-only collection throws instead of adding.
            if (!IsReadOnly)
            {
                DashboardCollapsingDirectionType item = this.Repository.Factory.CreateDashboardCollapsingDirectionType(id);
                // Null is returned when the factory gives no item or the item is already valid;
                // nothing is added then.
                if (item != null && !item.IsValid)
                {
                    item.InitNewObject();
                    AddMemberToCollection(item, true);
                    dashboardCollapsingDirectionType = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(),
                                                        this.GetObjectType());
            }
            return dashboardCollapsingDirectionType;
        }



        #endregion

        #region Notification handling

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while the collection is read-only or a refresh is pending,
            // so the refresh can load the new object.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                DashboardCollapsingDirectionType item = this.Repository.Factory.CreateDashboardCollapsingDirectionType(id);
                // Skips objects that are already valid so a duplicate notification does not add
                // them twice.
                if (item != null && !item.IsValid)
                {
                    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }
        }

        #endregion



        public DashboardCollapsingDirectionTypesViewFactory ViewFactory
        {
            // Each get builds a new factory bound to this collection.
            get { return new DashboardCollapsingDirectionTypesViewFactory(this); }
        }

        /// <summary>
        /// Represents the factory class to get some different views on the collection.
        /// </summary>
        public sealed class DashboardCollapsingDirectionTypesViewFactory : CollectionViewFactory<DashboardCollapsingDirectionTypes, DashboardCollapsingDirectionType>
        {
            internal DashboardCollapsingDirectionTypesViewFactory(DashboardCollapsingDirectionTypes collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates an iterable filtered view with the defined filter.
            /// </summary>
            public DashboardCollapsingDirectionTypes CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws here, before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var result = Collection.Repository.Factory.CreateDashboardCollapsingDirectionTypes(null, true);
                if (result != null)
                {
                    // The view starts from the source collection's contents. The filter is stored
                    // as its string form and the view is made read-only, so Add on it throws.
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }
                return result;
            }
        }
    }
}
