/*
 * Models history records for the link between a dashboard catalog role and an authorization
 * object, each keeping three Guid columns read from a DataRow. The getters call GetMembers first
 * whenever Loaded is false. The collection type does not build records itself; it asks
 * Root.Factory for each new history, tied to the collection's Parent.
 */
#region

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>An instance of a DashboardCatalogRoleAuthorizationObject history object.</summary> 
	public class DashboardCatalogRoleAuthorizationObjectHistory : HistoryBase
	{
		#region Members

		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDAuthorizationObject;

		#endregion

		#region Constructors

		internal DashboardCatalogRoleAuthorizationObjectHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#endregion

		#region Internal

		/// <summary>
		/// Every column is read through DWConvertion.ToGuid; the row must contain ID, IDRole and
		/// IDAuthorizationObject columns, or the indexer throws.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
		}

		#endregion

		#region Public

		/// <summary>Gets the ID-property </summary> 
		public Guid ID
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		/// <summary>Gets  the IDRole-property </summary> 
		public Guid IDRole
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDRole;
			}
		}

		/// <summary>Gets the IDAuthorizationObject-property </summary> 
		public Guid IDAuthorizationObject
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDAuthorizationObject;
			}
		}

		#endregion
	}


	/// <summary>A collection of DashboardCatalogRoleAuthorizationObjectHistory instances.</summary> 
	public class
		DashboardCatalogRoleAuthorizationObjectHistories : HistoryCollectionBase<DashboardCatalogRoleAuthorizationObjectHistory>
	{
		/// <summary>
		/// Creation goes through Root.Factory so the record gets the same Root and Parent as this
		/// collection.
		/// </summary>
		protected override DashboardCatalogRoleAuthorizationObjectHistory CreateHistory()
		{
			return Root.Factory.CreateDashboardCatalogRoleAuthorizationObjectHistory(Root, Parent);
		}
	}
}
