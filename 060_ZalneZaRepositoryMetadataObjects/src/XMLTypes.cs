using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class XMLTypes : DataCollectionBase<XMLType>
  {
    /// <summary>
    /// Returns the cached object when the current repository user can see it; otherwise loads a
    /// one-member collection for the id. Returns null for a null or empty id, or when the factory
    /// yields no collection.
    /// </summary>
    internal static XMLType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
    {
      if (!ObjectId.IsNullOrEmpty(id))
      {
        XMLType objectIfVisible;
        // The cache is asked first so that a visible object is not fetched from the store again;
        // checkTypeConsistency is passed through unchanged.
        if (repository.Cache.GetObjectIfVisible<XMLType>(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out objectIfVisible, checkTypeConsistency))
          return objectIfVisible;
        XMLTypes collection = repository.Factory.CreateXMLTypes(null, true);
        if (collection != null)
        {
          collection.Init(id);
          // The collection was initialised with a single id, so at most one member is expected
          // here.
          return collection.GetOnlyOne();
        }
      }
      return null;
    }

    protected internal XMLTypes(DataObjectBase parent)
      : base(parent)
    {
    }

    /// <summary><para>Gets an object by its name.</para>
    ///
    /// </summary>
    /// <param name="memberName">
    /// <para>The name of the object that is to be returned.</para>
    ///
    /// </param>
    /// <returns>
    /// <para>The object with the given name or null when the object was not
    /// found.</para>
    /// </returns>
    public XMLType this[string memberName]
    {
      get
      {
        // Whether a miss throws or yields null depends on the repository-wide
        // IndexerThrowsException flag, so callers must handle both outcomes.
        XMLType xmlType = this.Name(memberName);
        if (xmlType == null && this.Repository.IndexerThrowsException)
          throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
        return xmlType;
      }
    }

    /// <summary><para>Reports whether an object with the given name is present in
    /// the collection.</para>
    ///
    /// </summary>
    /// <param name="name">
    /// <para>The name of the object that is to be found.</para>
    ///
    /// </param>
    /// <returns>
    /// <para>True if an object with the given name is found else false.</para>
    /// </returns>
    public bool ContainsName(string name)
    {
      // The match ignores case, so "Foo" and "FOO" count as the same name.
      return this.Name(name) != null;
    }

    /// <summary><para>Tries to retrieve an object by its name.</para>
    ///
    /// </summary>
    /// <param name="name">
    /// <para>The name of the object that is to be retrieved.</para>
    ///
    /// </param>
    /// <param name="item">
    /// <para>The located object. Contains null when the object was not found.</para>
    ///
    /// </param>
    /// <returns>
    /// <para>True if the object was found else false.</para>
    /// </returns>
    public bool TryGet(string name, out XMLType item)
    {
      item = this.Name(name);
      return item != null;
    }

    /// <summary><para>Gets an object by its name or throws an exception if that
    /// object is not found.If you want to prevent the exception use
    /// <see cref="M:ZalneZa.Repository.Metadata.Objects.XMLTypes.ContainsName(System.String)" /> first.</para>
    ///
    /// </summary>
    /// <param name="name">
    /// <para>The name of the object that is to be returned.</para>
    ///
    /// </param>
    /// <returns>
    /// <para>The object with the given name.</para>
    ///
    /// </returns>
    public XMLType TryGet(string name)
    {
      return this.Name(name);
    }

    /// <summary>
    /// Linear, case-insensitive search returning the first match in collection order. A null name
    /// or members with a null name never match. ToUpper uses the current culture, so the comparison
    /// can differ between cultures.
    /// </summary>
    private XMLType Name(string membername)
    {
      if (membername == null)
        return null;
      foreach (XMLType xmlType in (DataCollectionBase<XMLType>) this)
      {
        if (xmlType != null && xmlType.Name != null && xmlType.Name.ToUpper().Equals(membername.ToUpper()))
          return xmlType;
      }
      return null;
    }

    internal override ObjectDescriptor GetObjectType()
    {
      return ObjectDescriptors.XMLType;
    }

    internal override XMLType CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
    {
      // The id is read from the slot given by IdProperty.Index in the raw row; data must hold a
      // value there whose text form is a valid id.
      ObjectId newId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
      XMLType xmlType = this.Repository.Factory.CreateXMLType(newId);
      // Data is loaded only into an object that is not yet valid, so an instance the factory hands
      // back already populated keeps its current state.
      if (xmlType != null && !xmlType.IsValid)
        xmlType.InitObjectData(data, loadingType);
      return xmlType;
    }

    /// <summary><para>Adds a new member to this
    /// <see cref="T:ZalneZa.Repository.Metadata.Objects.XMLTypes" />.</para></summary>
    /// <returns>
    /// <para>Returns the newly created XMLType member.</para>
    /// </returns>
    public XMLType Add()
    {
      return this.Add(ObjectId.NewId());
    }

    /// <summary><para>Adds a new member to this
    /// <see cref="T:ZalneZa.Repository.Metadata.Objects.XMLTypes" />.</para></summary>
    /// <param name="id">
    /// <para>The id of the new member.</para>
    ///
    /// </param>
    /// <returns>
    /// <para>Returns the newly created XMLType member.</para>
    /// </returns>
    public XMLType Add(ObjectId id)
    {
      XMLType xmlType = null;
      // The read-only check comes first; filtered views are read-only, so adding to them always
      // throws.
      if (!this.IsReadOnly)
      {
        XMLType member = this.Repository.Factory.CreateXMLType(id);
        // If the factory returns null or an already valid object for this id, nothing is added and
        // the method returns null.
        if (member != null && !member.IsValid)
        {
          member.InitNewObject();
          this.AddMemberToCollection(member, true);
          xmlType = member;
        }
      }
      else
        throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
      return xmlType;
    }

    /// <summary>
    /// Keeps the collection in step with inserts reported by the repository. Read-only views and
    /// collections awaiting a refresh ignore the notice, since a refresh reloads them anyway.
    /// </summary>
    internal override void OnObjectAdded(ObjectInsertedNotification notification)
    {
      if (this.IsReadOnly || this.IsRefreshRequested)
        return;
      ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
      XMLType member = this.Repository.Factory.CreateXMLType(id);
      // An object that is already valid is treated as known and is not added a second time.
      if (member == null || member.IsValid)
        return;
      member.InitObjectData(notification);
      this.AddMemberToCollection(member, true);
    }

    /// <summary><para>Provides an accessor for sorted and filtered views of this
    /// collection.</para>
    ///
    /// </summary>
    public XMLTypes.XMLTypesViewFactory ViewFactory
    {
      get
      {
        // A new factory is built on every access; it only holds a reference to this collection.
        return new XMLTypes.XMLTypesViewFactory(this);
      }
    }

    /// <summary><para>Creates a bulk of members of this collection.</para>
    ///
    /// </summary>
    /// <returns>
    /// <para>A bulk of members of this collection.</para>
    /// </returns>
    public XMLTypeBulk CreateBulk()
    {
      // The bulk is created with -1 and no validator; members are only created when it is passed
      // to AddMany.
      return new XMLTypeBulk(-1, null);
    }

    /// <summary><para>Adds a bulk of new members.</para>
    ///
    /// </summary>
    /// <param name="bulk">
    /// <para>Member definition container to use when creating new members and
    /// adding them to the collection.</para>
    ///
    /// </param>
    public void AddMany(XMLTypeBulk bulk)
    {
      if (!this.IsReadOnly)
      {
        GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
        // The bulk is run for the XMLType descriptor, and only the results that belong to this
        // collection become members.
        var list = generalBulk.Execute(this.GetObjectType());
        this.CreateMembers(list.Where(BelongsToCollection), DataLoadingType.Load);
      }
      else
        throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
    }

    /// <summary><para>Create a bulk loading container for a general loading which
    /// can be used in
    /// <see cref="M:ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad`1.Load" /> or
    /// <see cref="M:ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad`1.LoadToCollection" />.</para></summary>
    /// <param name="loadingType">
    /// <para>Use with caution, a detailled explanation can be found at
    /// <see cref="M:ZalneZa.Repository.Metadata.RepositoryData.Load(ZalneZa.Repository.Metadata.Collections.CollectionBase{ZalneZa.Repository.Metadata.Objects.XMLType},System.Boolean,ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType,ZalneZa.Repository.Common.Metadata.Selection.DataReturnType,ZalneZa.Repository.Common.Metadata.Selection.DataLoadOptions)" />.</para>
    ///
    /// </param>
    /// <param name="returnType">
    /// <para>The type of object that should be returned for this
    /// collection.</para>
    ///
    /// </param>
    /// <returns>
    /// <para>A bulk loading container.</para>
    /// </returns>
    public IBulkGeneralLoad<XMLTypes> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Load, DataReturnType returnType = DataReturnType.MemberCollection)
    {
      // The General kind loads either into this collection through Load or into a new collection
      // through LoadToCollection.
      return new XMLTypes.XMLTypesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }

    /// <summary><para>Create a bulk loading container to load the current
    /// collection with members from the repository.</para></summary>
    /// <param name="loadingType">
    /// <para>Use with caution, a detailled explanation can be found at
    /// <see cref="M:ZalneZa.Repository.Metadata.RepositoryData.Load(ZalneZa.Repository.Metadata.Collections.CollectionBase{ZalneZa.Repository.Metadata.Objects.XMLType},System.Boolean,ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType,ZalneZa.Repository.Common.Metadata.Selection.DataReturnType,ZalneZa.Repository.Common.Metadata.Selection.DataLoadOptions)" />.</para>
    ///
    /// </param>
    /// <param name="returnType">
    /// <para>The type of object that should be returned for this
    /// collection.</para>
    ///
    /// </param>
    /// <returns>
    /// <para>A bulk loading container.</para>
    ///
    /// </returns>
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Load, DataReturnType returnType = DataReturnType.MemberCollection)
    {
      // The ForLoading kind fills this collection itself with members from the repository.
      return new XMLTypes.XMLTypesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }

    /// <summary><para>This class provides methods to create different views of
    /// the collection.</para></summary>
    public sealed class XMLTypesViewFactory : CollectionViewFactory<XMLTypes, XMLType>
    {
      internal XMLTypesViewFactory(XMLTypes collection)
        : base(collection)
      {
      }

      /// <summary><para>Creates a filtered view of this collection. A filtered view is a
      /// shallow copy of the original collection in which members are removed
      /// which are not equal to the given filter.</para>
      ///
      /// </summary>
      /// <param name="filter">
      /// <para>The filter when a member should be removed from the
      /// collection.</para>
      ///
      /// </param>
      /// <returns>
      /// <para>The filtered view.</para>
      /// </returns>
      public XMLTypes CreateFilteredView(SelectionFilter filter)
      {
        ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
        XMLTypes xmlTypes = this.Collection.Repository.Factory.CreateXMLTypes(null, true);
        if (xmlTypes != null)
        {
          // The view starts from the source collection's settings and adds the filter's text as a
          // custom filter, so the filter must render itself completely through ToString.
          xmlTypes.Init(this.Collection);
          xmlTypes.SelectionSettings.CustomFilters.Add(filter.ToString());
          // Marked read-only so members cannot be added through the view.
          xmlTypes.IsReadOnly = true;
        }
        return xmlTypes;
      }
    }

    private sealed class XMLTypesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<XMLTypes>, IBulkGeneralLoad
    {
      private readonly XMLTypes _collection;

      internal XMLTypesBulkLoadFactory(BulkLoadType bulkLoadType, XMLTypes collection, DataLoadingType loadingType, DataReturnType returnType)
        : base(bulkLoadType, collection.Repository, ObjectDescriptors.XMLType, collection.SelectionSettings, loadingType, returnType)
      {
        this._collection = collection;
      }

      /// <summary>
      /// Fills the collection this factory was created for.
      /// </summary>
      public override void Load()
      {
        this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.XMLType.PropertiesOwner);
      }

      public XMLTypes LoadToCollection()
      {
        // Fills a new collection instead; the source collection stays as it is.
        XMLTypes collection = this.Repository.Factory.CreateXMLTypes(null, true);
        this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.XMLType.PropertiesOwner, true);
        return collection;
      }
    }
  }
}
