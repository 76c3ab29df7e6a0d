/*
 * Holds one history row that links a project or model, an authorization object and a role, all
 * read as Guid columns. Each public getter first checks whether the base reports the entry as
 * Loaded. If it does not, the getter calls GetMembers before it returns the stored field.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>Class for DashboardCatalogPreferredRoleHistory.</summary>
	public class DashboardCatalogPreferredRoleHistory : HistoryBase
	{
		internal DashboardCatalogPreferredRoleHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}


		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// Every column is converted with DWConvertion.ToGuid. A column missing from the row
			// makes the DataRow indexer throw ArgumentException.
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
		}


		private Guid m_ID;


		public Guid ID
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_ID;
			}
		}


		private Guid m_IDProjectOrModel;


		public Guid IDProjectOrModel
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_IDProjectOrModel;
			}
		}


		private Guid m_IDAuthorizationObject;


		public Guid IDAuthorizationObject
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_IDAuthorizationObject;
			}
		}


		private Guid m_IDRole;


		public Guid IDRole
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_IDRole;
			}
		}
	}
}
