/*
 * Resolves, names, creates and filters Model objects. Name lookups go through one case-insensitive
 * linear search. New models are tied to the collection's parent through IDProject, and filtered
 * views are read-only copies of the source collection.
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
	public partial class Models
	{
		/// <summary>
		/// Checks the cache for an object visible to the repository user before falling back to a
		/// one-object query. A null or empty id, or no collection from the factory, yields null.
		/// </summary>
		internal static Model GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if(!ObjectId.IsNullOrEmpty(id))
			{
				Model newObject;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if(repository.Cache.GetObjectIfVisible(user, id, out newObject, checkTypeConsistency))
				{
					return newObject;
				}			
				Models collection = repository.Factory.CreateModels(null, true);
				if(collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		
		protected internal Models(DataObjectBase parent) : base (parent) {}
		
		#region Collection Indexers by Name
		public Model this[string memberName] 
		{
            get 
            { 
                var obj = Name(memberName);
                // Whether a missing name throws or yields null depends on the repository's
                // IndexerThrowsException setting.
                if(obj == null && Repository.IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                return obj;
            }
		}
		
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }
		public bool TryGet(string name, out Model item)
		{
			item = Name(name);
			return item != null;
		}
		public Model TryGet(string name)
		{
			return Name(name);
		}
		private Model Name(string membername)
		{
            if (membername == null) return null;
		    foreach (var obj in this)
		    {
		        // Upper-casing both sides makes "Sales" and "SALES" equal. The first match wins,
		        // and members with a null Name never match.
		        if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper())) return obj;
		    }
		
			return null;
		}
		#endregion

		#region Collection Class Overrides

		internal override ObjectDescriptor ContentTypeDescriptor { get { return Model.ObjectType; } }

		internal override Model CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is converted to text and parsed into an ObjectId before the factory
			// call. An instance that is already valid is returned without being reloaded from the
			// row.
			var id = new ObjectId(data[IdProperty.Index].ToString());
			var item = Repository.Factory.CreateModel( id);
			if(item != null && !item.IsValid) item.InitObjectData(data, loadingType);
			return item;
		}

		#endregion
		public Model Add()
		{
			return Add(ObjectId.NewId());
		}
		
		public Model Add(ObjectId id)
		{
			Model obj = null;
			if(!IsReadOnly)
			{
				var item = Repository.Factory.CreateModel(id);
				if(item != null && !item.IsValid)
				{
					item.InitNewObject();  

					// Every new model takes the collection parent's Id as its IDProject, whatever
					// the parent's type.
					item.IDProject = ParentObject.Id;
					AddMemberToCollection(item, true);
					obj = item;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}

			// Returns null if the factory produced nothing or an already valid object; a read-only
			// collection throws instead.
			return obj;
		}

		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{		
			// Insert notifications are dropped by read-only views and while a refresh is
			// requested.
			if(!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId) notification.Data[IdProperty.Index];
				var item = Repository.Factory.CreateModel(id);
				if(item != null && !item.IsValid)
				{
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

		#region View Factory
		
		public ModelsViewFactory ViewFactory { get { return new ModelsViewFactory(this); } }

		public sealed class ModelsViewFactory : CollectionViewFactory<Models, Model>
		{
			internal ModelsViewFactory(Models collection) : base(collection) {}
							
			public Models CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter, null);
				
				Models filteredView = Collection.Repository.Factory.CreateModels(null, true);
				
				if(filteredView != null)
				{
					filteredView.Init(Collection);
					filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Marking the view read-only makes Add throw CollectionIsReadOnlyException and
					// makes OnObjectAdded ignore notifications for it.
					filteredView.IsReadOnly = true;
				}
				return filteredView;
			}
		}
		#endregion
	}
}
