/*
 * Holds a read-only snapshot of the same four values for one history entry of a model attribute
 * table. RefreshMember fills the fields from a DataRow and stores a DBNull Description as null.
 * Each getter calls GetMembers first while Loaded is false, so the values are fetched on first
 * read.
 */
using System;
using System.Data;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	#region Auto generated History

	public class ModelAttributeTableHistory : HistoryBase
	{
		private System.Guid m_ID;
		private string m_Name;
		private System.Guid m_IDModel;
		private string m_Description;
		
		internal ModelAttributeTableHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Name = (string) dr["Name"];
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			if(!(dr["Description"] is DBNull))
			{
				m_Description = (string) dr["Description"];
			}
			else
			{
				m_Description = null;
			}
		}
		
		public System.Guid ID
		{
			get
			{
				if (!(Loaded)) GetMembers();
				return m_ID;
			}
		}
		
		public string Name
		{
			get
			{
				if (!(Loaded)) GetMembers();
				return m_Name;
			}
		}
		
		public System.Guid IDModel
		{
			get
			{
				if (!(Loaded)) GetMembers();
				return m_IDModel;
			}
		}
		
		public string Description
		{
			get
			{
				if (!(Loaded)) GetMembers();
				return m_Description;
			}
		}
	}

#endregion
}
