/*
 * Holds one earlier version of a user-role link as three Guids copied from a data row by
 * RefreshMember. Each getter first calls GetMembers when Loaded is false, returns the Guid as a
 * string, and wraps failures in COMTreeException.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.ComponentModel;


namespace FendeZo
{
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("b9341149-1ca5-4f88-b05e-07b5913c5636"), ComVisible(true)]
	[Description("SsoManualUserRoleHistory containing an old version of SsoManualUserRole ")]
	public class SsoManualUserRoleHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDCombAuthObj;
		private Guid m_IDRole;

		// Constructors
		internal SsoManualUserRoleHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}

		// Methods 
		internal override void RefreshMember(DataRow dr)
		{
			// None of the three columns has a DBNull branch here; every value goes straight
			// through DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
		}


		
		public string ID
		{
			[DispId(100), Description("ID of the object")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					// The Guid's default string form is returned: 32 lowercase hex digits split by
					// hyphens.
					return m_ID.ToString();
				}
				catch (Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
		
		public string IDCombAuthObj
		{
			[DispId(110), Description("Referenced ID of the authentication objects")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					return m_IDCombAuthObj.ToString();
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		public string IDRole
		{
			[DispId(120), Description("Referenced ID of the role")]
			get
			{
				try
				{
					if (Loaded == false) GetMembers();
					return m_IDRole.ToString();
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
	}
}
