namespace ZalneZa.Repository.Metadata.Objects
{
  using System.Collections;
  using System.Linq;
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

  /// <summary>
  /// Container for multiple ReportingScheduleResultType objects.
  /// </summary>
  public class ReportingScheduleResultTypes : DataCollectionBase<ReportingScheduleResultType>
  {

    #region IOC
    /// <summary>
    /// Returns null for a null or empty id. A cached object visible to the repository's registered
    /// user is returned first. On a miss, a temporary collection selects by id and yields its
    /// single member, or null if the factory returns no collection.
    /// </summary>
    internal static ReportingScheduleResultType GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
    {
      if ( ObjectId.IsNullOrEmpty( id ) == false )
      {
        // CACHE : Check the cache
        ReportingScheduleResultType reportingScheduleResultType;
        var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );
        if ( repository.Cache.GetObjectIfVisible( repositoryUser, id, out reportingScheduleResultType, checkTypeConsistency ) )
        {
          // CACHE : Cached element found
          return reportingScheduleResultType;
        }

        var reportingScheduleResultTypes = repository.Factory.CreateReportingScheduleResultTypes( null, true );
        if ( reportingScheduleResultTypes != null )
        {
          reportingScheduleResultTypes.Init( id );
          return reportingScheduleResultTypes.GetOnlyOne();
        }
      }
      return null;
    }
    #endregion

    #region constructor / destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportingScheduleResultTypes"/> class.
    /// ONLY to be used by the Framework.
    /// </summary>
    /// <param name="parent">The parent of these collections</param>
    protected internal ReportingScheduleResultTypes( DataObjectBase parent )
      : base( parent )
    {
    }

    #endregion

    #region properties
    public ReportingScheduleResultType this[string memberName]
    {
      get
      {
        var value = Name( memberName );
        // Null comes back for an unknown name unless Repository.IndexerThrowsException is set, in
        // which case an exception is thrown instead.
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

    public bool TryGet( string name, out ReportingScheduleResultType item )
    {
      item = Name( name );
      return item != null;
    }

    public ReportingScheduleResultType TryGet( string name )
    {
      return Name( name );
    }

    /// <summary>
    /// Case-insensitive linear search by Name that returns the first match. A null argument returns
    /// null without scanning, and members that are null or have a null Name are skipped.
    /// </summary>
    private ReportingScheduleResultType Name( string membername )
    {
      if ( membername == null )
      {
        return null;
      }
      foreach ( var item in this )
      {
        if ( item != null )
        {
          // ToUpper uses the current culture, so the result of the comparison follows the thread's
          // culture.
          if ( item.Name != null && item.Name.ToUpper().Equals( membername.ToUpper() ) )
          {
            return item;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Generic key access to objects in the collection. 
    /// Only works if the collection is of known (nodetype specific) type.
    /// </summary>
    /// <value>The <see cref="ReportingScheduleResultType" /> with the specified enum key.</value>
    public ReportingScheduleResultType this[EReportingScheduleResultType enumKey]
    {
      get
      {
        // Resolves through the name indexer, so the string from Id() must equal a member's Name,
        // ignoring case, and the exception rule of that indexer applies.
        return this[enumKey.Id()];
      }
    }
    #endregion

    #region method base
    /// <summary>
    /// Returns the type descriptor of the objects stored in this collection.
    /// </summary>
    /// <returns>The type of objects stored in this collection.</returns>
    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.ReportingScheduleResultType;
    }

    /// <summary>
    /// Initialize members from the stream. (used by Open and GotoVersion send minimal data tag)
    /// </summary>
    /// <param name="data">The data.</param>
    internal override ReportingScheduleResultType CreateMember( ArrayList data, DataLoadingType loadingType )
    {
      //Create the object and initialize data
      var id = new ObjectId( data[ObjectProperties.IdProperty.Index].ToString() );
      // An already-valid instance returned by the factory is passed back without reloading its
      // data.
      var object2 = Repository.Factory.CreateReportingScheduleResultType( id );
      if ( object2 != null && object2.IsValid == false )
      {
        //Init object's data
        object2.InitObjectData( data, loadingType );
      }
      return object2;
    }

    /// <summary>
    /// Always false, so this collection does not take the standard refresh route.
    /// </summary>
    internal override bool IsStandardRefresh
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region method Add
    /// <summary>
    /// Adds a new ReportingScheduleResultType object to this collection.
    /// </summary>
    /// <returns>The added object.</returns>
    public ReportingScheduleResultType Add()
    {
      return Add( ObjectId.NewId() );
    }

    /// <summary>
    /// Adds a new ReportingScheduleResultType object to this collection.
    /// </summary>
    /// <param name="id">The id of the object to add.</param>
    /// <returns>The added object.</returns>
    public ReportingScheduleResultType Add( ObjectId id )
    {
      ReportingScheduleResultType result = null;
      // A read-only collection throws here. A null factory result, or an object with this id that
      // is already valid, makes the method return null without adding anything.
      if ( IsReadOnly == false )
      {
        var object2 = Repository.Factory.CreateReportingScheduleResultType( id );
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
    /// You must override this method (forwarding event) according to the following logic:
    /// If the event was received by the parent of these collections: override base.OnObjectAdded() method.
    /// If the event was received directly by these collections:
    ///   1) Simply update the collection with the specified data (SendMinimalDataToClient was used), or
    ///   2) Force a refresh (to retrieve minimal data) by calling ApplyRefresh( true ) or by setting IsRefreshRequested to true (SendFullDataToClient was used).
    /// </summary>
    /// <param name="notification"></param>
    internal override void OnObjectAdded( ObjectInsertedNotification notification )
    {
      //BI Client
      //Add object into collection (if it's a single-document project its parent project will always be checked-out)
      if ( ( IsReadOnly == false ) && ( IsRefreshRequested == false ) )
      {
        // A direct cast, so the id slot must already hold an ObjectId.
        var childObjectId = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
        var childObject = Repository.Factory.CreateReportingScheduleResultType( childObjectId );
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
    public ReportingScheduleResultTypesViewFactory ViewFactory
    {
      get
      {
        // Each access returns a new, stateless factory over this collection.
        return new ReportingScheduleResultTypesViewFactory( this );
      }
    }

    public sealed class ReportingScheduleResultTypesViewFactory : CollectionViewFactory<ReportingScheduleResultTypes, ReportingScheduleResultType>
    {
      internal ReportingScheduleResultTypesViewFactory( ReportingScheduleResultTypes collection )
        : base( collection )
      {
      }

      public ReportingScheduleResultTypes CreateFilteredView( SelectionFilter filter )
      {
        // A null filter throws before any collection is created.
        ArgumentValidator.IsNotNull( "filter", filter );
        var reportingScheduleResultTypes = Collection.Repository.Factory.CreateReportingScheduleResultTypes( null, true );
        if ( reportingScheduleResultTypes != null )
        {
          // The view is initialised from the source collection, narrowed by the filter's string
          // form and locked read-only. Adding to it throws.
          reportingScheduleResultTypes.Init( Collection );
          reportingScheduleResultTypes.SelectionSettings.CustomFilters.Add( filter.ToString() );
          reportingScheduleResultTypes.IsReadOnly = true;
        }
        return reportingScheduleResultTypes;
      }
    }
    #endregion
  }
}
