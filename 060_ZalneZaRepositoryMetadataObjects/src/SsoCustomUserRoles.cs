using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Security;

using ZalneZa.Log;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;


using MSize = System.Drawing.Size;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection of history objects for SsoCustomUserRole object
	/// </summary>
	public class SsoCustomUserRoleHistories : HistoryCollectionBase<SsoCustomUserRoleHistory>
	{
		/// <summary>
		/// CreateHistory method.
		/// </summary>
		/// <returns> New history instance of SsoCustomUserRole.</returns>
		protected override SsoCustomUserRoleHistory CreateHistory()
		{
			// Each history entry is created against the same parent object as this collection.
			return Repository.Factory.CreateSsoCustomUserRoleHistory(Repository, this.Parent);
		}
	}

	/// <summary>
	/// SsoCustomUserRoleHistory collection member
	/// </summary>
	public class SsoCustomUserRoleHistory : HistoryBase
	{
		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoCustomUserRoleHistory" /> class.
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		internal SsoCustomUserRoleHistory(DataObjectBase parent) : base(parent)
		{ }
		#endregion

        /// <summary>
        /// Every history getter calls OnAccess before reading the raw values.
        /// </summary>
        public ObjectId IDCombAuthObj { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoCustomUserRole.Properties.IDCombAuthObj); } }
        /// <summary>
        /// The history type reads the SsoCustomUserRole descriptor's properties, so values match
        /// those of the live object.
        /// </summary>
        public ObjectId IDRole { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoCustomUserRole.Properties.IDRole); } }
    }

	/// <summary>
	/// Collection for SsoCustomUserRole In this table specifies the relationship between an SSO Custom User and a Role. Each row associates one SsoCustomUser with one SsoRole. Each SsoCustomUser may be associated with many rows in this table. Each Role is associated with many rows in this table.
	/// </summary>
	public class SsoCustomUserRoles : DataCollectionBase<SsoCustomUserRole>
	{
		#region static methods
		/// <summary>
		/// Returns the role link for the given id, trying the repository cache first and querying
		/// only on a cache miss. A null or empty id yields null.
		/// </summary>
		internal static SsoCustomUserRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				SsoCustomUserRole dataObject;
				// Cache visibility is checked against the repository user for this registration;
				// an invisible cached object falls through to a fresh selection.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible<SsoCustomUserRole>(user, id, out dataObject, checkTypeConsistency))
				{
					return dataObject;
				}

				// Created without a parent and with the all-data flag, so the selection rests only
				// on the id passed to Init.
				SsoCustomUserRoles collection = repository.Factory.CreateSsoCustomUserRoles(null, true);
				if (collection != null)
				{
					collection.Init(id);
					// GetOnlyOne expects a single match for the id; a null factory result returns
					// null instead.
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoCustomUserRoles" /> class.
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		protected internal SsoCustomUserRoles(DataObjectBase parent) : base(parent)
		{
		}
		#endregion

		#region abstract methods
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.SsoCustomUserRole;
		}
		#endregion

		#region factory creation methods

		/// <summary>
		/// Builds a member from a raw row, reading the id from the id property column as a string.
		/// </summary>
		internal override SsoCustomUserRole CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			SsoCustomUserRole dataObject = Repository.Factory.CreateSsoCustomUserRole(id);
			// Only a not-yet-valid instance is filled, so an object the factory already holds
			// keeps its data.
			if (dataObject != null && !dataObject.IsValid)
			{
				dataObject.InitObjectData(data, loadingType);
			}
			return dataObject;
		}
		#endregion

		#region static factory methods
		/// <summary>
		/// Factory method to add new SsoCustomUserRole object to the collection.
		/// </summary>
		/// <returns> The new SsoCustomUserRole object </returns>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design")]
		public SsoCustomUserRole Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Factory method to add new SsoCustomUserRole object with specified identifier to the collection.
		/// </summary>
		/// <param name="id"> The identifier of the SsoCustomUserRole object to create.</param>
		/// <returns> The new SsoCustomUserRole object </returns>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design")]
		public SsoCustomUserRole Add(ObjectId id)
		{
			// Stays null when the factory gives back null or an already valid object.
			SsoCustomUserRole dataObject = null;

            if (!this.IsReadOnly)
            {
			    SsoCustomUserRole newObject = Repository.Factory.CreateSsoCustomUserRole(id);
			    if (newObject != null && !newObject.IsValid)
			    {
				    newObject.InitNewObject();
				    // The parent decides which side of the link is preset: a custom user parent
				    // sets SsoCustomUser, a role parent sets SsoRole. Any other parent leaves both
				    // for the caller to set.
				    if(ParentObject is SsoCustomUser)
				    {
					    newObject.SsoCustomUser = (SsoCustomUser)ParentObject;
				    }

				    if(ParentObject is SsoRole)
				    {
					    newObject.SsoRole = (SsoRole)ParentObject;
				    }
				    AddMemberToCollection(newObject, true);
				    dataObject = newObject;
			    }
            }
            else
            {
                // Read-only views reject Add with an exception.
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
			return dataObject;
		}
		#endregion

		#region notification methods
		/// <summary>
		/// SsoCustomUserRole inserted notification. If collection is loaded, insert a new member in the collection as last one.
		/// </summary>
		/// <param name="notification">The object insert notification</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null check is done in Repository.ChiildInserted")]
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
            // Inserts are skipped on read-only views and while a refresh is pending, which avoids
            // duplicate members after a reload.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
			    // The id is cast directly, so the notification must carry an ObjectId at the id
			    // index.
			    ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                SsoCustomUserRole dataObject = this.Repository.Factory.CreateSsoCustomUserRole(id);
			    if (dataObject != null && !dataObject.IsValid)
			    {
				    dataObject.InitObjectData(notification);
				    AddMemberToCollection(dataObject, true);
			    }
            }
		}
		#endregion

		#region children factory
		/// <summary>
		/// Gets the view factory of the collection.
		/// </summary>
		public SsoCustomUserRolesViewFactory ViewFactory
		{
			get { return new SsoCustomUserRolesViewFactory(this); }
		}

		#region SsoCustomUserRolesViewFactory

		/// <summary>
		/// Factory of collection SsoCustomUserRoles
		/// </summary>
		public sealed class SsoCustomUserRolesViewFactory : CollectionViewFactory<SsoCustomUserRoles, SsoCustomUserRole>
		{
			internal SsoCustomUserRolesViewFactory(SsoCustomUserRoles collection) : base(collection)
			{ }

			/// <summary>
            /// Create a new filtered SsoCustomUserRoles collection
			/// </summary>
            /// <returns> New filtered SsoCustomUserRoles collection </returns>
            public SsoCustomUserRoles CreateFilteredView(SelectionFilter filter)
			{
                // A null filter throws before any collection is built.
                ArgumentValidator.IsNotNull("filter", filter);

                // create new SsoCustomUserRoles collection from this collection
                SsoCustomUserRoles newCollection = Collection.Repository.Factory.CreateSsoCustomUserRoles(null, true);
                if(newCollection != null)
				{
                    // init collection
                    newCollection.Init(Collection);

                    // copy specified filter
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    // set readonly
                    newCollection.IsReadOnly = true;
                }
                // The returned view is read only, so adding to it throws; it may be null if the
                // factory returns null.
                return newCollection;
			}

		}
		#endregion
		#endregion

		#region bulk factory
        #region bulk creating collections

        /// <summary>
        /// Factory method to create new empty bulk object for SsoCustomUserRole objects creation.
        /// </summary>
        /// <returns> New empty bulk object. </returns>
        public SsoCustomUserRoleBulk CreateBulk()
        {
            // The -1 and null passed here mark the bulk as new and empty.
            return new SsoCustomUserRoleBulk(-1, null);
        }

        /// <summary>
        /// Add many SsoCustomUserRole objects to the collection.
        /// </summary>
        /// <param name="bulk"> The SsoCustomUserRole bulk object with description of new objects. </param>
        /// <exception cref="CollectionIsReadOnlyException">Thrown when the <see cref="DataCollectionBase&lt;T&gt;.IsReadOnly" /> property is set to true.</exception>
        public void AddMany(SsoCustomUserRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> notifications = generalBulk.Execute(GetObjectType());
                // Executed rows are filtered with BelongsToCollection, so rows for other parents
                // never become members here.
                CreateMembers(notifications.Where(this.BelongsToCollection), DataLoadingType.ObjectData);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        #endregion

        #region bulk loading
		/// <summary>
		/// Create a general bulk object to load a collection of SsoCustomUserRole objects.
		/// </summary>
		/// <param name="loadingType">The loading type</param>
		/// <param name="returnType">The desired return type (XML or JSON).</param>
		/// <returns>An object to load collection data using fluent pattern.</returns>
		public IBulkGeneralLoad<SsoCustomUserRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.ObjectData, DataReturnType returnType = DataReturnType.Xml)
		{
			return new SsoCustomUserRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}


		/// <summary>
		/// Create a bulk object to load a collection of SsoCustomUserRole objects from collection members.
		/// The newly created objects will be added to the current collection and the new objects data will be loaded in bulk.
		/// </summary>
		/// <param name="loadingType">The loading type</param>
		/// <param name="returnType">The desired return type (XML or JSON).</param>
		/// <returns>An object to load collection data using fluent pattern.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.ObjectData, DataReturnType returnType = DataReturnType.Xml)
		{
			return new SsoCustomUserRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		private sealed class SsoCustomUserRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomUserRoles>, IBulkGeneralLoad
		{
			private readonly SsoCustomUserRoles _collection;

			internal SsoCustomUserRolesBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomUserRoles collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoCustomUserRole, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
                // The false flag is used when loading into the existing collection;
                // LoadToCollection passes true for a new one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUserRole.PropertiesOwner, false);
			}

			public SsoCustomUserRoles LoadToCollection()
			{
				SsoCustomUserRoles collection = Repository.Factory.CreateSsoCustomUserRoles(null, /*allData*/true);
				// The true flag is used when filling the new collection this method creates.
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUserRole.PropertiesOwner, true);
				return collection;
			}
		}
		#endregion
		#endregion
	}
}
