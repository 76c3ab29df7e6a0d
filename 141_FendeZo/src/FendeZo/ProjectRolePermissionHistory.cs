/*
 * Holds an old, read-only copy of a role-permission link as three GUIDs taken from one data row.
 * RefreshMember copies the ID, IDRole and IDPermission columns into private fields. Each public
 * property first calls GetMembers when Loaded is false, then returns its field as a string. Any
 * exception on that path is rethrown wrapped in COMTreeException, the error type these COM-visible
 * properties raise.
 */
using System;
using System.Data;
namespace FendeZo

{
	/// <summary>ProjectRolePermissionHistory containing an old version of ProjectRolePermission </summary>
	[System.Runtime.InteropServices.Guid("a54edae5-d014-43fd-8f9e-ac42d6c35fe7")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	// This attribute is required for the .NET support in Visual FoxPro
	[System.ComponentModel.Description("ProjectRolePermissionHistory containing an old version of ProjectRolePermission ")] 
public class ProjectRolePermissionHistory: HistoryBase
	{
		#region Members
		
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDPermission;
		#endregion Members
		
		#region Constructors
		internal  ProjectRolePermissionHistory(Root root, DataObjectBase Parent): base(root, Parent)
		{
		}		// Constructor
		#endregion Constructors
		
		#region Internals
		/// <summary>fill the properties from Datarow</summary>
		internal override void RefreshMember(DataRow dr)
		{
			// Columns go through DWConvertion.ToGuid instead of a direct cast, so the fields stay
			// Guid values and become text only when a property is read.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
		}
		#endregion Internals
		
		#region Properties
		[System.ComponentModel.Description("ID of the object")] 
		[System.Runtime.InteropServices.DispId(100)]
		public string ID
		{
			get 
			{
				try
				{
					if (!Loaded) GetMembers();
					// Guid.ToString yields the hyphenated 8-4-4-4-12 hex form without braces, a
					// 36-character string.
					return m_ID.ToString();
					
				} catch (Exception ex) {throw new COMTreeException(ex);};
			}
		}
		[System.ComponentModel.Description("Referenced ID of the application or model role")] 
		[System.Runtime.InteropServices.DispId(110)]
		public string IDRole
		{
			get 
			{
				try
				{
					if (!Loaded) GetMembers();
					return m_IDRole.ToString();
					
				} catch (Exception ex) {throw new COMTreeException(ex);};
			}
		}
		[System.ComponentModel.Description("Referenced ID of the permission")] 
		[System.Runtime.InteropServices.DispId(120)]
		public string IDPermission
		{
			get 
			{
				try
				{
					if (!Loaded) GetMembers();
					return m_IDPermission.ToString();
					
				} catch (Exception ex) {throw new COMTreeException(ex);};
			}
		}
		#endregion Properties
		
	}//class
}//namespace
