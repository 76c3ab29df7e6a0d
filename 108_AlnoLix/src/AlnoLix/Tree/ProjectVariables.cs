/*
 * Manages the collection of ProjectVariable objects that belong to a Project. Rows become members
 * in CreateMember through the root's factory, and new members come from Add already marked
 * Inserted and tied to the parent through IDProject. RummageTrashcan gives a separate read-only
 * view of deleted members and fills the TrashCan cache from the database only when that cache is
 * empty. The string indexer and ContainsName share one case-insensitive name scan.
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
    /// Class: ProjectVariable
    /// </summary>
    public class ProjectVariables : DataCollectionBase<ProjectVariable>
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exclude></exclude>
        protected internal ProjectVariables(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }

        #endregion

        #region RummageTrashcan

        /// <summary>
        /// RummageTrashcan
        /// </summary>
        /// <returns>
        /// ProjectVariables</returns> 
        public ProjectVariables RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The parentless, read-only trash collection borrows this collection's root and where
            // clause, so its Refresh uses the same root and filter.
            ProjectVariables coll = new ProjectVariables(null, true);
            coll.IsTrash = true;
            coll.Root(this.Root());
            coll.WhereClause = WhereClause;
            // Copies the non-null cached entries by Identification. Two entries with the same
            // Identification would make InnerDictionary.Add throw ArgumentException.
            foreach (KeyValuePair<Guid, ProjectVariable> obj in TrashCan)
            {
                if (obj.Value != null)
                {
                    coll.InnerDictionary.Add(obj.Value.Identification(), obj.Value);
                }
            }
            // Falls back to a Refresh(true) query only when the cache gave nothing, and writes
            // each result into TrashCan for later calls. Exceptions are logged and swallowed, so a
            // failed query looks like an empty trash.
            if (coll.Count == 0)
            {
                try
                {
                    coll.Refresh(true);
                    foreach (ProjectVariable obj in coll)
                    {
                        TrashCan[obj.Identification()] = obj;
                    }
                }
                catch (Exception e)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
                }
            }
            // An empty trash is reported as null rather than as an empty collection.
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
        public ProjectVariable this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ProjectVariable obj = this.Name(memberName);
                // Unless the root is configured to throw
                // MemberDoesNotExistOrIsNotAccessibleException, an unknown name returns null.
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
        /// Compares the upper-cased names of the members in order and returns the first hit, so
        /// "Rate" and "RATE" match. A null membername, null items and items with a null Name never
        /// match. The result depends on the current culture's upper-casing.
        /// </summary>
        private ProjectVariable Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (ProjectVariable listItem in this)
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
            return "ProjectVariable";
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
        /// A direct cast of ParentObject. It yields null for a collection built without a parent,
        /// such as the trash collection, and throws InvalidCastException for a parent that is not a
        /// Project.
        /// </summary>
        internal Project Parent
        {
            get
            {
                return (Project)ParentObject;
            }
        }

        protected internal override ProjectVariable CreateMember(DataRow dr)
        {
            // The identification column is parsed from text, so a malformed value throws
            // FormatException here.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ProjectVariable returnMember =
                Root().Factory.CreateProjectVariable(id, this, IsReadOnly);

            // Don't refresh if the member is checked out
            if (returnMember != null && !returnMember.IsValid && !returnMember.IsCheckedout)
            {
                returnMember.Refresh(dr);
            }
            try
            {
                // Applies the row's StampStatus through InitStatus(status, false) and then
                // PostInitialize. A missing or invalid column, or any other failure, is ignored
                // and the member is still returned.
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
        /// ProjectVariable</returns> 
        public ProjectVariable Add()
        {
            return Add(Guid.NewGuid());
        } //Add

        /// <summary>
        /// Add
        /// </summary>
        /// <returns>
        /// ProjectVariable</returns> 
        public ProjectVariable Add(Guid id)
        {
            // Only a writable collection accepts new members; a read-only one throws
            // CollectionIsReadOnlyException. A null result from the factory makes the method
            // return null without adding anything.
            OnAccess();
            ProjectVariable tmpObj = null;
            // Add item to DataCollection if we are allowed
            if (!IsReadOnly)
            {
                ProjectVariable newObj; 
                newObj = Root().Factory.CreateProjectVariable(
                    id,
                    this,
                    IsReadOnly);
                if (newObj != null)
                {
                    // The status is set to Inserted before IDProject is assigned from the parent's
                    // Identification, and PostInitialize runs before the member joins the
                    // collection.
                    newObj.InitStatus(EObjectStatus.Inserted, true);

                        newObj.IDProject = ParentObject.Identification();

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
