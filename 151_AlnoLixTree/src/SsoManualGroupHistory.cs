/*
 * Holds one stored snapshot of a manual group's columns and exposes them through read-only
 * properties. RefreshMember copies the values out of a DataRow. Each getter first calls the
 * inherited GetMembers whenever Loaded is false, and only then returns its field. Nullable columns
 * become null strings or Guid.Empty rather than DBNull.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SsoManualGroupHistory : HistoryBase
	{
		private System.Guid m_ID;
		private string m_Name;
		private string m_Description;
		private System.Guid m_IDParentManualGroup;
		private bool m_AccountDisabled;
		private string m_Validity;
		internal SsoManualGroupHistory(DataObjectBase Parent) : base(Parent) 
		{
		}


    	internal override void RefreshMember(DataRow dr)
		{
			m_ID  = DWConvertion.ToGuid(dr["ID"]);
			// Name is cast with no DBNull check, so the row must hold a string in that column.
			m_Name  = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["IDParentManualGroup"] is DBNull))
            {
                m_IDParentManualGroup = DWConvertion.ToGuid(dr["IDParentManualGroup"]);
            }
            else
            {
                // A missing parent group is stored as Guid.Empty, so callers compare
                // IDParentManualGroup against Guid.Empty rather than testing for null.
                m_IDParentManualGroup = System.Guid.Empty;
            }
			// AccountDisabled has no DBNull branch here; the value is handed straight to
			// DWConvertion.ToBoolean.
			m_AccountDisabled  = DWConvertion.ToBoolean(dr["AccountDisabled"]);
            if (!(dr["Validity"] is DBNull))
            {
                m_Validity = (string)dr["Validity"];
            }
            else
            {
                m_Validity = null;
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
		public System.Guid IDParentManualGroup
		{
			get{ if(!Loaded){GetMembers();}return m_IDParentManualGroup;}
		}
		public bool AccountDisabled
		{
			get{ if(!Loaded){GetMembers();}return m_AccountDisabled;}
		}
		public string Validity
		{
			get{ if(!Loaded){GetMembers();}return m_Validity;}
		}
		
	}
}
