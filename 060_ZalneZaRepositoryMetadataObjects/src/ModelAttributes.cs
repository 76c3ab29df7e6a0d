using System.Collections;
using ZalneZa.Common;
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
	/// Collection for all or selected instances of object <see cref="ModelAttribute"/> from Repository.
	/// </summary>
	public class ModelAttributes : DataCollectionBase<ModelAttribute>
	{
        /// <summary>
        /// Gets all or selected instances of object <see cref="ModelAttribute"/> from <see cref="Repository"/>.
        /// </summary>
        /// <param name="repository">The <see cref="Repository">repository</see> to get <see cref="ModelAttribute"/>s for.</param>
        /// <param name="id">The <see cref="ObjectId">object identifier</see>.</param>
        /// <param name="checkTypeConsistency">if set to <c>true</c> [check type consistency].</param>
        /// <returns></returns>
        internal static ModelAttribute GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id never reaches the cache or a query; the method falls through and
            // returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelAttribute item;
                // Visibility is checked per repository user, so the cache lookup is made on behalf
                // of the user registered for this repository.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cache hit returns at once and skips the query; checkTypeConsistency is passed
                // through unchanged.
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
                {
                    return item;
                }

                ModelAttributes collection = repository.Factory.CreateModelAttributes(null, true);

                if (collection != null)
                {
                    // The parentless collection is narrowed to this id, so GetOnlyOne yields at
                    // most the one matching attribute.
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }


		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ModelAttributes"/> class.
		/// </summary>
		protected internal ModelAttributes(DataObjectBase parent) : base(parent) 
        {
		}
		#endregion
		
		#region Indexer
		/// <summary>
        /// Gets a ModelAttribute with the specified name. The name must uniquely identify one element (otherwise, the first element is returned).
		/// </summary>
        public ModelAttribute this[string memberName]
		{
			get
			{
				ModelAttribute member = Name(memberName);
				
				// With IndexerThrowsException off, an unknown or null name returns null instead of
				// throwing.
				if (member == null && this.Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
				}
				
				return member;
			}
		}
		#endregion

		#region Member Functions
		/// <summary>
		/// Determines whether the collection contains an element with the specified name.
		/// </summary>
		/// <param name="name">The name to locate in the collection.</param>
		/// <returns>A boolean whether an element with the specified name was found.</returns>
		public bool ContainsName(string name)
		{
			return (this.Name(name) != null);
		}

		/// <summary>
		/// Finds the element with the specified ID and returns a value indicating whether the element was found.
		/// </summary>
		/// <param name="name">The name to locate in the collection.</param>
		/// <param name="item">When this method returns, if the element is found, contains the ModelAttribute with the specified name; otherwise, null.</param>
		/// <returns>A boolean indicating whether the element was found</returns>
		public bool TryGet(string name, out ModelAttribute item)
		{
			item = this.Name(name);

			return (item != null);
		}

		/// <summary>
		/// Finds the element with the specified ID and returns the element.
		/// </summary>
		/// <param name="name">The name to locate in the collection.</param>
		/// <returns>The ModelAttribute with the specified name if it was found and null otherwise</returns>
		public ModelAttribute TryGet(string name)
		{
			return this.Name(name);
		}

		/// <summary>
		/// Returns the first element that has the specified name.
		/// </summary>
		/// <param name="membername">The member name.</param>
		/// <returns>The first instance of <see cref="ModelAttribute"/> that has the specified name.</returns>
		private ModelAttribute Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}

            foreach (ModelAttribute item in this)
			{
				// Names are compared upper-cased, so "Region" and "REGION" match. Null items and
				// items with a null name are skipped, and with duplicates the first match wins.
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return item;
				}
			}

			return null;
		}
		#endregion

		#region DataCollectionBase Overrides
		/// <summary>
		/// Gets the object descriptor of the content type.
		/// </summary>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get
			{
                return ModelAttribute.ObjectType;
			}
		}

		/// <summary>
		/// Creates a new member of this collection.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="loadingType">Type of the loading.</param>
		/// <returns></returns>
        internal override ModelAttribute CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelAttribute item = this.Repository.Factory.CreateModelAttribute(id);
			
			if (item != null)
			{
				// An object that is already valid keeps its state; the row data is applied only to
				// a fresh instance.
				if (!item.IsValid)
				{
					item.InitObjectData(data, loadingType);
				}
			}
			
			return item;
		}
		#endregion

		#region New member
		/// <summary>
		/// Initializes, adds and returns a new instance of type <see cref="ModelAttribute"/> to this collection.
		/// </summary>
		/// <returns>The added instance of <see cref="ModelAttribute"/>.</returns>
        public ModelAttribute Add()
		{
			return this.Add(ObjectId.NewId());
		}

		 /// <summary>
		/// Initializes, adds and returns a new instance of type <see cref="ModelAttribute">ModelAttribute (implementation of new instance follows)</see> with the specified ID to this collection.
		/// </summary>
		/// <param name="id">The <see cref="ObjectId">identifier</see> of the element to add.</param>
		/// <returns>An instance of <see cref="ModelAttribute"/>.</returns>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">The collection is readonly.
		/// or
		/// Cannot create a new object because the collection is readonly.</exception>
        public ModelAttribute Add(ObjectId id)
		{
            ModelAttribute newitem = null;
			
			// A read-only collection throws before anything is created.
			if (!this.IsReadOnly)
			{
                ModelAttribute item = this.Repository.Factory.CreateModelAttribute(id);
				
				if (item != null)
				{
					// An id that already maps to a valid object adds nothing, and Add then returns
					// null.
					if (!item.IsValid)
					{
						item.InitNewObject();
						// The parent id is set before the item joins the collection, so the parent
						// change is recorded first.
						item.IDModel = this.ParentObject.Id;

						AddMemberToCollection(item, true);

						newitem = item;
					}
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
			}
			
			return newitem;
		}
		#endregion
		
		#region Notification handling
        /// <summary>
        /// Called when [object added].
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore inserts; a refresh
            // reloads the members anyway.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

                ModelAttribute item = this.Repository.Factory.CreateModelAttribute(id);

                if (item != null)
                {
                    // Already-valid objects are skipped, so a repeated notification does not add a
                    // duplicate member.
                    if (!item.IsValid)
                    {
                        item.InitObjectData(notification);

                        AddMemberToCollection(item, true);
                    }
                }
            }
        }
		#endregion
		
		#region View Factory
		/// <summary>
		/// Gets an instance of <see cref="ModelAttribute"/> to get collection views of this collection.
		/// </summary>
		public ModelAttributesViewFactory ViewFactory
		{
			get
			{
                return new ModelAttributesViewFactory(this);
            }
        }

        /// <summary>
        ///     <see cref="ModelAttribute"/> providing factory functions to get collection views of a <see cref="ModelAttributes"/>.
        /// </summary>
        public sealed class ModelAttributesViewFactory : CollectionViewFactory<ModelAttributes, ModelAttribute>
		{
            internal ModelAttributesViewFactory(ModelAttributes collection) : base(collection)
			{
			}

            /// <summary>
            ///     Creates a read-only <see cref="ModelAttributes">collection view</see> filtered by the specified <see cref="SelectionFilter">filter</see>.
            /// </summary>   
            /// <param name="filter">The filter criteria.</param>
            /// <returns>An instance of <see cref="ModelAttributes"/> containing the filtered result.</returns>
            public ModelAttributes CreateFilteredView(SelectionFilter filter)
			{
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is a separate collection. Its members come from the source's selection
                // plus the filter's string form, and it becomes read-only once configured.
                ModelAttributes result = this.Collection.Repository.Factory.CreateModelAttributes(null, true);

				if (result != null)
				{
					result.Init(this.Collection);
					result.SelectionSettings.CustomFilters.Add(filter.ToString());
					result.IsReadOnly = true;
				}

				return result;
			}
		}	
		#endregion
	}	
}
