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
using System.Windows.Forms;
using Svg;
using System.IO.Compression;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the Reporting Folder Type object collection in the repository metadata model.
	/// </summary>
	public class ReportingFolderTypes : DataCollectionBase<ReportingFolderType>
	{
		/// <summary>
		/// Returns null for a null or empty id, and also when the factory yields no collection.
		/// </summary>
		internal static ReportingFolderType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ReportingFolderType dataObject;
				// The cache lookup is done under the registered repository user, so an object
				// cached but not visible to that user falls through to a fresh selection.
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out dataObject, checkTypeConsistency))
					return dataObject;
				var dataCollection = repository.Factory.CreateReportingFolderTypes(null, true);
				if (dataCollection != null)
				{
					// The collection is narrowed to the single id, and GetOnlyOne returns that
					// object.
					dataCollection.Init(id);
					return dataCollection.GetOnlyOne();
				}
			}
			return null;
		}
		
		protected internal ReportingFolderTypes(DataObjectBase parent)
			: base(parent)
		{
		}
		
        /// <summary>
        /// Gets the object name from the collection that satisfies the specified name (matches on exact match).
        /// If not found it returns null if exception should not be thrown.
        /// </summary>
        /// <value>the member object name.</value>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">if not found and exceptions should be thrown</exception>
        public ReportingFolderType this[string memberName]
        {
            get
            {
                // Lookup is by Name and ignores case, so "Reports" and "REPORTS" find the same
                // entry.
                var item = Name(memberName);
                // Whether a miss throws or returns null is a repository-wide setting, so callers
                // must handle both outcomes.
                if (item == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return item;
            }
        }

		/// <summary>
		/// Returns true if a Reporting Folder Type object with a specified NAME property matches
		/// an item within the collection.
		/// </summary>
		/// <param name="name">the specified NAME property value</param>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to return a Reporting Folder Type object with a specified NAME property
		/// from the collection of Reporting Folder Type objects if it is in the collection.
		/// </summary>
		/// <param name="name">the specified NAME property value</param>
		/// <param name="item">the returned NAME object</param>
		/// <returns>true if it is in the collection and returns it</returns>
		public bool TryGet(string name, out ReportingFolderType item)
		{
			item = Name(name);
			return item != null;
		}

        /// <summary>
		/// Returns a Reporting Folder Type object with a specified NAME property if it is in the collection.
		/// </summary>
		/// <param name="name">the specified NAME property value</param>
		/// <returns>the matched object if it exists, null otherwise</returns>
		public ReportingFolderType TryGet(string name)
        {
            return Name(name);
        }

		/// <summary>
		/// Linear scan that returns the first match; when two items differ only in case, the
		/// earlier one wins. A null name or a null item Name never matches.
		/// </summary>
		private ReportingFolderType Name(string membername)
		{
			if (membername == null)
				return null;
			foreach (var item in this)
			{
				// ToUpper uses the current culture, so matching can differ between cultures for
				// some letters.
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			}
			return null;
		}

		/// <summary>
		/// Gets the object from the collection that satisfies the specified identification key (matches on exact key).
		/// If not found it returns null.
		/// </summary>
		/// <value>the member object name.</value>
		public ReportingFolderType this[EReportingFolderType enumKey]
		{
			get
			{
				// Keyed access goes through the base indexer using the id mapped from the enum
				// value, not through Name.
				return base[ExtenderEReportingFolderType.Id(enumKey)];
			}
		}
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingFolderType;
		}

		internal override ReportingFolderType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is parsed from its string form, so whatever type is stored there must
			// round-trip through ToString.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var obj = this.Repository.Factory.CreateReportingFolderType(id);
			// An instance the factory returns already valid keeps its data; only a fresh instance
			// is filled from this row.
			if (obj != null && !obj.IsValid)
				obj.InitObjectData(data, loadingType);
			return obj;
		}

        /// <summary>
        /// Opts this collection out of the standard refresh path handled by the base class.
        /// </summary>
        internal override bool IsStandardRefresh => false;

        #region Advanced operations

        /// <summary>
		/// Creates and adds a new Reporting Folder Type object to the collection.
		/// It is a special method which allows special new object creation.
		/// If the collection is in a read-only mode it throws an exception.
		/// Please read IsReadOnly procedure for details.
		/// </summary>
		/// <returns>the new Reporting Folder Type object</returns>
		public ReportingFolderType Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates and adds a new Reporting Folder Type object to the collection.
		/// It is a special method which allows special new object creation. 
		/// If the collection is in a read-only mode it throws an exception.
		/// Please read IsReadOnly procedure for details.
		/// </summary>
		/// <param name="id">a user defined Id, use ObjectId.NewId() for uniqueness</param>
		/// <returns>the new Reporting Folder Type object</returns>
		public ReportingFolderType Add(ObjectId id)
		{
			ReportingFolderType obj = null;
			if (!IsReadOnly)
			{
				var newObj = this.Repository.Factory.CreateReportingFolderType(id);
				// Null comes back when the factory returns no object or one already valid for this
				// id, for example an id already in use, rather than throwing.
				if (newObj != null && !newObj.IsValid)
				{
					newObj.InitNewObject();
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
			// Notifications are ignored for views and while a refresh is pending, since the
			// refresh will load the inserted object anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// The id is cast directly here, unlike CreateMember, which parses it from a
				// string.
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var obj = this.Repository.Factory.CreateReportingFolderType(id);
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
		 public ReportingFolderTypesViewFactory ViewFactory => new ReportingFolderTypesViewFactory(this);

		 	/// <summary>
		 	/// A view factory for the collection
		 	/// </summary>
		 public sealed class ReportingFolderTypesViewFactory : CollectionViewFactory<ReportingFolderTypes, ReportingFolderType>
		 {
		 	/// <summary>
		 	/// The factory only wraps the source collection; each filtered view it creates is a
		 	/// separate collection.
		 	/// </summary>
		 	internal ReportingFolderTypesViewFactory(ReportingFolderTypes collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates the filtered view for this collection using advanced selection
			/// </summary>
			/// <param name="filter">a selection filter to be applied</param>
			/// <returns>the created collection as view which is immutable</returns>
			public ReportingFolderTypes CreateFilteredView(SelectionFilter filter)
				{
					ArgumentValidator.IsNotNull(nameof(filter), filter);
					var dataCollection = Collection.Repository.Factory.CreateReportingFolderTypes(null, true);
					if (dataCollection != null)
					{
						// The view starts from the source collection's settings, then adds the
						// filter text and is locked read-only, so Add on it throws.
						dataCollection.Init(Collection);
						dataCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
						dataCollection.IsReadOnly = true;
					}
					return dataCollection;
				}
			}
		#endregion Advanced view
	}
}
