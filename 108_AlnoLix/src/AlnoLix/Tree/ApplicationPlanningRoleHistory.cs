/*
 * Snapshot of one planning role row used as a history entry. RefreshMember copies ID,
 * IDProjectOrModel, Name, Description and ChildOrder from a DataRow, and each property calls
 * GetMembers first while Loaded is false, so a read before loading triggers the fetch.
 */
using System;
using System.Data;
using System.Security;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Misc;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Security.DAL;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Cache;
using AlnoLix.ServerAPI.Export;
using AlnoLix.ServerAPI.WS.Client;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningRoleHistory :  HistoryBase
	{
		private System.Guid		m_ID;
		private System.Guid		m_IDProjectOrModel;
		private System.String	m_Name;
		private System.String	m_Description;
		/// <summary>
		/// Created with the object so RefreshMember can set or clear it in place; a NULL ChildOrder
		/// shows as the wrapper's null state, not as a null reference.
		/// </summary>
		private DoubleValue		m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);


		internal ApplicationPlanningRoleHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// Name has no DBNull check: a NULL there makes this cast throw InvalidCastException.
			m_Name = (System.String)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (System.String)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr["ChildOrder"] is System.DBNull))
			{
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			}
			else
			{
				m_ChildOrder.SetNull();
			}
		}

		public System.Guid ID
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_ID;
			}
		}

		public System.Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDProjectOrModel;
			}
		}

		public System.String Name
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_Name;
			}
		}

		public System.String Description
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_Description;
			}
		}

		public DoubleValue ChildOrder
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_ChildOrder;
			}
		}

	}
}
