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
    /// ModelAttributeTableMap is a collection of ModelAttributeTableMap objects
    /// </summary>
    public class ModelAttributeTableMaps : DataCollectionBase<ModelAttributeTableMap>
    {

        #region CLASSMEMBER

        #region initializing

        protected internal ModelAttributeTableMaps(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }

        #endregion initializing

        #region Rummage Trashcan

        public ModelAttributeTableMaps RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // Same trash lookup as in the other collections. The cached TrashCan comes first and
            // the database is read only when it is empty. The result is null when nothing is found
            // or the refresh fails.
            ModelAttributeTableMaps ret = new ModelAttributeTableMaps(null, true);
            ret.IsTrash = true;
            ret.Root(this.Root());
            ret.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, ModelAttributeTableMap> kvp in TrashCan)
            {
                if (kvp.Value != null)
                    ret.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }
            if (ret.Count == 0) //results only if no regular objects exist
            {
                try
                {
                    //fill trash collection
                    ret.Refresh(true);

                    //add to permanent core trash cache
                    foreach (ModelAttributeTableMap member in ret)
                        TrashCan[member.Identification()] = member;
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (ret.Count == 0)
                return null;
            return ret;
        }
        #endregion Rummage Trashcan

        #region Methods

        #endregion Methods

        #region Properties

        #region Get

        /// <summary>
        /// Returns class name
        /// </summary>
        /// <remarks>ReadOnly property which is convenient if another class only has a reference on this collection class, but still needs to know which objects it contains. Originally this property was named ClassName, which lead to many confusions, as others by mistake used item.ClassName which has been removed for objects. Element Name is obtainable using ElementName property.</remarks>
        public override String ObjectType()
        { return "ModelAttributeTableMap"; }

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
            return true;
        }
        #endregion Get
        #endregion Properties
        #region Virtual Constructors

        protected internal override ModelAttributeTableMap CreateMember(System.Data.DataRow dr)
        {

            System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
            ModelAttributeTableMap element = Root().Factory.CreateModelAttributeTableMap(id, this, IsReadOnly);
            //initialize, unless element is defined as phantom
            if (element != null && !element.IsValid && !element.IsCheckedout)
            {
                element.Refresh(dr);
            }

            //init status from the stored stamp status
            try
            {
                // The status comes from the numeric StampStatus column cast to EObjectStatus. A
                // missing or non-numeric column throws here, the catch below swallows it, and the
                // element then keeps its default status.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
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
        public ModelAttributeTableMap Add()
        {
            return Add(Guid.NewGuid());
        }
        public ModelAttributeTableMap Add(System.Guid id)
        {

            OnAccess();
            ModelAttributeTableMap ret = null;
            if (!IsReadOnly)
            {
                ModelAttributeTableMap obj = Root().Factory.CreateModelAttributeTableMap(id, this, IsReadOnly);
                if (obj != null)
                {
                    // New maps are marked Inserted before they are linked and added, so saving
                    // inserts them.
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // When the collection hangs under a ModelAttributeTable, the new map is bound
                    // to that table. Under any other parent the link stays unset and must be
                    // assigned by the caller.
                    if (ParentObject is ModelAttributeTable)
                        obj.ModelAttributeTable = (ModelAttributeTable)ParentObject;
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
