/*
 * Holds a collection of ModelSetStep objects: a static lookup by id that tries the repository
 * cache before selecting, creation of new members tied to the parent through IDModelSet, intake of
 * members announced by insert notifications, and filtered read-only views. Members always come
 * from the repository factory and are initialised only when the returned instance is not yet
 * valid, so an already valid instance comes back unchanged. A read-only collection throws on Add
 * and ignores notifications.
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
  public class ModelSetSteps : DataCollectionBase<ModelSetStep>
  {
    /// <summary>
    /// A null or empty id returns null. The cache is checked first for the repository user; on a
    /// miss a parentless collection is initialised with the id and its single member is returned,
    /// or null if the factory yields no collection.
    /// </summary>
    internal static ModelSetStep GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
    {
      if( !ObjectId.IsNullOrEmpty( id ) )
      {
        ModelSetStep modelsetstep;
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser( repository.Registration.Id );
        if( repository.Cache.GetObjectIfVisible( user, id, out modelsetstep, checkTypeConsistency ) )
        {
          return modelsetstep;
        }
        else
        {
          ModelSetSteps instance = repository.Factory.CreateModelSetSteps( null, true );
          if( instance != null )
          {
            instance.Init( id );
            return instance.GetOnlyOne();
          }
        }
      }
      return null;
    }

    protected internal ModelSetSteps( DataObjectBase parent )
      : base( parent )
    {
    }
    
    internal override ObjectDescriptor ContentTypeDescriptor
    {
      get
      {
        return ModelSetStep.ObjectType;
      }
    }

    internal override ModelSetStep CreateMember( ArrayList data, DataLoadingType loadingType )
    {
      // The id is rebuilt from the string form of the value at IdProperty.Index; existing valid
      // instances are not reloaded.
      ObjectId id = new ObjectId( data[IdProperty.Index].ToString() );
      ModelSetStep member = Repository.Factory.CreateModelSetStep( id );
      if( member != null && !member.IsValid )
      {
        member.InitObjectData( data, loadingType );
      }
      return member;
    }

    public ModelSetStep Add()
    {
      // Generates a fresh id with ObjectId.NewId and defers to Add(ObjectId).
      return this.Add( ObjectId.NewId() );
    }

    /// <summary>
    /// Returns null without adding when the factory gives null or an already valid instance;
    /// ParentObject must be set, since its Id is stored in IDModelSet.
    /// </summary>
    public ModelSetStep Add( ObjectId id )
    {
      ModelSetStep instance = null;
      if( !IsReadOnly )
      {
        ModelSetStep member = Repository.Factory.CreateModelSetStep( id );
        if( member != null && !member.IsValid )
        {
          member.InitNewObject();
          // Assigned after InitNewObject, on the newly initialised data.
          member.IDModelSet = this.ParentObject.Id;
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
        // ObjectId. Nothing is added while read-only or while a refresh is pending.
        ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
        ModelSetStep member = Repository.Factory.CreateModelSetStep( id );
        if( member != null && !member.IsValid )
        {
          member.InitObjectData( notification );
          AddMemberToCollection( member, true );
        }
      }
    }

    /// <summary>
    /// Crea un factory para vistas que devuelven una instancia de tipo ModelSetSteps
    /// </summary>
    public ModelSetStepsViewFactory ViewFactory
    {
      get
      {
        // A new view factory wrapping this collection is built on every read.
        return new ModelSetStepsViewFactory( this );
      }
    }

    /// <summary>
    /// Define un factory para objetos de tipo ModelSetSteps
    /// </summary>
    public sealed class ModelSetStepsViewFactory : CollectionViewFactory<ModelSetSteps, ModelSetStep>
    {
      internal ModelSetStepsViewFactory( ModelSetSteps collection )
        : base( collection )
      {
      }

    /// <summary>
    /// Obtiene una vista de la colección de ModelSetSteps de de tipo ModelSetSteps seleccionados de acuerdo al filtro indicado
    /// </summary>
    /// <param name="filter">Filtro mediante el cuál se seleccionan los ModelSetSteps a incluir en la vista.</param>
    public ModelSetSteps CreateFilteredView( SelectionFilter filter )
    {
      // A null filter is rejected before any collection is created.
      ArgumentValidator.IsNotNull( "filter", filter );
      ModelSetSteps instance = Collection.Repository.Factory.CreateModelSetSteps( null, true );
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
