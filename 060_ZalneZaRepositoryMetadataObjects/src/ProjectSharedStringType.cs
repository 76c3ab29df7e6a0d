/*
 * Defines a shared string type as a stand-alone data object with three stored values: Name,
 * Description and Enum. Each value is read with GetValue and written with ValidatePropertyValue
 * followed by SetValue, all keyed by the static ObjectType descriptor. The type has no children.
 * Its collection, child and bulk hooks are empty, and AddChildObject reports false for every
 * object. Saving goes through PerformUpdate, which writes data only for a valid object that is
 * either checked out or new.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Regular object type for <c>ProjectSharedStringType</c> objects.
  /// </summary>
  [PostSharp.Patterns.Contracts.NotNullByDefault]
  public class ProjectSharedStringType : DataObjectBase
  {
    /// <summary>
    /// Instance of object descriptor.
    /// </summary>
    public static readonly ObjectDescriptorClasses.ProjectSharedStringType ObjectType = ObjectDescriptors.ProjectSharedStringType;

    /// <summary>
    /// Creates new instance of <c>ProjectSharedStringType</c>.
    /// </summary>


    protected internal ProjectSharedStringType()
    {
    }
    /// <summary>
    /// Identification uses the stored Name value, so renaming an object changes how it is
    /// identified.
    /// </summary>
    public override string IdentificationName
    {
      get
      {
        return (GetValue<string>(ObjectType.Properties.Name));
      }
    }
    /// <summary>
    /// Returns the one static descriptor that every property accessor in this class also uses.
    /// </summary>
    public override ObjectDescriptor GetObjectType()
    {
      return ObjectType;
    }
    /// <summary>
    /// Gets the initial capacity.
    /// </summary>
    /// <value>The initial capacity.</value>
    internal override int InitialCapacity
    {
      get
      {
        return 4;
      }
    }
    internal override void Cleanup()
    {
      // Cleanup only invalidates RawData, because there are no child collections to release.
      RawData.Invalidate();
    }
    /// <summary>
    /// Left empty: this type declares no child collections to invalidate.
    /// </summary>
    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
    }
    protected override void FreeChildUnchangedLazyProperties()
    {
    }
    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
      var objType = notification.ObjectTypePacket.Unwrap();
    }

    internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
    {
    }
    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
      var objType = dataObject.GetObjectType();

      // Always false, so no child object is ever attached beneath a shared string type.
      return false;
    }

    internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
    {
      // Worked cases: an invalid object returns true with no write; a valid one that is neither
      // checked out nor new also returns true; otherwise the result of UpdateData decides.
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
        {
          if (!UpdateData(throwException, immediateCheckin))
            return false;
        }
      }
      return true;
    }
    internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
    {
      // Only a null parent counts as this object's parent, so it acts as a top-level object and
      // any non-null candidate yields false.
      if (parentObject == null)
        return true;
      return false;
    }
    internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
    {
    }

    ///<summary>
    /// Gets/Sets mandatory, inherited <c>Name</c> property.
    /// </summary>
    public string Name
    {
      get
      {
        return (GetValue<string>(ObjectType.Properties.Name));
      }

      set
      {
        // Validation runs before SetValue, so the value is checked against the Name descriptor
        // before it reaches the stored data.
        ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
        SetValue<string>(ObjectType.Properties.Name, value);
      }
    }

    ///<summary>
    /// Gets/Sets mandatory, inherited <c>Description</c> property.
    /// </summary>
    public string Description
    {
      get
      {
        return (GetValue<string>(ObjectType.Properties.Description));
      }

      set
      {
        ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
        SetValue<string>(ObjectType.Properties.Description, value);
      }
    }

    ///<summary>
    /// Gets/Sets mandatory, inherited <c>Enum</c> property.
    /// </summary>
    public int Enum
    {
      get
      {
        return (GetValue<int>(ObjectType.Properties.Enum));
      }

      set
      {
        // The int overload is used here because Enum is stored as an int, unlike the two string
        // properties.
        ValidatePropertyValue<int>(ObjectType.Properties.Enum, value, "Enum");
        SetValue<int>(ObjectType.Properties.Enum, value);
      }
    }

    /// <summary>
    /// Initializes the instance of the object with the properties default values specified in the object descriptor.
    /// </summary>
    /// <param name="data">The array holding the data.</param>
    internal override void InitializeDefaultValues(ArrayList data)
    {
      // Only Name and Enum receive defaults (an empty string and 0); Description keeps whatever
      // the data array already holds.
      data[ObjectType.Properties.Name.Index] = string.Empty;
      data[ObjectType.Properties.Enum.Index] = 0;
    }

    /// <summary>
    /// Empty because this type has no child data to take from a bulk load.
    /// </summary>
    internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
    {
    }

  }
}
