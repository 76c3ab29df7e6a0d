/*
 * Keeps a history row that links a project or model, an authorization object and a role by Guid.
 * RefreshMember fills the four fields from a DataRow, and each getter first calls GetMembers while
 * Loaded is false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using AlnoLix.Configuration;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectHistory implementation of object type ModelPreferredRoleHistory.
	/// </summary>
	public class ModelPreferredRoleHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDRole;
		internal ModelPreferredRoleHistory(DataObjectBase Parent) : base(Parent)
		{}
		
		#region internals
		
		internal override void RefreshMember(DataRow dr)
		{
			// Each of the four columns goes through DWConvertion.ToGuid without a DBNull branch.
			// If one of them is absent from the row, the DataRow indexer throws ArgumentException.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["ID"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDProjectOrModel"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDAuthorizationObject"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDRole"]);
		} // RefreshMember
		
		#endregion // internals
		
		public Guid ID
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_ID;
			}
		} // ID
		
		public Guid IDProjectOrModel
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDProjectOrModel;
			}
		} // IDProjectOrModel
		
		public Guid IDAuthorizationObject
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDAuthorizationObject;
			}
		} // IDAuthorizationObject
		
		public Guid IDRole
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDRole;
			}
		} // IDRole
		
	} // ModelPreferredRoleHistory
} // AlnoLix.Tree
