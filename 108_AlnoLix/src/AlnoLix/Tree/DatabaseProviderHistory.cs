/*
 * Holds one historical snapshot of a database provider's values in private fields. RefreshMember
 * copies the snapshot's columns from a DataRow into those fields. Each property getter calls the
 * base class's GetMembers while Loaded is false and then returns its field, so the values are
 * fetched on the first read of any property.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History values for DatabaseProvider.
	/// </summary>
	public class DatabaseProviderHistory : HistoryBase
	{
		#region Members

		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private bool m_UseODBO;
		private bool m_NTAuthPossible;
		private bool m_IsRDBMS;
		private bool m_IsOLAP;

        private bool m_IsSAP;

		#endregion Members

		#region Methods

		internal DatabaseProviderHistory( DataObjectBase Parent ) : base( Parent )
		{
		}

		/// <summary>
		/// All eight columns must exist in dr, because the DataRow indexer throws ArgumentException
		/// for an unknown name. Name is cast straight to string, so a DBNull there throws
		/// InvalidCastException; Description is the only column that maps DBNull to null. ID and
		/// the five flag columns go through DWConvertion.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull)) m_Description = (string)dr["Description"];
			else m_Description = (string)null;
			m_UseODBO = DWConvertion.ToBoolean(dr["UseODBO"]);
			m_NTAuthPossible = DWConvertion.ToBoolean(dr["NTAuthPossible"]);
			m_IsRDBMS = DWConvertion.ToBoolean(dr["IsRDBMS"]);
			m_IsOLAP = DWConvertion.ToBoolean(dr["IsOLAP"]);
			m_IsSAP = DWConvertion.ToBoolean(dr["IsSAP"]);
		}
		#endregion Methods

		#region Properties

		/// <summary>
		/// History for ID
		/// </summary>
		public Guid ID 
		{
			get
			{
				// Loading is lazy: the first read on an unloaded instance triggers GetMembers, and
				// each getter below repeats the same check before returning its field.
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		/// <summary>
		/// History for Name
		/// </summary>
		public string Name 
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_Name;
			}
		}

		/// <summary>
		/// History for Description
		/// </summary>
		public string Description 
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_Description;
			}
		}

		/// <summary>
		/// History for UseODBO
		/// </summary>
		public bool UseODBO 
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_UseODBO;
			}
		}

		/// <summary>
		/// History for NTAuthPossible
		/// </summary>
		public bool NTAuthPossible 
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_NTAuthPossible;
			}
		}

		/// <summary>
		/// History for IsRDBMS
		/// </summary>
		public bool IsRDBMS 
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IsRDBMS;
			}
		}

		/// <summary>
		/// History for IsOLAP
		/// </summary>
		public bool IsOLAP 
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IsOLAP;
			}
		}

        /// <summary>
        /// History for IsSAP
        /// </summary>
        public bool IsSAP
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IsSAP;
            }
        }
		#endregion Properties
	}
}
