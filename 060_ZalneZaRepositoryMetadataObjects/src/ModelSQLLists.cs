/*
 * Holds a collection of ModelSQLList objects and the ways to reach them: a static lookup by id
 * that tries the repository cache before selecting, case-insensitive lookup by name, creation of
 * new members tied to the parent Model, intake of members announced by insert notifications, and
 * filtered read-only views. Members always come from the repository factory, and one is
 * initialised only when the factory returns an instance that is not yet valid; an already valid
 * instance is handed back unchanged. A read-only collection throws on Add and ignores
 * notifications.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ModelSQLLists : DataCollectionBase<ModelSQLList>
  {
    /// <summary>
    /// A null or empty id returns null. The cache is asked first on behalf of the repository user;
    /// on a miss a parentless collection is created, initialised with the id and asked for its
    /// single member. If the factory yields no collection, null is returned.
    /// </summary>
    internal static ModelSQLList GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
    {
      if( !ObjectId.IsNullOrEmpty( id ) )
      {
        ModelSQLList modelsqllist;
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );
        if( repository.Cache.GetObjectIfVisible( user, id, out modelsqllist, checkTypeConsistency ) )
        {
          return modelsqllist;
        }
        else
        {
          ModelSQLLists instance = repository.Factory.CreateModelSQLLists( null, true );
          if( instance != null )
          {
            instance.Init( id );
            return instance.GetOnlyOne();
          }
        }
      }
      return null;
    }

    protected internal ModelSQLLists( DataObjectBase parent )
      : base( parent )
    {
    }

    /// <summary>
    /// A missing name gives null unless Repository.IndexerThrowsException is set, in which case
    /// MemberDoesNotExistOrIsNotAccessibleException is thrown.
    /// </summary>
    public ModelSQLList this[string memberName]
    {
      get
      {
        ModelSQLList member = Name( memberName );
        
        if( member == null && Repository.IndexerThrowsException )
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException( GetType(), ContentTypeDescriptor, memberName );
        }
        return member;
      }
    }

    public bool ContainsName(string name)
    {
      return Name ( name ) != null;
    }


    public bool TryGet( string name, out ModelSQLList item )
    {
      item = Name( name );
      return item != null;
    }

    public ModelSQLList TryGet( string name )
    {
      return Name( name );
    }

    /// <summary>
    /// Linear scan comparing upper-cased names, so "orders" finds a member named "Orders". The
    /// first match wins, null members and null names are skipped, and a null search name returns
    /// null at once.
    /// </summary>
    private ModelSQLList Name( string membername )
    {
      if( membername == null )
      {
        return null;
      }
      foreach( ModelSQLList member in this )
      {
        if( member != null && member.Name != null && member.Name.ToUpper().Equals( membername.ToUpper() ) )
        {
          return member;
        }
      }
      return null;
    }
    
    internal override ObjectDescriptor ContentTypeDescriptor
    {
      get
      {
        return ModelSQLList.ObjectType;
      }
    }
    
    internal override ModelSQLList CreateMember( ArrayList data, DataLoadingType loadingType )
    {
      // The id is rebuilt from the string form of the value at IdProperty.Index.
      ObjectId id = new ObjectId( data[IdProperty.Index].ToString() );
      ModelSQLList member = Repository.Factory.CreateModelSQLList( id );
      if( member != null && !member.IsValid )
      {
        member.InitObjectData( data, loadingType );
      }
      return member;
    }

    /// <summary>
    /// Generates a fresh id with ObjectId.NewId and defers to Add(ObjectId).
    /// </summary>
    public ModelSQLList Add()
    {
      return this.Add( ObjectId.NewId() );
    }

    /// <summary>
    /// Returns null without adding anything when the factory gives null or an already valid
    /// instance. ParentObject must be set, because its Id becomes the new member's IDModel.
    /// </summary>
    public ModelSQLList Add( ObjectId id )
    {
      ModelSQLList instance = null;
      if( !IsReadOnly )
      {
        ModelSQLList member = Repository.Factory.CreateModelSQLList( id );
        if( member != null && !member.IsValid )
        {
          member.InitNewObject();
          // Set after InitNewObject; the IDModel setter also reapplies the parent link on the new
          // member.
          member.IDModel = this.ParentObject.Id;
          AddMemberToCollection( member, true );
          instance = member;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException( this.GetType(), this.ContentTypeDescriptor );
      }
      return instance;
    }

    internal void OnObjectAdded( ObjectInsertedNotification notification )
    {
      if( !IsReadOnly && !IsRefreshRequested )
      {
        // The id is cast directly from the notification data, so that position must hold an
        // ObjectId. Nothing happens when the collection is read-only or a refresh is pending.
        ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
        ModelSQLList member = Repository.Factory.CreateModelSQLList( id );
        if( member != null && !member.IsValid )
        {
          member.InitObjectData( notification );
          AddMemberToCollection( member, true );
        }
      }
    }

    /// <summary>
    /// Crea un factory para vistas que devuelven una instancia de tipo ModelSQLLists
    /// </summary>
    public ModelSQLListsViewFactory ViewFactory
    {
      get
      {
        // A new view factory wrapping this collection is built on every read.
        return new ModelSQLListsViewFactory( this );
      }
    }

    /// <summary>
    /// Define un factory para objetos de tipo ModelSQLLists
    /// </summary>
    public sealed class ModelSQLListsViewFactory : CollectionViewFactory<ModelSQLLists, ModelSQLList>
    {
      internal ModelSQLListsViewFactory( ModelSQLLists collection )
        : base( collection )
      {
      }

    /// <summary>
    /// Obtiene una vista de la colección de ModelSQLLists de de tipo ModelSQLLists seleccionados de acuerdo al filtro indicado
    /// </summary>
    /// <param name="filter">Filtro mediante el cuál se seleccionan los ModelSQLLists a incluir en la vista.</param>
    public ModelSQLLists CreateFilteredView( SelectionFilter filter )
    {
      // A null filter is rejected before any collection is created.
      ArgumentValidator.IsNotNull( "filter", filter );
      ModelSQLLists instance = Collection.Repository.Factory.CreateModelSQLLists( null, true );
      if( instance != null )
      {
        // The view is initialised from the source collection, gets the filter's string form as a
        // custom filter, and is marked read-only so Add throws and insert notifications are
        // ignored.
        instance.Init( Collection );
        instance.SelectionSettings.CustomFilters.Add( filter.ToString() );
        instance.IsReadOnly = true;
      }
      return instance;
    }
    }
  }
}
