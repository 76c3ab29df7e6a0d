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
    /// <para>A collection containing ModelRegisterredRolePermission content.</para>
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
    /// <seealso cref="ModelRegisterredRolePermissionsViewFactory"/>
    public class ModelRegisterredRolePermissions : DataCollectionBase<ModelRegisterredRolePermission>
    {
        /// <summary>
        /// Returns null for a null or empty id. A cached visible object is used first, and a select
        /// runs only on a cache miss.
        /// </summary>
        internal static ModelRegisterredRolePermission GetOrSelect(Repository repository, 
            ObjectId id, bool checkTypeConsistency = true)
        {
		    if (!ObjectId.IsNullOrEmpty(id))
            {
				ModelRegisterredRolePermission item;
                // Visibility is judged for the repository user of this registration.
                UserDescriptor user = 
                    RepositoryLibraryUserContext.GetRepositoryUser(
                        repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelRegisterredRolePermission>(
                    user, id, out item, checkTypeConsistency))
					return item;
                ModelRegisterredRolePermissions items = repository.Factory.CreateModelRegisterredRolePermissions(null, true);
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
        /// <para>Initializes a new instance of <see cref="ModelRegisterredRolePermissions" />.</para>
        /// <para>Use this constructor to create new collections (such as
        /// in a SelectionSettings or a MemoryFilter).</para>
        /// <note>If you plan on populating this collection, please consider
        /// using the default (empty) constructor instead of this one.</note>
        /// </summary>
        protected internal ModelRegisterredRolePermissions(DataObjectBase parent) : base(parent)
        {
		}

        internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelRegisterredRolePermission.ObjectType; } }

        internal override ModelRegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
			// The identifier is rebuilt from the string form of the row's Id column.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelRegisterredRolePermission obj = Repository.Factory.CreateModelRegisterredRolePermission(id);
            // Objects that are already valid are not reinitialized, so their loaded state is kept.
            if (obj != null && !obj.IsValid)
                obj.InitObjectData(data, loadingType);
            return obj;
        }

        #region Object manipulation
		/// <summary>
		/// <para>Adds a new object ModelRegisterredRolePermission.</para>
		/// </summary>
        /// <remarks>
        /// <para>The new object is added after this method is complete.</para>
        /// <para>This method may not be executed in a read-only collection.</para>
        /// </remarks>
        /// <returns>The newly created object.</returns>
        public ModelRegisterredRolePermission Add()
        {
            return Add(ObjectId.NewId());
        }

		/// <summary>
		/// <para>Adds a an object ModelRegisterredRolePermission with a specified ID.</para>
		/// </summary>
        /// <remarks>
		/// <para>The new object is added after this method is complete.</para>
        /// <para>This method may not be executed in a read-only collection.</para>
        /// </remarks>
        /// <returns>The newly created object.</returns>
        public ModelRegisterredRolePermission Add(ObjectId id)
        {
            ModelRegisterredRolePermission newItem = null;
            if (!IsReadOnly)
            {
                ModelRegisterredRolePermission item = Repository.Factory.CreateModelRegisterredRolePermission(id);
                // When the id already maps to a valid object, nothing is added and null is
                // returned.
                if (item != null && !item.IsValid)
                {
                    item.InitNewObject();
                    // The parent is set automatically only when the collection belongs to a
                    // ModelRolePermission.
                    if (ParentObject is ModelRolePermission)
                        item.ModelRolePermission = (ModelRolePermission)ParentObject;
                    AddMemberToCollection(item, true);
					newItem = item;
                }
            }
            else
            {
                // Read-only collections and views throw instead of adding.
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return newItem;
        }
        
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored for read-only collections and while a refresh is pending.
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                ObjectId id = (ObjectId)(notification.Data[DataObjectBase.IdProperty.Index]);

                ModelRegisterredRolePermission item = Repository.Factory.CreateModelRegisterredRolePermission(id);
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
		public ModelRegisterredRolePermissionsViewFactory ViewFactory
		{
			get { return new ModelRegisterredRolePermissionsViewFactory(this); }
		}

		/// <summary>
		/// <para>Factory class which exposes operations for creating views of a
		/// ModelRegisterredRolePermissions collection.</para>
		/// </summary>
		public sealed class ModelRegisterredRolePermissionsViewFactory : 
				CollectionViewFactory<ModelRegisterredRolePermissions, ModelRegisterredRolePermission>
		{
            internal ModelRegisterredRolePermissionsViewFactory(ModelRegisterredRolePermissions collection) : base(collection)
            {
            }
			/// <summary>
			/// <para>Returns a new ModelRegisterredRolePermissionsView.
			/// Created views are memory-limited to the content of
			/// the collection.</para>
			/// </summary>
			/// <returns>A new ModelRegisterredRolePermissionsView</returns>
			public ModelRegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				// The filtered set starts without a parent and is then initialized from the source
				// collection, which limits it to that content.
				ModelRegisterredRolePermissions filteredSet = Collection.Repository.Factory.CreateModelRegisterredRolePermissions(null, true);
                if (filteredSet != null) 
                {
                    filteredSet.Init(Collection);
                    filteredSet.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so Add throws and inserted notifications are skipped.
                    filteredSet.IsReadOnly = true;
                }
				return filteredSet;
			}
		}
		#endregion
    }
}
