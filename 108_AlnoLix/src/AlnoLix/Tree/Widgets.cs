/*
 * Manages dashboards under a folder and reads one dashboard layout history row. Dashboards follows
 * the same flow as the other data collections: accessors run CheckTimeStamp and OnAccess, names
 * are matched case-insensitively by a linear scan, CreateMember turns a DataRow into a member
 * through the root factory, and RummageTrashcan serves trashed dashboards from the TrashCan cache
 * before falling back to a refresh. Add always links the new dashboard to the parent's
 * identification as its parent folder. DashboardLayoutHistory copies layout columns from a DataRow
 * into fields, mapping three optional columns to Guid.Empty or null, and its getters call
 * GetMembers while Loaded is false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class Dashboards : DataCollectionBase<Dashboard>
    {
        protected internal Dashboards(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// Null means no trashed dashboard was found in the cache or by the refresh, or that the
        /// refresh threw, which is only logged.
        /// </summary>
        public Dashboards RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // A parentless, read-only collection marked as trash; it shares this collection's root
            // and WhereClause so its refresh uses the same root and filter.
            Dashboards tmpCol = new Dashboards(null, true);
            tmpCol.IsTrash = true;
            tmpCol.Root(Root());
            tmpCol.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, Dashboard> kvp in TrashCan)
            {
                if (kvp.Value != null) tmpCol.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
            }

            if (tmpCol.Count == 0)
            {
                try
                {
                    // Refreshed dashboards are stored back in TrashCan by identification, so later
                    // calls are served from the cache without a refresh.
                    tmpCol.Refresh(true);
                    foreach (Dashboard m in tmpCol)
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

        public Dashboard this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                Dashboard retVal = Name(memberName);
                // With IndexerThrowsException off, a missing name returns null to the caller.
                if (retVal == null && Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                return retVal;
            }
        }

		public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        private Dashboard Name(string membername)
		{
		    if (membername == null) return null;

            foreach (Dashboard m in this)
            {
                if (m != null && m.Name != null)
                {
                    // Upper-casing both names makes "sales" match "Sales"; the first such
                    // dashboard in enumeration order is returned.
                    if (m.Name.ToUpper().Equals(membername.ToUpper())) return m;
                }
            }
			
			return null;
		}

        public override string ObjectType()
        {
            return "Dashboard";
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

        internal DashboardFolder Parent
        {
            get
            {
                // The cast through object throws InvalidCastException if the parent is anything
                // other than a DashboardFolder.
                return (DashboardFolder)(object)ParentObject;
            }
        }

		protected internal override Dashboard CreateMember(DataRow dr)
		{
		    Guid memid = new Guid(dr[IdentificationColumn()].ToString());
		    Dashboard m = Root().Factory.CreateDashboard(memid, this, IsReadOnly);
		    // Only a member that is neither valid nor checked out takes its values from the row.
		    if (m != null && !m.IsValid && !m.IsCheckedout) m.Refresh(dr);
            try
			{
			    // An exception here is swallowed, so the member is returned even when its status
			    // could not be set or PostInitialize did not run.
			    EObjectStatus Stat = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
			    m.InitStatus(Stat, false);
			    m.PostInitialize();
			}
			catch(Exception){}
			return m;
		}
        
		public Dashboard Add()
		{
			// Creates the dashboard under a new random Guid.
			return Add(Guid.NewGuid());
		}

        public Dashboard Add(Guid id)
		{
			OnAccess();

			Dashboard newrow = null;

			// Adding to a read-only collection throws instead of returning null.
			if(!IsReadOnly)
			{
				Dashboard m = Root().Factory.CreateDashboard(id, this, IsReadOnly);
				if(m != null)
				{
					m.InitStatus(EObjectStatus.Inserted,true);
					// Unlike folders, a dashboard takes the parent's identification as its parent
					// folder whatever the parent's type.
					m.IDDashboardParentFolder = ParentObject.Identification();

					m.PostInitialize();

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

    /// <summary>
    /// Read-only snapshot of a dashboard's layout settings taken from one history row.
    /// </summary>
    public class DashboardLayoutHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDDashboard;
        private String m_Type;
        private Int32 m_Width;
        private Int32 m_Height;
        private Boolean m_ShowHeaders;
        private Boolean m_ShowBorders;
        private Int32 m_WidgetSpacing;
        private Guid m_IDDashboardTheme;
        private String m_XMLTheme;
        private Guid m_IDXMLThemeDefinition;


        internal DashboardLayoutHistory(DataObjectBase Parent) : base(Parent)
        { }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDDashboard = DWConvertion.ToGuid(dr["IDDashboard"]);
            // A direct string cast, so Type must not be DBNull; the Width, Height, WidgetSpacing
            // and boolean columns are likewise required.
            m_Type = (String)dr["Type"];
            m_Width = Convert.ToInt32(dr["Width"]);
            m_Height = Convert.ToInt32(dr["Height"]);
            m_ShowHeaders = DWConvertion.ToBoolean(dr["ShowHeaders"]);
            m_ShowBorders = DWConvertion.ToBoolean(dr["ShowBorders"]);
            m_WidgetSpacing = Convert.ToInt32(dr["WidgetSpacing"]);

            // The theme columns are optional: a DBNull theme or definition ID becomes Guid.Empty
            // and a DBNull XMLTheme becomes null.
            if (!(dr["IDDashboardTheme"] is DBNull)) m_IDDashboardTheme = DWConvertion.ToGuid(dr["IDDashboardTheme"]);
            else m_IDDashboardTheme = Guid.Empty;
            if (!(dr["XMLTheme"] is DBNull)) m_XMLTheme = (String)dr["XMLTheme"];
            else m_XMLTheme = null;
            if (!(dr["IDXMLThemeDefinition"] is DBNull)) m_IDXMLThemeDefinition = DWConvertion.ToGuid(dr["IDXMLThemeDefinition"]);
            else m_IDXMLThemeDefinition = Guid.Empty;
        }

        public Guid ID
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }

        public Guid IDDashboard
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDDashboard;
            }
        }

        public String Type
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Type;
            }
        }

        public Int32 Width
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Width;
            }
        }

        public Int32 Height
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Height;
            }
        }

        public Boolean ShowHeaders
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_ShowHeaders;
            }
        }

        public Boolean ShowBorders
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_ShowBorders;
            }
        }

        public Int32 WidgetSpacing
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_WidgetSpacing;
            }
        }

        /// <summary>
        /// Guid.Empty here means the row had no dashboard theme.
        /// </summary>
        public Guid IDDashboardTheme
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDDashboardTheme;
            }
        }

        public String XMLTheme
        {
            get
            {
                if (!Loaded) GetMembers();
                // Null when the row stored no XML theme.
                return m_XMLTheme;
            }
        }

        public Guid IDXMLThemeDefinition
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDXMLThemeDefinition;
            }
        }

    }
}
