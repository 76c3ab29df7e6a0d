namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using System;
    using System.Data;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;


    /// <summary>
    /// ModelDimensionType is a collection of ModelDimensionType objects
    /// </summary>
    public class ModelDimensionTypes : DataCollectionBase<ModelDimensionType>
    {

        #region CLASSMEMBER

        #region initializing

        protected internal ModelDimensionTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }

        #endregion initializing

        #region Rummage Trashcan

        /// <summary>
        /// Builds a separate read-only collection of deleted members for the same root and filter.
        /// Members already cached in TrashCan are used first, and the database is queried only when
        /// the cache holds none.
        /// </summary>
        public ModelDimensionTypes RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ModelDimensionTypes ret = new ModelDimensionTypes(null, true);
            ret.IsTrash = true;
            // The trash collection is created without a parent, so it must share this root to
            // resolve the factory, cache and indexer settings.
            ret.Root(this.Root());
            ret.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, ModelDimensionType> kvp in TrashCan)
            {
                if (kvp.Value != null)
                    ret.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }
            // The refresh runs only when the cache gave nothing. A partly filled cache is
            // therefore returned as is and never topped up from the database.
            if (ret.Count == 0) //results only if no regular objects exist
            {
                try
                {
                    //fill trash collection
                    ret.Refresh(true);

                    //add to permanent core trash cache
                    foreach (ModelDimensionType member in ret)
                        TrashCan[member.Identification()] = member;
                }
                catch (Exception ex)
                {
                    // A failed refresh is logged and swallowed, so the caller sees the same null
                    // as when no deleted members exist.
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            // An empty trash result returns null, never an empty collection, so callers must
            // null-check.
            if (ret.Count == 0)
                return null;
            return ret;
        }
        #endregion Rummage Trashcan

        #region Methods

        #region Get

        /// <summary>
        /// Returns the member with the name.
        /// If there no member with this name in the collection null is returned.
        /// </summary>
        public ModelDimensionType this[String memberName]
        {

            get
            {
                CheckTimeStamp();
                OnAccess();
                ModelDimensionType elem = Name(memberName);
                // A missing name returns null unless the root is configured to throw from
                // indexers.
                if (elem == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return elem;
            }
        }

        public bool ContainsName(String name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Looks up a member by name without regard to case, comparing upper-cased names. The first
        /// match wins if names repeat, and a null name or members with a null Name never match.
        /// </summary>
        private ModelDimensionType Name(String membername)
        {
            if (membername == null)
                return null;

            foreach (ModelDimensionType member in this)
            {

                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;
            }
            return null;
        }
        #endregion Get

        public ModelDimensionType this[EModelDimensionType enumKey]
        {
            get
            {
                // Maps the enum to its fixed ID and resolves it through the ID indexer of the base
                // collection.
                var id = ModelDimensionType.GetEnumID(enumKey);
                return this[id];
            }
        }

        #endregion Methods

        #region Properties

        #region Get

        /// <summary>
        /// Returns class name
        /// </summary>
        /// <remarks>ReadOnly property which is convenient if another class only has a reference on this collection class, but still needs to know which objects it contains. Originally this property was named ClassName, which lead to many confusions, as others by mistake used item.ClassName which has been removed for objects. Element Name is obtainable using ElementName property.</remarks>
        public override String ObjectType()
        { return "ModelDimensionType"; }

        /// <summary>
        /// Returns physical identification column to uniquely identify an object within a collection
        /// </summary>
        internal override String IdentificationColumn()
        {
            return "ID";
        }

        /// <summary>
        /// Identifies whether the collection nests directly SSO members.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Identifies whether the collection can be directly nested by collections different to its 
        /// obligatory base class.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Identifies whether the member of this collection can be checked out or not
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return false;
        }
        #endregion Get
        #endregion Properties
        #region Virtual Constructors

        protected internal override ModelDimensionType CreateMember(System.Data.DataRow dr)
        {

            // The identification column must hold a value that parses as a Guid. Otherwise the
            // Guid constructor throws before any member is created.
            System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
            ModelDimensionType element = Root().Factory.CreateModelDimensionType(id, this, IsReadOnly);
            //initialize, unless element is defined as phantom
            if (element != null && !element.IsValid && !element.IsCheckedout)
            {
                element.Refresh(dr);
            }

            //init status to normal
            try
            {
                // Members of this type always start as Normal, because no stamp status is read
                // from the row.
                EObjectStatus status = EObjectStatus.Normal;
                element.InitStatus(status, false);
                element.PostInitialize();
            }
            catch (Exception) { }

            return element;
        }
        #endregion Virtual Constructors

        #region Create

        /// <summary>
        /// create a new member and store it in the immediate collection
        /// </summary>
        public ModelDimensionType Add()
        {
            return Add(Guid.NewGuid());
        }
        public ModelDimensionType Add(System.Guid id)
        {

            OnAccess();
            ModelDimensionType ret = null;
            // A read-only collection throws instead of returning null. A null result then only
            // means the factory produced no object.
            if (!IsReadOnly)
            {
                ModelDimensionType obj = Root().Factory.CreateModelDimensionType(id, this, IsReadOnly);
                if (obj != null)
                {
                    // The member is marked Inserted before it joins the collection, so a later
                    // save inserts it instead of updating it.
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    obj.PostInitialize();
                    AddMemberToCollection(obj);
                    ret = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return ret;
        }
        #endregion Create
        #endregion CLASSMEMBER
    }
}
