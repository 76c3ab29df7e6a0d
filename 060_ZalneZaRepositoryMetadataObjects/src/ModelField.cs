#pragma warning disable 1591

using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp.Aspects;


namespace ZalneZa.Repository.Metadata.Objects {
/// <summary>
/// A field of a model table, with its data type, nullability, default value, width and precision;
/// its parent is the table referenced by IDTable.
/// </summary>
public class ModelField : DataObjectBase {
	// This is an unsealed class by requirement but should not be inherited.
	
	protected internal ModelField() {
	}



	/// <summary>
	/// Gets the value for the object name that is used as an identification within messages.
	/// </summary>
  public override string IdentificationName {
		get {
      return GetValue<string>(NameProperty);
    }
  }

	internal override ObjectDescriptor ObjectTypeDescriptor {
		get { return ModelField.ObjectType; }
	}

	internal override PropertyDescriptor[] PropertyDescriptors {
		get { return AllDescriptors; }
	}

	internal override int InitialCapacity {
		get { return 10; }
	}

	internal override void Cleanup(){
		RawData.Invalidate();
	}

	// <summary>
	// Invalidates all collection (related to this DataObject instance) data and frees all associated collection data resources.
	// </summary>
	// <param name="recursive"><c>true</c> if child objects should be invalidate, otherwise <c>false</c>.</param>
	// <param name="keepPrivateData"><c>true</c> if this object is going to be persisted, otherwise <c>false</c>.</param>
	// <param name="invalidationType">the reason of invalidation.</param>
	internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType){
	
	}

	protected override void FreeChildUnchangedLazyProperties() {
	
	}

	internal override void OnChildObjectAdded(ObjectInsertedNotification notification){
		
	}

	internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
	
		return false;
	}

	internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
		if (IsValid) {
			if (IsCheckedout || IsNew) {
				if (!Update(throwException))
					return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// A null parent always matches; otherwise the parent id is compared with the user's view of
	/// IDTable.
	/// </summary>
	internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
		if (parentObject == null)
			return true;
		if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDTableProperty))
			return true;
		return false;
	}
	
	internal override void OnObjectParentChanged(UserDescriptor user) {
		ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDTableProperty));
	}

    /// <summary>
    /// Gets the history object for this class.
    /// </summary>
    public ModelFieldHistories History {
      get {
          return Repository.Factory.CreateModelFieldHistories(Repository, this);
        }
    }
   
    /// <summary>
    /// IDTable property.
    /// </summary>
    public ObjectId IDTable {
      get {
        return GetValue<ObjectId>(IDTableProperty);
      }
      set { 
        ValidatePropertyValue(IDTableProperty, value, "IDTable");
        SetValue(IDTableProperty, value);
				// Reassigning IDTable moves the field to another table, so parent bookkeeping runs
				// after the value is stored.
				OnObjectParentChanged(CurrentUser);
      }
    }
    /// <summary>
    /// Table property reference.
    /// </summary>
    ///<exception cref="ObjectDoesNotExistException">The object does not exist or is not visible within this repository.</exception>
    public ModelTable Table {
      get {
        return ModelTables.GetOrSelect(this.Repository, GetValue<ObjectId>(IDTableProperty));
      }
    }
    /// <summary>
    /// IDDataType property.
    /// </summary>
    public ObjectId DataTypeID {
      get {
        return GetValue<ObjectId>(IDDataTypeProperty);
      }
      internal set { 
        SetValue(IDDataTypeProperty, value);
      }
    }
    /// <summary>
    /// DataType property assignment.
    /// </summary>
    ///<exception cref="ObjectDoesNotExistException">The object does not exist or is not visible within this repository.</exception>
    /// <exception cref="ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException"> The value for this member does not exist or is empty.</exception>
    public DatabaseProviderDataType DataType {
      // DataType is required, so an unset id throws instead of returning null, unlike the optional
      // references on other objects.
      get {
				var id = GetValue<ObjectId>(IDDataTypeProperty);
				if (ObjectId.IsNullOrEmpty(id))
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "DataType");
        return DatabaseProviderDataTypes.GetOrSelect(this.Repository, id);
			}

        set { 
          ValidateObjectPropertyValue(IDDataTypeProperty, value, "DataType");
          // value.Id is read without a null check, so assigning null fails unless validation
          // rejects it first.
          SetValue(IDDataTypeProperty, value.Id);
        }
    }
    /// <summary>
    /// Name property.
    /// </summary>
    public string Name {
      get {
        return GetValue<string>(NameProperty);
      }
      set {
        ValidatePropertyValue(NameProperty, value, "Name");
        SetValue(NameProperty, value);
      }
    }

    /// <summary>
    /// Description property.
    /// </summary>
    public string Description {
      get {
        return GetValue<string>(DescriptionProperty);
      }
      set {
        ValidatePropertyValue(DescriptionProperty, value, "Description");
        SetValue(DescriptionProperty, value);
      }
    }

    /// <summary>
    /// AllowNull property.
    /// </summary>
    public bool AllowNull {
      get {
        return GetValue<bool>(AllowNullProperty);
      }
      set { 
        ValidatePropertyValue(AllowNullProperty, value, "AllowNull");
        SetValue(AllowNullProperty, value);
      }
    }

    /// <summary>
    /// Mandatory property.
    /// </summary>
    public bool Mandatory {
      get {
        return GetValue<bool>(MandatoryProperty);
      }
      set { 
        ValidatePropertyValue(MandatoryProperty, value, "Mandatory");
        SetValue(MandatoryProperty, value);
      }
    }

    /// <summary>
    /// DefaultValue property.
    /// </summary>
    public string DefaultValue {
      get {
        return GetValue<string>(DefaultValueProperty);
      }
      set {
        ValidatePropertyValue(DefaultValueProperty, value, "DefaultValue");
        SetValue(DefaultValueProperty, value);
      }
    }

    /// <summary>
    /// Width property.
    /// </summary>
    public int Width {
      get {
        return GetValue<int>(WidthProperty);
      }
      set { 
        ValidatePropertyValue(WidthProperty, value, "Width");
        SetValue(WidthProperty, value);
      }
    }

    /// <summary>
    /// Precision property.
    /// </summary>
    public int Precision {
      get {
        return GetValue<int>(PrecisionProperty);
      }
      set { 
        ValidatePropertyValue(PrecisionProperty, value, "Precision");
        SetValue(PrecisionProperty, value);
      }
    }
        /// <summary>
        /// Width and Precision default to 0 and both flags to false; DefaultValue starts as an
        /// empty string because its descriptor does not allow null.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
            data[NameProperty.Index] = string.Empty;
            data[AllowNullProperty.Index] = false;
            data[MandatoryProperty.Index] = false;
            data[DefaultValueProperty.Index] = string.Empty;
            data[WidthProperty.Index] = 0;
            data[PrecisionProperty.Index] = 0;
        }

  #region Property Descriptors

  /// <summary>
  /// Property descriptor for the IDTable property.
  /// </summary>
  public static readonly PropertyDescriptor IDTableProperty = new PropertyDescriptor("IDTable", 1, false);

  /// <summary>
  /// Property descriptor for the IDDataType property.
  /// </summary>
  public static readonly PropertyDescriptor IDDataTypeProperty = new PropertyDescriptor("IDDataType", 2, false);

  /// <summary>
  /// Property descriptor for the Name property.
  /// </summary>
  public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 50);

  /// <summary>
  /// Property descriptor for the Description property.
  /// </summary>
  public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);

  /// <summary>
  /// Property descriptor for the AllowNull property.
  /// </summary>
  public static readonly PropertyDescriptor AllowNullProperty = new PropertyDescriptor("AllowNull", 5, false);

  /// <summary>
  /// Property descriptor for the Mandatory property.
  /// </summary>
  public static readonly PropertyDescriptor MandatoryProperty = new PropertyDescriptor("Mandatory", 6, false);

  /// <summary>
  /// Property descriptor for the DefaultValue property.
  /// </summary>
  public static readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 7, false, 255);

  /// <summary>
  /// Property descriptor for the Width property.
  /// </summary>
  public static readonly PropertyDescriptor WidthProperty = new PropertyDescriptor("Width", 8, false);

  /// <summary>
  /// Property descriptor for the Precision property.
  /// </summary>
  public static readonly PropertyDescriptor PrecisionProperty = new PropertyDescriptor("Precision", 9, false);

	/// <summary>
	/// Object descriptor.
	/// </summary>
	public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelField", "ModelField", IDTableProperty, null);

	/// <summary>
	/// Order must match the property indexes 1 to 9 of the descriptors above.
	/// </summary>
	private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDTableProperty, IDDataTypeProperty, NameProperty, DescriptionProperty, AllowNullProperty, MandatoryProperty, DefaultValueProperty, WidthProperty, PrecisionProperty };
  
  #endregion
}
}
#pragma warning restore 1591
