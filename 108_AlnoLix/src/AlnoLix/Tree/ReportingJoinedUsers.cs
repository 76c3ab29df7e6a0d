using System;
using System.Data;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Application;
using ZalneZa.Common.Application.Runtime;
using ZalneZa.Common.Application.Settings;
using ZalneZa.Common.Data;
using AlnoLix.ServerAPI;
using AlnoLix.AcCo;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Query;
using AlnoLix.ServerAPI.Database.Entities;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of ReportingJoinedUser. You can use this class to find and return collection of ReportingJoinedUser.
    /// </summary>

    public class ReportingJoinedUsers : DataCollectionBase<ReportingJoinedUser>
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// <param name="Parent">The parent data object of this collection (otherwise null)</param>
        /// <param name="ReadOnly">True: only give readonly access</param>
        /// </summary>
        protected internal ReportingJoinedUsers(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion


        #region Trashcan

        /// <summary>
        /// Returns all ReportingJoinedUsers with IsTrash = true, taken from the trashcan or otherwise selected from the server (null if there are none).
        /// Example:
        /// ReportingJoinedUsers tos = theTreeObjects.RummageTrashcan()
        /// </summary>
        public ReportingJoinedUsers RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();

            ReportingJoinedUsers collNew = new ReportingJoinedUsers(null, true);
            collNew.IsTrash = true;
            collNew.Root(this.Root());

            // The filter is reused so the trash refresh covers the same subset.
            collNew.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, ReportingJoinedUser> kv in TrashCan)
            {
                if (kv.Value != null)
                {
                    collNew.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
                }
            }

            // The server is asked only when nothing is cached; results go into TrashCan.
            if (collNew.Count == 0)
            {
                // no trash objects selected yet
                try
                {
                    collNew.Refresh(true);
                    foreach (ReportingJoinedUser to in collNew)
                    {
                        TrashCan[to.Identification()] = to;
                    }
                }
                catch (Exception e)
                {
                    // Failures are only logged, and the method returns null.
                    ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            if (collNew.Count == 0) return null;
            return collNew;
        }

        #endregion

        #region Abstract implementations

        public override string ObjectType()
        {
            return "ReportingJoinedUser";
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

        #region Working with collections

        #region Non-static methods/members

        /// <summary>
        /// Is called by refresh to create and refresh the objects in collection
        /// </summary>
        protected internal override ReportingJoinedUser CreateMember(System.Data.DataRow dr)
        {
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ReportingJoinedUser objNew =
                this.Root().Factory.CreateReportingJoinedUser(id, this, IsReadOnly);
            if (objNew != null && !objNew.IsValid && !objNew.IsCheckedout)
                objNew.Refresh(dr);
            try
            {
                // A missing StampStatus column skips status setup and PostInitialize.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                objNew.InitStatus(status, false);
                objNew.PostInitialize();
            }
            catch (Exception e)
            {
                // no status here (ok). eg for asynchronous calls
            }
            return objNew;
        }


        /// <summary>
        /// Add a new ReportingJoinedUser to the collection.
        /// </summary>
        public ReportingJoinedUser Add()
        {
            return this.Add(Guid.NewGuid());
        }


        /// <summary>
        /// Add a new ReportingJoinedUser to the collection.
        /// </summary>
        public ReportingJoinedUser Add(System.Guid id)
        {
            this.OnAccess();
            ReportingJoinedUser newMember = null;
            if (!this.IsReadOnly)
            {
                ReportingJoinedUser obj = this.Root().Factory.CreateReportingJoinedUser(id, this, IsReadOnly);
                if (obj != null)
                {
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // The back-reference is set only when the parent is a Reporting.
                    if (this.ParentObject is Reporting) obj.Reporting = (Reporting)this.ParentObject;
                    obj.PostInitialize();
                    this.AddMemberToCollection(obj);
                    newMember = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.ObjectType());
            return newMember;
        }

        #endregion

        #endregion

    }

}
