using System;
using System.Data;
using ZalneZa.Common;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Security;

	namespace AlnoLix.Tree
	{
	/// <summary>History wrapper for ModelDimensionStep</summary>
	public class ModelDimensionStepHistory : HistoryBase
	{
		//Properties
		/// <summary> Property for member ID </summary>
		private Guid m_ID;
		/// <summary> Property for member IDModelDimension </summary>
		private Guid m_IDModelDimension;
		/// <summary> Property for member Ordinal </summary>
		private int m_Ordinal;
		/// <summary> Property for member IDProjectCommand </summary>
		private Guid m_IDProjectCommand;
		/// <summary> Property for member MDXCube </summary>
		private String m_MDXCube;
		/// <summary> Property for member MDXDimension </summary>
		private String m_MDXDimension;
		/// <summary> Property for member MDXHierarchy </summary>
		private String m_MDXHierarchy;
		/// <summary> Property for member MDXProperty </summary>
		private String m_MDXProperty;
		/// <summary> Property for member MDXElementSource </summary>
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);
	  
		/// <summary>
		/// Class constructor
		/// </summary>
		internal ModelDimensionStepHistory(DataObjectBase Parent) : base (Parent)
		{}
		
		/// <summary>
		/// Refreshes the the object with data from an associated datarow
		/// </summary>	
		/// <param name="dr">with object data</param>
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDModelDimension and Ordinal are read without a DBNull check and are expected to
			// be present.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);
			// Convert.ToInt32 throws on DBNull and on values that do not fit in an int.
			m_Ordinal =  Convert.ToInt32(dr["Ordinal"]);
			// A null IDProjectCommand becomes Guid.Empty.
			if ( !(dr["IDProjectCommand"] is DBNull) )
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			else
				m_IDProjectCommand = Guid.Empty;
			if ( !(dr["MDXCube"] is DBNull) )
				m_MDXCube = (String) dr["MDXCube"];
			else
				m_MDXCube = null;
			if ( !(dr["MDXDimension"] is DBNull) )
				m_MDXDimension = (String) dr["MDXDimension"];
			else
				m_MDXDimension = null;
			if ( !(dr["MDXHierarchy"] is DBNull) )
				m_MDXHierarchy = (String) dr["MDXHierarchy"];
			else
				m_MDXHierarchy = null;
			if ( !(dr["MDXProperty"] is DBNull) )
				m_MDXProperty = (String) dr["MDXProperty"];
			else
				m_MDXProperty = null;
			// A null MDXElementSource sets the existing IntValue to null.
			if (!(dr["MDXElementSource"] is DBNull) )
				m_MDXElementSource.Value =  Convert.ToInt32(dr["MDXElementSource"]);
			else
				m_MDXElementSource.SetNull();
		}
        
		/// <summary>
		/// Returns ID
		/// </summary>
		public Guid ID
		{
			// Each getter loads the members on first access.
			get { if(!Loaded)GetMembers(); return m_ID; }
		}
		/// <summary>
		/// Returns IDModelDimension
		/// </summary>
		public Guid IDModelDimension
		{
			get { if(!Loaded)GetMembers(); return m_IDModelDimension; }
		}
		/// <summary>
		/// Returns Ordinal
		/// </summary>
		public int Ordinal
		{
			get { if(!Loaded)GetMembers(); return m_Ordinal; }
		}
		/// <summary>
		/// Returns IDProjectCommand
		/// </summary>
		public Guid IDProjectCommand
		{
			get { if(!Loaded)GetMembers(); return m_IDProjectCommand; }
		}
		/// <summary>
		/// Returns MDXCube
		/// </summary>
		public String MDXCube
		{
			get { if(!Loaded)GetMembers(); return m_MDXCube; }
		}
		/// <summary>
		/// Returns MDXDimension
		/// </summary>
		public String MDXDimension
		{
			get { if(!Loaded)GetMembers(); return m_MDXDimension; }
		}
		/// <summary>
		/// Returns MDXHierarchy
		/// </summary>
		public String MDXHierarchy
		{
			get { if(!Loaded)GetMembers(); return m_MDXHierarchy; }
		}
		/// <summary>
		/// Returns MDXProperty
		/// </summary>
		public String MDXProperty
		{
			get { if(!Loaded)GetMembers(); return m_MDXProperty; }
		}
		/// <summary>
		/// Returns MDXElementSource
		/// </summary>
		public IntValue MDXElementSource
		{
			get { if(!Loaded)GetMembers(); return m_MDXElementSource; }
		}
		 
	}//End of history class
}
