/*
 * A read-only history record with three Guid columns; each getter calls GetMembers while Loaded is
 * false, and RefreshMember converts each column through DWConvertion.ToGuid.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ModelRegisterredRolePermissionHistory : HistoryBase
	{
		private Guid         m_ID;
		private Guid         m_IDRolePerm;
		private Guid         m_IDRegisterredApplication;

		internal ModelRegisterredRolePermissionHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// No DBNull check is made on any column, so whatever DWConvertion.ToGuid does with DBNull
		/// decides the stored value.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}

		public Guid ID
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_ID;
			}

		}
		public Guid IDRolePerm
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_IDRolePerm;
			}

		}
		public Guid IDRegisterredApplication
		{
			get
			{
                if (!Loaded) GetMembers();
				return m_IDRegisterredApplication;
			}

		}
	}
}
