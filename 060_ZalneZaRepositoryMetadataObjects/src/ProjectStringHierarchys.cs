/*
 * Keeps the ProjectStringHierarchy objects that belong to one project. Single objects come from
 * the repository cache when the current user can see them, and otherwise from a one-id select.
 * Loaded rows and insert notifications become objects through the repository factory, and new
 * objects get the project's id before they join the collection. Lookup by a case-insensitive name,
 * read-only filtered views, and bulk create and load work as they do for the hierarchy members'
 * collection.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    #endregion

    public class ProjectStringHierarchys : DataCollectionBase<ProjectStringHierarchy>
    {
	   /// <summary>
	   /// Returns null for a null or empty id. Otherwise it tries the cache, using visibility for
	   /// the current repository user, and falls back to selecting a fresh collection by id and
	   /// returning its single element.
	   /// </summary>
	   internal static ProjectStringHierarchy GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
	   {        
		  if (!ObjectId.IsNullOrEmpty(id))
		  {
			 ProjectStringHierarchy result;
			 UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

			 if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
			 {
				return result;
			 }
			 
			 ProjectStringHierarchys members = repository.Factory.CreateProjectStringHierarchys(null, true);
			 if(members != null)
			 {
				members.Init(id);
				return members.GetOnlyOne();
			 }
		  }
		  
		  return null;
	   }
	   
	   protected internal ProjectStringHierarchys(DataObjectBase parent) : base(parent)
	   {
	   }

	   /// <summary>
	   /// A missing name yields null, or an exception when the repository's IndexerThrowsException
	   /// flag is set.
	   /// </summary>
	   public ProjectStringHierarchy this [string memberName]  
	   {
		  get
		  {
			 var member = Name(memberName);
			 if (member == null && this.Repository.IndexerThrowsException)
				throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), GetObjectType(), memberName);
			 return member;
		  }
	   }

	   /// <summary>
	   /// Checks if the supplied name exists in the collection that was initialized by a select/load.
	   /// </summary>
	   /// <param name="name">should not be null</param>
	   /// <returns>true if an element with the given name is present</returns>
	   public bool ContainsName(string name)
	   {
		  return Name(name) != null;
	   }

	   /// <summary>
	   /// Attempts to get the first element with the given name from the current collection. Current
	   /// collection must be select/loaded.
	   /// </summary>
	   /// <param name="name">element name</param>
	   /// <param name="item">
	   /// (out) element with the given name if an element is provided; null otherwise.
	   /// </param>
	   /// <returns>true if an element with the given name is present</returns>
	   public bool TryGet(string name, out ProjectStringHierarchy item)
	   {
		  item = Name(name);
		  return item != null;
	   }

	   /// <summary>
	   /// Returns null when nothing matches.
	   /// </summary>
	   public ProjectStringHierarchy TryGet(string name)
	   {
		  return Name(name);
	   }

	   /// <summary>
	   /// Linear scan comparing upper-cased names, so "Main" finds "MAIN". The first match wins. A
	   /// null name, null items and unnamed items never match.
	   /// </summary>
	   private ProjectStringHierarchy Name(string membername)
	   {
		  if (membername == null)
			 return null;

		  foreach (ProjectStringHierarchy item in this)
		  {
			 if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				return item;
		  }

		  return null;
	   }
	   
	   internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
	   {
		  return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchy;
	   }

	   /// <summary>
	   /// Takes the id from the row's id column through its text form. Data is applied only to an
	   /// object that is not yet valid, and an object that is already valid is returned as is.
	   /// </summary>
	   internal override ProjectStringHierarchy CreateMember(ArrayList data, DataLoadingType loadingType)
	   {
		  ZalneZa.Common.ObjectId memberId = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
		  ProjectStringHierarchy member = Repository.Factory.CreateProjectStringHierarchy(memberId);

		  if (member != null && !member.IsValid)
		  {
			 member.InitObjectData(data, loadingType);
		  }

		  return member;
	   }

	   public ProjectStringHierarchy Add()
	   {
		  return Add(ObjectId.NewId());
	   }
	   
	   /// <summary>
	   /// Throws on a read-only collection. Returns null when the factory gives nothing or gives an
	   /// already valid object. The new object's IDProject is always the parent's id.
	   /// </summary>
	   public ProjectStringHierarchy Add(ZalneZa.Common.ObjectId id)
	   {
		  ProjectStringHierarchy member = null;
		  if (IsReadOnly == false)
		  {
			 ProjectStringHierarchy newMember = Repository.Factory.CreateProjectStringHierarchy(id);
			 if (newMember != null && !newMember.IsValid)
			 {
				newMember.InitNewObject();
				newMember.IDProject = ParentObject.Id;
				AddMemberToCollection(newMember);
				member = newMember;
			 }
		  }
		  else
		  {
			 throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
		  }
		  return member;
	   }

	  /// <summary>
	  /// Ignores notifications while a refresh is pending or the collection is read-only. The id is
	  /// cast directly from the notification data.
	  /// </summary>
	  internal override void OnObjectAdded(ObjectInsertedNotification notification)
	  {
          // Check if collection is already refreshed (if IsRefreshRequested is false) and if collection is not readonly. If collection is refreshed and it is not ReadOnly, new item will be added to collection. 
	     if (!IsReadOnly && IsRefreshRequested == false) 
		 {
			ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
			ProjectStringHierarchy newMember = Repository.Factory.CreateProjectStringHierarchy(id);
			if (newMember != null && !newMember.IsValid)
			{
			   newMember.InitObjectData(notification);
			   AddMemberToCollection(newMember);
			}
		 }
	  }
	  
      #region View support
	  
	  public sealed class ProjectStringHierarchysViewFactory : CollectionViewFactory<ProjectStringHierarchys, ProjectStringHierarchy>
	  {
		 internal ProjectStringHierarchysViewFactory(ProjectStringHierarchys collection)
			: base(collection)
		 {
		 }

		 /// <summary>
		 /// Builds a new collection from the current one, records the filter as a string custom
		 /// filter, and marks it read-only.
		 /// </summary>
		 public ProjectStringHierarchys CreateFilteredView(SelectionFilter filter)
		 {
			ArgumentValidator.IsNotNull("filter", filter);

			ProjectStringHierarchys members = Collection.Repository.Factory.CreateProjectStringHierarchys(null, true);
			if(members != null)
			{
			   members.Init(Collection);
			   members.SelectionSettings.CustomFilters.Add(filter.ToString());
			   members.IsReadOnly = true;
			}

			return members;
		 }
	  }
	  
	  public ProjectStringHierarchys.ProjectStringHierarchysViewFactory ViewFactory
	  {
		 get
		 {
			return new ProjectStringHierarchys.ProjectStringHierarchysViewFactory(this);
		 }
	  }
      #endregion

      #region Bulk support
	  
	  /// <summary>
	  /// The lambda reads ParentObject.Id only when it is called, so the bulk picks up the parent's
	  /// id at that moment.
	  /// </summary>
	  public ProjectStringHierarchyBulk CreateBulk()
	  {
		 return new ProjectStringHierarchyBulk(1, (() => ParentObject.Id));
	  }
	  
	  /// <summary>
	  /// Only rows that pass BelongsToCollection after the bulk runs become members. A read-only
	  /// collection throws before anything runs.
	  /// </summary>
	  public void AddMany(ProjectStringHierarchyBulk bulk)
	  {
		 if (IsReadOnly == false)
		 {
			GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
			List<ArrayList> data = generalBulk.Execute(this.GetObjectType());
			CreateMembers(data.Where(BelongsToCollection), DataLoadingType.GlobalSelect);
		 }
		 else
		 {
			throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
		 }
	  }
	  
	  public IBulkGeneralLoad<ProjectStringHierarchys> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.GlobalSelect, DataReturnType returnType = DataReturnType.AllWithErrors)
	  {
		 return new ProjectStringHierarchysBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
	  }
	  
	  public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.GlobalSelect, DataReturnType returnType = DataReturnType.AllWithErrors)
	  {
		 return new ProjectStringHierarchysBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
	  }

	  /// <summary>
	  /// Load writes into the source collection. LoadToCollection returns a new parentless
	  /// collection filled with the same selection settings.
	  /// </summary>
	  private sealed class ProjectStringHierarchysBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectStringHierarchys>
	  {
		 private readonly ProjectStringHierarchys _collection;

		 internal ProjectStringHierarchysBulkLoadFactory(BulkLoadType bulkLoadType, ProjectStringHierarchys collection, DataLoadingType loadingType, DataReturnType returnType)
			: base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchy, collection.SelectionSettings, loadingType, returnType)
		 {
			_collection = collection;
		 }

		 public override void Load()
		 {
			LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchy.PropertiesOwner, false);
		 }

		 public ProjectStringHierarchys LoadToCollection()
		 {
			ProjectStringHierarchys members = Repository.Factory.CreateProjectStringHierarchys(null, true);
			LoadBulkData(members.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchy.PropertiesOwner, true);

			return members;
		 }
	  }
      #endregion
   }
}
