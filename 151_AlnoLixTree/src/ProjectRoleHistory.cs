/*
 * Carries one history record of a role: two Guid identifiers, a name, a description and a child
 * order. RefreshMember fills them from a data row, and each property loads the record first when
 * Loaded is false.
 */
#region Namespace

using System;
using System.Data;
using System.ComponentModel;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
	public class ProjectRoleHistory : HistoryBase 
	{		
		#region Fields
		//identifiers
		 private Guid m_ID;		 private Guid m_IDProjectOrModel;		 private string m_Name;		 private string m_Description;		 private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		#endregion
		
		//constructor
		internal ProjectRoleHistory(DataObjectBase Parent) : base(Parent){}

		#region Internal Members
		internal override void RefreshMember(DataRow dr)
		{
			// Name is cast straight from the row, while a DBNull Description becomes null.
			m_ID = DWConvertion.ToGuid(dr["ID"]);			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);			m_Name = (string)dr["Name"];			if (!(dr["Description"] is DBNull))				m_Description = (string)dr["Description"];			else				m_Description = null;
			// A DBNull ChildOrder marks the value as null through SetNull; otherwise the column is
			// converted to double.
			if (!(dr["ChildOrder"] is DBNull))
				m_ChildOrder.Value = System.Convert.ToDouble(dr["ChildOrder"]);
			else
				m_ChildOrder.SetNull();

		}
		#endregion


		#region Public Properties
		public Guid ID
		{
			get {
					// Reading any property before the record is loaded calls GetMembers first.
					if(!Loaded)
						GetMembers();
					return m_ID;
				}
		}

		public Guid IDProjectOrModel
		{
			get {
					if(!Loaded)
						GetMembers();
					return m_IDProjectOrModel;
				}
		}

		public string Name
		{
			get {
					if(!Loaded)
						GetMembers();
					return m_Name;
				}
		}

		public string Description
		{
			get {
					if(!Loaded)
						GetMembers();
					return m_Description;
				}
		}

		public DoubleValue ChildOrder
		{
			get {
					if(!Loaded)
						GetMembers();
					return m_ChildOrder;
				}
		}

		#endregion
	}

}
