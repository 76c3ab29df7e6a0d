/*
 * Holds the accounting members of an ApplicationBookingData parent and creates them from rows or
 * as new inserted objects. It also exposes its deleted members through RummageTrashcan. Each
 * member is made by Root().Factory. CreateMember takes the ID and StampStatus columns of a row.
 * Add sets the new object's IDApplicationBookingData from the parent before the object is added.
 * The trash lookup prefers entries already in TrashCan and falls back to one refresh, whose
 * results it caches back into TrashCan.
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
    ///Generated class ApplicationBookingAccountings
    /// </summary>
    
    public class ApplicationBookingAccountings : DataCollectionBase<ApplicationBookingAccounting>
    {
		
        #region Constructor/Lifecycle

        protected internal ApplicationBookingAccountings(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
	
        #endregion
        /// <summary>
        /// Builds a parentless read-only list flagged IsTrash, with the same root and where clause
        /// as this collection. Yields null, not an empty list, when nothing deleted is found.
        /// </summary>
        public ApplicationBookingAccountings RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            ApplicationBookingAccountings oOldList = new ApplicationBookingAccountings(null, true);
            oOldList.IsTrash = true;
            oOldList.Root(Root());
            oOldList.WhereClause = WhereClause;


            foreach (var Entry in TrashCan)
            {
                if (Entry.Value != null)
                {
                    oOldList.InnerDictionary.Add(Entry.Value.Identification(), Entry.Value);
                }
            }

            // Reached only when TrashCan held no non-null entry. Copying the loaded objects into
            // TrashCan by ID means a later call returns them without querying again.
            if (oOldList.Count == 0)
            {
                try
                {
                    oOldList.Refresh(true);
                    foreach (ApplicationBookingAccounting oObject in oOldList)
                    {
                        TrashCan[oObject.Identification()] = oObject;
                    }
                }
                catch (Exception ex)
                {
                    // The error is only logged. The method then returns the list if it holds
                    // anything, else null.
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (oOldList.Count == 0) { return null; }

            return oOldList;
        }
        #region Overrides

        public override string ObjectType()
        {
            return "ApplicationBookingAccounting";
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
	
        /// <summary>
        /// Casts ParentObject, so a parent of any other type throws InvalidCastException here.
        /// </summary>
        internal ApplicationBookingData Parent
        {
            get
            {
                return (ApplicationBookingData)ParentObject;
            }
        }

        #region Creation

        protected internal override ApplicationBookingAccounting CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationBookingAccounting o = Root().Factory.CreateApplicationBookingAccounting(ID, this, IsReadOnly);
            if (o != null)
            {
                // Only an object that is neither valid nor checked out takes its values from the
                // row, so local edits on a checked-out object stay intact.
                if (!(o.IsValid) && !(o.IsCheckedout))
                {
                    o.Refresh(dr);
                }
                // An absent or non-convertible StampStatus (DBNull included) makes Convert or the
                // cast throw. The empty catch then returns the object without the rest of the
                // initialisation.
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

        public ApplicationBookingAccounting Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException. The parent ID is written
        /// before PostInitialize and AddMemberToCollection, and a null from the factory is returned
        /// as is.
        /// </summary>
        public ApplicationBookingAccounting Add(Guid id)
        {
            OnAccess();
            ApplicationBookingAccounting o = null;
            if (IsReadOnly == false)
            {
                o = Root().Factory.CreateApplicationBookingAccounting(id, this, IsReadOnly);
                if (o != null)
                {
                    o.InitStatus(EObjectStatus.Inserted, true);
                    o.IDApplicationBookingData = this.ParentObject.Identification();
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
