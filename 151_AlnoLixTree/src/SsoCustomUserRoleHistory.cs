using AlnoLix.Tools;
using System;
using System.Data;
using System.Xml.Serialization;
using System.Reflection;
using System.Data.SqlClient;


namespace AlnoLix.Tree
{
	/// <summary>
    /// A history object for SsoCustomUserRole
	/// </summary>
    public class SsoCustomUserRoleHistory : HistoryBase
    {
		#region Private Variables
		private Guid m_ID;

		private Guid m_IDCombAuthObj;

		private Guid m_IDRole;
		#endregion

		#region Constructors/Destructors

		internal SsoCustomUserRoleHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}
		#endregion
		#region Members


		/// <summary>
		/// Refreshes the fields of the class with the record values
		/// </summary>
        internal override void RefreshMember(DataRow dr)
		{
            // Values are read once per refresh; each property getter loads them on first access
            // when Loaded is false.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);

		}
		#endregion
		#region Public Property Methods

		
		/// <summary>
		/// This field corresponds to the field ID in the database. 
		/// </summary>		
		public Guid ID
		{
			get
			{
				// The first read of any property triggers the load, so later reads return the
				// cached value without going back to the data store.
				if (!this.Loaded) { this.GetMembers(); }
				return m_ID;
			}
		}
		
		/// <summary>
		/// This field corresponds to the field IDCombAuthObj in the database. 
		/// </summary>		
		public Guid IDCombAuthObj
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_IDCombAuthObj;
			}
		}
		
		/// <summary>
		/// This field corresponds to the field IDRole in the database. 
		/// </summary>		
		public Guid IDRole
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_IDRole;
			}
		}

		#endregion

	}
}
