using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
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
  /// <summary> Strongly typed collection holding <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValues.</see></summary>
  public class SsoManualGroupPropertyValues : DataCollectionBase<SsoManualGroupPropertyValue>
  {
    /// <summary>
    /// Returns the visible cached object for the current repository user, otherwise selects it by
    /// id; a null or empty id returns null.
    /// </summary>
    internal static SsoManualGroupPropertyValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      if (!ObjectId.IsNullOrEmpty(id))
      {
        SsoManualGroupPropertyValue result;

        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

        if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
        {
          return result;
        }

        // A separate collection performs the single-id select so this collection is not altered.
        SsoManualGroupPropertyValues newCollection = repository.Factory.CreateSsoManualGroupPropertyValues(null, true);
        if (newCollection != null)
        {
          newCollection.Init(id);
          return newCollection.GetOnlyOne();
        }
      }

      return null;
    }

    /// <summary> Constructor for SsoManualGroupPropertyValues collection of objects</summary>
    /// <param name='parent'>parent object of the collection</param>
    protected internal SsoManualGroupPropertyValues(DataObjectBase parent)
      : base(parent)
    {
    }

    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.SsoManualGroupPropertyValue;
    }

    internal override SsoManualGroupPropertyValue CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      // The id is parsed from the row's id property position.
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
      SsoManualGroupPropertyValue result = Repository.Factory.CreateSsoManualGroupPropertyValue(id);
      // Only objects not yet valid take the row data, so an instance already loaded keeps its
      // values.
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
    public SsoManualGroupPropertyValue Add()
    {
      // Each call creates a new identifier, so repeated calls add distinct values.
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds a new object to the collection, specifying its identifier
    /// This method cannot be executed in case the ParentObject is undefined (e.g. the parent object of the collection is deleted),
    /// since it is not possible to determine the location to save the new object
    /// </summary>
    /// <param name='id'>the provided identifier for the new object</param>    
    /// <returns>the new created object</returns>
    public SsoManualGroupPropertyValue Add(ObjectId id)
    {
      // Remains null when the factory yields nothing or a valid instance, so a writable collection
      // can still return null.
      SsoManualGroupPropertyValue result = null;

      if (!IsReadOnly)
      {
        SsoManualGroupPropertyValue newObject = Repository.Factory.CreateSsoManualGroupPropertyValue(id);
        if (newObject != null && !newObject.IsValid)
        {
          newObject.InitNewObject();
          // The parent link must be set from the owning group; ParentObject is dereferenced here,
          // so adding to a collection without a parent fails.
          newObject.IDCombAuthObj = ParentObject.Id;
          // The object is added after its parent id is set, so it goes into the collection already
          // linked to the group.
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
      // Read-only views and collections awaiting refresh ignore insert notifications.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

        SsoManualGroupPropertyValue currentObj = Repository.Factory.CreateSsoManualGroupPropertyValue(id);
        if (currentObj != null && !currentObj.IsValid)
        {
          currentObj.InitObjectData(notification);
          AddMemberToCollection(currentObj);
        }
      }
    }

    /// <summary> Facade for the <see cref="SsoManualGroupPropertyValues"/> collection providing methods to create filtered and ordered collection views.</summary>
    public SsoManualGroupPropertyValuesViewFactory ViewFactory
    {
      get
      {
        return new SsoManualGroupPropertyValuesViewFactory(this);
      }
    }

    /// <summary><para>Method to create a new bulk of <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValues</see>.</para>
    /// <para>A bulk is a collection of <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValues</see> that can be saved on the repository. Since a single object can contain many child objects, and
    /// these child objects can contain many other child objects until there is no hierarchy level left, it can be considered to be a massive collection of objects that are organized in a tree structure. Saving
    /// them properly requires the utilization of heavy algorithms to avoid throwing exceptions related to foreign key errors. By using "bulks", these algorithms are utilized to save the objects of a batch in the correct
    /// order in a single user transaction. Bulks also provides support to distinct algorithms for insert operations from update operations.</para>
    /// <para>The returned bulk is a facade for <see cref="SsoManualGroupPropertyValueBulk"/> which exposes methods to add <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValues</see> that should be saved.</para></summary>
    /// <example><para>The below sample is used to illustrate how can one add <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValues</see> using bulks.</para>
    /// <code source="..\..\Samples\BulkTests.cs" region="SsoManualGroupPropertyValues Sample"/>
    /// </example>
    /// <returns>a new <see cref="SsoManualGroupPropertyValueBulk"/> object.</returns>
    public SsoManualGroupPropertyValueBulk CreateBulk()
    {
      // The provider is a delegate, so the parent id is read when the bulk uses it rather than
      // when it is created.
      return new SsoManualGroupPropertyValueBulk(3, () => ParentObject.Id);
    }

    /// <summary>Utility method to execute a bulk operation, that will add a specific bulk of <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValues</see> to the repository.</summary>
    /// <param name='bulk'>The bulk of <see cref="SsoManualGroupPropertyValue">SsoManualGroupPropertyValues</see> to be saved.</param>
    /// <exception cref="CollectionIsReadOnlyException">The collection is read-only and therefore the method cannot be executed.</exception>
    public void AddMany(SsoManualGroupPropertyValueBulk bulk)
    {
      if (!IsReadOnly)
      {
        GeneralBulk workingBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
        // The bulk is saved first; the returned rows are then filtered to this collection's
        // parent.
        List<ArrayList> newData = workingBulk.Execute(GetObjectType());
        // Rows for other groups are dropped, and an empty result adds nothing.
        CreateMembers(newData.Where(BelongsToCollection));
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
    }

    /// <summary> 
    /// Utility method that creates a new general bulk load that loads objects of type <see cref="SsoManualGroupPropertyValues"/> in bulk. Each property is loaded individually according to its definition. Applicable for badly designed use cases or resource constrained environments.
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
    public IBulkGeneralLoad<SsoManualGroupPropertyValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Safe, DataReturnType returnType = DataReturnType.ActiveOnly)
    {
      return new SsoManualGroupPropertyValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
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
      return new SsoManualGroupPropertyValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    /// <summary> Provides means to create filtered views for <see cref="SsoManualGroupPropertyValue"/> collections.</summary>
    public sealed class SsoManualGroupPropertyValuesViewFactory : CollectionViewFactory<SsoManualGroupPropertyValues, SsoManualGroupPropertyValue>
    {
      internal SsoManualGroupPropertyValuesViewFactory(SsoManualGroupPropertyValues collection)
        : base(collection)
      {
      }

      /// <summary>
      /// Creates a filtered and ordered view of the <see cref="SsoManualGroupPropertyValues">filtered collection</see> that is initially read-only.
      /// The filter and ordering are performed on the repository.
      /// </summary>
      /// <param name="filter">The filter that will applied on the delivered collection.</param>
      /// <returns>Returns a <see cref="SsoManualGroupPropertyValues"/> collection filtered and ordered on the repository that is defined as being read-only.</returns>
      public SsoManualGroupPropertyValues CreateFilteredView(SelectionFilter filter)
      {
        // A null filter throws before the view collection is created.
        ArgumentValidator.IsNotNull("filter", filter);

        SsoManualGroupPropertyValues collection = Collection.Repository.Factory.CreateSsoManualGroupPropertyValues(null, true);
        if (collection != null)
        {
          // The view starts from the source settings, adds the filter as text, and is then made
          // read-only, so adds on it throw.
          collection.Init(Collection);
          collection.SelectionSettings.CustomFilters.Add(filter.ToString());
          collection.IsReadOnly = true;
        }

        return collection;
      }
    }


    private sealed class SsoManualGroupPropertyValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoManualGroupPropertyValues>
    {
      private readonly SsoManualGroupPropertyValues _collection;

      internal SsoManualGroupPropertyValuesBulkLoadFactory(BulkLoadType bulkLoadType, SsoManualGroupPropertyValues collection, DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoManualGroupPropertyValue, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      public override void Load()
      {
        // Loads into this collection; LoadToCollection creates and fills a new one.
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualGroupPropertyValue.PropertiesOwner);
      }

      public SsoManualGroupPropertyValues LoadToCollection()
      {
        SsoManualGroupPropertyValues result = Repository.Factory.CreateSsoManualGroupPropertyValues(null, true);
        LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualGroupPropertyValue.PropertiesOwner, true);
        return result;
      }
    } //end SsoManualGroupPropertyValuesBulkLoadFactory
  }
}
