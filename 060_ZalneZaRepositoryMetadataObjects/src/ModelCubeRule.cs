using System;
using System.Collections;
using System.Diagnostics;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Object class

	/// <summary>
	/// Data object that represents a metadata ModelCubeRule object.
	/// </summary>
	[DebuggerDisplay("ModelCubeRule '{ModelCubeID}.{ModelRuleID}' of '{Name}'", Name = "ModelCubeRule")]
	public class ModelCubeRule : DataObjectBase
	{
		#region Constructors

		/// <summary>
		/// Instances come only from the repository factory, which reuses cached objects for a given
		/// id.
		/// </summary>
		protected internal ModelCubeRule() {}

		#endregion

		#region Properties

		/// <summary>
		/// Slot indexes 1 to 3 follow the id in slot 0 and must stay in line with the stored
		/// columns.
		/// </summary>
		public static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 1);
		public static readonly PropertyDescriptor IDModelRuleProperty = new PropertyDescriptor("IDModelRule", 2);
		public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3);


		/// <summary>
		/// Gets descriptor of the ModelCubeRule object.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelCubeRule", "ModelCubeRule", IDModelCubeProperty, null);

		/// <summary>
		/// See document ObjectBase.ObjectTypeDescriptor for more information.
		/// </summary>
		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		/// <summary>
		/// List of all property descriptors aggregated by type to be used during load.
		/// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors =
			new[]
				{
					IDModelCubeProperty,  
					IDModelRuleProperty,  
					OrdinalProperty, 
				};

		/// <summary>
		/// See document ObjectBase.PropertyDescriptors for more information.
		/// </summary>
		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }


		/// <summary>
		/// See document ObjectBase.InitialCapacity for more information.
		/// </summary>
		internal override int InitialCapacity { get { return 4; } }

		/// <summary>
		/// See document ObjectBase.Cleanup for more information.
		/// </summary>
		internal override void Cleanup()
		{
			// Only raw values are dropped; a rule link owns no child collections.
			RawData.Invalidate();
		}

		/// <summary>
		/// See definition in DataObjectBase declaration for more information.
		/// </summary>
		/// <param name="recursive"></param>
		/// <param name="keepPrivateData"></param>
		/// <param name="invalidationType"></param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{ }

		#endregion

		#region child object management
		/// <summary>
		/// See document ObjectBase.FreeChildUnchangedLazyProperties for more information.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{ }

		/// <summary>
		/// See document ObjectBase.OnChildObjectAdded for more information.
		/// </summary>
		/// <param name="notification"></param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		}

		/// <summary>
		/// See document ObjectBase.AddChildObject for more information.
		/// </summary>
		/// <param name="dataObject"></param>
		/// <param name="initializeCollection"></param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// Rule links have no children, so any object offered as a child is declined.
			return false;
		}

		/// <summary>
		/// See definition of UpdateWithChildCollections in ObjectBase class declaration.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Objects that are not new or checked out are skipped and count as success, so the
			// parent's update keeps going.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		#endregion

		#region object parent management

		/// <summary>
		/// A null parent matches everything; otherwise the cube id as seen by the given user must
		/// equal the parent id.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if(parentObject == null)
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user ,IDModelCubeProperty))
				return true;

			return false;
		}

		/// <summary>
		/// Moves the object under the cube stored in IDModelCube; it must be called after that id
		/// is written.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelCubeProperty));
		}

		#endregion

		#region Domain Specific Properties


		/// <summary>
		/// Returns History collection for the object
		/// </summary>
		public ModelCubeRuleHistories History
		{
			get
			{
				// A new history collection is built on every read.
				return ((Repository)Repository).Factory.CreateModelCubeRuleHistories((Repository)Repository, this);
			}
		}
				
		public ObjectId ModelCubeID
		{
			get { return GetValue<ObjectId>(IDModelCubeProperty); }
			internal set { SetValue(IDModelCubeProperty, value); }
		}

		public ModelCube ModelCube
		{
			get
			{
				var modelCubePropertyId = GetValue<ObjectId>(IDModelCubeProperty);
				// An unset cube id throws, while ModelCubeID returns the empty id.
				if (ObjectId.IsNullOrEmpty(modelCubePropertyId))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ModelCube");

				return ModelCubes.GetOrSelect((Repository)Repository, modelCubePropertyId);
			}
			
			set
			{
				this.ValidateObjectPropertyValue(IDModelCubeProperty, value, "ModelCube");

				SetValue(IDModelCubeProperty, value.Id);
				// Only changing the cube moves the object to another parent; changing the rule
				// only updates the id.
				OnObjectParentChanged(CurrentUser);
			}
		}

			
		public ObjectId ModelRuleID
		{
			get { return GetValue<ObjectId>(IDModelRuleProperty); }
			internal set { SetValue(IDModelRuleProperty, value); }
		}

		public ModelRule ModelRule
		{
			get
			{
				var modelRulePropertyId = GetValue<ObjectId>(IDModelRuleProperty);
				// An unset rule id throws instead of returning null.
				if (ObjectId.IsNullOrEmpty(modelRulePropertyId))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ModelRule");

				return ModelRules.GetOrSelect((Repository)Repository, modelRulePropertyId);
			}
			
			set
			{
				this.ValidateObjectPropertyValue(IDModelRuleProperty, value, "ModelRule");

				SetValue(IDModelRuleProperty, value.Id);
			}
		}

			
		public Int32 Ordinal
		{
			get { return GetValue<Int32>(OrdinalProperty); }
			set
			{
				this.ValidatePropertyValue(OrdinalProperty, value, "Ordinal");

				SetValue(OrdinalProperty, value);
			}
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New rule links start with ordinal 0; both ids stay unset until they are assigned.
			data[OrdinalProperty.Index] = (Int32)0;

		}
		#endregion
		#region Domain Specific Methods

		#endregion

	}

	#endregion
	#region Object Collection class

	/// <summary>
	/// Holds a collection of ModelCubeRule objects.
	/// </summary>
	public class ModelCubeRules : DataCollectionBase<ModelCubeRule>
	{
		#region Factory methods

		/// <summary>
		/// Checks the cache as the repository user first, then falls back to loading a read-only,
		/// unparented list by id. Null and empty ids return null.
		/// </summary>
		internal static ModelCubeRule GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			ModelCubeRule item;
			UserDescriptor userContext = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			
            if (repository.Cache.GetObjectIfVisible<ModelCubeRule>(userContext, id, out item, checkTypeConsistency))
				return item;

			var list = repository.Factory.CreateModelCubeRules(parent:null, readOnly:true);
			if (list != null)
			{
				list.Init(id);
				return list.GetOnlyOne();
			}

			return null;
		}

		#endregion

		#region member defaults etc. (Constructor, operations)

		/// <summary>
		/// Constructor, never to be called from outside the object class
		/// </summary>
		protected internal ModelCubeRules(DataObjectBase parent)
			: base(parent)
		{ }

		/// <summary>
		/// Property reporting collection type
		/// </summary>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelCubeRule.ObjectType; }
		}

		/// <summary>
		/// Creates a member ModelCubeRule from a database data
		/// </summary>
		/// <param name="data">data from database</param>
        /// <param name="loadingType"></param>
		/// <returns>member</returns>
		internal override ModelCubeRule CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var newId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var newMember = Repository.Factory.CreateModelCubeRule(newId);
			if (newMember != null)
			{
				// When the factory returns an object that is already loaded, its current data is
				// kept.
				if (!newMember.IsValid)
					newMember.InitObjectData(data, loadingType);
			}

			return newMember;
		}

		#endregion

		#region data member administration

		/// <summary>
		/// Inserts newly created ModelCubeRule in to collection
		/// </summary>
		/// <returns>empty new object</returns>
		public ModelCubeRule Add()
		{
			return this.Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary>
		/// Inserts newly created ModelCubeRule in to collection which has specified id
		/// </summary>
		/// <param name="id">specified id</param>
		/// <returns>new object with specified Id</returns>
		public ModelCubeRule Add(ObjectId id)
		{
			ModelCubeRule dataObject = null;
			// Read-only collections throw; null is returned if the factory yields nothing or an
			// object that is already loaded.
			if (!IsReadOnly)
			{
				var newMember = Repository.Factory.CreateModelCubeRule(id);
				if (newMember != null && !newMember.IsValid)
				{
				    newMember.InitNewObject();

				    // Under a cube, the new link is attached immediately, which registers it as
				    // that cube's child.
				    if (this.ParentObject is ModelCube)
				        newMember.ModelCube = (ModelCube)this.ParentObject;

					this.AddMemberToCollection(newMember, true);

					dataObject = newMember;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.GetType(), ContentTypeDescriptor);
			return dataObject;
		}

		/// <summary>
		/// See document ObjectBase.OnChildObjectAdded for more information.
		/// </summary>
		/// <param name="notification"></param>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Skipped while a refresh is pending, because the reload will include the inserted
			// row.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
				var item = Repository.Factory.CreateModelCubeRule(id);

				if (item != null && !item.IsValid)
				{
					item.InitObjectData(notification);

					this.AddMemberToCollection(item, true);
				}
			}
		}

		#endregion

		#region view factory methods

		public ModelCubeRulesViewFactory ViewFactory
		{
			get { return new ModelCubeRulesViewFactory(this); }
		}

		public sealed class ModelCubeRulesViewFactory : View.CollectionViewFactory<ModelCubeRules, ModelCubeRule>
		{
			internal ModelCubeRulesViewFactory(ModelCubeRules collection)
				: base(collection)
			{
			}

			/// <summary>
			/// Creates a read only filtered view of the original collection, encapsulating the original collection as member.
			/// </summary>
			/// <param name="filter"></param>
			/// <returns>View collection or null if it could not be created</returns>
			public ModelCubeRules CreateFilteredView(SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				ModelCubeRules viewList = null;
				// A parentless list means IsMyParent accepts every member, so only the filter
				// narrows the view.
				var list = Collection.Repository.Factory.CreateModelCubeRules(parent:null, readOnly:true);
				if (list != null)
				{
					list.Init(this.Collection);
					list.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Set again after Init so the view always rejects Add.
					list.IsReadOnly = true;

					viewList = list;
				}
				return viewList;
			}
		}
		#endregion
	}

	#endregion
}
