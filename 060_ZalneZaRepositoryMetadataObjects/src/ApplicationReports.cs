/*
 * Manages the collection of ApplicationReport objects that belong to a parent data object, whose
 * Id is written into each new member's IDApplicationBookingStore. Members arrive by three routes:
 * raw property rows passed to CreateMember, new objects made by Add, and insert notifications
 * handled by OnObjectAdded. Each route asks the repository factory for an instance by id,
 * initialises it only while IsValid is false, and for Add and notifications hands it to
 * AddMemberToCollection. GetOrSelect is a static lookup that tries the repository cache before
 * building a temporary collection around one id. The nested view and bulk-load factories build
 * filtered read-only copies and bulk loads from this collection's selection settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ApplicationReports : DataCollectionBase<ApplicationReport> 
	{
	
		#region helper static methods
	
		/// <summary>
		/// Returns null for a null or empty id. Otherwise it asks the cache for the object as seen
		/// by the repository's own library user, passing checkTypeConsistency through. On a miss it
		/// creates a parentless collection (factory arguments null, true), initialises it with the
		/// id and returns whatever GetOnlyOne gives. If the factory returns no collection, the
		/// method falls through to null.
		/// </summary>
		internal static ApplicationReport GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if(!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationReport member;
				UserDescriptor repositoryLibraryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if(repository.Cache.GetObjectIfVisible(repositoryLibraryUser, id, out member, checkTypeConsistency))
				{
					return member;
				}
				
				ApplicationReports applicationReports = repository.Factory.CreateApplicationReports(null, true);
				if(applicationReports != null)
				{
					applicationReports.Init(id);
					return applicationReports.GetOnlyOne();
				}
			}
			
			return null;
		}

		#endregion
		
		#region construction
		protected internal ApplicationReports( DataObjectBase parent ) : base(parent) {}
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationReport;
		}
		#endregion
		
		#region creation of members and checks
		
		/// <summary>
		/// The row is indexed by property descriptors, so the Id column is read at IdProperty.Index
		/// and parsed from its string form. An instance the factory returns as already valid is
		/// returned without being reinitialised from this row.
		/// </summary>
		internal override ApplicationReport CreateMember( ArrayList data, DataLoadingType loadingType )
		{
			ObjectId objId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ApplicationReport object2 = this.Repository.Factory.CreateApplicationReport(objId);
			if(object2 != null && !object2.IsValid)
			{
				object2.InitObjectData(data, loadingType);
			}
			return object2;
		}
		#endregion
		
		#region adding new members
		
		public ApplicationReport Add()
		{
			return Add(ObjectId.NewId());
		}
		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null when the
		/// factory gives no instance or one that is already valid. Only a fresh instance gets
		/// default values, the parent's Id as IDApplicationBookingStore, and a place in the
		/// collection.
		/// </summary>
		public ApplicationReport Add( ObjectId id )
		{
			ApplicationReport member = null;
			if(!IsReadOnly)
			{
				ApplicationReport applicationReport = this.Repository.Factory.CreateApplicationReport(id);
				if(applicationReport != null && !applicationReport.IsValid)
				{
					applicationReport.InitNewObject();
					applicationReport.IDApplicationBookingStore = ParentObject.Id;
					AddMemberToCollection(applicationReport, true);
					member = applicationReport;
				}
			} else {
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return member;
		}
		
		/// <summary>
		/// Unlike Add, a read-only collection leaves the notification unhandled without throwing,
		/// and so does one with a refresh requested. Here the Id slot is cast straight to ObjectId,
		/// whereas CreateMember parses it from a string.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if(!IsReadOnly)
			{
				if(!IsRefreshRequested)
				{
					ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
					ApplicationReport applicationReport = this.Repository.Factory.CreateApplicationReport(id);
					if(applicationReport != null && !applicationReport.IsValid)
					{
						applicationReport.InitObjectData(notification);
						AddMemberToCollection(applicationReport, true);
					}
				}
			}
		}
		#endregion
		
		#region IApplicationReports Members
		
		///<summary>Gets view creator for this collection</summary>
		public ApplicationReportsViewFactory ViewFactory
		{
			// A new view factory is created on every read; it keeps only a reference to this
			// collection.
			get
			{
				return new ApplicationReportsViewFactory(this);
			}
		}
		
		///<summary>Creates a bulk object for adding members</summary>
		public ApplicationReportBulk CreateBulk()
		{
			// The parent id is supplied through a delegate, so it is read when the bulk object
			// asks for it, not when the bulk is created.
			return new ApplicationReportBulk(1, () => ParentObject.Id);
		}
		///<summary>Adds a member to the collection using the specified bulk object</summary>
		public void AddMany(ApplicationReportBulk bulk)
		{
			// The read-only check comes first, so nothing is sent when it throws. Only rows that
			// BelongsToCollection accepts become members, loaded with basic properties.
			if(!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> collection = generalBulk.Execute(GetObjectType());
				CreateMembers(collection.Where(BelongsToCollection), DataLoadingType.BasicProperties);
			} else {
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}
		/// <summary>
		/// Creates a bulk object that will be used for loading this collection of members.
		/// </summary>
		/// <param name="loadingType">Specifies the loading type for loaded objects.</param>
		/// <param name="returnType">Specifies which objects are to be returned by query.</param>
		/// <returns>
		/// Bulk object that has methods for loading data from a server.
		/// </returns>
		public IBulkGeneralLoad<ApplicationReports> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.BasicProperties, DataReturnType returnType = DataReturnType.ReturnObjects)
		{
			return new ApplicationReportsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		/// <summary>
		/// Creates a bulk object that will be used for loading this collection of members.
		/// </summary>
		/// <param name="loadingType">Specifies the loading type for loaded objects.</param>
		/// <param name="returnType">Specifies which objects are to be returned by query.</param>
		/// <returns>
		/// Bulk object that has methods for loading data from a server.
		/// </returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.BasicProperties, DataReturnType returnType = DataReturnType.ReturnObjects)
		{
			// Builds the same nested factory as CreateBulkLoad; only BulkLoadType differs
			// (ForLoading instead of General), and the caller sees it through IBulkCollectionLoad.
			return new ApplicationReportsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		
		#endregion
		
		#region view factory inner class
		
		public sealed class ApplicationReportsViewFactory : CollectionViewFactory<ApplicationReports, ApplicationReport> 
		{
			internal ApplicationReportsViewFactory(ApplicationReports collection) : base(collection) {}
		
			/// <summary>
			/// Throws for a null filter. The view is a new parentless collection initialised from
			/// the source collection, with the filter's string form added to its custom filters. It
			/// is marked read-only, so Add and AddMany on it throw. Returns null if the factory
			/// gives no collection.
			/// </summary>
			public ApplicationReports CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				ApplicationReports memberCollection = Collection.Repository.Factory.CreateApplicationReports(null, true);
				if(memberCollection != null)
				{
					memberCollection.Init(Collection);
					memberCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
					memberCollection.IsReadOnly = true;
				}
				return memberCollection;
			}
		}
		#endregion
		
		/// <summary>
		/// Binds a bulk load to a collection's selection settings as they are at construction. Load
		/// fills the bound collection through its bulk-loading access. LoadToCollection instead
		/// fills a newly created parentless collection, passing an extra true flag, and returns it.
		/// </summary>
		private sealed class ApplicationReportsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationReports>
		{
			private readonly ApplicationReports _collection;
			internal ApplicationReportsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationReports collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationReport, 
					collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}
			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationReport.PropertiesOwner);
			}
			public ApplicationReports LoadToCollection()
			{
				ApplicationReports collection = Repository.Factory.CreateApplicationReports(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationReport.PropertiesOwner, true);
				return collection;
			}
		}
	}
}
