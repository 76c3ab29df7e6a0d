using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using AuditNS = ZalneZa.Repository.Metadata.Objects.Audit;
using Audit = ZalneZa.Repository.Metadata.Audit;
using Objects = ZalneZa.Repository.Metadata.Objects;
using Repositories = ZalneZa.Repository.Metadata;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Defines the projectLanguages collection class (Generated Class)
	/// </summary>
	public partial class ProjectLanguages : IEnumerable<ProjectLanguage>
	{
		 

		#region Getting references from other collections
        /// <summary>
        /// Finds the matching collection item by property "Name" and returns it, or returns null if it's not found. Returns null if input membername is null.
        /// 
        /// </summary>
        public ProjectLanguage this[string memberName] 
		{
			get 
			{ 
					ProjectLanguage member =  Name(memberName); 
					// The lookup throws only when the repository is configured to do so. Otherwise
					// a miss returns null.
					if(member == null && Repository.IndexerThrowsException) 
					{
						throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
					}

					return member;
			}
        }

		/// <summary>
		/// Returns true if the exact match is found by comparing Object.Name to the input value, otherwise returns false.
		/// String comparison is not case sensitive, e.g. 'Mycase' equals 'MyCase'.
		/// Note that the comparison is done on loaded data, not all data from database. 
		/// This method will only throw an exception if the name is read from the local memory, not when the object gets loaded from the database.
		/// 
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to find an item with specified name, returns true if search is successful, otherwise returns false.
		/// String comparison is not case sensitive, e.g. 'Mycase' equals 'MyCase'.
		/// Note that the comparison is done on loaded data, not all data from database. 
		/// This method will only throw an exception if the name is read from the local memory, not when the object gets loaded from the database.
		/// 
		/// </summary>
        public bool TryGet(string name, out ProjectLanguage item)
        {
		    item = Name(name);
			return item != null;
        }

		/// <summary>
		/// Tries to find an item with specified name and returns it, or returns null if an item with specified name does not exist.
		/// String comparison is not case sensitive, e.g. 'Mycase' equals 'MyCase'.
		/// Note that the comparison is done on loaded data, not all data from database. 
		/// This method will only throw an exception if the name is read from the local memory, not when the object gets loaded from the database.
		/// 
		/// </summary>
		public ProjectLanguage TryGet(string name)
		{
		    return Name(name);
		}

	

		/// <summary>
		/// Returns the matching collection item by property "Name", or returns null if it's not found.
		/// </summary>
		ProjectLanguage Name(string membername)
		{
			// if no name is given, return null
			if(membername == null) return null;
			foreach(var member in this)
			{
				if(member != null && member.Name != null)
				{
					// The match is case-insensitive, using ToUpper in the current culture, and it
					// searches loaded members only.
					if(member.Name.ToUpper().Equals(membername.ToUpper()))
					{
						return member;
					}
				}
			}
			return null;
		}
		#endregion


		#region Object instantiation, creation
		/// <summary>
		/// Initializes a new instance of the ProjectLanguages class.
		/// </summary>
		protected internal ProjectLanguages(DataObjectBase parent) : base(parent)
		{
		}

		/// <summary>
		/// Internal method for creating an instance of a DataObjectBase. This method should always be used when creating new data objects that will be added to this collection.
		/// </summary>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectLanguage;
		}

		internal override ProjectLanguage CreateMember(ArrayList data, DataLoadingType loadingType)
		{
            // The object id is read from the row's Id column.
            ObjectId id = new ObjectId( data[ObjectProperties.IdProperty.Index].ToString());
			ProjectLanguage created = Repository.Factory.CreateProjectLanguage(id);

			// The factory may return an instance that is already valid. Row data is applied only
			// to an instance that is not yet initialised.
			if(created != null && created.IsValid == false)
			{
				created.InitObjectData(data, loadingType);
			}
			
			return created;
		}
		#endregion


		#region Add, remove, get members
		
		/// <summary>
		/// Adds a new ProjectLanguage object to the collection.
		/// </summary>
		public ProjectLanguage Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new ProjectLanguage object to the collection.
		/// </summary>
		public ProjectLanguage Add(ZalneZa.Common.ObjectId id)
		{
			ProjectLanguage result = null;

			// A read-only collection throws rather than adding a member.
			if(IsReadOnly == false) 
			{
				ProjectLanguage projectLanguage = this.Repository.Factory.CreateProjectLanguage(id);

				if(projectLanguage != null && projectLanguage.IsValid == false)
				{
					projectLanguage.InitNewObject();
					// The new member is linked to the owning parent before it joins the
					// collection.
					projectLanguage.IDProject = ParentObject.Id;

					AddMemberToCollection(projectLanguage, true);
					
					result = projectLanguage;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}				
			return result;
		}
		#endregion

		#region Called when an object is added to this collection
		/// <summary>
		/// Called when a remote object has been added, possibly from another user.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification) 
		{
			// Remote inserts are ignored on read-only collections and while a refresh is pending.
			if(IsReadOnly == false && IsRefreshRequested == false)
			{
				var newId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				var projectLanguage = Repository.Factory.CreateProjectLanguage(newId);
			
				if(projectLanguage != null && projectLanguage.IsValid == false)
				{
					projectLanguage.InitObjectData(notification);
					AddMemberToCollection(projectLanguage, true);
				}
			}
		}
		#endregion

		#region ViewFactory
        // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
        public sealed class ProjectLanguagesViewFactory : CollectionViewFactory<ProjectLanguages, ProjectLanguage>
		{
			internal ProjectLanguagesViewFactory(ProjectLanguages collection) : base(collection)
			{
							
	 		}
			public ProjectLanguages CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
			{
	            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
				ProjectLanguages view = Collection.Repository.Factory.CreateProjectLanguages(null, true);
				if(view != null)
				{
					view.Init(Collection);
					// The filter is stored as its string form, and the resulting view is
					// read-only.
					view.SelectionSettings.CustomFilters.Add(filter.ToString());//Now one custom filter
					view.IsReadOnly = true;
				}	
				return view;				
			}
		}

        public ProjectLanguages.ProjectLanguagesViewFactory ViewFactory
        {
		    // Each access creates a new factory bound to this collection.
		    get { return new ProjectLanguages.ProjectLanguagesViewFactory(this); }
		}
		#endregion

		#region Bulk

        public ProjectLanguageBulk CreateBulk()
        {
            // The parent id is read through the lambda when the bulk needs it, not captured now.
            return new ProjectLanguageBulk(3, () => ParentObject.Id);
        }

        public void AddMany(ProjectLanguageBulk bulk)
        {
            if(IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
			List<ArrayList> data = generalBulk.Execute(GetObjectType());

			// Only returned rows that belong to this collection become members.
			CreateMembers(data.Where(BelongsToCollection));
		}
		#endregion

		#region Bulk load
        private sealed class ProjectLanguagesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectLanguages>
        {
            private readonly ProjectLanguages _collection;

            internal ProjectLanguagesBulkLoadFactory(BulkLoadType bulkLoadType,
                ProjectLanguages collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectLanguage, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Fills this collection in place.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectLanguage.PropertiesOwner, false);
            }

            public ProjectLanguages LoadToCollection()
            {
                var collection = Repository.Factory.CreateProjectLanguages(null, true);
                // Fills a new detached collection instead of this one.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectLanguage.PropertiesOwner, true);
                return collection;
            }
        }

        public IBulkGeneralLoad<ProjectLanguages> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.LoadImmediately, DataReturnType returnType = DataReturnType.Incremental)
        {
            return new ProjectLanguagesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.LoadImmediately, DataReturnType returnType = DataReturnType.Incremental)
		{
			return new ProjectLanguagesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		#endregion
	}
}
