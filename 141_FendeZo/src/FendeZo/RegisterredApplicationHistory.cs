/*
 * Holds an old, read-only copy of a registered application's ID, name, description and key, filled
 * from one data row by RefreshMember. Each property calls GetMembers first when Loaded is false,
 * then returns the stored field, and only ID is converted, from Guid to string. Errors on that
 * path are rethrown wrapped in COMTreeException.
 */
using System;
using System.Data;
namespace FendeZo

{
	/// <summary>RegisterredApplicationHistory containing an old version of RegisterredApplication </summary>
	[System.Runtime.InteropServices.Guid("09977894-92db-407b-93d3-ae6f066c3714")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	// This attribute is required for the .NET support in Visual FoxPro
	[System.ComponentModel.Description("RegisterredApplicationHistory containing an old version of RegisterredApplication ")] 
public class RegisterredApplicationHistory: HistoryBase
	{
		#region Members
		
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private string m_Key;
		#endregion Members
		
		#region Constructors
		internal  RegisterredApplicationHistory(Root root, DataObjectBase Parent): base(root, Parent)
		{
		}		// Constructor
		#endregion Constructors
		
		#region Internals
		/// <summary>fill the properties from Datarow</summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			// Name and Key are cast straight to string, so the row must carry text in those
			// columns. A DBNull there raises InvalidCastException, which stops the refresh before
			// the fields after it are set.
			m_Name = (string)dr["Name"];
			// Description is the only column checked for DBNull, and it becomes a null property
			// value instead of failing the cast.
			if (!(dr["Description"] is System.DBNull)) m_Description = (string)dr["Description"]; else m_Description=null;
			m_Key = (string)dr["Key"];
		}
		#endregion Internals
		
		#region Properties
		[System.Runtime.InteropServices.DispId(110)]
		[System.ComponentModel.Description("ID of the object")] 
		public string ID
		{
			get 
			{
				try
				{
					if (!Loaded) GetMembers();
					return m_ID.ToString();
					
				} catch (Exception ex) {throw new COMTreeException(ex);};
			}
		}
		[System.Runtime.InteropServices.DispId(120)]
		[System.ComponentModel.Description("Unique name of the application")] 
		public string Name
		{
			get 
			{
				try
				{
					if (!Loaded) GetMembers();
					return m_Name;
					
				} catch (Exception ex) {throw new COMTreeException(ex);};
			}
		}
		[System.Runtime.InteropServices.DispId(130)]
		[System.ComponentModel.Description("Description of the registerred application")] 
		public string Description
		{
			get 
			{
				try
				{
					if (!Loaded) GetMembers();
					// Returns null when the row that was read had no description.
					return m_Description;
					
				} catch (Exception ex) {throw new COMTreeException(ex);};
			}
		}
		[System.Runtime.InteropServices.DispId(140)]
		[System.ComponentModel.Description("Key to verify the correct application upto 100 chars")] 
		public string Key
		{
			get 
			{
				try
				{
					if (!Loaded) GetMembers();
					return m_Key;
					
				} catch (Exception ex) {throw new COMTreeException(ex);};
			}
		}
		#endregion Properties
		
	}//class
}//namespace
