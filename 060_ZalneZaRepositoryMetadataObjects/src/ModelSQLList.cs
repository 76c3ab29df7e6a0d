/*
 * Represents one record that belongs to a Model through IDModel and may point to a ProjectCommand
 * through IDProjectCommand, with a Name and a Description. All values live in the base class's raw
 * data and are read and written through the static PropertyDescriptor fields; public setters
 * validate a value before storing it. The type has no child collections, so the child hooks either
 * do nothing or refuse, and a save never recurses. Changing IDModel reapplies the parent link
 * through OnObjectParentChanged, while History and Model are resolved again on every read.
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
  public class ModelSQLList : DataObjectBase
  {
    protected internal ModelSQLList() { }

    /// <summary>
    /// Descriptor numbers 1 to 4 are the positions used to index the raw data, as
    /// InitializeDefaultValues does with NameProperty.Index; ModelSQLListHistory repeats the same
    /// numbers.
    /// </summary>
    public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor( "Name", 1, false, 50 );
    public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor( "Description", 2, true, 200 );
    public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor( "IDModel", 3, false );
    public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor( "IDProjectCommand", 4, true );

    /// <summary>
    /// IDModelProperty is passed here, the same property that IsMyParent and OnObjectParentChanged
    /// read.
    /// </summary>
    public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor( "ModelSQLList", "ModelSQLList", IDModelProperty, null );
    private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] {NameProperty, DescriptionProperty, IDModelProperty, IDProjectCommandProperty};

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
      // One more than the descriptor count: with four descriptors numbered 1 to 4 this gives 5,
      // leaving room for one further position.
      get { return AllDescriptors.Length + 1; }
    }

    internal override void Cleanup()
    {
      
      // Only the raw data is invalidated, because this type keeps no cached child collection to
      // clear.
      RawData.Invalidate();
    }

    /// <summary>
    /// Nothing to invalidate, since this type holds no collections.
    /// </summary>
    internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType )
    {
      
    }

    protected override void FreeChildUnchangedLazyProperties()
    {
      
    }

    internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
    {
      
    }

    /// <summary>
    /// No child type is accepted, so every offered child is refused with false.
    /// </summary>
    internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
    {
      
      return false;
    }

    /// <summary>
    /// An invalid object returns true without saving. Only a valid object that is checked out or
    /// new is saved, and a failed Update returns false. The recursive flag has no effect because
    /// there are no children to save.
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

    public ModelSQLListHistories History
    {
      get
      {
        // The factory builds a new history collection on every read; nothing is kept in this
        // object.
        return Repository.Factory.CreateModelSQLListHistories( Repository, this );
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
        // Runs after SetValue so ApplyParentChanges picks up the new IDModel rather than the old
        // one.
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
        // Resolved from the stored IDModel on every read; the Model instance is not cached in this
        // object.
        return Models.GetOrSelect( Repository, GetValue<ObjectId>( IDModelProperty ) );
      }
    }

    public ObjectId ProjectCommandID
    {
      get
      {
        return GetValue<ObjectId>( IDProjectCommandProperty );
      }
      // The internal setter stores the id without ValidatePropertyValue, unlike the public
      // setters.
      internal set
      {
        SetValue<ObjectId>( IDProjectCommandProperty, value );
      }
    }

    public ProjectCommand ProjectCommand
    {
      get
      {
        return ProjectCommands.GetOrSelect( Repository, GetValue<ObjectId>( IDProjectCommandProperty ));
      }
      set
      {
        ValidateObjectPropertyValue( IDProjectCommandProperty, value );
        // A null command clears the link by storing a null id.
        ObjectId objValue = value != null ? value.Id : null;
        SetValue<ObjectId>( IDProjectCommandProperty, objValue );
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
