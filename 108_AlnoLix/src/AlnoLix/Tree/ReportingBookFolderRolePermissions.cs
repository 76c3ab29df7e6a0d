using System;
using System.Data;
using System.Linq;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Kolekce objektů typu ReportingObjectRolePermission.
    /// </summary>
    public class ReportingBookFolderRolePermissions : DataCollectionBase<ReportingBookFolderRolePermission>
    {

        #region Collection extending members

        /// <summary>
        /// This function support search deleted object (the object was deleted from this collection) between database objects
        /// and insert them back in this collection. Deleted objects can be searched with custom options setted 
        /// by set_WhereClause function. 
        /// If results is null there is no recovered object
        /// </summary>
        /// <returns>Collection recovered back in this collection (if there is no recovered object then return value is null)</returns>
        public ReportingBookFolderRolePermissions RummageTrashcan()
        {
            // The timestamp check and refresh run before the trash is read, so recovery works
            // against the collection's current state.
            CheckTimeStamp();

            OnAccess(); //refresh invalid collection

            // The temporary collection has no parent and is read-only, but shares this root and
            // where-clause, so a database search uses the same filter.
            ReportingBookFolderRolePermissions tempCollection = new ReportingBookFolderRolePermissions(null, true);
            tempCollection.IsTrash = true;
            tempCollection.Root(this.Root());
            tempCollection.WhereClause = WhereClause;

            foreach (var item in TrashCan)
            {
                if (item.Value != null)
                {
                    // Null trash entries are skipped; a duplicate Identification would make
                    // Dictionary.Add throw.
                    tempCollection.InnerDictionary.Add(item.Value.Identification(), item.Value);
                }
            }
            // The database is searched only when the in-memory trash held nothing.
            if (tempCollection.Count == 0)
            {
                try
                {
                    // search corpse
                    tempCollection.Refresh(true);
                    foreach (ReportingBookFolderRolePermission member in tempCollection)
                    {
                        // Rows found in the database go into TrashCan, so later calls reuse them
                        // instead of querying again.
                        TrashCan[member.Identification()] = member;
                    }
                }
                catch (Exception ex)
                {
                    // Search failures are logged and swallowed; the caller then just gets null,
                    // the same as when nothing was found.
                    global::ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }
            if (tempCollection.Count == 0)
            {
                return null;   // nothing 
            }
            else
            {
                return tempCollection;   // recover members 
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parent">Rodičovský objekt</param>
        /// <param name="ReadOnly">Indikuje, jestli je kolekce nastavena jen pro čtení.</param>
        protected internal ReportingBookFolderRolePermissions(DataObjectBase Parent, Boolean ReadOnly)
            : base( Parent, ReadOnly)
        {
        }
        #endregion

        #region Required DataCollectionBase rewrites
        public override string ObjectType()
        {
            return ReportingBookFolderRolePermission.OBJECT_TYPE;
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
        #endregion

        #region Must be overriden DataCollectionBase class to create Member 
        /// <summary>
        /// Create new business object
        /// </summary>
        /// <param name="dr">Source data row</param>
        /// <returns>new instance of business object</returns>
        protected internal override ReportingBookFolderRolePermission CreateMember(DataRow dr)
        {
            // A null or non-Guid ID column makes the Guid constructor throw here, before the
            // factory is called.
            Guid newGuid = new Guid(dr[this.IdentificationColumn()].ToString());
            ReportingBookFolderRolePermission retValue = Root().Factory.CreateReportingBookFolderRolePermission(newGuid, this, IsReadOnly);
            if (retValue != null)
            {
                // An object the factory already returns valid, or one that is checked out, keeps
                // its in-memory state, so pending edits are not overwritten by the row.
                if (!retValue.IsValid && !retValue.IsCheckedout)
                {
                    retValue.Refresh(dr);
                }

                //inicializace objektu pro persistence
                try
                {
                    // Any failure reading StampStatus, such as a missing column, skips both
                    // InitStatus and PostInitialize without any error.
                    EObjectStatus tmpStatus = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
                    retValue.InitStatus(tmpStatus, false);
                    retValue.PostInitialize();
                }
                catch
                {
                }
            }
            return retValue;
        }
        #endregion

        /// <summary>
        /// Add new business object with random ID
        /// </summary>
        /// <returns>new instance of business object</returns>
        public ReportingBookFolderRolePermission Add()
        {
            return Add(Guid.NewGuid());
        }


        /// <summary>
        /// Add new business object with predefined ID
        /// </summary>
        /// <returns>new instance of business object</returns>
        public ReportingBookFolderRolePermission Add(Guid id)
        {
            // A read-only collection throws CollectionIsReadOnlyException; if the factory returns
            // null, the method returns null.
            OnAccess(); //refresh invalid collection 

            ReportingBookFolderRolePermission retValue = null;
            if (!IsReadOnly)
            {
                ReportingBookFolderRolePermission tmpObject = Root().Factory.CreateReportingBookFolderRolePermission(id, this, IsReadOnly);
                if (tmpObject != null)
                {
                    //nastavení objektu pro persistence
                    tmpObject.InitStatus(EObjectStatus.Inserted, true);


                    // The new item gets its folder only when the parent is a ReportingBookFolder;
                    // otherwise its folder ID stays empty.
                    if (this.ParentObject is ReportingBookFolder)
                    {
                        tmpObject.ReportingBookFolder = ((ReportingBookFolder)ParentObject);
                    }


                    // The status and folder are set before PostInitialize and before the item
                    // joins the collection.
                    tmpObject.PostInitialize();
                    AddMemberToCollection(tmpObject);

                    retValue = tmpObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }

            return retValue;
        }
    }
}//namespace AlnoLix.Tree 
