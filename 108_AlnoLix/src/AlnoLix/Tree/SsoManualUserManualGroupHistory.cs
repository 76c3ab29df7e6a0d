/*
 * Keeps a history record of a manual user's membership in a manual group as three Guid columns,
 * filled from a DataRow in RefreshMember. Each getter calls GetMembers first while Loaded is
 * false.
 */
#region

using System;
using System.Data;
using AlnoLix.Database;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>An instance of a SsoManualUserManualGroup history object.</summary>
	public class SsoManualUserManualGroupHistory : HistoryBase
	{
		#region Members

		private Guid m_ID;
		private Guid m_IDManualUser;
		private Guid m_IDManualGroup;

		#endregion

		#region Constructors

		internal SsoManualUserManualGroupHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#endregion

		#region Internal

		/// <summary>
		/// The row must carry ID, IDManualUser and IDManualGroup columns; a missing column name
		/// makes the DataRow indexer throw.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDManualUser = DWConvertion.ToGuid(dr["IDManualUser"]);
			m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
		}

		#endregion

		#region Public

		/// <summary>Gets the ID-property </summary>
		public Guid ID
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		/// <summary>Gets  the IDManualUser-property </summary>
		public Guid IDManualUser
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDManualUser;
			}
		}

		/// <summary>Gets  the IDManualGroup-property </summary>
		public Guid IDManualGroup
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDManualGroup;
			}
		}

		#endregion
	}
}
