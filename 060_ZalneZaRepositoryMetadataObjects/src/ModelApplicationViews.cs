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
	/// Collection for all or selected instances of object <see cref="ModelApplicationView"/> from Repository.
	/// </summary>
	public class ModelApplicationViews : DataCollectionBase<ModelApplicationView>
	{
        /// <summary>
        /// Gets all or selected instances of object <see cref="ModelApplicationView"/> from <see cref="Repository"/>.
        /// </summary>
        /// <param name="repository">The <see cref="Repository">repository</see> to get <see cref="ModelApplicationView"/>s for.</param>
        /// <param name="id">The <see cref="ObjectId">object identifier</see>.</param>
        /// <param name="checkTypeConsistency">if set to <c>true</c> [check type consistency].</param>
        /// <returns></returns>
        internal static ModelApplicationView GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id never reaches the cache or a query; the method falls through and
            // returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelApplicationView item;
                // Visibility is checked per repository user, so the cache lookup is made on behalf
                // of the user registered for this repository.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cache hit returns at once and skips the query; checkTypeConsistency is passed
                // through to decide whether a cached object of another type counts as a hit.
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
                {
                    return item;
                }

                // The collection is created with no parent, so the query below is driven only by
                // the id.
                ModelApplicationViews collection = repository.Factory.CreateModelApplicationViews(null, true);

                if (collection != null)
                {
                    // GetOnlyOne yields the single object that matches the id, or whatever that
                    // method returns when nothing matches.
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }


		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ModelApplicationViews"/> class.
		/// </summary>
		protected internal ModelApplicationViews(DataObjectBase parent) : base(parent) 
        {
		}
		#endregion
		
		#region Indexer
		/// <summary>
        /// Gets a ModelApplicationView with the specified name. The name must uniquely identify one element (otherwise, the first element is returned).
		/// </summary>
        public ModelApplicationView this[string memberName]
		{
			get
			{
				ModelApplicationView member = Name(memberName);
				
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
		/// <param name="item">When this method returns, if the element is found, contains the ModelApplicationView with the specified name; otherwise, null.</param>
		/// <returns>A boolean indicating whether the element was found</returns>
		public bool TryGet(string name, out ModelApplicationView item)
		{
			item = this.Name(name);

			return (item != null);
		}

		/// <summary>
		/// Finds the element with the specified ID and returns the element.
		/// </summary>
		/// <param name="name">The name to locate in the collection.</param>
		/// <returns>The ModelApplicationView with the specified name if it was found and null otherwise</returns>
		public ModelApplicationView TryGet(string name)
		{
			return this.Name(name);
		}

		/// <summary>
		/// Returns the first element that has the specified name.
		/// </summary>
		/// <param name="membername">The member name.</param>
		/// <returns>The first instance of <see cref="ModelApplicationView"/> that has the specified name.</returns>
		private ModelApplicationView Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}

            foreach (ModelApplicationView item in this)
			{
				// Names are compared upper-cased, so "Sales" and "SALES" match. Null items and
				// items with a null name are skipped, and with duplicates the first in enumeration
				// order wins.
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
                return ModelApplicationView.ObjectType;
			}
		}

		/// <summary>
		/// Creates a new member of this collection.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="loadingType">Type of the loading.</param>
		/// <returns></returns>
        internal override ModelApplicationView CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is read from the row at IdProperty.Index and passed through its string form
			// to build an ObjectId.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelApplicationView item = this.Repository.Factory.CreateModelApplicationView(id);
			
			if (item != null)
			{
				// If the factory returns an object that is already valid, it is returned as it is,
				// and the row data does not overwrite it.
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
		/// Initializes, adds and returns a new instance of type <see cref="ModelApplicationView"/> to this collection.
		/// </summary>
		/// <returns>The added instance of <see cref="ModelApplicationView"/>.</returns>
        public ModelApplicationView Add()
		{
			return this.Add(ObjectId.NewId());
		}

		 /// <summary>
		/// Initializes, adds and returns a new instance of type <see cref="ModelApplicationView">ModelApplicationView (implementation of new instance follows)</see> with the specified ID to this collection.
		/// </summary>
		/// <param name="id">The <see cref="ObjectId">identifier</see> of the element to add.</param>
		/// <returns>An instance of <see cref="ModelApplicationView"/>.</returns>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">The collection is readonly.
		/// or
		/// Cannot create a new object because the collection is readonly.</exception>
        public ModelApplicationView Add(ObjectId id)
		{
            ModelApplicationView newitem = null;
			
			// A read-only collection, such as a filtered view, throws here. Nothing is created, so
			// no new object is left outside a collection.
			if (!this.IsReadOnly)
			{
                ModelApplicationView item = this.Repository.Factory.CreateModelApplicationView(id);
				
				if (item != null)
				{
					// An id that already maps to a valid object adds nothing, and Add then returns
					// null instead of the existing object.
					if (!item.IsValid)
					{
						item.InitNewObject();
						// IDModel must be set before the item is added, because the setter records
						// the parent change for the owning model.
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
            // Read-only views and collections waiting for a refresh ignore inserts, because a
            // refresh reloads the members anyway.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // Here the id slot holds an ObjectId, not a string as in CreateMember, so it is
                // cast directly.
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

                ModelApplicationView item = this.Repository.Factory.CreateModelApplicationView(id);

                if (item != null)
                {
                    // Skipping objects that are already valid keeps an echoed insert from adding
                    // the same member twice.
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
		/// Gets an instance of <see cref="ModelApplicationView"/> to get collection views of this collection.
		/// </summary>
		public ModelApplicationViewsViewFactory ViewFactory
		{
			get
			{
                // A new factory is created on every access; it holds only a reference to this
                // collection.
                return new ModelApplicationViewsViewFactory(this);
            }
        }

        /// <summary>
        ///     <see cref="ModelApplicationView"/> providing factory functions to get collection views of a <see cref="ModelApplicationViews"/>.
        /// </summary>
        public sealed class ModelApplicationViewsViewFactory : CollectionViewFactory<ModelApplicationViews, ModelApplicationView>
		{
            internal ModelApplicationViewsViewFactory(ModelApplicationViews collection) : base(collection)
			{
			}

            /// <summary>
            ///     Creates a read-only <see cref="ModelApplicationViews">collection view</see> filtered by the specified <see cref="SelectionFilter">filter</see>.
            /// </summary>   
            /// <param name="filter">The filter criteria.</param>
            /// <returns>An instance of <see cref="ModelApplicationViews"/> containing the filtered result.</returns>
            public ModelApplicationViews CreateFilteredView(SelectionFilter filter)
			{
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is a new, separate collection. Its members come from the source
                // collection's selection plus the filter's string form.
                ModelApplicationViews result = this.Collection.Repository.Factory.CreateModelApplicationViews(null, true);

				if (result != null)
				{
					result.Init(this.Collection);
					result.SelectionSettings.CustomFilters.Add(filter.ToString());
					// The view is marked read-only after it is configured, so Add and
					// OnObjectAdded both refuse to change it.
					result.IsReadOnly = true;
				}

				return result;
			}
		}	
		#endregion
	}	
}
