/*
 * Collection of catalog role members keyed by Guid, built on DataCollectionBase. CreateMember
 * turns each fetched DataRow into a member through the root's factory. Add creates new members
 * marked Inserted. The string indexer and ContainsName find members by name regardless of case.
 * RummageTrashcan returns a separate read-only collection of trashed members, loading them from
 * the backend when the local trash can holds none.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// ProjectOrModelRole Collection
    /// </summary>
    public class DashboardCatalogRoles : DataCollectionBase<DashboardCatalogRole>
    {
        protected internal DashboardCatalogRoles(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

		/// <summary>
		/// Builds a parentless read-only trash collection that shares this collection's root and
		/// where-clause, filled first from the non-null TrashCan entries. Only when none exist does
		/// it call Refresh(true), then store each loaded member back into TrashCan by ID so the
		/// next call finds it locally. A failed refresh is logged, not rethrown, and an empty
		/// result gives null rather than an empty collection.
		/// </summary>
		public DashboardCatalogRoles RummageTrashcan()
		{
			base.CheckTimeStamp();
			OnAccess();
			DashboardCatalogRoles retVal = new DashboardCatalogRoles(null, true);
			retVal.IsTrash = true;
			retVal.Root(this.Root());
			retVal.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid,DashboardCatalogRole> member in this.TrashCan)
			{
				if (member.Value==null)
					continue;
				retVal.InnerDictionary.Add(member.Value.Identification(), member.Value);
			}
			if (retVal.Count == 0)
			{
				#region trying to refresh from backend
				try
				{
					retVal.Refresh(true);
					foreach (DashboardCatalogRole member in retVal)
					{
						this.TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e)
				{
                    ApplicationContext.Log.Error(this.GetType(), e);
				}
				#endregion
			}
			if (retVal.Count==0)
			{
				return null;
			}
			else
			{
				return retVal;
			}
		}

        /// <summary>
        /// Indexer (Name)
        /// </summary>
        public DashboardCatalogRole this[string memberName]
        {
            get
            {
                base.CheckTimeStamp();
                OnAccess();

                DashboardCatalogRole dashboardCatalogRole = Name(memberName);
                // A name that is not found gives null unless the root has IndexerThrowsException
                // set.
                if ((dashboardCatalogRole == null) && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
				return dashboardCatalogRole;
            }
        }

        public bool ContainsName(string name)
        {
            return (!(this.Name(name) == null));
        }


        /// <summary>
        /// Linear scan that compares upper-cased names, so "admin" matches "Admin". Null members
        /// and null names are skipped, a null argument gives null, and with duplicate names the
        /// first member in enumeration order wins.
        /// </summary>
        private DashboardCatalogRole Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (DashboardCatalogRole member in this)
            {
				if (member!=null && member.Name!=null)
				{
					if (member.Name.ToUpper().Equals(membername.ToUpper()))
						return member;
				}
            }

            return null;
        }

        public override string ObjectType()
        {
            return "ProjectOrModelRole";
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

        protected internal override DashboardCatalogRole CreateMember(DataRow dr)
        {
			// The ID column text is parsed with the Guid constructor, which throws FormatException
			// when the text is not a Guid.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
            DashboardCatalogRole retVal = this.Root().Factory.CreateDashboardCatalogRole(id, this, this.IsReadOnly);

            // Row data is only applied to a factory object that is neither valid nor checked out,
            // so a member already loaded or being edited keeps its state.
            if ((retVal != null) && (!retVal.IsValid) && (!retVal.IsCheckedout))
            {
                retVal.Refresh(dr);
            }

			try 
			{
                // Any failure while reading StampStatus or initialising the member is caught, and
                // the member is returned anyway.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(status, false);
				retVal.PostInitialize();
			}
			catch (Exception)
			{
			}

            return retVal;
        }

        public DashboardCatalogRole Add()
        {
            return this.Add(Guid.NewGuid());
        }

        public DashboardCatalogRole Add(Guid id)
        {
            OnAccess();
            DashboardCatalogRole retVal = null;

            // A read-only collection throws; if the factory gives null, nothing is added and null
            // is returned.
            if (!this.IsReadOnly)
            {
                DashboardCatalogRole member = this.Root().Factory.CreateDashboardCatalogRole(id, this, this.IsReadOnly);
                if (member != null)
                {
                    member.InitStatus(EObjectStatus.Inserted, true);
					// The catalog link is only set when this collection's parent is a
					// DashboardCatalog. PostInitialize runs after the status and the link are set,
					// and the member joins the collection last.
					if (this.ParentObject is DashboardCatalog)
					{
                        member.DashboardCatalog = (DashboardCatalog)this.ParentObject;
					}
                    member.PostInitialize();
                    AddMemberToCollection(member);
                    retVal = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return retVal;
        }
    }
}
