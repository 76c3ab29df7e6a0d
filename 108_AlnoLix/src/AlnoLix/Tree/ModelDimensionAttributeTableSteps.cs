namespace AlnoLix.Tree
{
    using System;
    using System.Data;

    using AlnoLix.ServerAPI.Database;

    /// <summary>
    /// Class representing a Collection of ModelDimensionAttributeTableStep objects.
    /// *** This code is generated ***
    /// Collection is also accessible through the ModelDimensionAttributeTableSteps in a ModelDimensionAttributeTable Object.
    /// TrashCan can be retrieved through RummageTrashcan methods.
    /// </summary>
    public class ModelDimensionAttributeTableSteps : DataCollectionBase<ModelDimensionAttributeTableStep>
    {
        #region Constructors

        /// <summary>
        /// Create an instance of ModelDimensionAttributeTableSteps
        /// </summary>
        /// <param name="Parent">Parent Collection</param>
        /// <param name="ReadOnly">Readonly flag</param>
        protected internal ModelDimensionAttributeTableSteps(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }
        #endregion
        #region Instance Methods

        /// <summary>
        /// TrashCan for ModelDimensionAttributeTableSteps is rummaged
        /// TrashCan can hold deleted, overwritten or undone ModelDimensionAttributeTableSteps
        /// </summary>
        /// <returns>Rummaged ModelDimensionAttributeTableSteps</returns>
        public ModelDimensionAttributeTableSteps RummageTrashcan()
        {
            // Search order: members already in the trash are used first; the database is queried
            // only when there are none.
            CheckTimeStamp();
            OnAccess();
            var
                c = new ModelDimensionAttributeTableSteps(null, true);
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
        #endregion
        #region ICESupport

        /// <summary>
        /// Retrieve the name of the object minus the collection suffix
        /// </summary>
        /// <returns>Object Type</returns>
        public override string ObjectType()
        {
            return "ModelDimensionAttributeTableStep";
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
        internal ModelDimensionAttributeTable Parent
        {
            get { return (ModelDimensionAttributeTable)this.ParentObject; }
        }
        #endregion
        #region DataCollectionBase Members

        /// <summary>
        /// Create an instance in the collection based on data row
        /// </summary>
        /// <param name="dr">datarow from database</param>
        /// <returns>New instance in collection</returns>
        protected internal override ModelDimensionAttributeTableStep CreateMember(System.Data.DataRow dr)
        {
            // Find ID
            var
                id = new System.Guid(dr[IdentificationColumn()].ToString());

            ModelDimensionAttributeTableStep
            // Create instance
                o = this.Root().Factory.CreateModelDimensionAttributeTableStep(id, this, IsReadOnly);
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
        public ModelDimensionAttributeTableStep Add()
        {
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Add instance
        /// </summary>
        /// <param name="id">Identification</param>
        public ModelDimensionAttributeTableStep Add(System.Guid id)
        {
            OnAccess();
            ModelDimensionAttributeTableStep
            // will return null in readonly mode
                o = null;
            if (!IsReadOnly)
            {
                // Create the instance
                var
                    n = this.Root().Factory.CreateModelDimensionAttributeTableStep(id, this, IsReadOnly);
                if (n != null)
                {

                    // mark as inserted
                    n.InitStatus(EObjectStatus.Inserted,
                        true);

                    // Set the value
                    n.IDModelDimensionAttributTable = ParentObject.Identification();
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
