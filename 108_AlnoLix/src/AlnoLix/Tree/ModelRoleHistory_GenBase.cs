/*
 * Read-only view of one ModelRoleHistory row, built on HistoryBase. RefreshMember fills the fields
 * from a DataRow. While Loaded is false, every getter calls GetMembers first, so the row is
 * fetched on the first read of any property.
 */
using System;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Service;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary> 
	/// database object that represents a single ModelRoleHistory
	/// </summary>
	public partial class ModelRoleHistory : HistoryBase
	{
		#region Attribute

		// class attributes
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private string m_Name;
		private string m_Description;
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		#endregion Attribute
		internal ModelRoleHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// Name is cast directly, so a DBNull there throws InvalidCastException.
			m_Name = (string)dr["Name"];

			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;

			// ChildOrder is a DoubleValue, so a database NULL is kept through SetNull instead of
			// being turned into a number.
			if (!(dr["ChildOrder"] is DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			else
				m_ChildOrder.SetNull();

		}


		/// <summary> 
		/// internal id (normaly a guid)
		/// </summary>
		public Guid ID
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_ID;
			}
		}

		public Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_IDProjectOrModel;
			}
		}

		public string Name
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_Description;
			}
		}

		public DoubleValue ChildOrder
		{
			get
			{
				if (!Loaded)
					GetMembers();

				return m_ChildOrder;
			}
		}

	}
}
