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
    /// Collection of model set members with name lookup, adding with a parent link, and read-only
    /// filtered views.
    /// </summary>
    public class ModelSetMembers : DataCollectionBase<ModelSetMember>
    {
        #region Static members

        /// <summary>
        /// Gets the ModelSetMember identified with id.
        /// </summary>
        internal static ModelSetMember GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the store.
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ModelSetMember result;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache is tried first; only when the object is not visible to this user is a
                // one-row collection built and loaded by id.
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                    return result;
                ModelSetMembers c = repository.Factory.CreateModelSetMembers(null, true);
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
        protected internal ModelSetMembers(DataObjectBase parent) : base(parent) { }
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
        public ModelSetMember this[string memberName]
        {
            get
            {
                ModelSetMember em = this.Name(memberName);
                // A missing name returns null unless Repository.IndexerThrowsException is set.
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
        public bool TryGet(string name, out ModelSetMember item)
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
        public ModelSetMember TryGet(string name)
        {
            return this.Name(name);
        }

        /// <summary>
        /// Returns the member with the given name (identifier) or null
        /// </summary>
        /// <param name="membername">The name of wanted member.</param>
        /// <returns>The found object or null if not found.</returns>
        private ModelSetMember Name(string membername)
        {
            // The comparison ignores case through ToUpper and returns the first match, so two
            // members whose names differ only in case hide the later one; for example "Sales" and
            // "SALES" both find the first.
            if (membername == null)
                return null;
            // This is a linear scan over the whole collection, and members with a null Name are
            // skipped.
            foreach (ModelSetMember member in this)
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
                return ModelSetMember.ObjectType;
            }
        }

        /// <summary>
        /// Creates a member of the correct type with the given data.
        /// </summary>
        internal override ModelSetMember CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the Id slot, whatever type the raw data
            // holds there.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelSetMember member = this.Repository.Factory.CreateModelSetMember(id);
            if (member != null)
            {
                // If the factory returns an instance that is already valid, it is kept and not
                // overwritten by the row data.
                if (!member.IsValid)
                    member.InitObjectData(data, loadingType);
            }
            return member;
        }
        #endregion

        #region Add method

        /// <summary>
        /// Creates a new <see cref="ModelSetMember"/> object in this collection.
        /// </summary>
        /// <returns>A new instance of <see cref="ModelSetMember"/>.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public ModelSetMember Add()
        {
            return this.Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="ModelSetMember"/> object in this collection with the given ID or null, if the new instance cannot
        /// be created (the ID is not valid).
        /// </summary>
        /// <param name="id">The ID of the <see cref="ModelSetMember"/> object instance to create.</param>
        /// <returns>A new instance of <see cref="ModelSetMember"/>.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>        
        public ModelSetMember Add(ZalneZa.Common.ObjectId id)
        {
            ModelSetMember em = null;
            // A read-only collection always throws, while a factory miss or an already valid
            // instance returns null.
            if (!this.IsReadOnly)
            {
                ModelSetMember created = this.Repository.Factory.CreateModelSetMember(id);
                if (created != null)
                {
                    if (!created.IsValid)
                    {
                        created.InitNewObject();
                        // The parent link is set only when the owner is a ModelSet; otherwise
                        // IDModelSet stays unset.
                        if (this.ParentObject is ModelSet)
                        {
                            created.ModelSet = (ModelSet)this.ParentObject;
                        }       
						// The member joins the collection only after its parent is set.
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
            // Inserts are ignored on read-only views and while a refresh is pending, because the
            // refresh will load them.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ModelSetMember em = this.Repository.Factory.CreateModelSetMember(id);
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

        public ModelSetMembersViewFactory ViewFactory
        {
            get { return new ModelSetMembersViewFactory(this); }
        }

        /// <summary>
        /// Encapsulates a factory method enabling creation of <see cref="ModelSetMembers"/>  views.
        /// <seealso cref="ModelSetMembersViewFactory"/>
        /// </summary>
        public sealed class ModelSetMembersViewFactory : CollectionViewFactory<ModelSetMembers, ModelSetMember>
        {
            internal ModelSetMembersViewFactory(ModelSetMembers collection) : base(collection) { }

            
            /// <summary>
            /// The view is a fresh copy of this collection that carries the extra filter and is
            /// made read-only, so Add on it throws.
            /// </summary>
            public ModelSetMembers CreateFilteredView(ZalneZa.Repository.Common.SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ModelSetMembers c = this.Collection.Repository.Factory.CreateModelSetMembers(null, true);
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
