using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class for access to ModelDimensionHistory
	/// </summary>
    public class ModelDimensionHistory : HistoryBase
    {
		#region Class constructors

        internal ModelDimensionHistory(DataObjectBase Parent)
		:base (Parent)
		{}

		#endregion


		#region Class methods
		/// <summary>
		/// Read the members from record
		/// </summary>
		/// <param name="dr">Row with Members data</param>
        internal override void RefreshMember(DataRow dr)
        {            
            // Name is the only string column cast directly, so a DBNull in it throws an
            // InvalidCastException.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
            // A null dimension type is mapped to Guid.Empty.
            if (!(dr["IDDimensionType"] is DBNull))
                m_IDDimensionType = DWConvertion.ToGuid(dr["IDDimensionType"]);
            else
                m_IDDimensionType = Guid.Empty;
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
            // The flag columns are converted with DWConvertion.ToBoolean, not cast, so the stored
            // representation can be other than bool.
            m_FlatEntry = DWConvertion.ToBoolean(dr["FlatEntry"]);
            m_UseOffline = DWConvertion.ToBoolean(dr["UseOffline"]);
            // A null IDDACCube is mapped to Guid.Empty, so Guid.Empty means no cube.
            if (!(dr["IDDACCube"] is DBNull))
                m_IDDACCube = DWConvertion.ToGuid(dr["IDDACCube"]);
            else
                m_IDDACCube = Guid.Empty;
        }
		#endregion

		#region Class members

		private Guid m_ID;
		private Guid m_IDModel;
		private Guid m_IDDimensionType;
		private string m_Name;
		private string m_Description;
		private bool m_FlatEntry;
		private bool m_UseOffline;
		private Guid m_IDDACCube;
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid ID
		{
			get
			{
				// The members are read once, on the first property access, and then kept.
				if( !Loaded )
					GetMembers();

				return (m_ID);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid IDModel
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_IDModel);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid IDDimensionType
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_IDDimensionType);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public string Name
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_Name);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public string Description
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_Description);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public bool FlatEntry
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_FlatEntry);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public bool UseOffline
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_UseOffline);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid IDDACCube
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_IDDACCube);
			}
		}
		#endregion
    }
}
