/*
 * Keeps a collection of reporting book folders, each built from a DataRow or added fresh through
 * the root factory. Readers pass CheckTimeStamp and OnAccess before a name lookup or a trash
 * listing, and name lookup is a case-insensitive linear scan that returns the first match.
 * RummageTrashcan builds a separate read-only trash collection from the cached TrashCan entries
 * and, only when that cache gives nothing, from a refresh whose results are written back to the
 * cache. Add sets the new folder's parent folder and reporting IDs depending on whether the
 * collection's parent is itself a folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.XPath;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class ReportingBookFolders : DataCollectionBase<ReportingBookFolder>
    {
        protected internal ReportingBookFolders(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// Returns null rather than an empty collection when neither the cache nor the refresh
        /// yields a folder; refresh errors are logged and swallowed, so a failing refresh also ends
        /// in null.
        /// </summary>
        public ReportingBookFolders RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash collection has no parent and is read-only; it takes this collection's root
            // and WhereClause so that its refresh uses the same root and filter.
            ReportingBookFolders tmpCol = new ReportingBookFolders(null, true);
            tmpCol.IsTrash = true;
            tmpCol.Root(Root());
            tmpCol.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, ReportingBookFolder> kvp in TrashCan)
            {
                if (kvp.Value != null) tmpCol.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }

            // The refresh runs only when the cache is empty, so once TrashCan holds any folder the
            // trash is not read again here.
            if (tmpCol.Count == 0)
            {
                try
                {
                    tmpCol.Refresh(true);
                    foreach (ReportingBookFolder m in tmpCol)
                    {
                        TrashCan[m.Identification()] = m;
                    }
                }
                catch (Exception exc)
                {
                    ApplicationContext.Log.Error(this.GetType(), exc, null);
                }
            }

            if (tmpCol.Count == 0) return null;
            else return tmpCol;
        }

        public ReportingBookFolder this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ReportingBookFolder retVal = Name(memberName);
                // When the root's IndexerThrowsException is off, an unknown or null name yields
                // null instead of an exception.
                if (retVal == null && Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return retVal;
            }
        }

		public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        private ReportingBookFolder Name(string membername)
		{
		    if (membername == null) return null;

            foreach (ReportingBookFolder m in this)
            {
                if (m != null && m.Name != null)
                {
                    // Both sides are upper-cased with the current culture, so "q1 reports" finds
                    // "Q1 Reports"; folders with a null Name are skipped.
                    if (m.Name.ToUpper().Equals(membername.ToUpper())) return m;
                }
            }
			
			return null;
		}

        public override string ObjectType()
        {
            return "ReportingBookFolder";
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

        internal DataObjectBase Parent
        {
            get
            {
                return ParentObject;
            }
        }

		protected internal override ReportingBookFolder CreateMember(DataRow dr)
		{
		    // The ID column is converted through ToString into the Guid constructor, so it must
		    // hold a Guid-formatted value or this throws.
		    Guid memid = new Guid(dr[IdentificationColumn()].ToString());
		    ReportingBookFolder m = Root().Factory.CreateReportingBookFolder(memid, new Guid(dr["IDReportingBookFolderType"].ToString()), this, IsReadOnly);
		    // Row values are applied only to a member that is neither valid nor checked out;
		    // otherwise the member's current values stay.
		    if (m != null && !m.IsValid && !m.IsCheckedout) m.Refresh(dr);
            try
			{
			    // Any failure in status setup is swallowed: a missing or bad StampStatus skips
			    // InitStatus and PostInitialize but still returns the member, and a null member
			    // from the factory comes back as null.
			    EObjectStatus Stat = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
			    m.InitStatus(Stat, false);
			    m.PostInitialize();
			}
			catch(Exception){}
			return m;
		}
        
		public ReportingBookFolder Add(Guid idIDReportingBookFolderType)
		{
			// Uses a freshly generated Guid as the folder's ID.
			return Add(Guid.NewGuid(), idIDReportingBookFolderType);
		}

        public ReportingBookFolder Add(Guid id, Guid idIDReportingBookFolderType)
		{
			OnAccess();

			ReportingBookFolder newrow = null;

			// A read-only collection throws CollectionIsReadOnlyException; a null from the factory
			// leaves the result null.
			if(!IsReadOnly)
			{
				ReportingBookFolder m = Root().Factory.CreateReportingBookFolder(id, idIDReportingBookFolderType, this, IsReadOnly);
				if(m != null)
				{
					m.InitStatus(EObjectStatus.Inserted,true);
                    m.ReportingBookFolderTypeID = idIDReportingBookFolderType;
                    // A parent of the same runtime type means a nested folder: it becomes the
                    // parent folder and its IDReporting is inherited. Any other parent's own
                    // identification is used as IDReporting, and the parent folder ID is left
                    // unset.
                    if (m.GetType() == ParentObject.GetType())  m.IDReportingParentBookFolder = ParentObject.Identification();
                    if (m.GetType() == ParentObject.GetType()) m.IDReporting = ((ReportingBookFolder)(object) ParentObject).IDReporting;
                    else m.IDReporting = ParentObject.Identification();

					m.PostInitialize();

					// The member is added only after its IDs and PostInitialize are done.
					AddMemberToCollection(m);
					newrow = m;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return newrow;
		}
	}
}
