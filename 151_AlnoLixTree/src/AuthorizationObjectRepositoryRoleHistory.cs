/*
 * Holds one history entry linking a repository role to an authorization object. RefreshMember
 * fills the three GUIDs from the row's ID, IDRepositoryRole and IDAuthorizationObject columns.
 * Each getter first calls GetMembers while Loaded is false, so the values are filled on first
 * read.
 */
using System;
using System.Data;

namespace AlnoLix.Tree 
{
	public class AuthorizationObjectRepositoryRoleHistory: HistoryBase
	{
  		#region Initialization

		private Guid m_ID;
		private Guid m_IDRepositoryRole;
		private Guid m_IDAuthorizationObject;

		#endregion
  		#region Constructors
		internal AuthorizationObjectRepositoryRoleHistory(DataObjectBase Parent): base(Parent)
		{
		}
		#endregion
  		#region Properties

		internal override void RefreshMember(DataRow dr)
		{
			// Raw column values are passed to DWConvertion.ToGuid here, without the ToString step
			// the data objects use.
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRepositoryRole = Tools.DWConvertion.ToGuid(dr["IDRepositoryRole"]);
			m_IDAuthorizationObject = Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
		}
  		public Guid ID 
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
  		public Guid IDRepositoryRole 
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDRepositoryRole;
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
		#endregion
	}
}
