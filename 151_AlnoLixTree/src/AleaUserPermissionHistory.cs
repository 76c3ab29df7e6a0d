/*
 * Holds four GUID columns of one permission history row, copied from a DataRow by RefreshMember.
 * Each getter calls the base GetMembers while Loaded is false, then returns its field.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class AleaUserPermissionHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDPermission;
        private Guid m_IDAuthorizationObject;
		private Guid m_IDProjectOrModel;

		internal AleaUserPermissionHistory(DataObjectBase Parent)
			:base(Parent)
		{
		}
	 
		/// <summary>
		/// Converts the ID, IDPermission, IDAuthorizationObject and IDProjectOrModel columns with
		/// DWConvertion.ToGuid. The row must carry all four column names, since the DataRow indexer
		/// throws on an unknown column.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
		}	
		public Guid ID
		{
			get {

				if(!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		public Guid IDPermission
		{
			get {

				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDPermission;
			}
		}
		public Guid IDAuthorizationObject
		{
			get {

				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDAuthorizationObject;
			}
		}
		public Guid IDProjectOrModel
		{
			get {

				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectOrModel;
			}
		}
	}
}
