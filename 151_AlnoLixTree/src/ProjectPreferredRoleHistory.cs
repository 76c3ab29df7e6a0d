/*
 * Carries one history record of preferred-role data as four Guid identifiers. RefreshMember copies
 * them from a data row, and each property calls GetMembers first whenever Loaded is false.
 */
#region Namespace

using System;
using System.Data;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
	public class ProjectPreferredRoleHistory : HistoryBase 
	{		
		#region Fields
		//identifiers
		 private Guid m_ID;		 private Guid m_IDProjectOrModel;		 private Guid m_IDAuthorizationObject;		 private Guid m_IDRole;
		#endregion
		
		//constructor
		internal ProjectPreferredRoleHistory(DataObjectBase Parent) : base(Parent){}

		#region Internal Members
		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read through DWConvertion.ToGuid, so the row must contain all four
			// named columns.
			m_ID = DWConvertion.ToGuid(dr["ID"]);			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
		}
		#endregion


		#region Public Properties
		public Guid ID
		{
			get {
					// The same load check guards every getter, so whichever property is read first
					// triggers the load.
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

		public Guid IDAuthorizationObject
		{
			get {
					if(!Loaded)
						GetMembers();
					return m_IDAuthorizationObject;
				}
		}

		public Guid IDRole
		{
			get {
					if(!Loaded)
						GetMembers();
					return m_IDRole;
				}
		}

		#endregion
	}

}
