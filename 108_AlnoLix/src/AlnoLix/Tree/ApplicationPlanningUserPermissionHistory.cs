/*
 * Snapshot of one planning user-permission row as a history entry, holding four GUIDs that
 * RefreshMember copies from a DataRow; every property calls GetMembers first while Loaded is
 * false.
 */
using System;
using System.Data;
using System.Data.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Database;
using System.Security;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Security.DAL;
using AlnoLix.ServerAPI.WS.Client;
using AlnoLix.ServerAPI.Cache;
using AlnoLix.ServerAPI.Export;
using AlnoLix.ServerAPI.Misc;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningUserPermissionHistory :  HistoryBase
	{
		private System.Guid		m_ID;
		private System.Guid		m_IDPermission;
		private System.Guid		m_IDAuthorizationObject;
		private System.Guid		m_IDProjectOrModel;


		internal ApplicationPlanningUserPermissionHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		/// <summary>
		/// None of the four columns is checked for DBNull here; each value goes straight to
		/// DWConvertion.ToGuid, so its handling of NULL decides the result.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
		}

		public System.Guid ID
		{
			get
			{
				// The check keeps an unloaded entry from returning Guid.Empty, the default of a
				// field not yet read.
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_ID;
			}
		}

		public System.Guid IDPermission
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDPermission;
			}
		}

		public System.Guid IDAuthorizationObject
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDAuthorizationObject;
			}
		}

		public System.Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDProjectOrModel;
			}
		}

	}
}
