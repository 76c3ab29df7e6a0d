/*
 * Loads, creates and filters ModelRuleParameter objects. GetOrSelect resolves a single parameter
 * by id, checking the repository cache before querying. CreateMember and OnObjectAdded turn data
 * rows or insert notifications into members. Add creates new parameters and links them to the
 * owning ModelRule, and the view factory builds read-only filtered copies.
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
	public partial class ModelRuleParameters
	{
		/// <summary>
		/// Returns null for a null or empty id. Otherwise the cache is asked first for an object
		/// visible to the repository user. On a miss, a parentless collection is initialized with
		/// the id and GetOnlyOne returns its member. Null is also returned if the factory yields no
		/// collection.
		/// </summary>
		internal static ModelRuleParameter GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if(!ObjectId.IsNullOrEmpty(id))
			{
				ModelRuleParameter newObject;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if(repository.Cache.GetObjectIfVisible(user, id, out newObject, checkTypeConsistency))
				{
					return newObject;
				}			
				ModelRuleParameters collection = repository.Factory.CreateModelRuleParameters(null, true);
				if(collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		
		protected internal ModelRuleParameters(DataObjectBase parent) : base (parent) {}

		#region Collection Class Overrides

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelRuleParameter.ObjectType; } }

		internal override ModelRuleParameter CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The row's id is turned into text and parsed back into an ObjectId. Only an instance
			// that is not yet valid is filled from the row, so one the factory returns already
			// valid keeps its current data.
			var id = new ObjectId(data[IdProperty.Index].ToString());
			var item = Repository.Factory.CreateModelRuleParameter( id);
			if(item != null && !item.IsValid) item.InitObjectData(data, loadingType);
			return item;
		}

		#endregion
		public ModelRuleParameter Add()
		{
			return Add(ObjectId.NewId());
		}
		
		public ModelRuleParameter Add(ObjectId id)
		{
			ModelRuleParameter obj = null;
			if(!IsReadOnly)
			{
				var item = Repository.Factory.CreateModelRuleParameter(id);
				if(item != null && !item.IsValid)
				{
					item.InitNewObject();  

					// The parent goes through the ModelRule setter, which validates it and
					// re-links the parent. Under any other parent type the rule id stays unset.
					if(ParentObject is ModelRule) { item.ModelRule = (ModelRule) ParentObject; }
					
					AddMemberToCollection(item, true);
					obj = item;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}

			// Null is returned when the factory gives no object or gives one that is already
			// valid.
			return obj;
		}

		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{		
			// Notifications are ignored by read-only views and while a refresh is pending.
			if(!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId) notification.Data[IdProperty.Index];
				var item = Repository.Factory.CreateModelRuleParameter(id);
				if(item != null && !item.IsValid)
				{
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

		#region View Factory
		
		public ModelRuleParametersViewFactory ViewFactory { get { return new ModelRuleParametersViewFactory(this); } }

		public sealed class ModelRuleParametersViewFactory : CollectionViewFactory<ModelRuleParameters, ModelRuleParameter>
		{
			internal ModelRuleParametersViewFactory(ModelRuleParameters collection) : base(collection) {}
							
			public ModelRuleParameters CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter, null);
				
				ModelRuleParameters filteredView = Collection.Repository.Factory.CreateModelRuleParameters(null, true);
				
				if(filteredView != null)
				{
					filteredView.Init(Collection);
					// The filter's text is added to the view's custom filters, and the view is
					// then made read-only, so Add throws and OnObjectAdded skips it.
					filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
					filteredView.IsReadOnly = true;
				}
				return filteredView;
			}
		}
		#endregion
	}
}
