/*
 * Holds one historical row linking a role to a permission and exposes it as three read-only COM
 * properties. RefreshMember copies the ID, IDRole and IDPermission columns of a DataRow into Guid
 * fields. Each getter first calls GetMembers while Loaded is false, then returns its field as a
 * string, and wraps any failure in COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using FendeZo;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
    /// <summary>
    /// AleaRolePermissionHistory containing an old version of AleaRolePermission 
    /// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Description("AleaRolePermissionHistory containing an old version of AleaRolePermission ")]
	[Guid("5946dd35-cf7f-40f1-b0e9-126a7c5128b6")]
	public class AleaRolePermissionHistory : HistoryBase
	{
		/// <summary>
		/// These fields keep Guid.Empty until RefreshMember reads a row.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDPermission;


		#region construction/destruction/initialization

		/// <summary>
		/// Only hands root and parent to HistoryBase; no row is read here, so loading is deferred
		/// to the getters.
		/// </summary>
		internal AleaRolePermissionHistory(Root root,DataObjectBase Parent): base(root,Parent) {
		}
		
		#endregion

		//*************************************************
		// Get a member row
		//*************************************************
		internal override void RefreshMember(DataRow dr) {
			// Column names must match the history result set exactly, or the DataRow indexer
			// throws.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);

		}



		/// <summary>
		/// Guid.ToString gives the hyphenated 36-character form, so callers always get text and
		/// never a Guid.
		/// </summary>
		public string ID { 
			// The DispIds 100, 110 and 120 are the COM dispatch numbers; late-bound clients depend
			// on them staying fixed.
			[DispId(100)]
			[Description("ID of the object")]
			get{try{if (!Loaded) GetMembers();return m_ID.ToString();}catch(Exception ex){ throw new COMTreeException(ex); } }
		}
		public string IDRole { 
			[DispId(110)]
			[Description("Referenced ID of the application or model role")]
			get{try{if (!Loaded) GetMembers();return m_IDRole.ToString();}catch(Exception ex){ throw new COMTreeException(ex); } }
		}
		public string IDPermission { 
			[DispId(120)]
			[Description("Referenced ID of the permission")]
			get{try{if (!Loaded) GetMembers();return m_IDPermission.ToString();}catch(Exception ex){ throw new COMTreeException(ex); } }
		}






	}
}
