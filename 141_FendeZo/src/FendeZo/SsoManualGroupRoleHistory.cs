/*
 * Holds one historical row linking an authentication object to a role as three read-only COM
 * properties. RefreshMember copies the ID, IDCombAuthObj and IDRole columns of a DataRow into Guid
 * fields. Each getter calls GetMembers while Loaded is false, then returns the field as a string,
 * and wraps errors in COMTreeException.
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
    /// SsoManualGroupRoleHistory containing an old version of SsoManualGroupRole 
    /// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Description("SsoManualGroupRoleHistory containing an old version of SsoManualGroupRole ")]
	[Guid("9c9b2e3e-c673-4b09-8332-3463ef52739d")]
	public class SsoManualGroupRoleHistory : HistoryBase
	{
		/// <summary>
		/// These fields stay Guid.Empty until a row has been read.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDCombAuthObj;
		private System.Guid m_IDRole;


		#region construction/destruction/initialization

		/// <summary>
		/// The constructor only passes root and parent to HistoryBase; loading happens later, on
		/// the first property read.
		/// </summary>
		internal SsoManualGroupRoleHistory(Root root,DataObjectBase Parent): base(root,Parent) {
		}
		
		#endregion

		//*************************************************
		// Get a member row
		//*************************************************
		internal override void RefreshMember(DataRow dr) {
			// Each column name must be present in the row, or the DataRow indexer throws.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);

		}



		/// <summary>
		/// Returns the hyphenated 36-character Guid text rather than the Guid itself.
		/// </summary>
		public string ID { 
			// DispIds 100, 110 and 120 are fixed COM dispatch numbers that late-bound clients rely
			// on.
			[DispId(100)]
			[Description("ID of the object")]
			get{try{if (!Loaded) GetMembers();return m_ID.ToString();}catch(Exception ex){ throw new COMTreeException(ex); } }
		}
		public string IDCombAuthObj { 
			[DispId(110)]
			[Description("Referenced ID of the authentication objects")]
			get{try{if (!Loaded) GetMembers();return m_IDCombAuthObj.ToString();}catch(Exception ex){ throw new COMTreeException(ex); } }
		}
		public string IDRole { 
			[DispId(120)]
			[Description("Referenced ID of the role")]
			get{try{if (!Loaded) GetMembers();return m_IDRole.ToString();}catch(Exception ex){ throw new COMTreeException(ex); } }
		}






	}
}
