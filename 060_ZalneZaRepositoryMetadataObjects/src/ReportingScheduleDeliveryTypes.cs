/*
 * Holds a collection of ReportingScheduleDeliveryType objects and lets callers reach members in
 * several ways: by case-insensitive name, by enum key, by id through GetOrSelect, and through
 * read-only filtered views. A lookup by id first checks the repository cache for the current
 * repository user. Only on a miss does it build a one-item selection through the factory. New
 * members come either from Add, which creates a fresh object, or from OnObjectAdded, which builds
 * one from an insert notification. Both skip objects the factory returns already valid, and both
 * do nothing to a read-only collection: Add throws and OnObjectAdded returns silently.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
  using System.Collections;
  using System.ServiceModel;

  using ZalneZa.Common;
  using ZalneZa.Common.Resources;
  using ZalneZa.Common.Validation;
  using ZalneZa.Repository.Common;
  using ZalneZa.Repository.Contracts;
  using ZalneZa.Repository.Contracts.DataContracts;
  using ZalneZa.Repository.Contracts.DataContracts.Notifications;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Common.Metadata.Selection;
  using ZalneZa.Repository.Metadata.Exceptions;
  using ZalneZa.Repository.Metadata.Objects.Bulk;
  using ZalneZa.Repository.Metadata.Objects.View;
  using ZalneZa.Repository.Resources;

  public class ReportingScheduleDeliveryTypes : DataCollectionBase<ReportingScheduleDeliveryType>
  {

    #region IOC
    /// <summary>
    /// Returns null for a null or empty id, and also when the factory yields no collection.
    /// Otherwise it returns the cached object or the single selected member. checkTypeConsistency
    /// only reaches the cache lookup, not the selection path.
    /// </summary>
    internal static ReportingScheduleDeliveryType GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
    {
      if ( ObjectId.IsNullOrEmpty( id ) == false )
      {
        // CACHE : Check the cache
        ReportingScheduleDeliveryType reportingScheduleDeliveryType;
        var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );
        if ( repository.Cache.GetObjectIfVisible( repositoryUser, id, out reportingScheduleDeliveryType, checkTypeConsistency ) )
        {
          // CACHE : Cached element found
          return reportingScheduleDeliveryType;
        }

        // The collection is created with a null parent. Init(id) scopes it to that one id before
        // GetOnlyOne reads from it, so the two calls must stay in this order.
        var reportingScheduleDeliveryTypes = repository.Factory.CreateReportingScheduleDeliveryTypes( null, true );
        if ( reportingScheduleDeliveryTypes != null )
        {
          reportingScheduleDeliveryTypes.Init( id );
          return reportingScheduleDeliveryTypes.GetOnlyOne();
        }
      }
      return null;
    }
    #endregion

    #region constructor / destructor

    protected internal ReportingScheduleDeliveryTypes( DataObjectBase parent )
      : base( parent )
    {
    }

    #endregion

    #region properties
    /// <summary>
    /// On a miss this returns null, unless Repository.IndexerThrowsException is set, in which case
    /// it throws. ContainsName and TryGet use the same search but never throw.
    /// </summary>
    public ReportingScheduleDeliveryType this[string memberName]
    {
      get
      {
        var value = Name( memberName );
        if ( value == null && Repository.IndexerThrowsException )
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException( GetType(), GetObjectType(), memberName );
        }
        return value;
      }
    }

    public bool ContainsName( string name )
    {
      return Name( name ) != null;
    }

    public bool TryGet( string name, out ReportingScheduleDeliveryType item )
    {
      item = Name( name );
      return item != null;
    }

    public ReportingScheduleDeliveryType TryGet( string name )
    {
      return Name( name );
    }

    /// <summary>
    /// Scans members in enumeration order and returns the first whose upper-cased Name equals the
    /// upper-cased input. With "Mail" and "MAIL" both present, the earlier one wins. A null input,
    /// null members and null names give no match.
    /// </summary>
    private ReportingScheduleDeliveryType Name( string membername )
    {
      if ( membername == null )
      {
        return null;
      }
      foreach ( var item in this )
      {
        if ( item != null )
        {
          if ( item.Name != null && item.Name.ToUpper().Equals( membername.ToUpper() ) )
          {
            return item;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// The Id() result is used as a name, so a missing member follows the same throw-or-null rule
    /// as the string indexer.
    /// </summary>
    public ReportingScheduleDeliveryType this[EReportingScheduleDeliveryType enumKey]
    {
      get
      {
        return this[enumKey.Id()];
      }
    }
    #endregion

    #region method base
    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.ReportingScheduleDeliveryType;
    }

    /// <summary>
    /// The id is read from the row's IdProperty slot. If the factory hands back an object that is
    /// already valid, its data is kept and not overwritten from this row.
    /// </summary>
    internal override ReportingScheduleDeliveryType CreateMember( ArrayList data, DataLoadingType loadingType )
    {
      //Create the object and initialize data
      var id = new ObjectId( data[ObjectProperties.IdProperty.Index].ToString() );
      var object2 = Repository.Factory.CreateReportingScheduleDeliveryType( id );
      if ( object2 != null && object2.IsValid == false )
      {
        //Init object's data
        object2.InitObjectData( data, loadingType );
      }
      return object2;
    }

    internal override bool IsStandardRefresh
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region method Add

    public ReportingScheduleDeliveryType Add()
    {
      return Add( ObjectId.NewId() );
    }

    /// <summary>
    /// Returns null without adding anything when the factory gives null or an already valid object.
    /// InitNewObject runs before AddMemberToCollection, so the member is initialized when it joins.
    /// </summary>
    public ReportingScheduleDeliveryType Add( ObjectId id )
    {
      ReportingScheduleDeliveryType result = null;
      if ( IsReadOnly == false )
      {
        var object2 = Repository.Factory.CreateReportingScheduleDeliveryType( id );
        if ( ( object2 != null ) && ( object2.IsValid == false ) )
        {
          //Init the new member
          object2.InitNewObject();
          AddMemberToCollection( object2, true );
          result = object2;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException( GetType(), GetObjectType() );
      }
      return result;
    }
    #endregion

    #region Event handlers

    /// <summary>
    /// Does nothing while the collection is read-only or a refresh is pending. The id slot is cast
    /// directly, so it must hold an ObjectId.
    /// </summary>
    internal override void OnObjectAdded( ObjectInsertedNotification notification )
    {
      //BI Client
      //Add object into collection (if it's a single-document project its parent project will always be checked-out)
      if ( ( IsReadOnly == false ) && ( IsRefreshRequested == false ) )
      {
        var childObjectId = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
        var childObject = Repository.Factory.CreateReportingScheduleDeliveryType( childObjectId );
        if ( ( childObject != null ) && ( childObject.IsValid == false ) )
        {
          //Init object data
          childObject.InitObjectData( notification );
          AddMemberToCollection( childObject, true );
        }
      }
    }
    #endregion

    #region ViewFactory
    public ReportingScheduleDeliveryTypesViewFactory ViewFactory
    {
      get
      {
        return new ReportingScheduleDeliveryTypesViewFactory( this );
      }
    }

    public sealed class ReportingScheduleDeliveryTypesViewFactory : CollectionViewFactory<ReportingScheduleDeliveryTypes, ReportingScheduleDeliveryType>
    {
      internal ReportingScheduleDeliveryTypesViewFactory( ReportingScheduleDeliveryTypes collection )
        : base( collection )
      {
      }

      /// <summary>
      /// A null filter is rejected first. The view is a new parentless collection initialized from
      /// the source, with the filter's string form added as a custom filter. It is marked
      /// read-only, so calling Add on it throws. Returns null if the factory gives none.
      /// </summary>
      public ReportingScheduleDeliveryTypes CreateFilteredView( SelectionFilter filter )
      {
        ArgumentValidator.IsNotNull( "filter", filter );
        var reportingScheduleDeliveryTypes = Collection.Repository.Factory.CreateReportingScheduleDeliveryTypes( null, true );
        if ( reportingScheduleDeliveryTypes != null )
        {
          reportingScheduleDeliveryTypes.Init( Collection );
          reportingScheduleDeliveryTypes.SelectionSettings.CustomFilters.Add( filter.ToString() );
          reportingScheduleDeliveryTypes.IsReadOnly = true;
        }
        return reportingScheduleDeliveryTypes;
      }
    }
    #endregion
  }
}
