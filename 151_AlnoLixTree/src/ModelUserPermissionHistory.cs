/*
 * Holds one stored version of a user permission record: RefreshMember reads four Guid columns from
 * a history row, and each property returns its field after calling the base class's GetMembers
 * while Loaded is false.
 */
using AlnoLix.Resource;
using AlnoLix.Tools;
using System;
using System.Data;
using AlnoLix.Replication;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    #region ModelUserPermissionHistory
	/// <summary>
    /// Define object version (history)
	/// </summary>
    public class ModelUserPermissionHistory : HistoryBase
	{
		#region Members

		private Guid		m_ID;
		private Guid		m_IDPermission;
		private Guid		m_IDAuthorizationObject;
		private Guid		m_IDProjectOrModel;

		#endregion

        #region Constructors

        internal ModelUserPermissionHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

        #endregion

        #region Methods

        internal override void RefreshMember(DataRow dr)
		{
            // Each column goes through DWConvertion.ToGuid; a column name missing from the row
            // makes the DataRow indexer throw ArgumentException.
            m_ID			= DWConvertion.ToGuid(dr["ID"]);
			m_IDPermission	= DWConvertion.ToGuid(dr["IDPermission"]);
			m_IDAuthorizationObject	= DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDProjectOrModel	= DWConvertion.ToGuid(dr["IDProjectOrModel"]);
		}

		#endregion

		#region Properties

		public Guid ID
		{
			get {
				// Reading any property while Loaded is false first calls the base GetMembers; the
				// field keeps Guid.Empty until RefreshMember sets it.
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}


		public Guid IDPermission
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDPermission;
			}
		}


		public Guid IDAuthorizationObject
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDAuthorizationObject;
			}
		}

        public Guid IDProjectOrModel
		{
			get{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectOrModel;
			}
		}

		#endregion
	}
	#endregion
}
