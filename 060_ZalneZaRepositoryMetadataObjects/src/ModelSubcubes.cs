using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ModelSubcube"/> objects
    /// </summary>
    public class ModelSubcubes : DataCollectionBase<ModelSubcube>
    {
        #region static methods
        /// <summary>
        /// Resolves a subcube by id, first from the repository cache as seen by the repository
        /// user, then by loading a one-member collection. Returns null for a null or empty id, or
        /// when the factory yields no collection.
        /// </summary>
        internal static ModelSubcube GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id) == false)
            {
                ModelSubcube member;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                {
                    return member;
                }

                // The collection is created without a parent, so it is not attached to any model
                // cube and serves only to load this one id.
                ModelSubcubes collection = repository.Factory.CreateModelSubcubes(null, true);

                if (collection != null)
                {
                    collection.Init(id);
                    // GetOnlyOne is expected to return the single subcube selected by id, or
                    // nothing if no row is visible.
                    return collection.GetOnlyOne();
                }
                
            }

            return null;
        }
        #endregion

        #region constructors 
        /// <summary>
        /// Create a new instance of the <see cref="ModelSubcubes"/>
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal ModelSubcubes(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region indexer
        /// <summary>
        /// Gets the model subcube from the collection list with the specified Name
        /// </summary>
        /// <param name="memberName">the name of the model subcube </param>
        /// <returns>can be null</returns> 
        public ModelSubcube this[string memberName]
        {
            // Returns null for an unknown name unless the repository is set to throw, in which
            // case a missing member raises an exception.
            get
            {
                ModelSubcube subcube = Name(memberName); 
                
                if (subcube == null && Repository.IndexerThrowsException)
                {
                    // found no member with this name
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }

                return subcube; 
            }
        }
        /// <summary>
        /// Tests whether this list contains the specified Name
        /// </summary>
        /// <param name="name">the name of the model subcube</param>
        /// <returns>true if this list contains the specified name</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }
        /// <summary>
        /// Gets the element at the specified name in this list
        /// </summary>
        /// <param name="name">the name of the model subcube</param>
        /// <returns>true if the element is found otherwise false</returns>
        /// <remarks>If the methods did not found any element with the specified Name it returns false, otherwise it returns true</remarks>
        public bool TryGet(string name, out ModelSubcube item)
        {
            item = Name(name);
            return item != null;
        }
        /// <summary>
        /// Gets the element at the specified name in this list
        /// </summary>
        /// <param name="name">the name of the model subcube</param>
        /// <returns>the element if found, otherwise null</returns>
        /// <remarks>If the methods did not found any element with the specified name it returns null otherwise the element</remarks>
        public ModelSubcube TryGet(string name)
        {
            return Name(name); 
        }

        /// <summary>
        /// Linear, case-insensitive match on Name by upper-casing both sides; the first match wins,
        /// so duplicate names that differ only in case resolve to the earlier member. A null name
        /// always returns null, and members with a null Name never match.
        /// </summary>
        private ModelSubcube Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            
            foreach (ModelSubcube member in this)
            {
                if (member != null)
                {
                    if (member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return member;
                    }
                }
            }

            return null; 
        }
        #endregion 

        #region internal members
        internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelSubcube.ObjectType; } }

        /// <summary>
        /// The id is parsed from the string form of the id column of the loaded row. A member the
        /// factory already returns as valid keeps its current data instead of being overwritten by
        /// this row.
        /// </summary>
        internal override ModelSubcube CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId memberid = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            
            ModelSubcube member = Repository.Factory.CreateModelSubcube(memberid);
            
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType); 
            }
            
            return member; 
        }
        #endregion
       
        #region add-method for objects

        /// <summary>
        /// Inserts a new <see cref="ModelSubcube"/> into the collection
        /// </summary>
        /// <returns>The new inserted <see cref="ModelSubcube"/> instance</returns> 
        public new ModelSubcube Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Inserts a new <see cref="ModelSubcube"/> into the collection with the specified id
        /// </summary>
        /// <param name="id">the unique object id for the new <see cref="ModelSubcube"/></param>
        /// <returns>The new inserted <see cref="ModelSubcube"/> instance</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">The collection is read-only</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ModelSubcube Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or returns an already valid object for
            // this id; in that case nothing is added.
            ModelSubcube member = null;

            if (IsReadOnly == false)
            {
                ModelSubcube newMember = Repository.Factory.CreateModelSubcube(id);

                if (newMember != null && newMember.IsValid == false)
                {
                    newMember.InitNewObject(); 

                    // init default values 
                    newMember.IDModelCube = this.ParentObject.Id;


                    AddMemberToCollection(newMember, true);
			        member = newMember; 
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }

            return member;
        }

        /// <summary>
        /// Adds an object inserted elsewhere, but only to editable collections that are not
        /// awaiting a refresh; a pending refresh will load it anyway, and read-only views are left
        /// untouched.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                // The notification carries the id as an ObjectId already, unlike loaded rows,
                // where it is parsed from a string.
                ObjectId  memberid = (ObjectId) notification.Data[DataObjectBase.IdProperty.Index];
                
                ModelSubcube member = Repository.Factory.CreateModelSubcube(memberid);
                
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }
        #endregion


        #region ModelSubcubesViewFactory 

        /// <summary>
        /// A new factory is built on each access; it holds no state of its own.
        /// </summary>
        public ModelSubcubesViewFactory ViewFactory
        {
            get
            {
                return new ModelSubcubesViewFactory(this);
            }
        }

        /// <summary>
        /// Exposes methods for creating views to <see cref="ModelSubcubes"/>
        /// </summary>
        public sealed class ModelSubcubesViewFactory: CollectionViewFactory<ModelSubcubes, ModelSubcube>
        {
            #region constructors
            /// <summary>
            /// Creates a new instance of the <see cref="ModelSubcubesViewFactory"/> class
            /// </summary>
            /// <param name="collection">The collection on which the view is based</param>
            internal ModelSubcubesViewFactory(ModelSubcubes collection) : base(collection) { }
            #endregion

            /// <summary>
            /// Creates a new read-only view based on the collection specified in the constructor and overrides existing filter options. 
            /// </summary>
            /// <param name="filter">The filter to apply on the collection</param>
            /// <returns>the filtered view into the collection</returns>
            public ModelSubcubes CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is created without a parent; Init copies the settings of the source
                // collection before the filter is added.
                ModelSubcubes view = Collection.Repository.Factory.CreateModelSubcubes(null, true);

                if (view != null)
                {
                    view.Init(Collection);
                    // The filter is stored in its string form. The view is made read-only last, so
                    // Add on it throws CollectionIsReadOnlyException.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
        #endregion 
  }
}
