using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary> Strongly typed collection holding <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValues.</see></summary>
  public class SsoGlobalPropertyValues : DataCollectionBase<SsoGlobalPropertyValue>
  {
    /// <summary>
    /// Returns the cached object when the current repository user can see it, otherwise selects it
    /// by id through a new collection; a null or empty id always yields null without touching the
    /// cache.
    /// </summary>
    internal static SsoGlobalPropertyValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      if (!ObjectId.IsNullOrEmpty(id))
      {
        SsoGlobalPropertyValue result;

        // The cache lookup is scoped to the user registered for this repository, so an object
        // cached for another user is not returned here.
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

        if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
        {
          return result;
        }

        // A fresh collection is used for the select so that an existing collection's members and
        // selection settings are left untouched.
        SsoGlobalPropertyValues newCollection = repository.Factory.CreateSsoGlobalPropertyValues(null, true);
        if (newCollection != null)
        {
          newCollection.Init(id);
          // Init(id) restricts the selection to this one id, so at most one member is expected.
          return newCollection.GetOnlyOne();
        }
      }

      return null;
    }

    /// <summary> Constructor for SsoGlobalPropertyValues collection of objects</summary>
    /// <param name='parent'>parent object of the collection</param>
    protected internal SsoGlobalPropertyValues(DataObjectBase parent)
      : base(parent)
    {
    }

    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.SsoGlobalPropertyValue;
    }

    /// <summary>
    /// Builds a member from a raw data row; the id is read from the row position given by the id
    /// property index.
    /// </summary>
    internal override SsoGlobalPropertyValue CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
      // The factory may hand back an already known instance; only an instance that is not yet
      // valid is filled from the row, so loaded data never overwrites an object already in memory.
      SsoGlobalPropertyValue result = Repository.Factory.CreateSsoGlobalPropertyValue(id);
      if (result != null && !result.IsValid)
      {
        result.InitObjectData(data, loadingType);
      }

      return result;
    }

    /// <summary>
    /// Adds a new object to the collection
    /// This method cannot be executed in case the ParentObject is undefined (e.g. the parent object of the collection is deleted),
    /// since it is not possible to determine the location to save the new object
    /// </summary>  
    /// <returns>the new created object</returns>
    public SsoGlobalPropertyValue Add()
    {
      // A fresh identifier is generated, so every call creates a distinct object.
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds a new object to the collection, specifying its identifier
    /// This method cannot be executed in case the ParentObject is undefined (e.g. the parent object of the collection is deleted),
    /// since it is not possible to determine the location to save the new object
    /// </summary>
    /// <param name='id'>the provided identifier for the new object</param>    
    /// <returns>the new created object</returns>
    public SsoGlobalPropertyValue Add(ObjectId id)
    {
      // Stays null when the factory returns null or an object that is already valid, so callers
      // must handle a null result even on a writable collection.
      SsoGlobalPropertyValue result = null;

      if (!IsReadOnly)
      {
        SsoGlobalPropertyValue newObject = Repository.Factory.CreateSsoGlobalPropertyValue(id);
        if (newObject != null && !newObject.IsValid)
        {
          // Only an object not yet valid is initialised as new and added, which keeps an existing
          // instance with the same id from being reset.
          newObject.InitNewObject();
          AddMemberToCollection(newObject);
          result = newObject;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }

      return result;
    }

    /// <summary> Gets called when a new object is added in the collection. </summary>    
    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Notifications are ignored on read-only views and while a refresh is pending, because the
      // refresh reloads the members anyway.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

        // The id comes from the notification's data row at the id property index, the same
        // position CreateMember reads.
        SsoGlobalPropertyValue currentObj = Repository.Factory.CreateSsoGlobalPropertyValue(id);
        if (currentObj != null && !currentObj.IsValid)
        {
          currentObj.InitObjectData(notification);
          AddMemberToCollection(currentObj);
        }
      }
    }

    /// <summary> Facade for the <see cref="SsoGlobalPropertyValues"/> collection providing methods to create filtered and ordered collection views.</summary>
    public SsoGlobalPropertyValuesViewFactory ViewFactory
    {
      get
      {
        // A new facade is created on every access; it keeps no state of its own beyond the
        // collection.
        return new SsoGlobalPropertyValuesViewFactory(this);
      }
    }

    /// <summary><para>Method to create a new bulk of <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValues</see>.</para>
    /// <para>A bulk is a collection of <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValues</see> that can be saved on the repository. Since a single object can contain many child objects, and
    /// these child objects can contain many other child objects until there is no hierarchy level left, it can be considered to be a massive collection of objects that are organized in a tree structure. Saving
    /// them properly requires the utilization of heavy algorithms to avoid throwing exceptions related to foreign key errors. By using "bulks", these algorithms are utilized to save the objects of a batch in the correct
    /// order in a single user transaction. Bulks also provides support to distinct algorithms for insert operations from update operations.</para>
    /// <para>The returned bulk is a facade for <see cref="SsoGlobalPropertyValueBulk"/> which exposes methods to add <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValues</see> that should be saved.</para></summary>
    /// <example><para>The below sample is used to illustrate how can one add <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValues</see> using bulks.</para>
    /// <code source="..\..\Samples\BulkTests.cs" region="SsoGlobalPropertyValues Sample"/>
    /// </example>
    /// <returns>a new <see cref="SsoGlobalPropertyValueBulk"/> object.</returns>
    public SsoGlobalPropertyValueBulk CreateBulk()
    {
      // Global values take no parent id provider, unlike the manual group values bulk, which
      // passes the owning group id.
      return new SsoGlobalPropertyValueBulk(-1, null);
    }

    /// <summary>Utility method to execute a bulk operation, that will add a specific bulk of <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValues</see> to the repository.</summary>
    /// <param name='bulk'>The bulk of <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValues</see> to be saved.</param>
    /// <exception cref="CollectionIsReadOnlyException">The collection is read-only and therefore the method cannot be executed.</exception>
    public void AddMany(SsoGlobalPropertyValueBulk bulk)
    {
      // The bulk is saved before members are created, and only rows passing BelongsToCollection
      // are added, so rows saved for other parents do not appear here.
      if (!IsReadOnly)
      {
        GeneralBulk workingBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
        List<ArrayList> newData = workingBulk.Execute(GetObjectType());
        // An empty result from the bulk adds no members.
        CreateMembers(newData.Where(BelongsToCollection));
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
    }

    /// <summary> 
    /// Utility method that creates a new general bulk load that loads objects of type <see cref="SsoGlobalPropertyValues"/> in bulk. Each property is loaded individually according to its definition. Applicable for badly designed use cases or resource constrained environments.
    /// </summary>
    /// <param name='loadingType'><see cref="DataLoadingType">Loading level</see> to be applied for each returned object.</param>
    /// <param name='returnType'><see cref="DataReturnType">Return type</see> filter to be applied on the returned values.</param>
    /// <returns>An object that serves as a facade for the different operations to be executed on the bulk load.</returns>
    /// <remarks>
    /// Bulk loads permit efficient selection and creation of large amount of objects by only obtaining the raw data from the repository, without creating any kind of metadata wrapper.
    /// All the loaded objects are accessible immutable through the returned <see cref="IBulkAsyncResult">load handle</see> that allows custom iteration of the selected set.
    /// 
    /// You should also consider utilizing the below functions that provide alternatives for the bulk loading operation:
    /// <see cref="CreateBulkForCollectionLoading"/>
    /// </remarks>
    public IBulkGeneralLoad<SsoGlobalPropertyValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Safe, DataReturnType returnType = DataReturnType.ActiveOnly)
    {
      return new SsoGlobalPropertyValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    /// <summary> 
    /// Utility method that creates a new bulk load that will load the single collection in bulk. Applicable for large selections of primitive properties of collection and for badly designed use cases or resource constrained environments.
    /// </summary>
    /// <param name='loadingType'><see cref="DataLoadingType">Loading level</see> to be applied for each returned object.</param>
    /// <param name='returnType'><see cref="DataReturnType">Return type</see> filter to be applied on the returned values.</param>
    /// <returns>An object that serves as a facade for the different operations to be executed on the bulk load.</returns>
    /// <remarks>
    /// Collection loads are similar to <see cref="CreateBulkLoad"/> calls with the exception that they are specifically defined on collections.
    /// Consequently, the repository skips the root collection join conditions, which results in faster query execution time and less memory being used for the load.
    /// All the loaded objects are accessible immutable through the returned <see cref="IBulkAsyncResult">load handle</see> that allows custom iteration of the selected set.
    /// </remarks>
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Safe, DataReturnType returnType = DataReturnType.ActiveOnly)
    {
      return new SsoGlobalPropertyValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    /// <summary> Provides means to create filtered views for <see cref="SsoGlobalPropertyValue"/> collections.</summary>
    public sealed class SsoGlobalPropertyValuesViewFactory : CollectionViewFactory<SsoGlobalPropertyValues, SsoGlobalPropertyValue>
    {
      /// <summary>
      /// Views are built from this collection's selection, so filters stack on the parent's
      /// settings.
      /// </summary>
      internal SsoGlobalPropertyValuesViewFactory(SsoGlobalPropertyValues collection)
        : base(collection)
      {
      }

      /// <summary>
      /// Creates a filtered and ordered view of the <see cref="SsoGlobalPropertyValues">filtered collection</see> that is initially read-only.
      /// The filter and ordering are performed on the repository.
      /// </summary>
      /// <param name="filter">The filter that will applied on the delivered collection.</param>
      /// <returns>Returns a <see cref="SsoGlobalPropertyValues"/> collection filtered and ordered on the repository that is defined as being read-only.</returns>
      public SsoGlobalPropertyValues CreateFilteredView(SelectionFilter filter)
      {
        // A null filter throws here, before any collection is created.
        ArgumentValidator.IsNotNull("filter", filter);

        SsoGlobalPropertyValues collection = Collection.Repository.Factory.CreateSsoGlobalPropertyValues(null, true);
        if (collection != null)
        {
          // The view copies the source collection's settings and adds the filter as text; setting
          // read-only last makes Add and AddMany throw on the view.
          collection.Init(Collection);
          collection.SelectionSettings.CustomFilters.Add(filter.ToString());
          collection.IsReadOnly = true;
        }

        return collection;
      }
    }


    private sealed class SsoGlobalPropertyValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoGlobalPropertyValues>
    {
      private readonly SsoGlobalPropertyValues _collection;

      internal SsoGlobalPropertyValuesBulkLoadFactory(BulkLoadType bulkLoadType, SsoGlobalPropertyValues collection, DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoGlobalPropertyValue, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      public override void Load()
      {
        // Load fills this collection itself; LoadToCollection below fills a separate new
        // collection instead.
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoGlobalPropertyValue.PropertiesOwner);
      }

      public SsoGlobalPropertyValues LoadToCollection()
      {
        SsoGlobalPropertyValues result = Repository.Factory.CreateSsoGlobalPropertyValues(null, true);
        // The extra true flag is passed only when loading into a new collection.
        LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.SsoGlobalPropertyValue.PropertiesOwner, true);
        return result;
      }
    } //end SsoGlobalPropertyValuesBulkLoadFactory
  }
}
