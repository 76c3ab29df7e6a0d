using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of AuthorizationSettingValues objects.
    /// </summary>
    public class AuthorizationSettingValues : DataCollectionBase<AuthorizationSettingValue>
    {
        /// <summary>
        /// Gets the object of the specified type from the server, or from the cache, if available.
        /// </summary>
        /// <param name="repository">The repository instance used to get the object.</param>
        /// <param name="id">The id of the object to retrieve.</param>
        /// <param name="checkTypeConsistency">If set to <c>true</c> check if the returned object is of the same type. If not an exception is thrown.
        /// Default value is <c>true</c>.</param>
        /// <returns>Specified object.</returns>
        internal static AuthorizationSettingValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // Null or empty ids skip both the cache and the server, and the method returns null.
            if (ObjectId.IsNullOrEmpty(id) == false)
            {
                AuthorizationSettingValue result = null;
                // The cache is queried for the user tied to this repository registration, so
                // objects hidden from that user are fetched again.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }
                else
                {
                    // If a factory override returns null, the lookup returns null.
                    AuthorizationSettingValues objects = repository.Factory.CreateAuthorizationSettingValues(null, true);
                    if (objects != null)
                    {
                        objects.Init(id);
                        return objects.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationSettingValues"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal AuthorizationSettingValues(DataObjectBase parent) : base(parent)
        {
        }

        #region methods

        internal override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return Common.Metadata.ObjectDescriptors.AuthorizationSettingValue;
        }

        internal override AuthorizationSettingValue CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the column at the id property index.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AuthorizationSettingValue member = this.Repository.Factory.CreateAuthorizationSettingValue(id);
            // Row data is applied only when the factory returns an instance that is not yet valid.
            if (member != null && member.IsValid == false)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Adds a new AuthorizationSettingValue to the collection.
        /// </summary>
        /// <returns>AuthorizationSettingValue if successfully added. Otherwise NULL.</returns>
        public AuthorizationSettingValue Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new AuthorizationSettingValue to the collection.
        /// </summary>
        /// <param name="id">ObjectId to assign.</param>
        /// <returns>AuthorizationSettingValue if successfully added. Otherwise NULL.</returns>
        public AuthorizationSettingValue Add(ObjectId id)
        {
            AuthorizationSettingValue result = null;
            // Read-only collections throw here instead of returning null.
            if (IsReadOnly == false)
            {
                var member = this.Repository.Factory.CreateAuthorizationSettingValue(id);
                // A null or already valid instance from the factory means nothing is added and
                // null is returned.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    this.AddMemberToCollection(member, true); //this will also initialize the collection it is not initialized
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are skipped for read-only views and while a refresh is pending.
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                AuthorizationSettingValue member = this.Repository.Factory.CreateAuthorizationSettingValue(id);
                if (member != null && member.IsValid == false)
                {
                    member.InitObjectData(notification);
                    this.AddMemberToCollection(member, true); //this will also initialize the collection it is not initialized
                }
            }
        }


        #endregion


		/// <summary>
		/// Gets the view factory for generating AuthorizationSettingValues views.
		/// </summary>
		public AuthorizationSettingValuesViewFactory ViewFactory
		{
			get
			{
				return new AuthorizationSettingValuesViewFactory(this);
			}
		}

		/// <summary>
		/// View factory class for AuthorizationSettingValues.
		/// </summary>
		public sealed class AuthorizationSettingValuesViewFactory : CollectionViewFactory<AuthorizationSettingValues, AuthorizationSettingValue>
		{
			internal AuthorizationSettingValuesViewFactory(AuthorizationSettingValues collection)
				:base(collection)
			{ }

			/// <summary>
			/// Creates the filtered view.
			/// </summary>
			/// <param name="filter">The filter to be applied.</param>
			/// <returns>Filtered AuthorizationSettingValues view.</returns>
			/// <exception cref="System.ArgumentNullException">The specified selection filter is null.</exception>
			public AuthorizationSettingValues CreateFilteredView ( SelectionFilter filter )
			{
				// A null filter throws before any view collection is created.
				ArgumentValidator.IsNotNull("filter", filter, null);
				AuthorizationSettingValues collection = Collection.Repository.Factory.CreateAuthorizationSettingValues(null, true);
				if (collection != null)
				{
					// The view starts from this collection's initialization, and the custom filter
					// is added on top of it.
					collection.Init ( Collection );
					collection.SelectionSettings.CustomFilters.Add ( filter.ToString() );
					// Marking the view read-only makes later Add and AddMany calls on it throw.
					collection.IsReadOnly = true;
				}
				return collection;
			}
		}



		#region Bulk methods

		/// <summary>
		/// Creates a new AuthorizationSettingValueBulk instance.
		/// </summary>
		/// <returns>AuthorizationSettingValueBulk instance.</returns>
        public AuthorizationSettingValueBulk CreateBulk()
        {
            // The bulk is created standalone, with -1 and null for its owner arguments.
            return new AuthorizationSettingValueBulk(-1, null);
        }

		/// <summary>
		/// Creates new AuthorizationSettingValue objects from the specified bulk.
		/// </summary>
		/// <param name="bulk">Bulk with new AuthorizationSettingValue data.</param>
        public void AddMany(AuthorizationSettingValueBulk bulk)
        {
            if (!IsReadOnly)
            {
                List<ArrayList> newData = this.Repository.BulkFactory.FromBulkCollection(bulk).Execute(GetObjectType());
                // Rows are inserted on the server before they become members; rows failing
                // BelongsToCollection stay inserted but are not added here.
                CreateMembers(newData.Where(BelongsToCollection), 0); //data are newly inserted and they can be created as new since they are inserted
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }




		#endregion




		#region Load Bulk methods




        /// <summary>
        /// Creates bulk load instance for general bulk loads. Returned data is not saved to collection.
        /// </summary>
        /// <returns>Bulk load instance.</returns>
        public IBulkGeneralLoad<AuthorizationSettingValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ObjectIds)
        {
            // A general load does not save the returned data to this collection.
            return new AuthorizationSettingValuesBulkLoadFactory ( BulkLoadType.General, this, loadingType, returnType );
        }




		#endregion





        #region Load Bulk for collection load methods

        /// <summary>
        /// Creates bulk load instance for collection loading.
        /// Object instances are created and inserted into collection before the method ends.        
        /// </summary>
        /// <returns>Bulk load instance.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ObjectIds)
        {
            return new AuthorizationSettingValuesBulkLoadFactory ( BulkLoadType.ForLoading, this, loadingType, returnType );
        }

        #endregion


		private sealed class AuthorizationSettingValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AuthorizationSettingValues>
		{
			private readonly AuthorizationSettingValues _collection;

			internal AuthorizationSettingValuesBulkLoadFactory ( BulkLoadType bulkLoadType, AuthorizationSettingValues collection, DataLoadingType loadingType, DataReturnType returnType)
				:base(bulkLoadType, collection.Repository, Common.Metadata.ObjectDescriptors.AuthorizationSettingValue, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Loads into this collection's bulk-loading access with the flag false;
				// LoadToCollection uses true.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationSettingValue.PropertiesOwner, false);
			}

			public AuthorizationSettingValues LoadToCollection()
			{
				// The result goes into a new factory-built collection, leaving the source
				// collection unchanged.
				AuthorizationSettingValues collection = this.Repository.Factory.CreateAuthorizationSettingValues(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationSettingValue.PropertiesOwner, true);
				return collection;
			}

		}





    }
}
