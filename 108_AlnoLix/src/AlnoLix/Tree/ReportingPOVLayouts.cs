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
    /// Collection of ReportingPOVLayout. You can use this class to find and return collection of ReportingPOVLayout.
    /// </summary>

    public class ReportingPOVLayouts : DataCollectionBase<ReportingPOVLayout>
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// <param name="Parent">The parent data object of this collection (otherwise null)</param>
        /// <param name="ReadOnly">True: only give readonly access</param>
        /// </summary>
        protected internal ReportingPOVLayouts(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion


        #region Trashcan

        /// <summary>
        /// Returns all ReportingPOVLayouts with IsTrash = true, taken from the trashcan or otherwise selected from the server (null if there are none).
        /// Example:
        /// ReportingPOVLayouts tos = theTreeObjects.RummageTrashcan()
        /// </summary>
        public ReportingPOVLayouts RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();

            ReportingPOVLayouts collNew = new ReportingPOVLayouts(null, true);
            collNew.IsTrash = true;
            collNew.Root(this.Root());

            collNew.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, ReportingPOVLayout> kv in TrashCan)
            {
                if (kv.Value != null)
                {
                    // The key comes from the object's own ID, so a duplicate ID in TrashCan makes
                    // Add throw.
                    collNew.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
                }
            }

            // When no cached trash exists, it is fetched from the server once and stored in
            // TrashCan.
            if (collNew.Count == 0)
            {
                // no trash objects selected yet
                try
                {
                    collNew.Refresh(true);
                    foreach (ReportingPOVLayout to in collNew)
                    {
                        TrashCan[to.Identification()] = to;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and the method returns null.
                    ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            // Null means there is no trash.
            if (collNew.Count == 0) return null;
            return collNew;
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Returns the ReportingPOVLayout that is stored in this collection with the specified name.
        /// If IndexerThrowsException of the root is false no exception will be thrown. If it is true an exception will be thrown when nothing was found
        /// </summary>
        public ReportingPOVLayout this[string memberName]
        {
            get
            {
                this.CheckTimeStamp();
                this.OnAccess();
                ReportingPOVLayout theObject = this.Name(memberName);
                // A missing name throws only when the root is set to; otherwise null is returned.
                if (theObject == null && this.Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return theObject;
            }
        }

        /// <summary>
        /// Return true if an object with this name exists in the collection
        /// </summary>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Finds the ReportingPOVLayout with specified name in the collection otherwise returns null.
        /// </summary>
        private ReportingPOVLayout Name(string membername)
        {
            if (membername == null) return null;
            foreach (ReportingPOVLayout element in this)
            {
                if (element != null)
                {
                    // Names are compared without regard to case using the current culture, and the
                    // first match wins.
                    if (element.Name != null && element.Name.ToUpper().Equals(membername.ToUpper())) return element;
                }
            }
            return null;
        }

        #endregion

        #region Abstract implementations

        public override string ObjectType()
        {
            return "ReportingPOVLayout";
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

        internal Reporting Parent
        {
            // A direct cast, so a parent that is not a Reporting throws InvalidCastException.
            get { return (Reporting)this.ParentObject; }
        }

        /// <summary>
        /// Is called by refresh to create and refresh the objects in collection
        /// </summary>
        protected internal override ReportingPOVLayout CreateMember(System.Data.DataRow dr)
        {
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ReportingPOVLayout objNew =
                this.Root().Factory.CreateReportingPOVLayout(id, this, IsReadOnly);
            if (objNew != null && !objNew.IsValid && !objNew.IsCheckedout)
                objNew.Refresh(dr);
            try
            {
                // Where StampStatus is missing, the exception means status and PostInitialize are
                // skipped.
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
        /// Add a new ReportingPOVLayout to the collection.
        /// </summary>
        public ReportingPOVLayout Add()
        {
            return this.Add(Guid.NewGuid());
        }


        /// <summary>
        /// Add a new ReportingPOVLayout to the collection.
        /// </summary>
        public ReportingPOVLayout Add(System.Guid id)
        {
            this.OnAccess();
            ReportingPOVLayout newMember = null;
            if (!this.IsReadOnly)
            {
                ReportingPOVLayout obj = this.Root().Factory.CreateReportingPOVLayout(id, this, IsReadOnly);
                if (obj != null)
                {
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // ParentObject is assumed to be non-null here; the new layout takes the
                    // parent's ID as its reference.
                    obj.IDReporting = this.ParentObject.Identification();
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
