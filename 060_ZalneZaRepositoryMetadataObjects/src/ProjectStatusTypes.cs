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
	/// Represents the Project Status Type object collection in the repository metadata model.
	/// </summary>
	public class ProjectStatusTypes : DataCollectionBase<ProjectStatusType>
	{
		/// <summary>
		/// Returns null for a null or empty id, and also when the factory yields no collection.
		/// </summary>
		internal static ProjectStatusType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectStatusType dataObject;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out dataObject, checkTypeConsistency))
					return dataObject;
				var dataCollection = repository.Factory.CreateProjectStatusTypes(null, true);
				if (dataCollection != null)
				{
					dataCollection.Init(id);
					return dataCollection.GetOnlyOne();
				}
			}
			return null;
		}
		
		protected internal ProjectStatusTypes(DataObjectBase parent)
			: base(parent)
		{
		}
		
        /// <summary>
        /// Gets the object name from the collection that satisfies the specified name (matches on exact match).
        /// If not found it returns null if exception should not be thrown.
        /// </summary>
        /// <value>the member object name.</value>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">if not found and exceptions should be thrown</exception>
        public ProjectStatusType this[string memberName]
        {
            get
            {
                var item = Name(memberName);
                if (item == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return item;
            }
        }

		/// <summary>
		/// Returns true if a Project Status Type object with a specified NAME property matches
		/// an item within the collection.
		/// </summary>
		/// <param name="name">the specified NAME property value</param>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to return a Project Status Type object with a specified NAME property
		/// from the collection of Project Status Type objects if it is in the collection.
		/// </summary>
		/// <param name="name">the specified NAME property value</param>
		/// <param name="item">the returned NAME object</param>
		/// <returns>true if it is in the collection and returns it</returns>
		public bool TryGet(string name, out ProjectStatusType item)
		{
			item = Name(name);
			return item != null;
		}

        /// <summary>
		/// Returns a Project Status Type object with a specified NAME property if it is in the collection.
		/// </summary>
		/// <param name="name">the specified NAME property value</param>
		/// <returns>the matched object if it exists, null otherwise</returns>
		public ProjectStatusType TryGet(string name)
        {
            return Name(name);
        }

		/// <summary>
		/// Linear scan that returns the first match; when two items differ only in case, the
		/// earlier one wins. A null name or a null item Name never matches.
		/// </summary>
		private ProjectStatusType Name(string membername)
		{
			if (membername == null)
				return null;
			foreach (var item in this)
			{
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
		public ProjectStatusType this[EProjectStatusType enumKey]
		{
			get
			{
				return base[ExtenderEProjectStatusType.Id(enumKey)];
			}
		}
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectStatusType;
		}

		internal override ProjectStatusType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var obj = this.Repository.Factory.CreateProjectStatusType(id);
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
		/// Creates and adds a new Project Status Type object to the collection.
		/// It is a special method which allows special new object creation.
		/// If the collection is in a read-only mode it throws an exception.
		/// Please read IsReadOnly procedure for details.
		/// </summary>
		/// <returns>the new Project Status Type object</returns>
		public ProjectStatusType Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates and adds a new Project Status Type object to the collection.
		/// It is a special method which allows special new object creation. 
		/// If the collection is in a read-only mode it throws an exception.
		/// Please read IsReadOnly procedure for details.
		/// </summary>
		/// <param name="id">a user defined Id, use ObjectId.NewId() for uniqueness</param>
		/// <returns>the new Project Status Type object</returns>
		public ProjectStatusType Add(ObjectId id)
		{
			ProjectStatusType obj = null;
			if (!IsReadOnly)
			{
				var newObj = this.Repository.Factory.CreateProjectStatusType(id);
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
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var obj = this.Repository.Factory.CreateProjectStatusType(id);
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
		 public ProjectStatusTypesViewFactory ViewFactory => new ProjectStatusTypesViewFactory(this);

		 	/// <summary>
		 	/// A view factory for the collection
		 	/// </summary>
		 public sealed class ProjectStatusTypesViewFactory : CollectionViewFactory<ProjectStatusTypes, ProjectStatusType>
		 {
		 	/// <summary>
		 	/// The factory only wraps the source collection; each filtered view it creates is a
		 	/// separate collection.
		 	/// </summary>
		 	internal ProjectStatusTypesViewFactory(ProjectStatusTypes collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates the filtered view for this collection using advanced selection
			/// </summary>
			/// <param name="filter">a selection filter to be applied</param>
			/// <returns>the created collection as view which is immutable</returns>
			public ProjectStatusTypes CreateFilteredView(SelectionFilter filter)
				{
					ArgumentValidator.IsNotNull(nameof(filter), filter);
					var dataCollection = Collection.Repository.Factory.CreateProjectStatusTypes(null, true);
					if (dataCollection != null)
					{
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
