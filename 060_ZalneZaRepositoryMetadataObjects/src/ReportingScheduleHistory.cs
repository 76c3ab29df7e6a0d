/*
 * Exposes the stored values of a ReportingSchedule history entry as read-only properties. Every
 * getter first calls OnAccess and then reads one value from RawData. The values are keyed by the
 * ReportingSchedule property descriptors, so the history uses the same property keys as the
 * schedule type itself. There are no setters, so values change only through whatever fills
 * RawData. ReportingScheduleHistories obtains instances from the repository factory, passing the
 * repository and its parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
  using ZalneZa.Repository.Common;
  using ZalneZa.Repository.Common.Metadata;
  

  /// <summary>
  /// This class represents the history object ReportingSchedule.
  /// </summary>
  public class ReportingScheduleHistory : HistoryBase 
  {
    #region constructor / destructor

    /// <summary>
    /// The constructor is internal, so only code in this assembly can create entries; the parent is
    /// handed on to HistoryBase.
    /// </summary>
    internal ReportingScheduleHistory( DataObjectBase parent )
      : base( parent )
    {
    }

    #endregion

    #region Metadata properties accessors
    
    /// <summary>
    /// Every accessor follows the same two steps, OnAccess and then RawData.GetValue, with the
    /// matching ReportingSchedule descriptor. A new accessor should keep that order and use a type
    /// argument that matches the stored value.
    /// </summary>
    public ZalneZa.Common.ObjectId IDReporting
    {
        get
        {
          OnAccess();
          // Only the descriptor changes from getter to getter; the history has no descriptor set
          // of its own here.
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDReporting );
        }
    }
    
    public ZalneZa.Common.ObjectId IDAuthorizationObject
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDAuthorizationObject );
        }
    }
    
    public ZalneZa.Common.ObjectId IDProjectNameSharedString
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDProjectNameSharedString );
        }
    }
    
    public System.String Description
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.String>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.Description );
        }
    }
    
    /// <summary>
    /// Read as a plain Boolean, not a nullable one, unlike StartTime, EndTime and TimeZone.
    /// </summary>
    public System.Boolean IsEnabled
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.Boolean>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IsEnabled );
        }
    }
    
    public System.Int32 LoggingLevel
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.Int32>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.LoggingLevel );
        }
    }
    
    /// <summary>
    /// This id can be passed to ReportingScheduleDeliveryTypes.GetOrSelect, which returns null for
    /// a null or empty id and otherwise tries the cache before selecting by id.
    /// </summary>
    public ZalneZa.Common.ObjectId IDScheduleDeliveryType
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDScheduleDeliveryType );
        }
    }
    
    /// <summary>
    /// This id resolves the same way through ReportingScheduleFormatTypes.GetOrSelect, with the
    /// same null result for a null or empty id.
    /// </summary>
    public ZalneZa.Common.ObjectId IDScheduleFormatType
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDScheduleFormatType );
        }
    }
    
    public ZalneZa.Common.ObjectId IDReportingBook
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDReportingBook );
        }
    }
    
    /// <summary>
    /// Read as an ObjectId rather than an int or enum, matching the GetValue type argument.
    /// </summary>
    public ZalneZa.Common.ObjectId RunAsSSOType
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.RunAsSSOType );
        }
    }
    
    public System.String RunAsUserName
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.String>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.RunAsUserName );
        }
    }
    
    /// <summary>
    /// Returned exactly as held in RawData, through the same OnAccess path as every other value.
    /// </summary>
    public System.String RunAsUserPassword
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.String>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.RunAsUserPassword );
        }
    }
    
    public System.String Schedule
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.String>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.Schedule );
        }
    }
    
    /// <summary>
    /// Nullable, so a missing start time comes back as null rather than a default DateTime, and
    /// callers must check HasValue before using it.
    /// </summary>
    public System.Nullable<System.DateTime> StartTime
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.Nullable<System.DateTime>>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.StartTime );
        }
    }
    
    /// <summary>
    /// Nullable like StartTime; the two are read independently and no ordering between them is
    /// checked here.
    /// </summary>
    public System.Nullable<System.DateTime> EndTime
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.Nullable<System.DateTime>>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.EndTime );
        }
    }
    
    public ZalneZa.Common.ObjectId IDXMLDeliveryDefinition
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDXMLDeliveryDefinition );
        }
    }
    
    public ZalneZa.Common.ObjectId IDXMLNotificationDefinition
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDXMLNotificationDefinition );
        }
    }
    
    /// <summary>
    /// Nullable int, so null when no time zone value is stored, unlike LoggingLevel and
    /// ProjectContentState, which are plain Int32.
    /// </summary>
    public System.Nullable<System.Int32> TimeZone
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.Nullable<System.Int32>>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.TimeZone );
        }
    }
    
    public ZalneZa.Common.ObjectId IDProjectDescSharedString
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDProjectDescSharedString );
        }
    }
    
    public ZalneZa.Common.ObjectId IDProjectContent
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<ZalneZa.Common.ObjectId>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IDProjectContent );
        }
    }
    
    public System.Int32 ProjectContentState
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.Int32>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.ProjectContentState );
        }
    }
    
    public System.Boolean IsProjectContentProtected
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.Boolean>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.IsProjectContentProtected );
        }
    }
    
    /// <summary>
    /// The text is read separately from IDXMLDeliveryDefinition; the two values are not tied
    /// together by this class.
    /// </summary>
    public System.String XMLDelivery
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.String>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.XMLDelivery );
        }
    }
    
    /// <summary>
    /// Likewise read separately from IDXMLNotificationDefinition.
    /// </summary>
    public System.String XMLNotification
    {
        get
        {
          OnAccess();
          return this.RawData.GetValue<System.String>( ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule.Properties.XMLNotification );
        }
    }
    #endregion

  }
}
