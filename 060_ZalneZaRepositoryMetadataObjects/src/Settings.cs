/*
 * Manages a collection of Setting objects: creating new members, fetching one Setting by id,
 * case-insensitive lookup by name, taking in inserted-object notifications, building read-only
 * filtered views, and bulk insert and load. Every creation path asks the repository factory for an
 * object by id, initialises it only when it is not yet valid, and then adds it to the collection.
 * AddNewSetting wraps that creation in a transaction, fills the fields, checks the object in, and
 * then commits. Lookups by id try the user-visible cache first and fall back to a fresh collection
 * query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// A collection of Settings
  /// </summary>
  public class Settings : DataCollectionBase<Setting>
  {
    #region AddNew

    /// <summary>
    /// Adds a new Setting
    /// </summary>
    public Setting AddNewSetting(string name, string description, ESettingType settingType, ESettingDataType settingDataType, string fromVersion, string toVersion, XMLType xmlDefinitionType, ObjectId parentSettingId, ESettingAuthenticationLevel settingAuthenticationLevel, string defaultValue, string xmlDefinition)
    {
      // Commit runs only after Checkin returns; if a step throws, Commit is skipped and the using
      // block disposes the uncommitted transaction.
      using (ITransaction t = Metadata.BeginTransaction())
      {
        // ForceAdd is used here rather than Add, so the collection's IsReadOnly flag is not
        // checked on this path.
        Setting setting = ForceAdd();
        setting.Name = name;
        setting.Description = description;
        // The enum arguments are stored as ids, converted by the matching Extender helpers; the
        // other fields are copied as given.
        setting.SettingTypeID = ExtenderESettingType.Id(settingType);
        setting.SettingDataTypeID = ExtenderESettingDataType.Id(settingDataType);
        setting.FromVersion = fromVersion;
        setting.ToVersion = toVersion;
        setting.IDXMLDefinition = xmlDefinitionType;
        setting.IDParentSetting = parentSettingId;
        setting.SettingAuthenticationLevelID = ExtenderESettingAuthenticationLevel.Id(settingAuthenticationLevel);
        setting.DefaultValue = defaultValue;
        setting.XMLDefinition = xmlDefinition;

        // Checkin must come before Commit so the checked-in object is part of the committed
        // transaction.
        setting.Checkin(true);

        t.Commit();
        return setting;
      }
    }

    internal Setting ForceAdd()
    {
      Setting setting = null;
      // A fresh id is generated, so the factory is expected to return an uninitialised object; if
      // it returns null or an already valid object, nothing is added and null is returned.
      ObjectId idObject = ObjectId.NewId();

      Setting newSetting = Repository.Factory.CreateSetting(idObject);
      if (newSetting != null && !newSetting.IsValid)
      {
        newSetting.InitNewObject();
        // The parent id is set only when the owning object has the same runtime type as the new
        // member, that is when this collection holds child settings of another Setting.
        if (ParentObject != null && newSetting.GetType() == ParentObject.GetType()) newSetting.IDParentSetting = ParentObject.Id;

        AddMemberToCollection(newSetting, true);
        setting = newSetting;
      }

      return setting;
    }

    #endregion

    #region GetOrSelect

    /// <summary>
    /// Returns null for a null or empty id. Otherwise it checks the cache for an object visible to
    /// the current repository user, passing checkTypeConsistency through, and on a miss it
    /// initialises a new collection on that id and returns its single member.
    /// </summary>
    internal static Setting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      if (!ObjectId.IsNullOrEmpty(id))
      {
        Setting objectToReturn;
        UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

        if (repository.Cache.GetObjectIfVisible(user, id, out objectToReturn, checkTypeConsistency))
        {
          return objectToReturn;
        }

        Settings collection = repository.Factory.CreateSettings(null, true);
        if (collection != null)
        {
          collection.Init(id);
          return collection.GetOnlyOne();
        }
      }

      return null;
    }
    #endregion

    #region indexer(name)

    /// <summary>
    /// A missing name yields null unless the repository's IndexerThrowsException is set, in which
    /// case it throws instead.
    /// </summary>
    public Setting this[string memberName]
    {
      get
      {
        Setting item = Name(memberName);
        if (item == null && Repository.IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
        }

        return item;
      }
    }

    public bool ContainsName(string name)
    {
      return Name(name) != null;
    }
    public bool TryGet(string name, out Setting item)
    {
      item = Name(name);
      return item != null;
    }
    public Setting TryGet(string name)
    {
      return Name(name);
    }

    /// <summary>
    /// Linear scan comparing upper-cased names, so "Timeout" and "TIMEOUT" match; with duplicate
    /// names the first member in enumeration order wins, and a null name or a member with a null
    /// name never matches.
    /// </summary>
    private Setting Name(string membername)
    {
      if (membername == null) return null;
      foreach (Setting dobj in this)
      {
        if (dobj != null && dobj.Name != null && dobj.Name.ToUpper().Equals(membername.ToUpper())) return dobj;
      }
      return null;
    }
    #endregion

    #region Constructors

    /// <summary>
    /// The parent passed here becomes ParentObject, which the add paths use to set IDParentSetting
    /// and which the bulk delegate reads.
    /// </summary>
    protected internal Settings(DataObjectBase parent)
      : base(parent)
    {
    }

    #endregion

    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.Setting;
    }

    /// <summary>
    /// Creates a Member Data Object and attaches it to the collection
    /// </summary>
    internal override Setting CreateMember(ArrayList data, DataLoadingType loadingType)
    {
      // The member id is read from the row at the Id property's index and parsed from its string
      // form.
      ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

      Setting objectToReturn = Repository.Factory.CreateSetting(id);
      // Only an object that is not yet valid is filled from the row; an already valid instance
      // from the factory is returned unchanged.
      if (objectToReturn != null && !objectToReturn.IsValid)
      {
        objectToReturn.InitObjectData(data, loadingType);
      }

      return objectToReturn;
    }

    #region Add

    /// <summary>
    /// Adds a new Setting
    /// </summary>
    public Setting Add()
    {
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Same creation steps as ForceAdd, but it throws when the collection is read-only and uses the
    /// caller's id.
    /// </summary>
    public Setting Add(ObjectId id)
    {
      Setting setting = null;

      if (!IsReadOnly)
      {
        Setting newSetting = Repository.Factory.CreateSetting(id);

        if (newSetting != null && !newSetting.IsValid)
        {
          newSetting.InitNewObject();
          if (ParentObject != null && newSetting.GetType() == ParentObject.GetType()) newSetting.IDParentSetting = ParentObject.Id;

          AddMemberToCollection(newSetting, true);
          setting = newSetting;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }

      return setting;
    }

    /// <summary>
    /// Add the object to the collection if it exists and perform any ops that may be needed
    /// </summary>
    /// <param name="notification"></param>
    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      // Notifications are ignored while the collection is read-only or a refresh is pending; an
      // object the factory already reports as valid is not added again, so the same insert does
      // not create a duplicate member.
      if (!IsReadOnly && !IsRefreshRequested)
      {
        ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

        Setting objectMember = Repository.Factory.CreateSetting(id);
        if (objectMember != null && !objectMember.IsValid)
        {
          objectMember.InitObjectData(notification);
          AddMemberToCollection(objectMember, true);
        }
      }
    }

    #endregion

    #region View

    public SettingsViewFactory ViewFactory
    {
      // A new factory is built on each access, always bound to this collection.
      get { return new SettingsViewFactory(this); }
    }

    public sealed class SettingsViewFactory : CollectionViewFactory<Settings, Setting>
    {
      internal SettingsViewFactory(Settings collection)
        : base(collection)
      {
      }

      public Settings CreateFilteredView(SelectionFilter filter)
      {
        ArgumentValidator.IsNotNull("filter", filter);
        // The view copies this collection's setup, appends the filter's string form to its custom
        // filters, and is marked read-only so Add and AddMany on it throw.
        Settings dataCollection = Collection.Repository.Factory.CreateSettings(null, true);
        if (dataCollection != null)
        {
          dataCollection.Init(Collection);
          dataCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
          dataCollection.IsReadOnly = true;
        }

        return dataCollection;
      }
    }
    #endregion

    #region Bulk

    public SettingBulk CreateBulk()
    {
      // The delegate reads ParentObject.Id when the bulk invokes it, not when the bulk is created,
      // so it sees the parent current at that time.
      return new SettingBulk(8, delegate { return ParentObject.Id; });
    }

    public void AddMany(SettingBulk bulk)
    {
      if (!IsReadOnly)
      {
        // The typed bulk is turned into a general bulk whose execution returns one ArrayList row
        // per affected object.
        GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
        System.Collections.Generic.List<ArrayList> results = generalBulk.Execute(GetObjectType());

        // Add result to collection
        CreateMembers(results.Where(BelongsToCollection), DataLoadingType.Initialization);
      }
      else
      {
        throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
      }
    }

    #region CreateBulkLoad

    /// <summary>
    /// Creates a Bulk Load factory to be loaded as a general bulk that returns
    /// a List&lt;ArrayList&gt;, where the row returned are the properties defined in the Settings collection
    /// </summary>
    public IBulkGeneralLoad<Settings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Initialization, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.SelectionFilterProperties)
    {
      // General load type: the caller retrieves the rows through IBulkGeneralLoad, for example
      // into a new collection with LoadToCollection.
      return new SettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    /// <summary>
    /// Creates a Bulk Load factory to be loaded for the full collection
    /// </summary>
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Initialization, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.SelectionFilterProperties)
    {
      // ForLoading type: the result is meant to fill this collection itself through Load.
      return new SettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    /// <summary>
    /// Settings BulkLoad Factory
    /// </summary>
    private sealed class SettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<Settings>
    {
      private readonly Settings _collection;

      internal SettingsBulkLoadFactory(BulkLoadType bulkLoadType, Settings collection, DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.Setting, collection.SelectionSettings, loadingType, returnType)
      {
        _collection = collection;
      }

      public override void Load()
      {
        // Fills the originating collection through its bulk-loading access, passing false as the
        // final flag.
        LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.Setting.PropertiesOwner, false);
      }

      public Settings LoadToCollection()
      {
        // Loads into a new collection from the factory instead of the originating one, passing
        // true as the final flag, and returns it.
        Settings collection = Repository.Factory.CreateSettings(null, true);
        LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.Setting.PropertiesOwner, true);
        return collection;
      }
    }
    #endregion

    #endregion
  }
}
