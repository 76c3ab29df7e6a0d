using System;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents the SsoCustomGroupManualGroup in the DW.
	/// </summary>
	/// <remarks>
	/// History of SsoCustomGroupManualGroup.
	/// </remarks>
	public class SsoCustomGroupManualGroupHistory : HistoryBase
	{


		/// <summary>
		/// These IDs stay empty until the row is loaded.
		/// </summary>
		private Guid m_ID = System.Guid.Empty;
		private Guid m_IDCustomGroup = System.Guid.Empty;
		private Guid m_IDManualGroup = System.Guid.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		internal SsoCustomGroupManualGroupHistory (DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Refresh Member.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// Fills all three IDs from one history row. DWConvertion.ToGuid receives the raw
			// column values.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDCustomGroup = DWConvertion.ToGuid(dr["IDCustomGroup"]);
			m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
		}
		/// <summary>
		/// ID.
		/// </summary>
		/// <remarks>
		///  (read-only)
		/// </remarks>
		public System.Guid ID
		{
			get
			{
				// Each getter loads the row on first read when Loaded is false, so a history
				// object can be created before its data is fetched.
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		/// <summary>
		/// IDCustomGroup.
		/// </summary>
		/// <remarks>
		///  (read-only)
		/// </remarks>
		public System.Guid IDCustomGroup
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDCustomGroup;
			}
		}

		/// <summary>
		/// IDManualGroup.
		/// </summary>
		/// <remarks>
		///  (read-only)
		/// </remarks>
		public System.Guid IDManualGroup
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDManualGroup;
			}
		}


	}
}
