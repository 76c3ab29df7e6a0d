/*
 * Manages the collection of ModelTable objects that belong to a Model, on top of
 * DataCollectionBase. CreateMember turns each database row into a member through the root's
 * factory, and Add creates new members marked Inserted and tied to the parent through IDModel.
 * RummageTrashcan builds a separate read-only collection of deleted members. It uses the TrashCan
 * dictionary as a cache and queries only when that cache yields nothing. Name lookups scan the
 * members without regard to case.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class: ModelTable
    /// </summary>
    public class ModelTables : DataCollectionBase<ModelTable>
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exclude></exclude>
        protected internal ModelTables(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }

        #endregion

        #region RummageTrashcan

        /// <summary>
        /// RummageTrashcan
        /// </summary>
        /// <returns>
        /// ModelTables</returns> 
        public ModelTables RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash collection has no parent and is read-only, but it takes this collection's
            // root and where clause, so a later Refresh runs against the same root and filter.
            ModelTables coll = new ModelTables(null, true);
            coll.IsTrash = true;
            coll.Root(this.Root());
            coll.WhereClause = WhereClause;
            // Cached trash entries are copied first and null values are skipped. A duplicate
            // Identification makes InnerDictionary.Add throw ArgumentException.
            foreach (KeyValuePair<Guid, ModelTable> obj in TrashCan)
            {
                if (obj.Value != null)
                {
                    coll.InnerDictionary.Add(obj.Value.Identification(), obj.Value);
                }
            }
            // Only when the cache gave nothing does Refresh(true) query for deleted rows. Each
            // loaded member is then stored in TrashCan so the next call is served from the cache.
            // Any exception is logged and swallowed, which leaves the trash empty.
            if (coll.Count == 0)
            {
                try
                {
                    coll.Refresh(true);
                    foreach (ModelTable obj in coll)
                    {
                        TrashCan[obj.Identification()] = obj;
                    }
                }
                catch (Exception e)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
                }
            }
            // Callers get null, not an empty collection, when the trash holds nothing.
            if (coll.Count == 0)
            {
                return null;
            }
            return coll;
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Indexer(name)
        /// </summary>
        /// <value>
        /// The indexer property provides indexed access to the key fields.</value> 
        public ModelTable this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ModelTable obj = this.Name(memberName);
                // A missing name yields null unless the root's IndexerThrowsException is set, in
                // which case the exception carries ObjectType() and the requested name.
                if (obj == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return obj;
            }
        }

        #endregion

        #region Exists
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }
        #endregion
        #region Member

        /// <summary>
        /// A linear scan that returns the first member whose Name equals membername once both are
        /// upper-cased, so "orders" matches "Orders". A null membername, null members and members
        /// with a null Name all give no match. ToUpper uses the current culture.
        /// </summary>
        private ModelTable Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (ModelTable listItem in this)
            {
                if (listItem != null &&
                    listItem.Name != null &&
                    listItem.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return listItem;
                }
            }
            return null;

        } //Name

        #endregion

        #region DataCollection Overrides

        public override string ObjectType()
        {
            return "ModelTable";
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        internal Model Parent
        {
            get
            {
                return (Model)ParentObject;
            }
        }

        protected internal override ModelTable CreateMember(DataRow dr)
        {
            // The ID column is read as text and parsed, so a value that is not a Guid string
            // throws FormatException before any member is created.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ModelTable returnMember =
                Root().Factory.CreateModelTable(id, this, IsReadOnly);

            // Don't refresh if the member is checked out
            if (returnMember != null && !returnMember.IsValid && !returnMember.IsCheckedout)
            {
                returnMember.Refresh(dr);
            }
            try
            {
                // StampStatus is converted to EObjectStatus and applied with InitStatus(status,
                // false), then PostInitialize runs. Any exception here, including a missing
                // column, is swallowed, and the member is returned in whatever state it reached.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                returnMember.InitStatus(status, false);
                returnMember.PostInitialize();
            }
            catch (Exception)
            {
            }
            return returnMember;
        }

        #endregion

        #region Add

        /// <summary>
        /// Add
        /// </summary>
        /// <returns>
        /// ModelTable</returns> 
        public ModelTable Add()
        {
            return Add(Guid.NewGuid());
        } //Add

        /// <summary>
        /// Add
        /// </summary>
        /// <returns>
        /// ModelTable</returns> 
        public ModelTable Add(Guid id)
        {
            // Add(id) throws CollectionIsReadOnlyException on a read-only collection. If the
            // factory returns null, it returns null and adds nothing.
            OnAccess();
            ModelTable tmpObj = null;
            // Add item to DataCollection if we are allowed
            if (!IsReadOnly)
            {
                ModelTable newObj; 
                newObj = Root().Factory.CreateModelTable(
                    id,
                    this,
                    IsReadOnly);
                if (newObj != null)
                {
                    // The order is fixed: the member is marked Inserted, then linked to the owning
                    // Model through IDModel, then post-initialized, and only after that added to
                    // the collection.
                    newObj.InitStatus(EObjectStatus.Inserted, true);

                        newObj.IDModel = ParentObject.Identification();

                    newObj.PostInitialize();
                    AddMemberToCollection(newObj);
                    tmpObj = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return tmpObj;
        } //Add

        #endregion
    }
}
