using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ModelSubcubeStep"/> objects
    /// </summary>
    public class ModelSubcubeSteps : DataCollectionBase<ModelSubcubeStep>
    {
        #region static methods
        /// <summary>
        /// Same lookup as ModelSubcubes.GetOrSelect: cache first, then a one-member load without a
        /// parent. Returns null for a null or empty id.
        /// </summary>
        internal static ModelSubcubeStep GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id) == false)
            {
                ModelSubcubeStep member;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                {
                    return member;
                }

                ModelSubcubeSteps collection = repository.Factory.CreateModelSubcubeSteps(null, true);

                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
                
            }

            return null;
        }
        #endregion

        #region constructors 
        /// <summary>
        /// Create a new instance of the <see cref="ModelSubcubeSteps"/>
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal ModelSubcubeSteps(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region internal members
        internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelSubcubeStep.ObjectType; } }

        /// <summary>
        /// The id comes from the string form of the id column. A valid cached instance keeps its
        /// data.
        /// </summary>
        internal override ModelSubcubeStep CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId memberid = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            
            ModelSubcubeStep member = Repository.Factory.CreateModelSubcubeStep(memberid);
            
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType); 
            }
            
            return member; 
        }
        #endregion
       
        #region add-method for objects

        /// <summary>
        /// Inserts a new <see cref="ModelSubcubeStep"/> into the collection
        /// </summary>
        /// <returns>The new inserted <see cref="ModelSubcubeStep"/> instance</returns> 
        public new ModelSubcubeStep Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Inserts a new <see cref="ModelSubcubeStep"/> into the collection with the specified id
        /// </summary>
        /// <param name="id">the unique object id for the new <see cref="ModelSubcubeStep"/></param>
        /// <returns>The new inserted <see cref="ModelSubcubeStep"/> instance</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">The collection is read-only</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ModelSubcubeStep Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or returns an already valid object.
            ModelSubcubeStep member = null;

            if (IsReadOnly == false)
            {
                ModelSubcubeStep newMember = Repository.Factory.CreateModelSubcubeStep(id);

                if (newMember != null && newMember.IsValid == false)
                {
                    newMember.InitNewObject(); 

                    // init default values 
                    newMember.IDModelSubcube = this.ParentObject.Id;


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
        /// Ignored for read-only views and while a refresh is pending.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                ObjectId  memberid = (ObjectId) notification.Data[DataObjectBase.IdProperty.Index];
                
                ModelSubcubeStep member = Repository.Factory.CreateModelSubcubeStep(memberid);
                
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }
        #endregion


        #region ModelSubcubeStepsViewFactory 

        public ModelSubcubeStepsViewFactory ViewFactory
        {
            get
            {
                return new ModelSubcubeStepsViewFactory(this);
            }
        }

        /// <summary>
        /// Exposes methods for creating views to <see cref="ModelSubcubeSteps"/>
        /// </summary>
        public sealed class ModelSubcubeStepsViewFactory: CollectionViewFactory<ModelSubcubeSteps, ModelSubcubeStep>
        {
            #region constructors
            /// <summary>
            /// Creates a new instance of the <see cref="ModelSubcubeStepsViewFactory"/> class
            /// </summary>
            /// <param name="collection">The collection on which the view is based</param>
            internal ModelSubcubeStepsViewFactory(ModelSubcubeSteps collection) : base(collection) { }
            #endregion

            /// <summary>
            /// Creates a new read-only view based on the collection specified in the constructor and overrides existing filter options. 
            /// </summary>
            /// <param name="filter">The filter to apply on the collection</param>
            /// <returns>the filtered view into the collection</returns>
            public ModelSubcubeSteps CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is parentless and read-only, so it cannot be used to add steps.
                ModelSubcubeSteps view = Collection.Repository.Factory.CreateModelSubcubeSteps(null, true);

                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
        #endregion 
  }
}
