using System;
using System.Collections.Generic;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    #region Collection DashboardCatalog

    /// <summary>
    /// Typed collection of dashboard catalogs belonging to a project; members are created through
    /// the root factory and keyed by their Guid identification.
    /// </summary>
    public class DashboardCatalogs : AlnoLix.Tree.DataCollectionBase<DashboardCatalog>
    {
        #region Constructors

        protected internal DashboardCatalogs(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {}

        #endregion Constructors

        #region public

        #region RummageTrashcan
        /// <summary>
        /// Returns the trashed and checked-out catalogs as a separate read-only collection, or null
        /// when there are none, so callers must test for null rather than for an empty collection.
        /// </summary>
        public DashboardCatalogs RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash collection has no parent and is read-only, so Add on it throws
            // CollectionIsReadOnlyException.
            DashboardCatalogs dashboardcatalogs = new DashboardCatalogs(null, true);  // mark as trash'n'readonly
            dashboardcatalogs.IsTrash = true;
            // The root and where clause are copied so a database refresh of the trash collection
            // runs against the same repository and filter as this collection.
            dashboardcatalogs.Root(this.Root());
            dashboardcatalogs.WhereClause = WhereClause;

            // retrieve all trashed and checked out objects from internal inner dictionary (not from database)
            foreach (KeyValuePair<Guid, DashboardCatalog> kvP in TrashCan)
            {                
                if (kvP.Value != null) 
                {
                    // Entries cached in TrashCan are reused first; the database is queried only
                    // when none of them is present.
                    dashboardcatalogs.InnerDictionary.Add(kvP.Value.Identification(), kvP.Value);
                }
            }


            // no trashed and checked out objects in inner dictionary, so try to get them from database
            if (dashboardcatalogs.Count == 0)
            {
                try
                {
                    // Results loaded from the database are stored back into TrashCan, so later
                    // calls are served from memory until it is emptied.
                    dashboardcatalogs.Refresh(true);

                    foreach (DashboardCatalog obj in dashboardcatalogs)
                    {
                        TrashCan[obj.Identification()] = obj; 
                    }
                }
                catch (Exception internalException)
                {
                    // A failing database read is logged and swallowed, so the method then returns
                    // null as if the trash were empty.
                    ApplicationContext.Log.Error(this.GetType(), internalException, (string)null);
                }
            }

            return ((dashboardcatalogs.Count == 0) ? null : dashboardcatalogs);
        }
        #endregion RummageTrashcan


        #region Properties
		
		/// <summary>Returns an item with given Name</summary>
        public DashboardCatalog this[string memberName] 
        {
            get
            {
                CheckTimeStamp();
                OnAccess();

                DashboardCatalog obj = this.Name(memberName);
                // Whether a missing name throws or yields null is decided by the root's
                // IndexerThrowsException setting, not by this collection.
                if ((obj == null) && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return obj;
            }
        }
        #endregion Properties


        #region Methods
        #region ContainsName
        public bool ContainsName(string name) 
        {
            return this.Name(name) != null;
        }
		#endregion ContainsName
        #endregion Methods
        #endregion public

        #region protected
        #region Property

        /// <summary>
        /// Linear, case-insensitive search by name that returns the first match; a null name or a
        /// member with a null Name never matches.
        /// </summary>
        private DashboardCatalog Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (DashboardCatalog obj in this)
            {
                // ToUpper uses the current culture, so the comparison can differ between cultures
                // for some letters.
                if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return obj;
                }
            }
            return null;
        }
		
		#endregion Property
        #endregion protected

        #region private

        #region Abstract Members
        
        /// <summary>
        /// Returns the type of item this collection contains
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            return "DashboardCatalog";
        }

        /// <summary>
        /// Returns the name of the table column containing the identification of the item.
        /// </summary>
        /// <returns></returns>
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

		/// <summary>
		/// Collection member can be checked out?
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

        #endregion Abstract Members

        internal Project Parent
        {
            get
            {
                // The cast throws InvalidCastException if the collection was created with a parent
                // that is not a Project; trash collections have a null parent.
                return (Project)ParentObject;
            }
        }

        protected internal override DashboardCatalog CreateMember(DataRow dr)
        {
            // The ID column is parsed through its string form, so a DBNull or non-Guid value
            // throws FormatException here.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            DashboardCatalog obj = Root().Factory.CreateDashboardCatalog(id, this, IsReadOnly);


            // A member the factory returns already loaded or checked out keeps its in-memory state
            // instead of being overwritten by the row.
            if (obj != null && !obj.IsValid && !obj.IsCheckedout)
            {
                obj.Refresh(dr);
            }

            // If the row has no StampStatus column or a non-numeric value, the exception is
            // swallowed and PostInitialize is skipped for this member.
            try
            {
                EObjectStatus objStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(objStatus, false);
                obj.PostInitialize(); // Note: Intentionally after 'InitState()'!
            }
            catch
            {}

            return obj;
        }

        public DashboardCatalog Add()
        {
            // Each call gets a fresh Guid, so two calls never produce the same identification.
            Guid id = Guid.NewGuid();  // Add a new guid to the collection
            return this.Add(id);
        }

        /// <summary>
        /// The new member is marked Inserted and bound to the parent project before PostInitialize,
        /// so a read-only collection throws and a null factory result returns null.
        /// </summary>
        public DashboardCatalog Add(Guid id)
        {
            OnAccess();

            DashboardCatalog resultObj = null;
            if (!IsReadOnly)
            {
               	DashboardCatalog obj = Root().Factory.CreateDashboardCatalog(id, this, this.IsReadOnly);
				
                if (obj != null)
                {
                    // Initialize the status of the collection member as NEW
                    // (This means the collection member does not exists in the database.
                    //  Not identical with isNew()!)
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // ParentObject must be non-null here; trash collections are read-only and
                    // never reach this line.
                    obj.IDProject = ParentObject.Identification();
                    obj.PostInitialize(); // Note: Intentionally after 'InitState()'!

                    AddMemberToCollection(obj);  // Add the collection member to the collection
                    resultObj = obj;  // Set the return value to the new collection member
                }

            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return resultObj;
        }
        #endregion private

    }

    #endregion Collection DashboardCatalog 
}
