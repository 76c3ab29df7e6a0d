namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.View;
    using Exceptions = ZalneZa.Repository.Metadata.Exceptions;
    /// <summary>
    /// Collection of model sets with name lookup, adding, and read-only filtered views.
    /// </summary>
    public class ModelSets : DataCollectionBase<ModelSet>
    {
        #region Static members

        /// <summary>
        /// Gets the ModelSet identified with id.
        /// </summary>
        internal static ModelSet GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without querying.
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ModelSet result;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache is tried before a one-row select by id.
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                    return result;
                ModelSets c = repository.Factory.CreateModelSets(null, true);
                if (c != null)
                {
                    c.Init(id);
                    return c.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Specialized constructor for use only by derived class.
        /// </summary>
        protected internal ModelSets(DataObjectBase parent) : base(parent) { }
        #endregion

        #region Indexer

        /// <summary>
        /// This method implements Indexer methods enabling collections to be treated as a named dictionary of objects.
        /// <remarks>
        /// When Repository.IndexerThrowsException property is true, the indexer will throw 
        /// <see cref="ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException"/> when an item with the given <paramref name="memberName"/> key does not exist.
        /// </remarks>
        /// </summary>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException">Thrown the <paramref name="memberName"/> key does not exist and Repository.IndexerThrowsException property is true.</exception>			
        public ModelSet this[string memberName]
        {
            get
            {
                ModelSet em = this.Name(memberName);
                // A missing name returns null unless IndexerThrowsException is set.
                if ((em == null) && this.Repository.IndexerThrowsException)
                    throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), ContentTypeDescriptor, memberName);
                return em;
            }
        }
        #endregion

        #region public searches
        /// <summary>
        /// Returns a Boolean value indicating whether the name is present in this collection.
        /// </summary>
        /// <param name="name">The name (identifier) of the instance.</param>
        /// <returns>true if an item with the given name exists; otherwise, false.</returns>
        /// <remarks>
        /// <para>The speed of this method is O(1) if loading of whole collection is requested, otherwise the speed is lower, but equal for all access methods.</para>
        /// </remarks>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// Tries to find an item using the name (identifier)
        /// </summary>
        /// <param name="name">The name (identifier) of the instance.</param>
        /// <param name="item">The found item or null</param>
        /// <returns>true if item was found, false otherwise</returns>
        /// <remarks>
        /// <para>The speed of this method is O(1) if loading of whole collection is requested, otherwise the speed is lower, but equal for all access methods.</para>
        /// </remarks>
        public bool TryGet(string name, out ModelSet item)
        {
            item = this.Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to find an item using the name (identifier)
        /// </summary>
        /// <param name="name">The name (identifier) of the instance.</param>
        /// <returns>The found item or null</returns>
        /// <remarks>
        /// <para>The speed of this method is O(1) if loading of whole collection is requested, otherwise the speed is lower, but equal for all access methods.</para>
        /// </remarks>
        public ModelSet TryGet(string name)
        {
            return this.Name(name);
        }

        /// <summary>
        /// Returns the member with the given name (identifier) or null
        /// </summary>
        /// <param name="membername">The name of wanted member.</param>
        /// <returns>The found object or null if not found.</returns>
        private ModelSet Name(string membername)
        {
            // The match ignores case and returns the first hit in a linear scan.
            if (membername == null)
                return null;
            foreach (ModelSet member in this)
            {
                if (member != null)
                    if ((member.Name != null) && member.Name.ToUpper().Equals(membername.ToUpper()))
                        return member;
            }
            return null;
        }
        #endregion

        #region Base class overrides
        /// <summary>
        /// Gets the BusinessContentObjectDescriptor for the objects in this collection.
        /// </summary>
        internal override ZalneZa.Repository.Common.ObjectDescriptor ContentTypeDescriptor
        {
            get
            {
                return ModelSet.ObjectType;
            }
        }

        /// <summary>
        /// Creates a member of the correct type with the given data.
        /// </summary>
        internal override ModelSet CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the raw Id slot.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelSet member = this.Repository.Factory.CreateModelSet(id);
            if (member != null)
            {
                if (!member.IsValid)
                    member.InitObjectData(data, loadingType);
            }
            return member;
        }
        #endregion

        #region Add method

        /// <summary>
        /// Creates a new <see cref="ModelSet"/> object in this collection.
        /// </summary>
        /// <returns>A new instance of <see cref="ModelSet"/>.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public ModelSet Add()
        {
            return this.Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="ModelSet"/> object in this collection with the given ID or null, if the new instance cannot
        /// be created (the ID is not valid).
        /// </summary>
        /// <param name="id">The ID of the <see cref="ModelSet"/> object instance to create.</param>
        /// <returns>A new instance of <see cref="ModelSet"/>.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>        
        public ModelSet Add(ZalneZa.Common.ObjectId id)
        {
            ModelSet em = null;
            // A read-only collection throws, and a factory miss or an already valid instance
            // returns null.
            if (!this.IsReadOnly)
            {
                ModelSet created = this.Repository.Factory.CreateModelSet(id);
                if (created != null)
                {
                    if (!created.IsValid)
                    {
                        created.InitNewObject();
                        // The owner's Id is stored as IDModelDimension without checking its type,
                        // so ParentObject must not be null here.
                        created.IDModelDimension = this.ParentObject.Id;
                        this.AddMemberToCollection(created, true);
                        em = created;
                    }
                }                    
            }
            else
            {
                throw new Exceptions.CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
            }
            return em;
        }
        #endregion

        #region Notifications


        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are skipped on read-only views and while a refresh is pending.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ModelSet em = this.Repository.Factory.CreateModelSet(id);
                if (em != null)
                {
                    if (!em.IsValid)
                    {
                        em.InitObjectData(notification);
                        this.AddMemberToCollection(em, true);
                    }
                }
            }
        }
        #endregion

        public ModelSetsViewFactory ViewFactory
        {
            get { return new ModelSetsViewFactory(this); }
        }

        /// <summary>
        /// Encapsulates a factory method enabling creation of <see cref="ModelSets"/>  views.
        /// <seealso cref="ModelSetsViewFactory"/>
        /// </summary>
        public sealed class ModelSetsViewFactory : CollectionViewFactory<ModelSets, ModelSet>
        {
            internal ModelSetsViewFactory(ModelSets collection) : base(collection) { }

            
            /// <summary>
            /// Returns a read-only copy with the filter's string form added to the custom filters.
            /// </summary>
            public ModelSets CreateFilteredView(ZalneZa.Repository.Common.SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ModelSets c = this.Collection.Repository.Factory.CreateModelSets(null, true);
                if (c != null)
                {
                    c.Init(this.Collection);
                    c.SelectionSettings.CustomFilters.Add(filter.ToString());
                    c.IsReadOnly = true;
                }
                return c;
            }
        }
    }
}
