/*
 * Holds one history entry of a preferred-role assignment: three ids naming a project or model, an
 * authorization object and a role, plus the entry's own ID. Getters call HistoryBase.GetMembers on
 * first read while Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Generated for ModelPreferredRoleHistory
	/// </summary>
	public class ModelPreferredRoleHistory : HistoryBase
	{
		#region Members and Constants & Properties

		private Guid m_ID;
		/// <summary>
		/// Identification
		/// </summary>
		public Guid ID
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_ID;
			}
		}
		private Guid m_IDProjectOrModel;
		/// <summary>
		/// IDProjectOrModel
		/// </summary>
		public Guid IDProjectOrModel
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_IDProjectOrModel;
			}
		}
		private Guid m_IDAuthorizationObject;
		/// <summary>
		/// IDAuthorizationObject
		/// </summary>
		public Guid IDAuthorizationObject
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_IDAuthorizationObject;
			}
		}
		private Guid m_IDRole;
		/// <summary>
		/// IDRole
		/// </summary>
		public Guid IDRole
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_IDRole;
			}
		}


		#endregion

		internal ModelPreferredRoleHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		/// <summary>
		/// All four columns go through DWConvertion.ToGuid with no DBNull check, so a null column
		/// reaches ToGuid as DBNull.Value.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
		}
		
	}
}
