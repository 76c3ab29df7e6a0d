#region Using Directives

using System;
using System.Linq;
using System.Data;
using System.Collections;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository;
using ZalneZa.Repository.Resources;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a single ModelRuleGroup object.
	/// </summary>
	public class ModelRuleGroup : DataObjectBase
	{
		#region Constructors

		/// <summary>
		/// Primitive constructor.
		/// </summary>
		protected internal ModelRuleGroup() : base() { }

		#endregion

		#region Private Properties

		/// <summary>
		/// Returns the Name property value of this object.
		/// </summary>
		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(NameProperty);
			}
		}

		/// <summary>
		/// Gets the object descriptor. Should be defined by any concrete descendant class.
		/// </summary>
		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get { return ObjectType; }
		}

		/// <summary>
		/// Gets the object property descriptors. Should be defined by any concrete descendant class.
		/// </summary>
		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get
			{
				return AllDescriptors;
			}
		}

		/// <summary>
		/// Sizing hint for the raw data storage of a group.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 6; }
		}

		#endregion

		#region Cleanup, cache management

		internal override void Cleanup()
		{
			// Both child collections are dropped so they are rebuilt from the database on next
			// access.
			_collModelRules = null;
			_collModelRuleGroups = null;
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collModelRules != null)
			{
				_collModelRules.Invalidate(recursive, keepPrivateData, invalidationType);
			}
			if (_collModelRuleGroups != null)
			{
				_collModelRuleGroups.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		/// <summary>
		/// Unload own unchanged lazy property values.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collModelRules != null)
			{
				_collModelRules.UnloadLazyProperties(true);
			}
			if (_collModelRuleGroups != null)
			{
				_collModelRuleGroups.UnloadLazyProperties(true);
			}
		}

		#endregion

		#region Persistence management methods

		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Only one collection receives a notification; rule and group inserts are told apart
			// by object type, and unloaded collections are skipped.
			if ((_collModelRules != null) && (notification.ObjectType.ClassTypeEquals(ModelRule.ObjectType)))
			{
				_collModelRules.OnObjectAdded(notification);
			} else
            if ((_collModelRuleGroups != null) && (notification.ObjectType.ClassTypeEquals(ModelRuleGroup.ObjectType)))
			{
				_collModelRuleGroups.OnObjectAdded(notification);
			}
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// Rules go to ModelRules and nested groups to ModelRuleGroups; any other type is
			// refused with false.
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRule.ObjectType))
			{
				return (_collModelRules != null || initializeCollection) && ModelRules.Add(dataObject);
			}
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRuleGroup.ObjectType))
			{
				return (_collModelRuleGroups != null || initializeCollection) && ModelRuleGroups.Add(dataObject);
			}

			return false;
		}

		/// <summary>
		/// The group is saved first, then its rules, then its nested groups; the first failure
		/// stops the rest and returns false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
				// update own child object collections
				if (recursive && (_collModelRules != null))
				{
					if (!_collModelRules.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive && (_collModelRuleGroups != null))
				{
					if (!_collModelRuleGroups.UpdateChilds(recursive, throwException)) return false;
				}
			}

			return true;
		}

		/// <summary>
		/// A group belongs to its model and, when nested, to its parent group; a null parent
		/// matches anything.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDParentRuleGroupProperty))
			{
				return true;
			}
		
			return false;
		}

		/// <summary>
		/// Both links are re-applied so the group moves under the right model and parent group.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDParentRuleGroupProperty));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the history data of this object.
		/// </summary>
		public ModelRuleGroupHistories History
		{
			get
			{
				return this.Repository.Factory.CreateModelRuleGroupHistories(Repository, this);
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The IDModel property of the ModelRuleGroup object.
		/// The ObjectId of the Model object to which this ModelRuleGroup object belongs.
		/// </summary>
		public ObjectId IDModel
		{
			get { return GetValue<ObjectId>(IDModelProperty); }
			set 
			{
				ValidatePropertyValue(IDModelProperty, value); 
				SetValue(IDModelProperty, value);

				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// The IDModel property converted as object (requires DataAccess = AccessMode.Select).
		/// </summary>
		public Model Model
		{
			get { return Models.GetOrSelect(Repository, GetValue<ObjectId>(IDModelProperty)); }
		}

		/// <summary>
		/// The Name property of the ModelRuleGroup object.
		/// </summary>
		public string Name
		{
			get { return GetValue<string>(NameProperty); }
			set { ValidatePropertyValue(NameProperty, value); SetValue(NameProperty, value); }
		}

		/// <summary>
		/// The Description property of the ModelRuleGroup object.
		/// </summary>
		public string Description
		{
			get { return GetValue<string>(DescriptionProperty); }
			set { ValidatePropertyValue(DescriptionProperty, value); SetValue(DescriptionProperty, value); }
		}

		/// <summary>
		/// The Ordinal property of the ModelRuleGroup object.
		/// </summary>
		public int? Ordinal
		{
			get { return GetValue<int?>(OrdinalProperty); }
			set { ValidatePropertyValue(OrdinalProperty, value); SetValue(OrdinalProperty, value); }
		}

		/// <summary>
		/// The IDParentRuleGroup property of the ModelRuleGroup object.
		/// The ObjectId of the ModelRuleGroup object to which this ModelRuleGroup object belongs.
		/// </summary>
		public ObjectId IDParentRuleGroup
		{
			get { return GetValue<ObjectId>(IDParentRuleGroupProperty); }
			set 
			{
				ValidatePropertyValue(IDParentRuleGroupProperty, value); 
				SetValue(IDParentRuleGroupProperty, value);

				// Reparenting a group re-links it under its new parent group collection.
				OnObjectParentChanged(CurrentUser);
			}
		}
		#endregion

		#region Public Child Objects

		#region ModelRules
        private ModelRules _collModelRules = null;

		/// <summary>
		/// Gets the child objects collection of type <see cref="ModelRules"/>.
		/// </summary>
		public ModelRules ModelRules
		{
			get { return EnsureInitialized(ref _collModelRules, 
				() => { ModelRules lColl = null;
				if (Id != null)
				{
                    lColl = this.Repository.Factory.CreateModelRules(this, false);
					// Rules of this group are selected by IDModelRuleGroup equal to this group's
					// Id in upper case.
					lColl.Init(ModelRule.IDModelRuleGroupProperty, Id.ToString().ToUpper());
				}
				return lColl; } ); }
		}

		#endregion

		#region ModelRuleGroups
        private ModelRuleGroups _collModelRuleGroups = null;

		/// <summary>
		/// Gets the child objects collection of type <see cref="ModelRuleGroups"/>.
		/// </summary>
		public ModelRuleGroups ModelRuleGroups
		{
			get { return EnsureInitialized(ref _collModelRuleGroups, 
				() => { ModelRuleGroups lColl = null;
				if (Id != null)
				{
                    lColl = this.Repository.Factory.CreateModelRuleGroups(this, false);
					// Nested groups are selected by IDParentRuleGroup equal to this group's Id,
					// which forms the group tree.
					lColl.Init(IDParentRuleGroupProperty, Id.ToString().ToUpper());
				}
				return lColl; } ); }
		}

		#endregion

		#endregion

		#region PropertyDescriptors

		/// <summary>
		/// The property descriptor for the IDModel property of the ModelRuleGroup object.
		/// </summary>
		public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 1, false, 0);

		/// <summary>
		/// The property descriptor for the Name property of the ModelRuleGroup object.
		/// </summary>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

		/// <summary>
		/// The property descriptor for the Description property of the ModelRuleGroup object.
		/// </summary>
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);

		/// <summary>
		/// The property descriptor for the Ordinal property of the ModelRuleGroup object.
		/// </summary>
		public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 4, true, 0);

		/// <summary>
		/// The property descriptor for the IDParentRuleGroup property of the ModelRuleGroup object.
		/// </summary>
		public static readonly PropertyDescriptor IDParentRuleGroupProperty = new PropertyDescriptor("IDParentRuleGroup", 5, true, 0);

		#endregion

		#region ObjectDescriptor

		/// <summary>
		/// The object descriptor of this class.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelRuleGroup", "ModelRuleGroup", IDModelProperty, IDParentRuleGroupProperty);

		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
			{ IDModelProperty, NameProperty, DescriptionProperty, OrdinalProperty, IDParentRuleGroupProperty };

		#endregion

		#region Default values

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name is non-nullable, so new groups start with an empty name.
			data[NameProperty.Index] = string.Empty;
		}

		#endregion
	}
}
