#region Using Directives

using System;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a Collection of ModelRuleGroup objects.
	/// </summary>
	public class ModelRuleGroups : DataCollectionBase<ModelRuleGroup>
	{
		/// <summary>
		/// Returns a <see cref="ModelRuleGroups"/> instance, filled with one <see cref="ModelRuleGroup"/> from database, with the provided ObjectId.
		/// Can return <c>null</c>.
		/// </summary>
		internal static ModelRuleGroup GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without a cache or database lookup.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelRuleGroup lObject;
				UserDescriptor lUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// A cached copy visible to the repository user is preferred over a database read.
				if (repository.Cache.GetObjectIfVisible<ModelRuleGroup>(lUser, id, out lObject, checkTypeConsistency))
				{
					return lObject;
				}

				var lColl = repository.Factory.CreateModelRuleGroups(null, true);
				if (lColl != null)
				{
					lColl.Init(id);
					return lColl.GetOnlyOne();
				}
			}
			return null;
		}

		#region Constructor

		/// <summary>
		/// Primitive constructor.
		/// </summary>
		protected internal ModelRuleGroups(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Indexers

		/// <summary>
		/// Gets a collection <see cref="ModelRuleGroup"/> through the NAME.
		/// </summary>
		/// <exception cref="Exceptions.MemberDoesNotExistOrIsNotAccessibleException">If the intem with the NAME does not exist in the collection or is not allowed to access by member level security.</exception>
		/// <param name="memberName">The NAME of the provided item.</param>
		/// <returns>The <see cref="ModelRuleGroup"/> of the specified name.</returns>
		public ModelRuleGroup this[string memberName]
		{
			get
			{
				ModelRuleGroup lMember = Name(memberName);
				// A missing name returns null unless the repository is set to throw from indexers.
				if (lMember == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
				}
				return lMember;
			}
		}

 		/// <summary>
		/// Retrieves whether there is a member in the Collection through the NAME property.
		/// </summary>
		/// <param name="name">The NAME of the searched member object.</param>
		/// <returns>
		/// True, if the member with the given NAME exists in this collection, False otherwise.
		/// </returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to get the member through the NAME property.
		/// </summary>
		/// <param name="name">The NAME of the searched member object.</param>
		/// <param name="item">Gets the value of the member if it existed.</param>
		/// <returns>
		/// True, if the member with the given NAME existed, false otherwise.
		/// </returns>
		public bool TryGet(string name, out ModelRuleGroup item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// Tries to get the member through the NAME property.
		/// </summary>
		/// <param name="name">The NAME of the searched member object.</param>
		/// <returns>
		/// Gets the value of the member if it existed, <c>null</c> otherwise.
		/// </returns>
		public ModelRuleGroup TryGet(string name)
		{
			return Name(name);
		}

		private ModelRuleGroup Name(string membername)
		{
			// A null name never matches; the search is a linear scan comparing upper-cased names,
			// so "Sales" and "SALES" are the same.
			if (membername == null) return null;
			foreach (ModelRuleGroup obj in this)
			{
				// Members without a name are skipped; with duplicate names the first in
				// enumeration order wins.
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
					return obj;
			}
			return null;
		}

		#endregion

		#region Protected Properties

		/// <summary>
		/// Gets the object type descriptor.
		/// </summary>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelRuleGroup.ObjectType; }
		}

		#endregion Protected Properties

		#region Overridden members

		/// <summary>
		/// Creates a new ModelRuleGroup object from raw (database) data.
		/// </summary>
		internal override ModelRuleGroup CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId lId = new ObjectId(data[IdProperty.Index].ToString());
			var lObj = Repository.Factory.CreateModelRuleGroup(lId);
			if ((lObj != null) && !lObj.IsValid)
			{
				lObj.InitObjectData(data, loadingType);
			}
			return lObj;
		}

		#endregion

		#region Collection management

		/// <summary>
		/// Adds a new ModelRuleGroup to the collection.
		/// </summary>
		public ModelRuleGroup Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new ModelRuleGroup to the collection with predefined Id.
		/// </summary>
		public ModelRuleGroup Add(ObjectId id)
		{
			ModelRuleGroup lObj = null;
			if (IsReadOnly == false)
			{
				lObj = Repository.Factory.CreateModelRuleGroup(id);
				if ((lObj != null) && !lObj.IsValid)
				{
					lObj.InitNewObject();
					// When the parent is itself a group, the new group inherits that group's model
					// and records it as parent group; otherwise the parent is taken to be the
					// model.
					if (lObj.GetType() == ParentObject.GetType())
					{
						lObj.IDModel = ((ModelRuleGroup)ParentObject).IDModel;
					}
					else
					{
						// For a top-level group the parent's own Id is the model id and
						// IDParentRuleGroup stays unset.
						lObj.IDModel = ParentObject.Id;
					}
					if (lObj.GetType() == ParentObject.GetType())
					{
						lObj.IDParentRuleGroup = ParentObject.Id;
					}
					AddMemberToCollection(lObj, true);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return lObj;
		}

		#endregion

		#region Events

		internal void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Inserts are skipped on read-only views and while a refresh is pending.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId lId = (ObjectId)notification.Data[IdProperty.Index];
				var lObj = Repository.Factory.CreateModelRuleGroup(lId);
				if ((lObj != null) && !lObj.IsValid)
				{
					lObj.InitObjectData(notification);
					AddMemberToCollection(lObj, true);
				}
			}
		}

		#endregion

		#region ModelRuleGroupsViewFactory...

		/// <summary>
		/// Gets a ModelRuleGroups factory to create derived views of this collection.
		/// </summary>
		public ModelRuleGroupsViewFactory ViewFactory
		{
			get { return new ModelRuleGroupsViewFactory(this); }
		}

		/// <summary>
		/// Represents a factory object that allows you to create new derived view instances of the <see cref="ModelRuleGroups"/> member collection.
		/// </summary>
		public sealed class ModelRuleGroupsViewFactory : CollectionViewFactory<ModelRuleGroups, ModelRuleGroup>
		{
			internal ModelRuleGroupsViewFactory(ModelRuleGroups collection) : base(collection) { }

			/// <summary>
			/// Creates a ModelRuleGroups view.
			/// </summary>
			/// <param name="filter">The filter used to initialize the view</param>
			/// <returns>A filtered <see cref="ModelRuleGroups"/> view of the collection object.</returns>
			public ModelRuleGroups CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				ModelRuleGroups lView = Collection.Repository.Factory.CreateModelRuleGroups(null, true);
				if (lView != null)
				{
					// The filtered view is parentless and read-only, so Add on it throws.
					lView.Init(Collection);
					lView.SelectionSettings.CustomFilters.Add(filter.ToString());
					lView.IsReadOnly = true;
				}
				return lView;
			}
		}

		#endregion
	}
}
