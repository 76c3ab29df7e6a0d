using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;

// automatically generated on 20.06.2013 12:32:36
namespace AlnoLix.Tree
{
	/// <summary>
	/// Class VisualFrameworkRoleHistory.
	/// @version Framework Version
	/// @stereotype history
	/// </summary>
	public class VisualFrameworkRoleHistory : HistoryBase
	{
		
		private Guid m_ID = Guid.Empty;
		private Guid m_IDProjectOrModel = Guid.Empty;
		/// <summary>
		/// Null until GetMembers loads the row.
		/// </summary>
		private String m_Name = null;
		private String m_Description = null;
		/// <summary>
		/// Starts at the default value, not flagged as null, until a row is loaded.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

                /// <summary>
		/// Initializes a new instance of the <see cref="VisualFrameworkRoleHistory"/> class.
		/// </summary>
		/// <param name="Parent">The parent.</param>
		internal VisualFrameworkRoleHistory(DataObjectBase Parent) : base(Parent){}

		#region Internal Methods

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The dr.</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// Name must be non-null in the row; the cast throws on DBNull.
			m_Name = (string)dr["Name"] ;
			if (!(dr["Description"] is DBNull)) 
				{
					m_Description = (string)dr["Description"] ;
				} 
			else 
				{
					m_Description = null ;
				} 
			// A null ChildOrder is kept as a null flag on the DoubleValue, not as the number zero.
			if (!(dr["ChildOrder"] is DBNull)) 
				{
					m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
				} 
			else 
				{
					m_ChildOrder.SetNull(); 
				} 
		}

		#endregion Internal Properties and Methods
	
		#region Members Property

                /// <summary>
                /// Gets the ID.
                /// </summary>
                /// <value>The ID.</value>
		public Guid ID
		{
			get
			{
				// The first read of any member loads the whole row.
				if (!Loaded) { GetMembers(); }
				return m_ID;
			}
		}
				
		/// <summary>
                /// Gets the IDProjectOrModel.
		/// </summary>
                /// <value>The IDProjectOrModel.</value>
		public Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDProjectOrModel;
			}
		}
				
		/// <summary>
                /// Gets the Name.
		/// </summary>
                /// <value>The Name.</value>
		public string Name
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_Name;
			}
		}
				
		/// <summary>
                /// Gets the Description.
		/// </summary>
                /// <value>The Description.</value>
		public string Description
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_Description;
			}
		}
				
		/// <summary>
                /// Gets the ChildOrder.
		/// </summary>
                /// <value>The ChildOrder.</value>
		public DoubleValue ChildOrder
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_ChildOrder;
			}
		}

		#endregion Members Property		
			
		
	}
}
