/*
 * Holds one history row of a project variable's role-dependent value. RefreshMember copies a
 * DataRow into fields, and each getter calls GetMembers first while Loaded is false.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;

using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

using ZalneZa.TreeLib.Cache;

namespace AlnoLix.Tree
{
	/// <summary>
	/// An object representing the history data for an object.
	/// </summary>
	/// <CreateDate>16-07-2015</CreateDate>
	public class ProjectVariableRoleValueHistory: HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDProjectVariable;
		private System.Guid m_IDRole;
		private string m_Content;
		
		internal ProjectVariableRoleValueHistory(DataObjectBase Parent): base(Parent)
		{
		}
		
		
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// ID and IDProjectVariable are read without a DBNull test, so those columns must hold
			// values.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectVariable = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectVariable"]);
			// A null IDRole maps to Guid.Empty, the same marker the live
			// ProjectVariableRoleValue's IsDefault treats as the default value; a null Content
			// maps to null.
			if (!(dr["IDRole"] is System.DBNull))
				m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]); else m_IDRole = System.Guid.Empty;
			if (!(dr["Content"] is System.DBNull))
				m_Content = (string)dr["Content"]; else m_Content = null;
			
		}
		
		
		public System.Guid ID { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_ID; 
			} 
		}
		
		public System.Guid IDProjectVariable { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_IDProjectVariable; 
			} 
		}
		
		public System.Guid IDRole { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_IDRole; 
			} 
		}
		
		public string Content { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_Content; 
			} 
		}
		
	}
		
}
