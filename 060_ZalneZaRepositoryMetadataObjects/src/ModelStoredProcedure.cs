/*
 * Represents a record that belongs to a Model through IDModel, with a Name, a Description and two
 * optional links to ProjectCommand objects, Statement and ProtocolStatement. Values live in the
 * base class's raw data and are accessed through the static descriptors. Unlike ModelSQLList it
 * owns a lazily built collection of ModelStoredProcedureParameter children, and the invalidation,
 * unloading, notification, child-adding and save hooks all forward to that collection only once it
 * exists. A recursive save stores this object first and its loaded parameters after it.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ModelStoredProcedure : DataObjectBase
  {
    /// <summary>
    /// Stays null until ModelStoredProcedureParameters is first read; while null, children are
    /// skipped by invalidation, unloading, notifications and recursive saves.
    /// </summary>
    ModelStoredProcedureParameters _collModelStoredProcedureParameters = null;

    protected internal ModelStoredProcedure() { }

    /// <summary>
    /// The order differs from ModelSQLList: here IDModel is number 1 and Name number 2.
    /// ModelStoredProcedureHistory repeats this order.
    /// </summary>
    public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor( "IDModel", 1, false );
    public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor( "Name", 2, false, 50 );
    public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor( "Description", 3, true, 200 );
    public static readonly PropertyDescriptor IDStatementProperty = new PropertyDescriptor( "IDStatement", 4, true );
    public static readonly PropertyDescriptor IDProtocolStatementProperty = new PropertyDescriptor( "IDProtocolStatement", 5, true );

    public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor( "ModelStoredProcedure", "ModelStoredProcedure", IDModelProperty, null );
    private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] {IDModelProperty, NameProperty, DescriptionProperty, IDStatementProperty, IDProtocolStatementProperty};

    public override string IdentificationName
    {
      get { return GetValue<string>( NameProperty ); } 
    }

    internal override ZalneZa.Repository.Common.ObjectDescriptor ObjectTypeDescriptor
    {
      get
      {
        return ObjectType;
      }
    }

    internal override PropertyDescriptor[] PropertyDescriptors
    {
      get
      { 
        return AllDescriptors; 
      }
    }

    internal override int InitialCapacity
    {
      // Five descriptors numbered 1 to 5 give a capacity of 6.
      get { return AllDescriptors.Length + 1; }
    }

    internal override void Cleanup()
    {
      // Dropping the field makes the next read of ModelStoredProcedureParameters go through
      // EnsureInitialized again.
      _collModelStoredProcedureParameters = null;
      RawData.Invalidate();
    }

    internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType )
    {
      // Invalidation is forwarded only to a collection already built; nothing is loaded just to
      // invalidate it.
      if( _collModelStoredProcedureParameters != null )
      {
        _collModelStoredProcedureParameters.Invalidate( recursive, keepPrivateData, invalidationType );
      }
    }

    protected override void FreeChildUnchangedLazyProperties()
    {
      if( _collModelStoredProcedureParameters != null )
      {
        _collModelStoredProcedureParameters.UnloadLazyProperties( true );
      }
    }

    internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
    {
      // A notification is handled only when the collection already exists and the inserted object
      // is a ModelStoredProcedureParameter; any other is dropped.
      if( _collModelStoredProcedureParameters != null && notification.ObjectType.ClassTypeEquals( ModelStoredProcedureParameter.ObjectType ) )
      {
        _collModelStoredProcedureParameters.OnObjectAdded( notification );
      }
    }

    internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
    {
      // A parameter is added when the collection is already built, or when initializeCollection is
      // true, in which case reading ModelStoredProcedureParameters builds it first. Any other
      // type, or an unbuilt collection without initializeCollection, gives false.
      if( dataObject.ObjectTypeDescriptor.ClassTypeEquals( ModelStoredProcedureParameter.ObjectType ) && ( _collModelStoredProcedureParameters != null || initializeCollection ) )
      {
        return ModelStoredProcedureParameters.Add( dataObject );
      }
      return false;
    }

    /// <summary>
    /// An invalid object returns true without saving. Otherwise this object is saved first when
    /// checked out or new, and a failure stops everything with false before any child is touched;
    /// then, only if recursive, the loaded parameter collection saves its children and its failure
    /// also returns false.
    /// </summary>
    internal override bool UpdateWithChildCollections( bool recursive, bool throwException )
    {
      if( IsValid )
      {
        if( IsCheckedout || IsNew )
        {
          if( !Update( throwException ) )
            return false;
        }
        
        if ( recursive )
        {
          if( _collModelStoredProcedureParameters != null && 
              !_collModelStoredProcedureParameters.UpdateChilds( recursive, throwException ) ) 
            return false;
          
        }
      }
      return true;
    }

    internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
    {
      if( parentObject == null ) return true; //To apply also for null
      // Any other parent matches only when its Id equals the IDModel value as seen by the given
      // user.
      if( parentObject.Id == RawData.GetValue<ObjectId>( user, IDModelProperty ) )
      {
        return true;
      }
      return false;
    }

    internal override void OnObjectParentChanged( UserDescriptor user )
    {
      // Passes the stored IDModel, read for the given user, to the base class so the parent link
      // follows the current value.
      ApplyParentChanges( RawData.GetValue<ObjectId>( user, IDModelProperty ) );
    }

    public ModelStoredProcedureHistories History
    {
      get
      {
        // The factory builds a new history collection on every read.
        return Repository.Factory.CreateModelStoredProcedureHistories( Repository, this );
      }
    }

    public ObjectId IDModel
    {
      get
      {
        return GetValue<ObjectId>( IDModelProperty );
      }
      set
      {
        ValidatePropertyValue( IDModelProperty, value );
        SetValue<ObjectId>( IDModelProperty, value );
        // Runs after SetValue so ApplyParentChanges picks up the new IDModel.
        OnObjectParentChanged( CurrentUser );
      }
    }

    /// <summary>
    /// Obtiene el Model Padre
    /// </summary>
    public Model Model
    {
      get
      {
        // Resolved from the stored IDModel on every read; the Model instance is not cached here.
        return Models.GetOrSelect( Repository, GetValue<ObjectId>( IDModelProperty ) );
      }
    }

    public String Name
    {
      get
      {
        return GetValue<String>( NameProperty );
      }
      set
      {
        ValidatePropertyValue( NameProperty, value );
        SetValue<String>( NameProperty, value );
      }
    }

    public String Description
    {
      get
      {
        return GetValue<String>( DescriptionProperty );
      }
      set
      {
        ValidatePropertyValue( DescriptionProperty, value );
        SetValue<String>( DescriptionProperty, value );
      }
    }

    public ObjectId StatementID
    {
      get
      {
        return GetValue<ObjectId>( IDStatementProperty );
      }
      // The internal setter stores the id without ValidatePropertyValue.
      internal set
      {
        SetValue<ObjectId>( IDStatementProperty, value );
      }
    }

    public ProjectCommand Statement
    {
      get
      {
        return ProjectCommands.GetOrSelect( Repository, GetValue<ObjectId>( IDStatementProperty ));
      }
      set
      {
        ValidateObjectPropertyValue( IDStatementProperty, value );
        // A null command clears the link by storing a null id.
        ObjectId objValue = value != null ? value.Id : null;
        SetValue<ObjectId>( IDStatementProperty, objValue );
      }
    }

    public ObjectId ProtocolStatementID
    {
      get
      {
        return GetValue<ObjectId>( IDProtocolStatementProperty );
      }
      // The internal setter stores the id without ValidatePropertyValue.
      internal set
      {
        SetValue<ObjectId>( IDProtocolStatementProperty, value );
      }
    }

    public ProjectCommand ProtocolStatement
    {
      get
      {
        return ProjectCommands.GetOrSelect( Repository, GetValue<ObjectId>( IDProtocolStatementProperty ));
      }
      set
      {
        ValidateObjectPropertyValue( IDProtocolStatementProperty, value );
        // A null command clears the link by storing a null id.
        ObjectId objValue = value != null ? value.Id : null;
        SetValue<ObjectId>( IDProtocolStatementProperty, objValue );
      }
    }

    public ModelStoredProcedureParameters ModelStoredProcedureParameters
    {
      get
      {
        // EnsureInitialized receives the field by reference together with a builder; the builder
        // returns null when Id is null, so this property can return null.
        return EnsureInitialized<ModelStoredProcedureParameters>( ref _collModelStoredProcedureParameters, () =>
        {
          ModelStoredProcedureParameters instance = null;
          if( this.Id != null )//Create even if not saved or temporal Id and invalidate on save
          {
            instance = Repository.Factory.CreateModelStoredProcedureParameters( this, false );
            // The collection is limited to parameters whose IDModelStoredProcedure equals this
            // object's id in upper case.
            instance.Init( ModelStoredProcedureParameter.IDModelStoredProcedureProperty, this.Id.ToString().ToUpper() );
          }
          return instance;
        } );
        
      }
    }

    internal override void InitializeDefaultValues( ArrayList data )
    {
      // Only Name gets a default, an empty string; the other positions keep whatever the list
      // already holds.
      data[NameProperty.Index] = string.Empty;
      
    }
  }
}
