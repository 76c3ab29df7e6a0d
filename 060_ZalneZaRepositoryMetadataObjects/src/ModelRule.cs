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
	/// Represents a single ModelRule object.
	/// </summary>
	public class ModelRule : DataObjectBase
	{
		#region Constructors

		/// <summary>
		/// Primitive constructor.
		/// </summary>
		protected internal ModelRule() : base() { }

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
		/// Capacity values are sizing hints for the raw data storage.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 10; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 1; }
		}

		#endregion

		#region Cleanup, cache management

		internal override void Cleanup()
		{
			// Dropping the child collection reference makes the next ModelRuleParameters access
			// rebuild it from the database.
			_collModelRuleParameters = null;
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collModelRuleParameters != null)
			{
				_collModelRuleParameters.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		/// <summary>
		/// Unload own unchanged lazy property values.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collModelRuleParameters != null)
			{
				_collModelRuleParameters.UnloadLazyProperties(true);
			}
		}

		#endregion

		#region Persistence management methods

		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Notifications are forwarded only if the parameter collection was already loaded; an
			// unloaded collection picks the new row up when it is first read.
			if ((_collModelRuleParameters != null) && (notification.ObjectType.ClassTypeEquals(ModelRuleParameter.ObjectType)))
			{
				_collModelRuleParameters.OnObjectAdded(notification);
			}
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRuleParameter.ObjectType))
			{
				// Without initializeCollection an unloaded parameter collection is not forced into
				// existence, and false is returned.
				return (_collModelRuleParameters != null || initializeCollection) && ModelRuleParameters.Add(dataObject);
			}

			return false;
		}

		/// <summary>
		/// The rule itself is saved before its parameters, and the first failing save stops the
		/// rest and returns false.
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
				if (recursive && (_collModelRuleParameters != null))
				{
					if (!_collModelRuleParameters.UpdateChilds(recursive, throwException)) return false;
				}
			}

			return true;
		}

		/// <summary>
		/// A null parent matches anything; otherwise the rule belongs to either its model or its
		/// rule group, checked with the given user's view of the raw data.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelRuleGroupProperty))
			{
				return true;
			}
		
			return false;
		}

		/// <summary>
		/// Both parent links are re-applied, since a rule can hang under a model and under a rule
		/// group at once.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelRuleGroupProperty));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the history data of this object.
		/// </summary>
		public ModelRuleHistories History
		{
			get
			{
				return this.Repository.Factory.CreateModelRuleHistories(Repository, this);
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The Name property of the ModelRule object.
		/// </summary>
		public string Name
		{
			get { return GetValue<string>(NameProperty); }
			set { ValidatePropertyValue(NameProperty, value); SetValue(NameProperty, value); }
		}

		/// <summary>
		/// The Description property of the ModelRule object.
		/// </summary>
		public string Description
		{
			get { return GetValue<string>(DescriptionProperty); }
			set { ValidatePropertyValue(DescriptionProperty, value); SetValue(DescriptionProperty, value); }
		}

		/// <summary>
		/// The IsAccelerator property of the ModelRule object.
		/// </summary>
		public bool IsAccelerator
		{
			get { return GetValue<bool>(IsAcceleratorProperty); }
			set { ValidatePropertyValue(IsAcceleratorProperty, value); SetValue(IsAcceleratorProperty, value); }
		}

		/// <summary>
		/// The IDModel property of the ModelRule object.
		/// The ObjectId of the Model object to which this ModelRule object belongs.
		/// </summary>
		public ObjectId IDModel
		{
			get { return GetValue<ObjectId>(IDModelProperty); }
			set 
			{
				ValidatePropertyValue(IDModelProperty, value); 
				SetValue(IDModelProperty, value);

				// Changing the owning model moves the rule between parent collections, using the
				// current user's data.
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
		/// The Target property of the ModelRule object.
		/// </summary>
		public string Target
		{
			get { return GetValue<string>(TargetProperty); }
			set { ValidatePropertyValue(TargetProperty, value); SetValue(TargetProperty, value); }
		}

		/// <summary>
		/// The AleaStyle property of the ModelRule object.
		/// </summary>
		public bool? AleaStyle
		{
			get { return GetValue<bool?>(AleaStyleProperty); }
			set { ValidatePropertyValue(AleaStyleProperty, value); SetValue(AleaStyleProperty, value); }
		}

		/// <summary>
		/// The IDProjectCommand property of the ModelRule object.
		/// The ObjectId of the ProjectCommand object to which this ModelRule object refers.
		/// </summary>
		public ObjectId ProjectCommandID
		{
			get { return GetValue<ObjectId>(IDProjectCommandProperty); }
			internal set { SetValue(IDProjectCommandProperty, value); }
		}

		/// <summary>
		/// The IDProjectCommand property converted as object (requires DataAccess = AccessMode.Select).
		/// </summary>
		public ProjectCommand ProjectCommand
		{
			get { return ProjectCommands.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectCommandProperty)); }
			// Assigning null clears the link; otherwise only the referenced command's Id is
			// stored.
			set { ValidateObjectPropertyValue(IDProjectCommandProperty, value); SetValue(IDProjectCommandProperty, (value != null) ? value.Id : null); }
		}

		/// <summary>
		/// The CellType property of the ModelRule object.
		/// </summary>
		public string CellType
		{
			get { return GetValue<string>(CellTypeProperty); }
			set { ValidatePropertyValue(CellTypeProperty, value); SetValue(CellTypeProperty, value); }
		}

		/// <summary>
		/// The IDModelRuleGroup property of the ModelRule object.
		/// The ObjectId of the ModelRuleGroup object to which this ModelRule object belongs.
		/// </summary>
		public ObjectId IDModelRuleGroup
		{
			get { return GetValue<ObjectId>(IDModelRuleGroupProperty); }
			set 
			{
				ValidatePropertyValue(IDModelRuleGroupProperty, value); 
				SetValue(IDModelRuleGroupProperty, value);

				// Changing the group re-links the rule under its new parent collections.
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// The Formula property of the ModelRule object.
		/// </summary>
		public string Formula
		{
			get { return GetValue<string>(FormulaProperty); }
			set { ValidatePropertyValue(FormulaProperty, value); SetValue(FormulaProperty, value); }
		}
		#endregion

		#region Public Child Objects

		#region ModelRuleParameters
        private ModelRuleParameters _collModelRuleParameters = null;

		/// <summary>
		/// Gets the child objects collection of type <see cref="ModelRuleParameters"/>.
		/// </summary>
		public ModelRuleParameters ModelRuleParameters
		{
			get { return EnsureInitialized(ref _collModelRuleParameters, 
				() => { ModelRuleParameters lColl = null;
				// A rule without an Id yields a null collection, as there is no key to filter
				// parameters by.
				if (Id != null)
				{
                    lColl = this.Repository.Factory.CreateModelRuleParameters(this, false);
					// Children are selected by their IDModelRule column matching this rule's Id in
					// upper case.
					lColl.Init(ModelRuleParameter.IDModelRuleProperty, Id.ToString().ToUpper());
				}
				return lColl; } ); }
		}

		#endregion

		#endregion

		#region PropertyDescriptors

		/// <summary>
		/// The property descriptor for the Name property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);

		/// <summary>
		/// The property descriptor for the Description property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);

		/// <summary>
		/// The property descriptor for the IsAccelerator property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor IsAcceleratorProperty = new PropertyDescriptor("IsAccelerator", 3, false, 0);

		/// <summary>
		/// The property descriptor for the IDModel property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 4, false, 0);

		/// <summary>
		/// The property descriptor for the Target property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor TargetProperty = new PropertyDescriptor("Target", 5, true, 255);

		/// <summary>
		/// The property descriptor for the AleaStyle property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor AleaStyleProperty = new PropertyDescriptor("AleaStyle", 6, true, 0);

		/// <summary>
		/// The property descriptor for the IDProjectCommand property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 7, true, 0);

		/// <summary>
		/// The property descriptor for the CellType property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor CellTypeProperty = new PropertyDescriptor("CellType", 8, true, 5);

		/// <summary>
		/// The property descriptor for the IDModelRuleGroup property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor IDModelRuleGroupProperty = new PropertyDescriptor("IDModelRuleGroup", 9, true, 0);

		/// <summary>
		/// The property descriptor for the Formula property of the ModelRule object.
		/// </summary>
		public static readonly PropertyDescriptor FormulaProperty = new PropertyDescriptor("Formula", 18, true, 1073741823);

		#endregion

		#region ObjectDescriptor

		/// <summary>
		/// The object descriptor of this class.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelRule", "ModelRule", IDModelProperty, IDModelRuleGroupProperty);

		/// <summary>
		/// The order here need not match the index numbers; Formula is stored at index 18, not 10.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
			{ NameProperty, DescriptionProperty, IsAcceleratorProperty, IDModelProperty, TargetProperty, AleaStyleProperty, 
				IDProjectCommandProperty, CellTypeProperty, IDModelRuleGroupProperty, FormulaProperty };

		#endregion

		#region Default values

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name is non-nullable, so new rules start with an empty name and IsAccelerator false
			// instead of null.
			data[NameProperty.Index] = string.Empty;
			data[IsAcceleratorProperty.Index] = false;
		}

		#endregion
	}
}
