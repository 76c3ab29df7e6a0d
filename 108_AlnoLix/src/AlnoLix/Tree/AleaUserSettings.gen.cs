/*
 * Holds the user-setting members that belong to an Alea parent. It builds each member either from
 * a data row or as a new object marked Inserted, and it can return the deleted members held in the
 * trash. Every member comes from Root().Factory. CreateMember fills a member from its row and the
 * row's StampStatus column. Add links the new object to the parent's ID and then passes it to
 * AddMemberToCollection. RummageTrashcan reads the in-memory TrashCan first and queries only when
 * that holds nothing, then stores what it loaded back into TrashCan.
 */
using System;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    ///Generated class AleaUserSettings
    /// </summary>
    
    public class AleaUserSettings : DataCollectionBase<AleaUserSetting>
    {
		
        #region Constructor/Lifecycle

        protected internal AleaUserSettings(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
	
        #endregion
        /// <summary>
        /// Returns a separate read-only list flagged IsTrash that shares this collection's root and
        /// where clause. Returns null when neither memory nor the refresh yields a deleted entry.
        /// </summary>
        public AleaUserSettings RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            AleaUserSettings oOldList = new AleaUserSettings(null, true);
            oOldList.IsTrash = true;
            oOldList.Root(Root());
            oOldList.WhereClause = WhereClause;


            foreach (var Entry in TrashCan)
            {
                // Null values are skipped, so a trash can that holds only nulls still falls
                // through to the refresh below.
                if (Entry.Value != null)
                {
                    oOldList.InnerDictionary.Add(Entry.Value.Identification(), Entry.Value);
                }
            }

            if (oOldList.Count == 0)
            {
                try
                {
                    // Loaded objects are stored in TrashCan under their ID, so the next call finds
                    // them in memory and skips this refresh. A failure is logged, and the method
                    // goes on with whatever the list holds.
                    oOldList.Refresh(true);
                    foreach (AleaUserSetting oObject in oOldList)
                    {
                        TrashCan[oObject.Identification()] = oObject;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (oOldList.Count == 0) { return null; }

            return oOldList;
        }
        #region Overrides

        public override string ObjectType()
        {
            return "ProjectOrModelUserSetting";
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
	
        internal Alea Parent
        {
            get
            {
                return (Alea)ParentObject;
            }
        }

        #region Creation

        protected internal override AleaUserSetting CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            AleaUserSetting o = Root().Factory.CreateAleaUserSetting(ID, this, IsReadOnly);
            if (o != null)
            {
                // Row data is applied only to an object that is neither valid nor checked out, so
                // a checked-out object keeps its in-memory values.
                if (!(o.IsValid) && !(o.IsCheckedout))
                {
                    o.Refresh(dr);
                }
                // A missing or non-numeric StampStatus throws here and is caught. The object is
                // still returned, with InitStatus or PostInitialize left undone.
                try
                {
                    EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    o.InitStatus(status, false);
                    o.PostInitialize();
                }
                catch (Exception)
                {

                }
            }
            return o;
        }

        public AleaUserSetting Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection. Otherwise returns null
        /// if the factory yields no object. IDProjectOrModel is set to the parent's ID before
        /// PostInitialize and before the object joins the collection.
        /// </summary>
        public AleaUserSetting Add(Guid id)
        {
            OnAccess();
            AleaUserSetting o = null;
            if (IsReadOnly == false)
            {
                o = Root().Factory.CreateAleaUserSetting(id, this, IsReadOnly);
                if (o != null)
                {
                    o.InitStatus(EObjectStatus.Inserted, true);
                    o.IDProjectOrModel = this.ParentObject.Identification();
                    o.PostInitialize();
                    AddMemberToCollection(o);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return o;
        }
        #endregion
    }
}
