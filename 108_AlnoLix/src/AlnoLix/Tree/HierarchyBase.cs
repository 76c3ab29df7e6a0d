/*
 * Holds one history row of a dashboard widget network node. RefreshMember copies the ID, network,
 * widget, parameter name and orientation columns of a DataRow into private fields, and each
 * read-only property calls GetMembers while Loaded is false before returning its field. The
 * collection class creates its entries through the root factory, passing Root and Parent.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class DashboardWidgetNetworkNodeHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDDashboardWidgetNetwork;
		private Guid m_IDDashboardWidget;
		private string m_ParameterName;
		private int m_Orientation;


		internal DashboardWidgetNetworkNodeHistory(DataObjectBase Parent ) : base(Parent)
		{}

		internal override void RefreshMember(DataRow dr)
		{
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDDashboardWidgetNetwork = DWConvertion.ToGuid(dr["IDDashboardWidgetNetwork"]);
            m_IDDashboardWidget = DWConvertion.ToGuid(dr["IDDashboardWidget"]);
            // A direct string cast, so the ParameterName column must hold a string; a DBNull value
            // there makes the cast throw.
            m_ParameterName = (String)dr["ParameterName"];
            // Convert.ToInt32 also throws on DBNull, so Orientation must be present in every row.
            m_Orientation = Convert.ToInt32(dr["Orientation"]);
		}

		public Guid ID
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		
		public Guid IDDashboardWidgetNetwork
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDDashboardWidgetNetwork;
			}
		}

		public Guid IDDashboardWidget
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDDashboardWidget;
			}
		}

		public String ParameterName
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ParameterName;
			}
		}

		public int Orientation
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Orientation;
			}
		}

	}

	public class DashboardWidgetNetworkNodeHistories:HistoryCollectionBase<DashboardWidgetNetworkNodeHistory>
	{
        /// <summary>
        /// Each new entry is created by the factory of the collection's root, with Root and Parent
        /// passed through.
        /// </summary>
        protected override DashboardWidgetNetworkNodeHistory CreateHistory()
        {
            return Root.Factory.CreateDashboardWidgetNetworkNodeHistory(Root, Parent);
        }
    }
}
