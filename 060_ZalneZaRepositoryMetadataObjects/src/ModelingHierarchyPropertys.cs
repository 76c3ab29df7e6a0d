using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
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
	/// Collection of properties for one parent hierarchy, searchable by case-insensitive name and
	/// able to produce read-only filtered views.
	/// </summary>
	public class ModelingHierarchyPropertys : DataCollectionBase<ModelingHierarchyProperty>
	{
        #region static

        /// <summary>
        /// Returns null for a null or empty ID or when nothing is found; checks the visible cache
        /// for the repository user first and otherwise loads just that one object.
        /// </summary>
        internal static ModelingHierarchyProperty GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingHierarchyProperty retObject;
                UserDescriptor user = ZalneZa.Framework.Server.RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<ModelingHierarchyProperty>(user, id, out retObject, checkTypeConsistency))
                {
                    return retObject;
                }
                else
                {
                    // A parentless collection is created only to load the single requested ID.
                    ModelingHierarchyPropertys col = repository.Factory.CreateModelingHierarchyPropertys(null, true);

                    if (col != null)
                    {
                        col.Init(id);
                        return col.GetOnlyOne();
                    }
                }
            }

            return null;
        }


		#endregion

		#region Constructors

		protected internal ModelingHierarchyPropertys(DataObjectBase parent) : base(parent) {}

		#endregion

        #region General Protected Properties and Methods Section

        /// <summary>
        /// Property Name access to members of the collection.
        /// </summary>
        /// <param name = "memberName" >The Name property value of the requested member.</param>
        /// <returns>The member with the given name, or null if it was not found.</returns>
        public ModelingHierarchyProperty this[string memberName]
        {
            get
            {
                ModelingHierarchyProperty value = Name(memberName);

                // Missing names return null unless the repository is configured to make the
                // indexer throw.
                if (value == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }
                return value;
            }
        }

        /// <summary>
        /// Indicates whether the collection contains a member with specific value for Name property.
        /// </summary>
        /// <param name="name">The Name member's value of the collection member that is checked.</param>
        /// <returns>True if the collection contains member with specific value for Name property, false otherwise.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        public bool TryGet(string name, out ModelingHierarchyProperty item)
        {
            item = Name(name);
            return item != null;
        }

        public ModelingHierarchyProperty TryGet(string name)
        {
            return Name(name);
        }

		/// <summary>
		/// Search function that returns the collection member with a specific Name property value.
		/// </summary>
		/// <param name="membername">The Name property value of the collection member.</param>
		/// <returns>The collection member or null if a member with specified value doesn't exist.</returns>
        private ModelingHierarchyProperty Name(string membername)
		{
			// Linear scan comparing upper-cased names, so "abc" matches "ABC"; the first match
			// wins if duplicates exist.
			if (membername == null)
				return null;

			foreach (ModelingHierarchyProperty member in this)
			{
				if (member != null)
					if (member.Name != null)
						if (member.Name.ToUpper().Equals(membername.ToUpper()))
                            return member;
			}
			return null;
		}
		#endregion

		#region Internal Properties and Methods Section

		internal override ObjectDescriptor ContentTypeDescriptor
		{
            get { return ModelingHierarchyProperty.ObjectType; }
		}

		internal override ModelingHierarchyProperty CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The ID slot is read as text and parsed, so the row must hold a value whose ToString
			// is a valid ObjectId.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var retValue = Repository.Factory.CreateModelingHierarchyProperty(id);
			// Data is applied only to an object not yet valid, so an already loaded instance keeps
			// its current state.
			if (retValue != null && !retValue.IsValid)
			{
				retValue.InitObjectData(data, loadingType);
			}
			return retValue;
        }
		#endregion
		#region Public Methods Section
		
        /// <summary>
		/// Creates the local new instance of the object, but doesn't save it.
		/// <para>The new instance isn't part of the content until Commit method is called.</para>
		/// </summary>
		/// <returns>New instance of the object</returns>
        public ModelingHierarchyProperty Add()
		{
            return Add(ObjectId.NewId());
        }        

		/// <summary>
		/// Creates the local new instance of the object, but doesn't save it.
		/// <para>The new instance isn't part of the content until Commit method is called.</para>
		/// </summary>
		/// <param name="id">The ID of the new object.</param>
		/// <returns>New instance of the object</returns>
        public ModelingHierarchyProperty Add(ObjectId id)
		{
			ModelingHierarchyProperty retValue = null;
			// Read-only collections, including filtered views, refuse new members with an
			// exception.
			if (IsReadOnly == false)
			{
                ModelingHierarchyProperty item = Repository.Factory.CreateModelingHierarchyProperty(id);

				// Returns null without adding when the factory returns null or an already valid
				// object for that ID.
				if (item != null && !item.IsValid)
				{
					item.InitNewObject();

                    // The new item's parent is set to this collection's owner; ParentObject must
                    // not be null here.
                    item.IDModelingHierarchy = this.ParentObject.Id;

                    AddMemberToCollection(item, true);
					retValue = item;
				}
			}
			else
			{				
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return retValue;
        }

	    internal void OnObjectAdded(ObjectInsertedNotification notification)
	    {
	        // Notifications are ignored for read-only views and while a refresh is pending, since
	        // the refresh reloads members anyway.
	        if (IsReadOnly == false && !IsRefreshRequested)
	        {
	            ObjectId id = (ObjectId) notification.Data[DataObjectBase.IdProperty.Index];
	            ModelingHierarchyProperty item = Repository.Factory.CreateModelingHierarchyProperty(id);

	            if (item != null && !item.IsValid)
	            {
	                item.InitObjectData(notification);
	                AddMemberToCollection(item, true);
	            }
	        }
	    }
		#endregion

		#region Dynamic Properties Section

        /// <summary>
        /// Factory class for ModelingHierarchyPropertys collection.
        /// </summary>
        public ModelingHierarchyPropertysViewFactory ViewFactory
        {
            get
            {
                return new ModelingHierarchyPropertysViewFactory(this);
            }
        }		
		#endregion
        #region Views

        public sealed class ModelingHierarchyPropertysViewFactory : CollectionViewFactory<ModelingHierarchyPropertys, ModelingHierarchyProperty>
        {
            internal ModelingHierarchyPropertysViewFactory(ModelingHierarchyPropertys collection)
                : base(collection)
            {
            }


            /// <summary>
            /// Creates the new view of the ModelingHierarchyPropertys collection.
            /// </summary>
            /// <param name="filter">Custom filter used to select subset of collection items. 
            /// This filter is used by the framework when the view is created and it overrides base collection settings for the view.</param>
            /// <returns>New instance of ModelingHierarchyPropertys view.</returns>
            public ModelingHierarchyPropertys CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The view starts as a parentless collection initialized from the source and is
                // marked read-only, so Add on it throws.
                ModelingHierarchyPropertys view = Collection.Repository.Factory.CreateModelingHierarchyPropertys(null, true);

                if (view != null)
                {
                    view.Init(Collection);
                    // The filter is stored in its string form alongside any existing custom
                    // filters.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
        #endregion
	}
}
