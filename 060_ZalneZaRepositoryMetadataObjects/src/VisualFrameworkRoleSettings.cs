using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of VisualFrameworkRoleSettings.
    /// </summary>
    public class VisualFrameworkRoleSettings : DataCollectionBase<VisualFrameworkRoleSetting>
    {
        /// <summary>
        /// Looks up a role setting by id: the user-visible cache first, then a single-id query.
        /// Returns null for a null or empty id, or when no collection is produced.
        /// </summary>
        internal static VisualFrameworkRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // Visibility is checked per user, so a cached object hidden from this user falls
                // through to a fresh query.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                VisualFrameworkRoleSetting itemInCache;
                if (repository.Cache.GetObjectIfVisible(user, id, out itemInCache, checkTypeConsistency))
                {
                    return itemInCache;
                }

                var collection = repository.Factory.CreateVisualFrameworkRoleSettings(null, true);

                if (collection != null)
                {
                    // Narrows a temporary collection to the one id and returns its only member.
                    collection.Init(id);

                    var result = collection.GetOnlyOne();

                    return result;
                }
            }

            return null;
        }

        #region Constructor & Cleanup

        /// <summary>
        /// Instantiates a new object of type <see cref="VisualFrameworkRoleSettings"/>.
        /// </summary>
        protected internal VisualFrameworkRoleSettings(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Overriden methods

        /// <summary>
		/// Returns <see cref="VisualFrameworkRoleSetting"/> object type.
		/// </summary>
		/// <returns>Object descriptor of the <see cref="VisualFrameworkRoleSetting"/> type.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.VisualFrameworkRoleSetting;
        }

		/// <summary>
		/// Creates a <see cref="VisualFrameworkRoleSetting"/> collection member object from an array of data and a loading type.
		/// </summary>
		/// <param name="data">Array with the member's data.</param>
		/// <param name="loadingType">Loading type of the member.</param>
		/// <returns>VisualFrameworkRoleSetting</returns>
        internal override VisualFrameworkRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the slot at the shared Id property index.
            var id = new ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());

            VisualFrameworkRoleSetting result = this.Repository.Factory.CreateVisualFrameworkRoleSetting(id);

            // Objects the factory returns already valid keep their current data.
            if (result != null && !result.IsValid)
            {
                result.InitObjectData(data, loadingType);
            }

            return result;
        }

        #endregion

        #region Add

        /// <summary>
        /// Adds a new member to the VisualFrameworkRoleSettings collection.
        /// </summary>
        /// <returns>VisualFrameworkRoleSetting</returns>
        public VisualFrameworkRoleSetting Add()
        {
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new member to the VisualFrameworkRoleSettings collection.
        /// </summary>
        /// <param name="id">Identifier of the VisualFrameworkRoleSetting to add.</param>
        /// <returns>VisualFrameworkRoleSetting</returns>
        public VisualFrameworkRoleSetting Add(ObjectId id)
        {
            VisualFrameworkRoleSetting result = null;

            // Adding to a read-only collection, such as a filtered view, throws.
            if (!this.IsReadOnly)
            {
                var member = this.Repository.Factory.CreateVisualFrameworkRoleSetting(id);

                // A null or already-valid factory result adds nothing and returns null.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();

                    // The owner's id becomes IDRole. This assumes the owning object is the role,
                    // and the setter also re-links the parent.
                    member.IDRole = this.ParentObject.Id;

                    AddMemberToCollection(member, true);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return result;
        }

		/// <summary>
		/// Handles when a new object is added to the repository.
		/// </summary>
		/// <param name="notification">Notification the change.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections pending a refresh skip insert notifications; the
            // refresh picks the new rows up.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // The id is cast directly from the notification data rather than parsed from a
                // string.
                var id = (ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];

                VisualFrameworkRoleSetting member = this.Repository.Factory.CreateVisualFrameworkRoleSetting(id);

                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);

                    AddMemberToCollection(member, true);
                }
            }
        }

        #endregion

		#region ViewFactory

		/// <summary>
		/// Object that helps in creation of the views of the <see cref="VisualFrameworkRoleSettings"/> collection.
		/// </summary>
		public VisualFrameworkRoleSettingsViewFactory ViewFactory
		{
			get
			{
				// A new factory is built on every access.
				return new VisualFrameworkRoleSettingsViewFactory(this);
			}
		}

		/// <summary>
		/// Class that helps in creating the views of the <see cref="VisualFrameworkRoleSettings"/> collection.
		/// </summary>
		public sealed class VisualFrameworkRoleSettingsViewFactory : CollectionViewFactory<VisualFrameworkRoleSettings, VisualFrameworkRoleSetting>
		{
			internal VisualFrameworkRoleSettingsViewFactory(VisualFrameworkRoleSettings collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates a view with a custom filter applied to it.
			/// </summary>
			/// <param name="filter">Custom filter to apply to the view.</param>
			/// <returns>View with filter applied to it.</returns>
			/// <exception cref="ArgumentNullException"><paramref name="filter"/> is null.</exception>
			public VisualFrameworkRoleSettings CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				VisualFrameworkRoleSettings resultView = this.Collection.Repository.Factory.CreateVisualFrameworkRoleSettings(null, true);

				if (resultView != null)
				{
					// The view copies the source collection, adds the filter as a string, and
					// becomes read-only, so Add and AddMany on it will throw.
					resultView.Init(this.Collection);
					resultView.SelectionSettings.CustomFilters.Add(filter.ToString());
					resultView.IsReadOnly = true;
				}

				return resultView;
			}
		}
		#endregion

        #region Bulk Insert VisualFrameworkRoleSetting

        /// <summary>
        /// Returns a bulk generator for new VisualFrameworkRoleSettings objects.
        /// </summary>
        public VisualFrameworkRoleSettingBulk CreateBulk()
        {
			// The parent id is read lazily through the delegate, so it is taken when the bulk uses
			// it.
			return new VisualFrameworkRoleSettingBulk(1, () => this.ParentObject.Id);
        }

        /// <summary>
        /// Adds all the VisualFrameworkRoleSettings from a bulk to the VisualFrameworkRoleSettings collection.
        /// </summary>
        /// <param name="bulk">Bulk with VisualFrameworkRoleSettings to add.</param>
        public void AddMany(VisualFrameworkRoleSettingBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> bulkResult = generalBulk.Execute(this.GetObjectType());

                // Only rows that pass BelongsToCollection are turned into members of this
                // collection.
                this.CreateMembers(bulkResult.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }
        #endregion

        #region Bulk Loads

        #region BulkLoadFactory Implementation

        private sealed class VisualFrameworkRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkRoleSettings>
        {
            private readonly VisualFrameworkRoleSettings _collection;

            internal VisualFrameworkRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkRoleSetting, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            public override void Load()
            {
                // The false flag loads into the owning collection; LoadToCollection passes true
                // for its new collection.
                base.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRoleSetting.PropertiesOwner, false);
            }

            public VisualFrameworkRoleSettings LoadToCollection()
            {
                // The fresh collection receives the results, but the selection settings still come
                // from the source collection.
                var resultCollection = this.Repository.Factory.CreateVisualFrameworkRoleSettings(null, true);

                base.LoadBulkData(resultCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRoleSetting.PropertiesOwner, true);

                return resultCollection;
            }
        }

        #endregion

        #region Create Bulk Factory method
        /// <summary>
        /// Returns a new bulk load where VisualFrameworkRoleSettings are directly loaded into the parent collection.
        /// </summary>
        /// <param name="loadingType">Determines if properties are loaded all at once or selectively.</param>
        /// <param name="returnType">Determines if middle objects should be retrieved or not.</param>
        public IBulkGeneralLoad<VisualFrameworkRoleSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Single)
        {
            // General mode loads straight into this collection.
            return new VisualFrameworkRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
		/// Returns a new bulk load where VisualFrameworkRoleSettings must be loaded to a helper collection with one of the methods made available by the bulk load.
		/// </summary>
		/// <param name="loadingType">Determines if properties are loaded all at once or selectively.</param>
		/// <param name="returnType">Determines if middle objects should be retrieved or not.</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Single)
		{
			// ForLoading mode gives back only IBulkCollectionLoad, so results must be loaded into
			// a helper collection.
			return new VisualFrameworkRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		#endregion
        #endregion
    }
}
