using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Content;
using ZalneZa.Common.Application;
using ZalneZa.Log;
using ZalneZa.Repository;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using ZalneZa.Service.Common;
using ZalneZa.Repository.Common.Metadata.Generated;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Svg;
using System.IO.Compression;
using System.ComponentModel.DataAnnotations;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the Reporting Folder User Permission object collection in the repository metadata model.
	/// </summary>
	public class ReportingFolderUserPermissions : DataCollectionBase<ReportingFolderUserPermission>
	{
		/// <summary>
		/// Returns null for an empty id; otherwise tries the cache visible to the repository user,
		/// then a one-object selection.
		/// </summary>
		internal static ReportingFolderUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ReportingFolderUserPermission dataObject;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out dataObject, checkTypeConsistency))
					return dataObject;
				var dataCollection = repository.Factory.CreateReportingFolderUserPermissions(null, true);
				if (dataCollection != null)
				{
					dataCollection.Init(id);
					return dataCollection.GetOnlyOne();
				}
			}
			return null;
		}
		
		protected internal ReportingFolderUserPermissions(DataObjectBase parent)
			: base(parent)
		{
		}
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingFolderUserPermission;
		}

		internal override ReportingFolderUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var obj = this.Repository.Factory.CreateReportingFolderUserPermission(id);
			// An instance that is already valid keeps its current data unless this is a full refresh;
			// a fresh one is always filled from this row.
			if (obj != null && (!obj.IsValid || loadingType == DataLoadingType.FullRefresh))
				obj.InitObjectData(data, loadingType);
			return obj;
		}

        #region Advanced operations

        /// <summary>
		/// Creates and adds a new Reporting Folder User Permission object to the collection.
		/// It is a special method which allows special new object creation.
		/// If the collection is in a read-only mode it throws an exception.
		/// Please read IsReadOnly procedure for details.
		/// </summary>
		/// <returns>the new Reporting Folder User Permission object</returns>
		public ReportingFolderUserPermission Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates and adds a new Reporting Folder User Permission object to the collection.
		/// It is a special method which allows special new object creation. 
		/// If the collection is in a read-only mode it throws an exception.
		/// Please read IsReadOnly procedure for details.
		/// </summary>
		/// <param name="id">a user defined Id, use ObjectId.NewId() for uniqueness</param>
		/// <returns>the new Reporting Folder User Permission object</returns>
		public ReportingFolderUserPermission Add(ObjectId id)
		{
			ReportingFolderUserPermission obj = null;
			if (!IsReadOnly)
			{
				var newObj = this.Repository.Factory.CreateReportingFolderUserPermission(id);
				if (newObj != null && !newObj.IsValid)
				{
					newObj.InitNewObject();
					// When the collection belongs to a folder, the new permission is linked to
					// that folder before it is added, so it passes the parent check straight away.
					if (this.ParentObject is ReportingFolder)
						newObj.ReportingFolder = (ReportingFolder)this.ParentObject;
					AddMemberToCollection(newObj, true);
					obj = newObj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return obj;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Skipped for views and during a pending refresh, which will load the object itself.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var obj = this.Repository.Factory.CreateReportingFolderUserPermission(id);
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}
        #endregion Advanced operations
		#region Advanced view

		 /// <summary>
		 /// Gets a view factory which can be used for creating filtered views based on selection settings
		 /// </summary>
		 /// <value>the view factory for this collection</value>
		 public ReportingFolderUserPermissionsViewFactory ViewFactory => new ReportingFolderUserPermissionsViewFactory(this);

		 	/// <summary>
		 	/// A view factory for the collection
		 	/// </summary>
		 public sealed class ReportingFolderUserPermissionsViewFactory : CollectionViewFactory<ReportingFolderUserPermissions, ReportingFolderUserPermission>
		 {
		 	internal ReportingFolderUserPermissionsViewFactory(ReportingFolderUserPermissions collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates the filtered view for this collection using advanced selection
			/// </summary>
			/// <param name="filter">a selection filter to be applied</param>
			/// <returns>the created collection as view which is immutable</returns>
			public ReportingFolderUserPermissions CreateFilteredView(SelectionFilter filter)
				{
					ArgumentValidator.IsNotNull(nameof(filter), filter);
					var dataCollection = Collection.Repository.Factory.CreateReportingFolderUserPermissions(null, true);
					if (dataCollection != null)
					{
						// The view copies the source settings, adds the filter and becomes
						// read-only.
						dataCollection.Init(Collection);
						dataCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
						dataCollection.IsReadOnly = true;
					}
					return dataCollection;
				}
			}
		#endregion Advanced view
		#region Bulk operations

		/// <summary>
		/// Creates a bulk object for the collection
		/// </summary>
		/// <returns>a bulk object that can be used for a multiple insertion</returns>
		public ReportingFolderUserPermissionBulk CreateBulk()
		{
			// The parent id is read lazily through the delegate, so it is taken when the bulk
			// runs, not when it is created.
			return new ReportingFolderUserPermissionBulk(1, () => this.ParentObject.Id);
		}

		/// <summary>
		/// Adds many objects to the collection at once
		/// </summary>
		/// <param name="bulk">a bulk object which contains all data for new objects to be created</param>
		public void AddMany(ReportingFolderUserPermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				// All rows are inserted in one bulk execution; only the rows returned that belong
				// to this collection become members.
				var dataBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var data = dataBulk.Execute(GetObjectType());
				// Rows from the bulk that fail BelongsToCollection, such as ones for another
				// folder, are inserted but not added here.
				CreateMembers(data.Where(BelongsToCollection), DataLoadingType.FullRefresh);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
		/// Creates bulk loading object
		/// </summary>
		/// <param name="loadingType">look on collection settings</param>
		/// <param name="returnType">look on return type settings</param>
		/// <returns>bulk loading object for a collection instance</returns>
		public IBulkGeneralLoad<ReportingFolderUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FullRefresh, DataReturnType returnType = DataReturnType.Full)
		{
			return new ReportingFolderUserPermissionsBulkLoadFactory(Bulk.BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates bulk loading object
		/// </summary>
		/// <param name="loadingType">look on collection settings</param>
		/// <param name="returnType">look on return type settings</param>
		/// <returns>bulk loading object for a collection instance</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FullRefresh, DataReturnType returnType = DataReturnType.Full)
		{
			return new ReportingFolderUserPermissionsBulkLoadFactory(Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Class that implements bulk loading for a collection
		/// </summary>
		private sealed class ReportingFolderUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingFolderUserPermissions>
		{
			private readonly ReportingFolderUserPermissions _collection;

			internal ReportingFolderUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingFolderUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingFolderUserPermission, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			/// <summary>
			/// Execute bulk loading
			/// </summary>
			public override void Load()
			{
				// Loads into this collection's own bulk access, with the final flag false, unlike
				// LoadToCollection.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingFolderUserPermission.PropertiesOwner, false);
			}


			/// <summary>
			/// Execute bulk loading to a new collection
			/// </summary>
			public ReportingFolderUserPermissions LoadToCollection()
			{
				// Fills a new, unparented collection instead of the source, which stays untouched.
				var destination = Repository.Factory.CreateReportingFolderUserPermissions(null, true);
				LoadBulkData(destination.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingFolderUserPermission.PropertiesOwner, true);
				return destination;
			}
		}
		#endregion Bulk operations
	}
}
