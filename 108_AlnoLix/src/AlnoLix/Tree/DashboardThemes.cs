/*
 * Collection of dashboard theme members keyed by Guid, built on DataCollectionBase and owned by a
 * DashboardCatalog. CreateMember builds members from fetched DataRows through the root's factory.
 * Add creates new Inserted themes tied to the parent catalog's ID. The name indexer and
 * ContainsName search without regard to case. RummageTrashcan returns a read-only collection of
 * trashed themes, falling back to a backend refresh when the local trash can is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.Xml.Xsl;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// DashboardTheme Collection
    /// </summary>
    public class DashboardThemes : DataCollectionBase<DashboardTheme>
    {
        protected internal DashboardThemes(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {
        }

		/// <summary>
		/// Copies the non-null TrashCan entries into a new parentless read-only collection with the
		/// same root and where-clause. If none exist, it refreshes from the backend and caches the
		/// results in TrashCan by ID. Refresh errors are only logged, and null is returned when
		/// nothing was found.
		/// </summary>
		public DashboardThemes RummageTrashcan()
		{
			base.CheckTimeStamp();
			OnAccess();
			DashboardThemes retVal = new DashboardThemes(null, true);
			retVal.IsTrash = true;
			retVal.Root(this.Root());
			retVal.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid,DashboardTheme> member in this.TrashCan)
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
					foreach (DashboardTheme member in retVal)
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
        public DashboardTheme this[string memberName]
        {
            get
            {
                base.CheckTimeStamp();
                OnAccess();

                DashboardTheme dashboardTheme = Name(memberName);
                // A missing name returns null unless the root's IndexerThrowsException flag is
                // set, in which case a MemberDoesNotExistOrIsNotAccessibleException is thrown.
                if ((dashboardTheme == null) && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
				return dashboardTheme;
            }
        }

        public bool ContainsName(string name)
        {
            return (!(this.Name(name) == null));
        }


        /// <summary>
        /// Compares upper-cased names, so "dark" finds "Dark". Null members and null names are
        /// skipped, a null argument returns null, and the first match in enumeration order wins
        /// when names repeat.
        /// </summary>
        private DashboardTheme Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (DashboardTheme member in this)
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
			return "DashboardTheme";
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
		/// The parent DashboardCatalog object for this DashboardThemes object
		/// </summary>
		internal DashboardCatalog Parent
		{
			// Direct cast of ParentObject, so a null parent gives null and a parent of any other
			// type throws InvalidCastException.
			get { return (DashboardCatalog)ParentObject; }
		}

        protected internal override DashboardTheme CreateMember(DataRow dr)
        {
            // The Guid constructor throws FormatException when the ID column does not hold Guid
            // text.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            DashboardTheme retVal = this.Root().Factory.CreateDashboardTheme(id, this, this.IsReadOnly);

            // Only a factory object that is neither valid nor checked out takes the row's values,
            // so a member already loaded or being edited is not overwritten.
            if ((retVal != null) && (!retVal.IsValid) && (!retVal.IsCheckedout))
            {
                retVal.Refresh(dr);
            }
            try
            {
                // Errors while reading StampStatus or initialising are caught, and the member is
                // still returned.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(status, false);
                retVal.PostInitialize();
            }
            catch (Exception)
            {
            }

            return retVal;
        }

        public DashboardTheme Add()
        {
            return this.Add(Guid.NewGuid());
        }

        public DashboardTheme Add(Guid id)
        {
            OnAccess();
            DashboardTheme retVal = null;

            // A read-only collection throws CollectionIsReadOnlyException; a null from the factory
            // returns null and adds nothing.
            if (!this.IsReadOnly)
            {
                DashboardTheme dashboardTheme = this.Root().Factory.CreateDashboardTheme(id, this, IsReadOnly);
                if (dashboardTheme != null)
                {
                    dashboardTheme.InitStatus(EObjectStatus.Inserted, true);
                    // Unlike the role collection, which only links when the parent is a
                    // DashboardCatalog, the catalog ID is always taken from ParentObject before
                    // PostInitialize runs and the theme joins the collection.
                    dashboardTheme.IDDashboardCatalog = this.ParentObject.Identification();
                    dashboardTheme.PostInitialize();
                    AddMemberToCollection(dashboardTheme);
                    retVal = dashboardTheme;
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
