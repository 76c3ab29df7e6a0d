using System;
using System.Data;
namespace AlnoLix.Tree
{
	//{begin} User can add attribute here
	//{end} User can add attribute here
	public  class AleaHistory : HistoryBase
	{
		#region Attributes of this class
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private IntValue m_VersionStamp = new IntValue(IntValue.DefaultValue, false);
		#endregion
		internal AleaHistory(DataObjectBase Parent) : base (Parent)
		{
			//{begin} User can add constructor code here

			//{end} User can add constructor code here
		}
		/// <summary>
		/// Copies one risk-entry history row. Name has no DBNull check and throws when the column
		/// is null, while Description and VersionStamp map a database null to a null value.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProject"]);
			m_Name = (string)dr["Name"];
			if(!(dr["Description"] is System.DBNull))
				m_Description = (string)dr["Description"];
			else m_Description = null;
			// A null VersionStamp becomes the null state of IntValue, not 0, so a missing stamp
			// stays separate from version zero.
			if(!(dr["VersionStamp"] is System.DBNull))
				m_VersionStamp.Value = Convert.ToInt32(dr["VersionStamp"]);
			else
				m_VersionStamp.SetNull();
			
		}
		#region Properties of this class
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
		public Guid IDProject 
		{ 
			get
			{
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_IDProject;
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
		public string Description 
		{ 
			get
			{
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_Description;
			} 
		}  
		public IntValue VersionStamp 
		{ 
			get
			{
		 		// The first property read loads all fields together, so later reads return the
		 		// same loaded snapshot.
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_VersionStamp;
			} 
		}  
		#endregion
		//{begin} Software developer can add attributes/members here
		//{end} Software developer can add attributes/members here
	}
}
