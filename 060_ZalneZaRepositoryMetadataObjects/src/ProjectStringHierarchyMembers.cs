/*
 * Keeps the ProjectStringHierarchyMember objects under one parent, which is either a
 * ProjectStringHierarchy or another member, so the members can form a tree. Single objects come
 * from the repository cache when the current user can see them, and otherwise from a one-id
 * select. Loaded rows and insert notifications become members through the repository factory, and
 * each new member is linked to its hierarchy and parent before it joins the collection. Members
 * can be found by a case-insensitive name, shown as read-only filtered views, created in bulk or
 * loaded in bulk, and writes are refused once IsReadOnly is set.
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

    public class ProjectStringHierarchyMembers : DataCollectionBase<ProjectStringHierarchyMember>
    {
	   /// <summary>
	   /// Returns null for a null or empty id. Otherwise it first asks the cache for an object the
	   /// repository's current user may see, with the optional type check. On a miss it builds a
	   /// fresh collection, initializes it with the id and returns its single member, so callers
	   /// get one object and never a list.
	   /// </summary>
	   internal static ProjectStringHierarchyMember GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
	   {        
		  if (!ObjectId.IsNullOrEmpty(id))
		  {
			 ProjectStringHierarchyMember result;
			 UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

			 if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
			 {
				return result;
			 }
			 
			 ProjectStringHierarchyMembers members = repository.Factory.CreateProjectStringHierarchyMembers(null, true);
			 if(members != null)
			 {
				members.Init(id);
				return members.GetOnlyOne();
			 }
		  }
		  
		  return null;
	   }
	   
	   protected internal ProjectStringHierarchyMembers(DataObjectBase parent) : base(parent)
	   {
	   }

	   /// <summary>
	   /// Looks a member up by name. A missing name gives null unless the repository's
	   /// IndexerThrowsException flag is set, in which case it throws instead.
	   /// </summary>
	   public ProjectStringHierarchyMember this [string memberName]  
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
	   public bool TryGet(string name, out ProjectStringHierarchyMember item)
	   {
		  item = Name(name);
		  return item != null;
	   }

	   /// <summary>
	   /// Returns null when no member has the name, so callers must check the result.
	   /// </summary>
	   public ProjectStringHierarchyMember TryGet(string name)
	   {
		  return Name(name);
	   }

	   /// <summary>
	   /// Does a linear, case-insensitive scan and returns the first match. Both names go through
	   /// ToUpper, so "Region" and "REGION" are equal. A null name, null items and items with no
	   /// name never match.
	   /// </summary>
	   private ProjectStringHierarchyMember Name(string membername)
	   {
		  if (membername == null)
			 return null;

		  foreach (ProjectStringHierarchyMember item in this)
		  {
			 if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				return item;
		  }

		  return null;
	   }
	   
	   internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
	   {
		  return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchyMember;
	   }

	   /// <summary>
	   /// Builds the id from the row's id column as text, so any value whose ToString is a valid id
	   /// is accepted. Row data is applied only when the factory gives an object that is not yet
	   /// valid. An object that is already valid comes back unchanged.
	   /// </summary>
	   internal override ProjectStringHierarchyMember CreateMember(ArrayList data, DataLoadingType loadingType)
	   {
		  ZalneZa.Common.ObjectId memberId = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
		  ProjectStringHierarchyMember member = Repository.Factory.CreateProjectStringHierarchyMember(memberId);

		  if (member != null && !member.IsValid)
		  {
			 member.InitObjectData(data, loadingType);
		  }

		  return member;
	   }

	   /// <summary>
	   /// Gives the new member a freshly generated id.
	   /// </summary>
	   public ProjectStringHierarchyMember Add()
	   {
		  return Add(ObjectId.NewId());
	   }
	   
	   /// <summary>
	   /// Throws when the collection is read-only. Returns null if the factory gives no object, or
	   /// gives one that is already valid.
	   /// </summary>
	   public ProjectStringHierarchyMember Add(ZalneZa.Common.ObjectId id)
	   {
		  ProjectStringHierarchyMember member = null;
		  if (IsReadOnly == false)
		  {
			 ProjectStringHierarchyMember newMember = Repository.Factory.CreateProjectStringHierarchyMember(id);
			 if (newMember != null && !newMember.IsValid)
			 {
				newMember.InitNewObject();
				// When the parent is itself a member, the new member joins the parent's hierarchy.
				// When the parent is the hierarchy, the hierarchy's own id is used.
				if (newMember.GetType() == ParentObject.GetType())
				{
				   newMember.IDProjectStringHierarchy = ((ProjectStringHierarchyMember) ParentObject).IDProjectStringHierarchy;
				}
				else
				{
				   newMember.IDProjectStringHierarchy = ParentObject.Id;
				}
				// The parent-member link is set only under a parent member. Directly under a
				// hierarchy it keeps whatever InitNewObject left there.
				if (newMember.GetType() == ParentObject.GetType())
				{
				   newMember.IDParentStringHierarchyMember = ParentObject.Id;
				}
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
	  /// Skips the notification while a refresh is pending, because the reload will bring the row
	  /// anyway, and skips it for read-only views. Unlike CreateMember, this casts the id straight
	  /// from the notification data and does not parse it from text.
	  /// </summary>
	  internal override void OnObjectAdded(ObjectInsertedNotification notification)
	  {
          // Check if collection is already refreshed (if IsRefreshRequested is false) and if collection is not readonly. If collection is refreshed and it is not ReadOnly, new item will be added to collection. 
	     if (!IsReadOnly && IsRefreshRequested == false) 
		 {
			ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
			ProjectStringHierarchyMember newMember = Repository.Factory.CreateProjectStringHierarchyMember(id);
			if (newMember != null && !newMember.IsValid)
			{
			   newMember.InitObjectData(notification);
			   AddMemberToCollection(newMember);
			}
		 }
	  }
	  
      #region View support
	  
	  public sealed class ProjectStringHierarchyMembersViewFactory : CollectionViewFactory<ProjectStringHierarchyMembers, ProjectStringHierarchyMember>
	  {
		 internal ProjectStringHierarchyMembersViewFactory(ProjectStringHierarchyMembers collection)
			: base(collection)
		 {
		 }

		 /// <summary>
		 /// The filter is stored as its string form in the selection settings. The view is always
		 /// read-only, so Add and AddMany on it throw.
		 /// </summary>
		 public ProjectStringHierarchyMembers CreateFilteredView(SelectionFilter filter)
		 {
			ArgumentValidator.IsNotNull("filter", filter);

			ProjectStringHierarchyMembers members = Collection.Repository.Factory.CreateProjectStringHierarchyMembers(null, true);
			if(members != null)
			{
			   members.Init(Collection);
			   members.SelectionSettings.CustomFilters.Add(filter.ToString());
			   members.IsReadOnly = true;
			}

			return members;
		 }
	  }
	  
	  /// <summary>
	  /// Creates a new factory on every read.
	  /// </summary>
	  public ProjectStringHierarchyMembersViewFactory ViewFactory
	  {
		 get
		 {
			return new ProjectStringHierarchyMembersViewFactory(this);
		 }
	  }
      #endregion

      #region Bulk support
	  
	  /// <summary>
	  /// Passes -1 and no parent-id supplier, whereas the hierarchy collection passes a supplier of
	  /// its parent's id.
	  /// </summary>
	  public ProjectStringHierarchyMemberBulk CreateBulk()
	  {
		 return new ProjectStringHierarchyMemberBulk(-1, null);
	  }
	  
	  /// <summary>
	  /// Runs the bulk insert and then keeps only returned rows that pass BelongsToCollection, so
	  /// rows for other parents are not added here. Rows are loaded with the GlobalSelect loading
	  /// type.
	  /// </summary>
	  public void AddMany(ProjectStringHierarchyMemberBulk bulk)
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
	  
	  /// <summary>
	  /// Both bulk entry points use the same factory and differ only in the BulkLoadType they pass.
	  /// </summary>
	  public IBulkGeneralLoad<ProjectStringHierarchyMembers> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.GlobalSelect, DataReturnType returnType = DataReturnType.AllWithErrors)
	  {
		 return new ProjectStringHierarchyMembersBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
	  }
	  
	  public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.GlobalSelect, DataReturnType returnType = DataReturnType.AllWithErrors)
	  {
		 return new ProjectStringHierarchyMembersBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
	  }

	  /// <summary>
	  /// Reads the member descriptor and this collection's selection settings when it is built.
	  /// Load fills the source collection, while LoadToCollection fills a new one.
	  /// </summary>
	  private sealed class ProjectStringHierarchyMembersBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectStringHierarchyMembers>
	  {
		 private readonly ProjectStringHierarchyMembers _collection;

		 internal ProjectStringHierarchyMembersBulkLoadFactory(BulkLoadType bulkLoadType, ProjectStringHierarchyMembers collection, DataLoadingType loadingType, DataReturnType returnType)
			: base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchyMember, collection.SelectionSettings, loadingType, returnType)
		 {
			_collection = collection;
		 }

		 public override void Load()
		 {
			LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchyMember.PropertiesOwner, false);
		 }

		 /// <summary>
		 /// The new collection is created with no parent, and the loaded rows go into it, not into
		 /// the source collection.
		 /// </summary>
		 public ProjectStringHierarchyMembers LoadToCollection()
		 {
			ProjectStringHierarchyMembers members = Repository.Factory.CreateProjectStringHierarchyMembers(null, true);
			LoadBulkData(members.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStringHierarchyMember.PropertiesOwner, true);

			return members;
		 }
	  }
      #endregion
   }
}
