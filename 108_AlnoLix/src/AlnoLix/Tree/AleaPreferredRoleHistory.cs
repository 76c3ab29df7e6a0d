/*
 * Holds one history row that links a project or model, an authorization object and a role, each as
 * a Guid. RefreshMember copies the four columns from a DataRow into private fields, which have no
 * setters. Each public getter first calls GetMembers while Loaded is false, so a not-yet-loaded
 * instance triggers the base-class load before its field is returned.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
	/// <remarks >
	/// Table Name: DW_USR_MODEL_PREFERREDROLEHIST<br />
	/// All primary key members<br />
	/// </remarks>
	public class AleaPreferredRoleHistory : HistoryBase
	{
		#region Class member variables
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDRole;
		#endregion // Class member variables

		#region CosTreeBase overrides
		internal AleaPreferredRoleHistory (DataObjectBase Parent) : base(Parent)
		{}
		
		/// <summary>
		/// Columns are read by exact name and each goes through DWConvertion.ToGuid rather than a
		/// direct cast; a name missing from the row makes the DataRow indexer throw.
		/// </summary>
		internal override void RefreshMember(DataRow dr) 
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
		}
		#endregion // CosTreeBase overrides

		#region Public Members
		/// <summary>
		/// ID
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Without this check a fresh instance would return Guid.Empty, because the fields
				// keep their defaults until a row is applied.
				if(!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		/// <summary>
		/// IDProjectOrModel
		/// </summary>
		public System.Guid IDProjectOrModel
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectOrModel;
			}
		}
		/// <summary>
		/// IDAuthorizationObject
		/// </summary>
		public System.Guid IDAuthorizationObject
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDAuthorizationObject;
			}
		}
		/// <summary>
		/// IDRole
		/// </summary>
		public System.Guid IDRole
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDRole;
			}
		}
		#endregion // Public Members
	}
}
