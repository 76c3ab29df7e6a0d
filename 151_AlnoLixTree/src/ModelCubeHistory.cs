using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class for access to ModelCubeHistory
	/// </summary>
    public class ModelCubeHistory : HistoryBase
    {
		#region Class constructors

        internal ModelCubeHistory(DataObjectBase Parent)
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
            // The fields are read by their literal column names. A renamed column throws when the
            // row is indexed.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
            // Name is required here, and a DBNull in it throws. Description may be null.
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
            // All five flags go through DWConvertion.ToBoolean rather than direct casts.
            m_UseZeroOut = DWConvertion.ToBoolean(dr["UseZeroOut"]);
            m_UseAleaProtocol = DWConvertion.ToBoolean(dr["UseAleaProtocol"]);
            m_UseAleaTableRight = DWConvertion.ToBoolean(dr["UseAleaTableRight"]);
            m_IsAleaDAC = DWConvertion.ToBoolean(dr["IsAleaDAC"]);
            m_FactFill = DWConvertion.ToBoolean(dr["FactFill"]);
        }
		#endregion

		#region Class members

		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private bool m_UseZeroOut;
		private bool m_UseAleaProtocol;
		private bool m_UseAleaTableRight;
		private bool m_IsAleaDAC;
		private bool m_FactFill;
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid ID
		{
			get
			{
				// GetMembers runs on the first property read only. After that, the cached values
				// are returned.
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
		public bool UseZeroOut
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_UseZeroOut);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public bool UseAleaProtocol
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_UseAleaProtocol);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public bool UseAleaTableRight
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_UseAleaTableRight);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public bool IsAleaDAC
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_IsAleaDAC);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public bool FactFill
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_FactFill);
			}
		}
		#endregion
    }
}
