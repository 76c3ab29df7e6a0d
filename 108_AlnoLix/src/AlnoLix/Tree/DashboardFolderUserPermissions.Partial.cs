/*
 * Holds the user permission entries of a dashboard folder and turns each data row into a member
 * through the root's factory, then applies the stored status to it. New entries get the Inserted
 * status and are linked to the parent when the parent is a DashboardFolder. They can only be added
 * while the collection is writable. RummageTrashcan collects deleted entries into a separate
 * read-only collection marked as trash. It reads the in-memory TrashCan first, and only if that
 * gives nothing does it refresh from the store and cache the loaded entries back into TrashCan.
 */
using System.Data;
using System.Resources;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class DashboardFolderUserPermissions : DataCollectionBase<DashboardFolderUserPermission>
    {

        #region Constructors

        protected internal DashboardFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion Constructors

        #region RummageTrashcan

        /// <summary>
        /// Returns null, not an empty collection, when neither the in-memory trash nor the store
        /// yields any deleted entry.
        /// </summary>
        public DashboardFolderUserPermissions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash collection has no parent and is read-only, but it shares this collection's
            // root and filter, so a refresh loads the same scope.
            var col = new DashboardFolderUserPermissions(null, true);
            col.IsTrash = true;
            col.Root(Root());
            col.WhereClause = WhereClause;

            foreach (var entry in TrashCan)
            {
                // Null slots in TrashCan are skipped.
                if (entry.Value != null)
                    col.InnerDictionary.Add(entry.Value.Identification(), entry.Value);
            }


            // The store is queried only when the in-memory trash gave nothing. Each loaded entry
            // is written into TrashCan under its identification, so a later call is served from
            // memory.
            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (var entry in col)
                    {
                        TrashCan[entry.Identification()] = entry;
                    }
                }
                catch (System.Exception ex)
                {
                    // A failed refresh is logged and not rethrown; the collection then stays empty
                    // and the method returns null.
                    ApplicationContext.Log.Error(GetType(), ex);
                }
            }
            if(col.Count == 0)
            {
                return null;
            }
            return col;
        }

        #endregion RummageTrashcan

        #region Other

        public override string ObjectType()
        {
            return "DashboardObjectUserPermission";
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

        /// <summary>
        /// The ID column is parsed as a Guid from its string form, so a null or badly formed value
        /// throws here before the factory is called.
        /// </summary>
        protected internal override DashboardFolderUserPermission CreateMember(DataRow dr)
        {
            var id = new System.Guid(dr[IdentificationColumn()].ToString());
            DashboardFolderUserPermission obj = Root().Factory.CreateDashboardFolderUserPermission(id, this, IsReadOnly);
            // Only an object that is not valid and not checked out is filled from the row, so a
            // checked-out copy keeps its local values.
            if ((obj != null) && (!obj.IsValid) && (!obj.IsCheckedout))
                obj.Refresh(dr);
            // Any exception from reading StampStatus or from status initialization is caught and
            // ignored, and the object is still returned.
            try
            {
                var status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(status, false);
                obj.PostInitialize();
            }
            catch (System.Exception)
            {
            }
            return obj;
        }
        #endregion Other

        #region Add

        public DashboardFolderUserPermission Add()
        {
            // Uses a newly generated Guid as the identification.
            return Add(System.Guid.NewGuid());
        }

        public DashboardFolderUserPermission Add(System.Guid id)
        {
            OnAccess();
            DashboardFolderUserPermission member = null;
            // A read-only collection throws instead of returning null; null is returned only when
            // the factory yields no object.
            if (!IsReadOnly)
            {
                DashboardFolderUserPermission obj = Root().Factory.CreateDashboardFolderUserPermission(id , this, IsReadOnly);
                if (obj != null)
                {
                    // The status is set to Inserted before PostInitialize and before the object
                    // joins the collection.
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // The folder link is set only when the parent is a DashboardFolder; under any
                    // other parent type the new entry has no folder assigned.
                    var folder = ParentObject as DashboardFolder;
                    if (folder != null)
                        obj.DashboardFolder = folder;
                    obj.PostInitialize();
                    AddMemberToCollection(obj);
                    member = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }

            return member;
        }
        #endregion Add

    }
} 
