using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	#region class AleaRoleHistory

	/// <summary>
	/// This class provides access to member properties of AleaRoleHistory.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class AleaRoleHistory : HistoryBase
	{

		#region private implementation

		private Guid m_ID;

		private Guid m_IDProjectOrModel;

		private string m_Name;

		private string m_Description;

		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		#endregion

		#region implementing abstract methods

		/// <summary>
		/// Fills every field from one history row. Name is cast straight to string, so a DBNull
		/// Name throws, while a DBNull Description becomes null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);

			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);

			m_Name = (String)dr["Name"];

			if (dr["Description"] is System.DBNull == false) 
			{
				m_Description = (String)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			// ChildOrder keeps its own DoubleValue instance and is set or nulled in place, so a
			// reference taken from ChildOrder earlier sees the new value.
			if (dr["ChildOrder"] is System.DBNull == false) 
			{
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);	
			}
			else
			{
				m_ChildOrder.SetNull();	
			}
		}
		#endregion

		#region properties

		/// <summary>
		/// Gets a Property value of AleaRoleHistory.ID
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	Guid ID
		{
			get 
			{
				// Each getter loads the members on first access, so reading any property may hit
				// the database once.
				if (Loaded == false) 
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		
		/// <summary>
		/// Gets a Property value of AleaRoleHistory.IDProjectOrModel
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	Guid IDProjectOrModel
		{
			get 
			{
				if (Loaded == false) 
				{
					GetMembers();
				}
				return m_IDProjectOrModel;
			}
		}
		
		/// <summary>
		/// Gets a Property value of AleaRoleHistory.Name
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	String Name
		{
			get 
			{
				if (Loaded == false) 
				{
					GetMembers();
				}
				return m_Name;
			}
		}
		
		/// <summary>
		/// Gets a Property value of AleaRoleHistory.Description
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	String Description
		{
			get 
			{
				if (Loaded == false) 
				{
					GetMembers();
				}
				return m_Description;
			}
		}
		
		/// <summary>
		/// Gets a Property value of AleaRoleHistory.ChildOrder
		/// </summary>
		/// <remarks>
		/// </remarks>
		public DoubleValue ChildOrder
		{
			get 
			{
				if (Loaded == false) 
				{
					GetMembers();
				}
				return m_ChildOrder;
			}
		}	
		#endregion

		#region constructor
		/// <summary>
		/// History records are only created inside the assembly, normally by the factory for a
		/// parent object.
		/// </summary>
		internal AleaRoleHistory(DataObjectBase Parent) : base(Parent){}
		#endregion
	}

	#endregion
}
