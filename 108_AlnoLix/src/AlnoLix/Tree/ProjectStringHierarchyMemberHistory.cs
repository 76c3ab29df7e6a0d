/*
 * Holds one history snapshot of a string hierarchy member. RefreshMember copies the columns of a
 * DataRow into private fields. Each property getter calls GetMembers while Loaded is false, then
 * returns its field, so reading a value can trigger loading.
 */
namespace AlnoLix.Tree {
	using System;
	using AlnoLix.Common;
	using System.Data;
	using System.Security.Cryptography;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;

	/// <summary>
	/// Automatically generated Member class for handling History data
	/// </summary>
	public class ProjectStringHierarchyMemberHistory:HistoryBase
	{
		#region Member variables
		private Guid m_ID;
		private Guid m_IDProjectStringHierarchy;
		private string m_Name;
		private Guid m_IDParentStringHierarchyMember;
		private Guid m_IDProjectSharedString;
		private double m_ChildOrder;
		#endregion
		#region Constructor
		internal ProjectStringHierarchyMemberHistory(DataObjectBase Parent)
			:base(Parent)
		{
		}

		#endregion

		#region Implementation of abstract members

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectStringHierarchy = DWConvertion.ToGuid(dr["IDProjectStringHierarchy"]);
			// The direct cast needs a non-null Name column; a DBNull value throws here.
			m_Name = (string)dr["Name"];
			// The parent column may be DBNull, so that case is checked first; Guid.Empty then
			// stands for no parent member.
			if(!(dr["IDParentStringHierarchyMember"] is System.DBNull))
			{
				m_IDParentStringHierarchyMember = DWConvertion.ToGuid(dr["IDParentStringHierarchyMember"]);
			}
			else
			{
				m_IDParentStringHierarchyMember = Guid.Empty;
			}

			m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
			// ChildOrder is kept as a double so any numeric column type converts.
			m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
		}

		#endregion
		#region Properties
		/// <summary>
		/// Every getter below follows the same pattern: load through GetMembers on first access,
		/// then return the cached field.
		/// </summary>
		public Guid ID
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
					return m_ID;
			}
		}
		public Guid IDProjectStringHierarchy
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
					return m_IDProjectStringHierarchy;
			}
		}
		public string Name
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
					return m_Name;
			}
		}
		public Guid IDParentStringHierarchyMember
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
					return m_IDParentStringHierarchyMember;
			}
		}
		public Guid IDProjectSharedString
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
					return m_IDProjectSharedString;
			}
		}
		public double ChildOrder
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_ChildOrder;
			}
		}

		#endregion
	}
}
