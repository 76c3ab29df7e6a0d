/*
 * Follows the same pattern for a role snapshot. RefreshMember copies ID, Name and Description from
 * a DataRow, and each read-only getter calls the inherited GetMembers while Loaded is false before
 * returning its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SsoRoleHistory : HistoryBase
	{
		private System.Guid m_ID;
		private string m_Name;
		private string m_Description;
		internal SsoRoleHistory(DataObjectBase Parent) : base(Parent) 
		{
		}


    	internal override void RefreshMember(DataRow dr)
		{
			m_ID  = DWConvertion.ToGuid(dr["ID"]);
			m_Name  = (string)dr["Name"];
            // A DBNull Description is turned into null.
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
		}

		public System.Guid ID
		{
			get{ if(!Loaded){GetMembers();}return m_ID;}
		}
		public string Name
		{
			get{ if(!Loaded){GetMembers();}return m_Name;}
		}
		public string Description
		{
			get{ if(!Loaded){GetMembers();}return m_Description;}
		}
		
	}
}
