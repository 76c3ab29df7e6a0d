/*
 * Resolves, names, creates and filters ModelRule objects. Besides the single-object GetOrSelect,
 * it offers a name indexer, ContainsName and two TryGet forms, all built on one case-insensitive
 * linear search. Add fills a new rule's model id and rule group id from the collection's parent
 * before adding it, and the view factory returns read-only filtered copies.
 */
using ZalneZa.Repository;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;

using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{    
	public partial class ModelRules
	{
		/// <summary>
		/// A null or empty id gives null. The cache is tried for the repository user before a
		/// one-object query through a fresh parentless collection.
		/// </summary>
		internal static ModelRule GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if(!ObjectId.IsNullOrEmpty(id))
			{
				ModelRule newObject;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if(repository.Cache.GetObjectIfVisible(user, id, out newObject, checkTypeConsistency))
				{
					return newObject;
				}			
				ModelRules collection = repository.Factory.CreateModelRules(null, true);
				if(collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		
		protected internal ModelRules(DataObjectBase parent) : base (parent) {}
		
		#region Collection Indexers by Name
		public ModelRule this[string memberName] 
		{
            get 
            { 
                var obj = Name(memberName);
                // A missing name throws only when the repository's IndexerThrowsException flag is
                // set; otherwise null is returned, as with TryGet.
                if(obj == null && Repository.IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                return obj;
            }
		}
		
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }
		public bool TryGet(string name, out ModelRule item)
		{
			item = Name(name);
			return item != null;
		}
		public ModelRule TryGet(string name)
		{
			return Name(name);
		}
		/// <summary>
		/// Compares both names in upper case, so "Rule1" and "RULE1" match. The first match in
		/// enumeration order wins, a null argument returns null, and members whose Name is null are
		/// skipped. In the worst case each call scans the whole collection.
		/// </summary>
		private ModelRule Name(string membername)
		{
            if (membername == null) return null;
		    foreach (var obj in this)
		    {
		        if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper())) return obj;
		    }
		
			return null;
		}
		#endregion

		#region Collection Class Overrides

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelRule.ObjectType; } }

		internal override ModelRule CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[IdProperty.Index].ToString());
			var item = Repository.Factory.CreateModelRule( id);
			if(item != null && !item.IsValid) item.InitObjectData(data, loadingType);
			return item;
		}

		#endregion
		public ModelRule Add()
		{
			return Add(ObjectId.NewId());
		}
		
		public ModelRule Add(ObjectId id)
		{
			ModelRule obj = null;
			if(!IsReadOnly)
			{
				var item = Repository.Factory.CreateModelRule(id);
				if(item != null && !item.IsValid)
				{
					item.InitNewObject();  

					// When the parent has exactly the ModelRule runtime type, the new rule copies
					// that parent's IDModel and IDModelRuleGroup. Under any other parent, both ids
					// are set to the parent's Id. For example, a parent with Id P that is not a
					// ModelRule gives the new rule IDModel = P and IDModelRuleGroup = P.
					if(item.GetType() == ParentObject.GetType()) { item.IDModel = ((ModelRule) ParentObject).IDModel; }else{ item.IDModel = ParentObject.Id; }
					if(item.GetType() == ParentObject.GetType()) { item.IDModelRuleGroup = ((ModelRule) ParentObject).IDModelRuleGroup; }else{ item.IDModelRuleGroup = ParentObject.Id; }
					
					AddMemberToCollection(item, true);
					obj = item;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}

			// Null means the factory gave no object or gave one that was already valid.
			return obj;
		}

		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{		
			// Read-only views and collections with a pending refresh ignore insert notifications.
			if(!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId) notification.Data[IdProperty.Index];
				var item = Repository.Factory.CreateModelRule(id);
				if(item != null && !item.IsValid)
				{
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

		#region View Factory
		
		public ModelRulesViewFactory ViewFactory { get { return new ModelRulesViewFactory(this); } }

		public sealed class ModelRulesViewFactory : CollectionViewFactory<ModelRules, ModelRule>
		{
			internal ModelRulesViewFactory(ModelRules collection) : base(collection) {}
							
			public ModelRules CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter, null);
				
				ModelRules filteredView = Collection.Repository.Factory.CreateModelRules(null, true);
				
				if(filteredView != null)
				{
					filteredView.Init(Collection);
					// The view is initialized from the source collection, gets the filter text
					// added to its custom filters, and then becomes read-only.
					filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
					filteredView.IsReadOnly = true;
				}
				return filteredView;
			}
		}
		#endregion
	}
}
