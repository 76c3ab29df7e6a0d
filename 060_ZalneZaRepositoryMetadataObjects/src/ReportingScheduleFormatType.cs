namespace ZalneZa.Repository.Metadata.Objects
{
  using System.Collections;
  using System.Collections.Generic;
  using System.ServiceModel;

  using ZalneZa.Common;
  using ZalneZa.Common.Validation;
  using ZalneZa.Common.Resources;
  using ZalneZa.Repository.Contracts;
  using ZalneZa.Repository.Contracts.DataContracts;
  using ZalneZa.Repository.Contracts.DataContracts.Notifications;
  using ZalneZa.Repository.Common.Metadata.Generated;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Metadata.Objects.Bulk;
  using ZalneZa.Repository.Resources;

  /// <summary>
  /// This class represents the object ReportingScheduleFormatType.
  /// </summary>
  public class ReportingScheduleFormatType : DataObjectBase 
  {
    #region constructor / destructor

    /// <summary>
    /// Single lookup entry for a report-schedule output format. It holds Name, Description and an
    /// integer Enum and owns no child collections.
    /// </summary>
    protected internal ReportingScheduleFormatType()
      : base()
    {
    }

    #endregion

    #region properties

    public override string IdentificationName
    {
      get
      {
        return GetValue<string>( ObjectType.Properties.Name );
      }
    }

    #endregion

    #region method base

    /// <summary>
    /// Returns the type descriptor of this object.
    /// </summary>
    /// <returns>The object type.</returns>
    public override ObjectDescriptor GetObjectType()
    {
      return ReportingScheduleFormatType.ObjectType;
    }

    /// <summary>
    /// Sized for the four base property slots such as Id and ModificationDate.
    /// </summary>
    internal override int InitialCapacity
    {
      get
      {
        //Reserve 4 slots for Base Properties (Id, ModificationDate etc.)
        return 4;
      }
    }

    internal override void Cleanup()
    {
      //Free directly owned LazyData
      RawData.Invalidate();
    }

    internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType )
    {
    }

    protected override void FreeChildUnchangedLazyProperties()
    {
    }

    internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
    {
      //Unwrap embedded ObjectDescriptorPacket
      notification.ObjectTypePacket.Unwrap();
    }

    internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
    {
    }

    internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
    {
      var objectType = dataObject.GetObjectType();
      // Always rejects children. The descriptor lookup result is not used.
      return false;
    }

    internal override bool PerformUpdate( bool recursive, bool throwException, bool immediateCheckin )
    {
      //BI Client
      //Only update valid objects
      if ( IsValid )
      {
        //Update the object only if the it's CheckedOut
        if ( IsCheckedout || IsNew )
        {
          //Update the object data (check if data has changed is done in the internal method)
          if ( !UpdateData( throwException, immediateCheckin ) )
          {
            return false;
          }
        }
      }
      return true;
    }

    internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
    {
      /*
       * BI Client Note:
       * Since ReportingScheduleFormatTypes is a static object, even though it is newly created, the data is already saved in database.
       */      
      if ( parentObject == null )
      {
        return true;
      }
      return false;
    }

    internal override void OnObjectParentChanged( UserDescriptor user )
    {
    }

    internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
    {
    }

    #endregion

    #region Metadata properties accessors
    public string Name
    {
      get
      {
        return GetValue<string>( ObjectType.Properties.Name );
      }
      set
      {
        ValidatePropertyValue( ObjectType.Properties.Name, value, "Name" );
        SetValue( ObjectType.Properties.Name, value );
      }
    }

    public string Description
    {
      get
      {
        return GetValue<string>( ObjectType.Properties.Description );
      }
      set
      {
        ValidatePropertyValue( ObjectType.Properties.Description, value, "Description" );
        SetValue( ObjectType.Properties.Description, value );
      }
    }

    public int Enum
    {
      get
      {
        return GetValue<int>( ObjectType.Properties.Enum );
      }
      set
      {
        ValidatePropertyValue( ObjectType.Properties.Enum, value, "Enum" );
        SetValue( ObjectType.Properties.Enum, value );
      }
    }
    #endregion
    
    /// <summary>
    /// Initialize default values
    /// </summary>
    internal override void InitializeDefaultValues( ArrayList data )
    {
      // Fill managed properties with their default values
      data[ObjectType.Properties.Name.Index] = string.Empty;
      // Enum starts at 0 and Name at an empty string. Description gets no default here.
      data[ObjectType.Properties.Enum.Index] = 0;
    }

    /// <summary>
    /// Static object descriptor for this kind of object
    /// </summary>
    public static readonly ObjectDescriptorClasses.ReportingScheduleFormatType ObjectType = ObjectDescriptors.ReportingScheduleFormatType;
  }
}
