using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// class holding a collection of DashboardFolders
    /// </summary>
    public class DashboardFolders : DataCollectionBase<DashboardFolder>
	{
        ///<summary>
        /// constructor for internal use
        /// </summary>
        protected internal DashboardFolders(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

        /// <summary>
        /// fills the collection with previously deleted objects from TrashCan
        /// </summary>
        /// <returns></returns>
        public DashboardFolders RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            
            DashboardFolders tmpresult = new DashboardFolders(null, true);
            tmpresult.IsTrash = true;
            tmpresult.Root(Root());
            tmpresult.WhereClause = this.WhereClause;

            // Cached trash entries are used first; null slots are skipped.
            foreach (KeyValuePair<Guid, DashboardFolder> pair in TrashCan)
                if (pair.Value != null)
                    tmpresult.InnerDictionary.Add(pair.Value.Identification(), pair.Value);

            // if trashcan empty then fill it
            if (tmpresult.Count == 0)
            {
                // A failed reload is only logged; the caller then gets null.
                try
                {
                    tmpresult.Refresh(true);
                    foreach (DashboardFolder tmpitem in tmpresult)
                        TrashCan[tmpitem.Identification()] = tmpitem;
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex, null);
                }
            }

            // An empty result is reported as null, not as an empty collection.
            if (tmpresult.Count == 0) return null;
            return tmpresult;
        }

        ///<summary>
        /// access with memberName Enumerator Style
        ///</summary>
        public DashboardFolder this[string memberName]
        {
            get 
            {
                CheckTimeStamp();
                OnAccess();
                    
                DashboardFolder res = Name(memberName);
                // A missing name gives null unless the root is set to make indexers throw.
                if (res == null && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return res;
            }
        }

        /// <summary>
        /// Checks if the given name is part of the collection
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        private DashboardFolder Name(string membername)
        {
            // Matching ignores case by upper-casing both sides; folders without a name never
            // match, and the first match wins when names repeat.
            if (membername == null)
                return null;

            foreach (DashboardFolder tmpitem in this)
                if (tmpitem != null && tmpitem.Name != null && tmpitem.Name.ToUpper().Equals(membername.ToUpper()))
                    return tmpitem;
            return null;
        }

        public override string  ObjectType()
        {
            return "DashboardFolder";
        }

        internal override string IdentificationColumn() { return "ID"; }
        internal override bool IsSsoMember() { return false; }
        internal override bool MultipleParentType() { return true; }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        #region Parent object

        internal DataObjectBase Parent
        {
            get { return ParentObject; }
        }
        #endregion Parent Object

        // Create a new member totaly on our own
        // this has to happen if the our collection inherit from a basecollection
        // of a given type e.g DWNode etc...
        // IMPORTANT:
        // ALWAYS call PostInitialize() on the member after initializing it!
        protected internal override DashboardFolder CreateMember(DataRow dr)
        {
            // The ID column must hold a GUID string, otherwise this throws before the folder
            // exists.
            Guid tmpid = new Guid(dr[IdentificationColumn()].ToString());
            DashboardFolder tmpobj = Root().Factory.CreateDashboardFolder(tmpid, this, IsReadOnly);
            if ((tmpobj != null) && (tmpobj.IsValid == false) && (tmpobj.IsCheckedout == false))
                tmpobj.Refresh(dr);   // initial load

            // some cache optimisation
            try
            {
                // A missing or bad StampStatus is swallowed, which also skips PostInitialize.
                EObjectStatus tmpstatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                tmpobj.InitStatus(tmpstatus, false);
                tmpobj.PostInitialize();
            }
            catch (Exception) { }

            return tmpobj;
        }

        /// <summary>
        /// Adding a new DashboardFolder to the collection
        /// </summary>
        /// <returns></returns>
        public DashboardFolder Add()
        {
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Adding a new DashboardFolder to the collection
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DashboardFolder Add(System.Guid id)
        {
            OnAccess();
            DashboardFolder tmpresult = null;

            if (IsReadOnly == false)
            {
                DashboardFolder tmpobj = Root().Factory.CreateDashboardFolder(id, this, IsReadOnly);
                if (tmpobj != null)
                {
                    tmpobj.InitStatus(EObjectStatus.Inserted, true);
                    // Fill the Inverse Members
                    if (tmpobj.GetType() == this.ParentObject.GetType())
                        tmpobj.IDDashboardParentFolder = this.ParentObject.Identification();
                    if (tmpobj.GetType() == this.ParentObject.GetType())
                        tmpobj.IDDashboardCatalog = ((DashboardFolder)this.ParentObject).IDDashboardCatalog;
                    else
                        tmpobj.IDDashboardCatalog = this.ParentObject.Identification();

                    tmpobj.PostInitialize();
                    AddMemberToCollection(tmpobj);
                    tmpresult = tmpobj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());

            return tmpresult;
        }

    }	// end of DashboardFolders 
}	// endof namespace AlnoLix.Tree 
