namespace AlnoLix.Tree
{
    using System;
    using System.Data;

    using AlnoLix.ServerAPI.Database;

    /// <summary>
    /// Class representing a Collection of ModelDocumentationWord objects.
    /// *** This code is generated ***
    /// Collection is also accessible through the ModelDocumentationWords in a Model Object.
    /// TrashCan can be retrieved through RummageTrashcan methods.
    /// </summary>
    public class ModelDocumentationWords : DataCollectionBase<ModelDocumentationWord>
    {
        #region Constructors

        /// <summary>
        /// Create an instance of ModelDocumentationWords
        /// </summary>
        /// <param name="Parent">Parent Collection</param>
        /// <param name="ReadOnly">Readonly flag</param>
        protected internal ModelDocumentationWords(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }
        #endregion
        #region Instance Methods

        /// <summary>
        /// TrashCan for ModelDocumentationWords is rummaged
        /// TrashCan can hold deleted, overwritten or undone ModelDocumentationWords
        /// </summary>
        /// <returns>Rummaged ModelDocumentationWords</returns>
        public ModelDocumentationWords RummageTrashcan()
        {
            // Search order: members already in the trash are used first; the database is queried
            // only when there are none.
            CheckTimeStamp();
            OnAccess();
            var
                c = new ModelDocumentationWords(null, true);
            c.IsTrash = true;
            c.Root(this.Root());
            // Create collection - fill with members from trash
            c.WhereClause = this.WhereClause;
            foreach (var de in this.TrashCan)
            {
                var o = de.Value;
                if (o != null)
                    c.InnerDictionary.Add(o.Identification(), o);
            }

            if (c.Count == 0)
            {
                // A failed database read is logged and not rethrown; the caller then gets null,
                // the same as for an empty trash.
                try
                {
                    // Retrieve all
                    c.Refresh(true);
                    // Add to trash
                    foreach (var o in c)
                        this.TrashCan[o.Identification()] = o;

                }
                catch (Exception ex)
                {
                    global::ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex);
                }
            }

            // No members in trashcan and cannot retrieve members outside trashcan ==> return null
            if (c.Count == 0)
                return null;

            return c;
        }

        /// <summary>
        /// Retrieve an object in collection
        /// </summary>
        public ModelDocumentationWord this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                var
                    o = Name(memberName);
                // A missing name returns null unless the root is set to throw from the indexer.
                if (o == null && this.Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return o;
            }
        }

        /// <summary>
        /// Check if object exists in collection
        /// </summary>
        /// <param name="name">Name of the object</param>
        /// <returns>True if object exists</returns>
        public bool ContainsName(string name)
        {
            return !(this.Name(name) == null);
        }

        /// <summary>
        /// Retrieve an object from collection
        /// </summary>
        /// <param name="membername">Instance of object</param>
        private ModelDocumentationWord Name(string membername)
        {
            #region Validation
            if (membername == null)
                return null;
            #endregion

            // consider case insensitivity
            foreach (ModelDocumentationWord item in this)
            {
                // The match ignores case through ToUpper on both sides, so "abc" finds "ABC". This
                // is a linear scan, and on a duplicate name the first item found wins.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }

            return null;
        }
        #endregion
        #region ICESupport

        /// <summary>
        /// Retrieve the name of the object minus the collection suffix
        /// </summary>
        /// <returns>Object Type</returns>
        public override string ObjectType()
        {
            return "ModelDocumentationWord";
        }
        #endregion
        #region Validation

        /// <summary>
        /// Retrieve the id name (in the database).
        /// </summary>
        /// <returns>Id</returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }

        /// <summary>
        /// Is this collection for Single Sign On children?
        /// </summary>
        /// <returns>True if Single Sign On</returns>
        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Indicates if the object is a child object to multiple parent types
        /// </summary>
        /// <returns>True if the object is a child object to multiple parent types</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Is checkout management defined in database?
        /// </summary>
        /// <returns>True if checkout management available</returns>
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        #endregion
        #region Instance Data
        internal Model Parent
        {
            get { return (Model)this.ParentObject; }
        }
        #endregion
        #region DataCollectionBase Members

        /// <summary>
        /// Create an instance in the collection based on data row
        /// </summary>
        /// <param name="dr">datarow from database</param>
        /// <returns>New instance in collection</returns>
        protected internal override ModelDocumentationWord CreateMember(System.Data.DataRow dr)
        {
            // Find ID
            var
                id = new System.Guid(dr[IdentificationColumn()].ToString());

            ModelDocumentationWord
            // Create instance
                o = this.Root().Factory.CreateModelDocumentationWord(id, this, IsReadOnly);
            // If not just created by Add(,) and not just refreshed by Refresh(,)
            if (o != null && !o.IsValid && !o.IsCheckedout)
                // Set the content
                o.Refresh(dr);

            // Initialize the object
            try
            {
                EObjectStatus
                    status = (EObjectStatus)System.Convert.ToInt32((dr["StampStatus"]));
                o.InitStatus(status, false);
                o.PostInitialize();
            }
            catch (Exception) { }

            return o;
        }
        #endregion
        #region Add Instance

        /// <summary>
        /// Add instance (System will automatically create the identification)
        /// </summary>
        public ModelDocumentationWord Add()
        {
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Add instance
        /// </summary>
        /// <param name="id">Identification</param>
        public ModelDocumentationWord Add(System.Guid id)
        {
            OnAccess();
            ModelDocumentationWord
            // will return null in readonly mode
                o = null;
            if (!IsReadOnly)
            {
                // Create the instance
                var
                    n = this.Root().Factory.CreateModelDocumentationWord(id, this, IsReadOnly);
                if (n != null)
                {

                    // mark as inserted
                    n.InitStatus(EObjectStatus.Inserted,
                        true);

                    // Set the value
                    n.IDModel = ParentObject.Identification();
                    n.PostInitialize();

                    // Add the member
                    AddMemberToCollection(n);
                    o = n;
                };
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return o;
        }
        #endregion
    }
}
