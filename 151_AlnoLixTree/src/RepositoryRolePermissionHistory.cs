/*
 * Holds one history row that links a repository role to a permission as three Guids. RefreshMember
 * fills them from the ID, IDRepositoryRole and IDPermission columns. Each getter calls GetMembers
 * while Loaded is false, then returns its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class RepositoryRolePermissionHistory:HistoryBase
	{
		//
		// === AREA DI DECLARAZIONE VARIABILI PRIVATE CLASSE
		//
		private Guid m_ID;
		private Guid m_IDRepositoryRole;
		private Guid m_IDPermission;
		
		internal RepositoryRolePermissionHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDRepositoryRole = DWConvertion.ToGuid(dr["IDRepositoryRole"]);
			// All three columns go through DWConvertion.ToGuid, and none of them has its own
			// DBNull branch here.
			this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
		}
		#region Metodi di Gestione Proprietà Classe

		//
		//=== Metodi di Gestione Proprietà Classe 
		//
		
		public Guid ID
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_ID;
			}
		}
		
		public Guid IDRepositoryRole
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_IDRepositoryRole;
			}
		}
		
		public Guid IDPermission
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_IDPermission;
			}
		}
		#endregion
	}
}
