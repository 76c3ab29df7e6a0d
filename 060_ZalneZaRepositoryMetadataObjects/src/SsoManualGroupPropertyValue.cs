using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary> Object class for SsoManualGroupPropertyValue </summary>
  public class SsoManualGroupPropertyValue : DataObjectBase
  {
    /// <summary> Constructor to create a new <see cref="SsoManualGroupPropertyValue" /> object</summary>
    protected internal SsoManualGroupPropertyValue()
    {
    }

    /// <summary> The object descriptor for SsoManualGroupPropertyValue </summary>
    public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoManualGroupPropertyValue ObjectType = ObjectDescriptors.SsoManualGroupPropertyValue;

    /// <inheritdoc/>
    public override ObjectDescriptor GetObjectType()
    {
      return ObjectType;
    }

    #region Predefined Overrides and Operations  

    /// <summary> InitialCapacity for SsoManualGroupPropertyValue </summary>
    internal override int InitialCapacity
    {
      // Three slots are reserved initially, matching the lazy capacity below.
      get { return 3; }
    }

    /// <summary> Determines the number of expected properties to be fully inited </summary>
    internal override int InitialLazyCapacity
    {
      get { return 3; }
    }

    internal override void Cleanup()
    {
      RawData.Invalidate();
    }

    /// <summary>
    /// Intentionally empty: this object owns no child collections to invalidate.
    /// </summary>
    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
    } //end InvalidateCollections

    /// <summary>
    /// Free unchanged child objects. Method is called to free memory after a saving operation.
    /// </summary>
    protected override void FreeChildUnchangedLazyProperties()
    {
    }//end FreeChildUnchangedLazyProperties

    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
      var childObjProto = notification.ObjectTypePacket.Unwrap();
    }

    internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
    {
    }

    /// <summary>
    /// Always returns false because this type accepts no child objects.
    /// </summary>
    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
      ObjectDescriptor objectType = dataObject.GetObjectType();

      return false;
    }

    internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
    {
      // Invalid objects are skipped and still count as success.
      if (IsValid)
      {
        //check-in must be always performed when the object was programmatically created!
        //a new object in a lazy reference does not need data update - but must be checked-in
        if (IsCheckedout || IsNew)
        {
          // A failed update stops the save and is reported as false; a true result means either
          // saved or nothing needed saving.
          if (!UpdateData(throwException, immediateCheckin))
          {
            return false;
          }
        }
      }

      return true;
    }

    internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
    {
      // A null parent is treated as matching any object.
      if (parentObject == null)
      {
        return true;
      }

      // One-to-many dependency
      if (parentObject.Id == RawData.GetValue<ObjectId>(user, SsoManualGroupPropertyValue.ObjectType.Properties.IDCombAuthObj))
      {
        return true;
      }

      return false;
    }

    internal override void OnObjectParentChanged(UserDescriptor user)
    {
      // Called after the parent id changes so the object is re-attached under the new group.
      ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj));
    }

    internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
    {
    }
    #endregion

    #region Custom Methods

    /// <summary> Get a wrapper on historic data for this SsoManualGroupPropertyValue.</summary>
    public SsoManualGroupPropertyValueHistories History
    {
      get
      {
        return this.Repository.Factory.CreateSsoManualGroupPropertyValueHistories(this.Repository, this);
      }
    }
    #endregion

    #region Object properties section

    /// <summary> Gets or sets the value of the IDSsoPropertyDefinition property below its associated <see cref="ObjectId"/> object.</summary>    
    public ObjectId SsoPropertyDefinitionID
    {
      get
      {
        return GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);
      }
      internal set
      {
        SetValue(ObjectType.Properties.IDSsoPropertyDefinition, value);
      }
    }
    
    
    /// <summary> Gets or sets the value of the SsoPropertyDefinition property below its associated <see cref="SsoPropertyDefinition"/> object.</summary>
    public SsoPropertyDefinition SsoPropertyDefinition
    {
      get
      {
        var id = GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);
        // An empty definition id throws instead of returning null, unlike CombAuthObj, whose
        // lookup returns null for an empty id.
        if (ObjectId.IsNullOrEmpty(id))
        {
          throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoPropertyDefinition");
        }
        return SsoPropertyDefinitions.GetOrSelect(this.Repository, id);
      }
      set
      {
        // Validation runs before value.Id is read.
        ValidateObjectPropertyValue(ObjectType.Properties.IDSsoPropertyDefinition, value, "SsoPropertyDefinition");
        SetValue(ObjectType.Properties.IDSsoPropertyDefinition, value.Id);
      }
    }
    /// <summary> Gets or sets the value of the IDCombAuthObj property below its associated <see cref="ObjectId"/> object.</summary>    
    public ObjectId IDCombAuthObj
    {
      get
      {
        return GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj);
      }
      set
      {
        ValidatePropertyValue(ObjectType.Properties.IDCombAuthObj, value, "IDCombAuthObj");
        // The value is stored before the parent change is applied, since OnObjectParentChanged
        // reads the new id back from raw data.
        SetValue(ObjectType.Properties.IDCombAuthObj, value);
        OnObjectParentChanged(CurrentUser);
      }
    }
    
    
    /// <summary> Gets the value of the CombAuthObj property below its associated <see cref="SsoManualGroup"/> object.</summary>
    public SsoManualGroup CombAuthObj
    {
      get
      {
        // Resolved on each access through the cache or a select, with no local reference kept.
        return SsoManualGroups.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj));
      }
    }
    /// <summary> Gets or sets the value of the StringValue property below its associated <see cref="string"/> object.</summary>    
    public string StringValue
    {
      get
      {
        return GetValue<string>(ObjectType.Properties.StringValue);
      }
      set
      {
        ValidatePropertyValue(ObjectType.Properties.StringValue, value, "StringValue");
        SetValue(ObjectType.Properties.StringValue, value);
      }
    }
    /// <summary> Gets or sets the value of the XmlValue property below its associated <see cref="string"/> object.</summary>    
    public string XmlValue
    {
      get
      {
        return GetValue<string>(ObjectType.Properties.XmlValue);
      }
      set
      {
        ValidatePropertyValue(ObjectType.Properties.XmlValue, value, "XmlValue");
        SetValue(ObjectType.Properties.XmlValue, value);
      }
    }
    /// <summary> Gets or sets the value of the BinaryValue property below its associated <see cref="byte[]"/> object.</summary>    
    public byte[] BinaryValue
    {
      get
      {
        return GetValue<byte[]>(ObjectType.Properties.BinaryValue);
      }
      set
      {
        ValidatePropertyValue(ObjectType.Properties.BinaryValue, value, "BinaryValue");
        SetValue(ObjectType.Properties.BinaryValue, value);
      }
    }

    #endregion
    internal override void InitializeDefaultValues(ArrayList data)
    {
    }
  } // end class SsoManualGroupPropertyValue
} // end of namespace ZalneZa.Repository.Metadata.Objects
