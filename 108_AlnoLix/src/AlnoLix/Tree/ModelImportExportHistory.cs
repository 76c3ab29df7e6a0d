using System;
using System.Data;
using ZalneZa.Common;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Security;

	namespace AlnoLix.Tree
	{
	/// <summary>History wrapper for ModelImportExport</summary>
	public class ModelImportExportHistory : HistoryBase
	{
		//Properties
		/// <summary> Property for member ID </summary>
		private Guid m_ID;
		/// <summary> Property for member IDModelTable </summary>
		private Guid m_IDModelTable;
		/// <summary> Property for member Name </summary>
		private String m_Name;
		/// <summary> Property for member Description </summary>
		private String m_Description;
	  
		/// <summary>
		/// Class constructor
		/// </summary>
		internal ModelImportExportHistory(DataObjectBase Parent) : base (Parent)
		{}
		
		/// <summary>
		/// Refreshes the the object with data from an associated datarow
		/// </summary>	
		/// <param name="dr">with object data</param>
		internal override void RefreshMember(DataRow dr)
		{
			// Unlike the data object, ID and IDModelTable are converted from the raw value, not
			// from its string form; both are expected to be non-null.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelTable = DWConvertion.ToGuid(dr["IDModelTable"]);
			// A direct cast, so a DBNull Name throws.
			m_Name = (String) dr["Name"];
			if ( !(dr["Description"] is DBNull) )
				m_Description = (String) dr["Description"];
			else
				m_Description = null;
		}
        
		/// <summary>
		/// Returns ID
		/// </summary>
		public Guid ID
		{
			// Each getter loads the members on first access; later reads use the stored values.
			get { if(!Loaded)GetMembers(); return m_ID; }
		}
		/// <summary>
		/// Returns IDModelTable
		/// </summary>
		public Guid IDModelTable
		{
			get { if(!Loaded)GetMembers(); return m_IDModelTable; }
		}
		/// <summary>
		/// Returns Name
		/// </summary>
		public String Name
		{
			get { if(!Loaded)GetMembers(); return m_Name; }
		}
		/// <summary>
		/// Returns Description
		/// </summary>
		public String Description
		{
			get { if(!Loaded)GetMembers(); return m_Description; }
		}
		 
	}//End of history class
}
