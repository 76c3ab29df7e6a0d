using System;
using System.Collections;
using System.ServiceModel;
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
    /// <para>A collection containing ModelPreferredRole content.</para>
    /// </summary>
    /// <remarks>
    /// <para>The Count property returns the total amount of objects in the collection.</para>
    /// <para>The objects in the collection can be iterated through just like any standard
    /// <see cref="Array" />.</para>
    /// <para>The collection can be specified with SelectionSettings for additional filtering
    /// and options (see <see cref="CommonSelectionSettingsBase" />).</para>
    /// <para>The collection can be limited to local objects through a MemoryFilter (see
    /// <see cref="MemoryFilter" />).</para>
    /// </remarks>
    /// <seealso cref="ModelPreferredRolesViewFactory"/>
    public class ModelPreferredRoles : DataCollectionBase<ModelPreferredRole>
    {
        /// <summary>
        /// Returns null for a null or empty id and never queries in that case. A cached visible
        /// object is preferred over a database select.
        /// </summary>
        internal static ModelPreferredRole GetOrSelect(Repository repository, 
            ObjectId id, bool checkTypeConsistency = true)
        {
		    if (!ObjectId.IsNullOrEmpty(id))
            {
				ModelPreferredRole item;
                // Visibility is checked for the repository user of this registration, not for the
                // caller's own identity.
                UserDescriptor user = 
                    RepositoryLibraryUserContext.GetRepositoryUser(
                        repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelPreferredRole>(
                    user, id, out item, checkTypeConsistency))
					return item;
                // The temporary collection has no parent. GetOnlyOne reads the single row selected
                // by id.
                ModelPreferredRoles items = repository.Factory.CreateModelPreferredRoles(null, true);
                if (items != null)
                {
                    items.Init(id);
                    return items.GetOnlyOne();
                }
            }
			return null;
        }
        #region Basic members
		
        /// <summary>
        /// <para>Initializes a new instance of <see cref="ModelPreferredRoles" />.</para>
        /// <para>Use this constructor to create new collections (such as
        /// in a SelectionSettings or a MemoryFilter).</para>
        /// <note>If you plan on populating this collection, please consider
        /// using the default (empty) constructor instead of this one.</note>
        /// </summary>
        protected internal ModelPreferredRoles(DataObjectBase parent) : base(parent)
        {
		}

        internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelPreferredRole.ObjectType; } }

        internal override ModelPreferredRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
			// The identifier is taken from the row at the shared Id index and rebuilt from its
			// string form.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelPreferredRole obj = Repository.Factory.CreateModelPreferredRole(id);
            // Factory objects that are already valid are returned as they are, so loaded state is
            // not overwritten by a reload.
            if (obj != null && !obj.IsValid)
                obj.InitObjectData(data, loadingType);
            return obj;
        }

        #region Object manipulation
		/// <summary>
		/// <para>Adds a new object ModelPreferredRole.</para>
		/// </summary>
        /// <remarks>
        /// <para>The new object is added after this method is complete.</para>
        /// <para>This method may not be executed in a read-only collection.</para>
        /// </remarks>
        /// <returns>The newly created object.</returns>
        public ModelPreferredRole Add()
        {
            // Each parameterless Add call uses a new identifier from ObjectId.NewId.
            return Add(ObjectId.NewId());
        }

		/// <summary>
		/// <para>Adds a an object ModelPreferredRole with a specified ID.</para>
		/// </summary>
        /// <remarks>
		/// <para>The new object is added after this method is complete.</para>
        /// <para>This method may not be executed in a read-only collection.</para>
        /// </remarks>
        /// <returns>The newly created object.</returns>
        public ModelPreferredRole Add(ObjectId id)
        {
            ModelPreferredRole newItem = null;
            if (!IsReadOnly)
            {
                ModelPreferredRole item = Repository.Factory.CreateModelPreferredRole(id);
                // When the factory returns an already valid object for this id, nothing is added
                // and the method returns null.
                if (item != null && !item.IsValid)
                {
                    item.InitNewObject();
                    // The parent link is set only when the collection belongs to a Model. For any
                    // other parent, the caller must set Model.
                    if (ParentObject is Model)
                        item.Model = (Model)ParentObject;
                    AddMemberToCollection(item, true);
					newItem = item;
                }
            }
            else
            {
                // Read-only collections, including filtered views, reject Add with an exception
                // instead of returning null.
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return newItem;
        }
        
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are skipped for read-only collections and while a refresh is pending; the
            // refresh reloads those rows anyway.
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                // The id is cast from the notification data as it is, without being parsed from a
                // string the way CreateMember does.
                ObjectId id = (ObjectId)(notification.Data[DataObjectBase.IdProperty.Index]);

                ModelPreferredRole item = Repository.Factory.CreateModelPreferredRole(id);
                if (item != null && !item.IsValid)
                {
                    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }
        }
        #endregion
        #endregion

		#region View factory
		/// <summary>
		/// <para>Returns a view factory for this collection. This object may only create
		/// views limited by the current collection.</para>
		/// </summary>
		/// <value>A view factory</value>
		public ModelPreferredRolesViewFactory ViewFactory
		{
			// A new factory is returned on every read, bound to this collection.
			get { return new ModelPreferredRolesViewFactory(this); }
		}

		/// <summary>
		/// <para>Factory class which exposes operations for creating views of a
		/// ModelPreferredRoles collection.</para>
		/// </summary>
		public sealed class ModelPreferredRolesViewFactory : 
				CollectionViewFactory<ModelPreferredRoles, ModelPreferredRole>
		{
            internal ModelPreferredRolesViewFactory(ModelPreferredRoles collection) : base(collection)
            {
            }
			/// <summary>
			/// <para>Returns a new ModelPreferredRolesView.
			/// Created views are memory-limited to the content of
			/// the collection.</para>
			/// </summary>
			/// <returns>A new ModelPreferredRolesView</returns>
			public ModelPreferredRoles CreateFilteredView(SelectionFilter filter)
			{
				// A null filter throws here, before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);

				ModelPreferredRoles filteredSet = Collection.Repository.Factory.CreateModelPreferredRoles(null, true);
                if (filteredSet != null) 
                {
                    // The view is initialized from the source collection, so its content is
                    // limited to that collection.
                    filteredSet.Init(Collection);
                    filteredSet.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are made read-only, so Add throws on them and inserted notifications
                    // are ignored.
                    filteredSet.IsReadOnly = true;
                }
				return filteredSet;
			}
		}
		#endregion
    }
}
