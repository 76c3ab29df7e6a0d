/*
 * Read-only history record of a planning preferred role link, holding four Guid keys taken from a
 * DataRow. RefreshMember converts the ID, IDProjectOrModel, IDAuthorizationObject and IDRole
 * columns with DWConvertion.ToGuid. Each public getter first calls GetMembers while Loaded is
 * false, so the values are read on first access.
 */
using System;
using System.Data;

namespace AlnoLix.Tree

{

	/// <summary>Model planning preferred role history</summary>

	[Serializable]
	public class ApplicationPlanningPreferredRoleHistory: HistoryBase

	{
		private Guid m_ID ;
		private Guid m_IDProjectOrModel ;
		private Guid m_IDAuthorizationObject ;
		private Guid m_IDRole ;
		internal ApplicationPlanningPreferredRoleHistory(DataObjectBase Parent): base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			m_IDAuthorizationObject = Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDRole = Tools.DWConvertion.ToGuid(dr["IDRole"]);
		}

		public Guid ID
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}

		public Guid IDProjectOrModel
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_IDProjectOrModel;
			}
		}

		public Guid IDAuthorizationObject
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_IDAuthorizationObject;
			}
		}

		public Guid IDRole
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_IDRole;
			}
		}
	}

}
