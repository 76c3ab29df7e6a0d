/* DO NOT MODIFY THIS CODE!
 * Changes to this file may cause incorrect behavior and will be lost if the code is regenerated.
 */
using System;
using AlnoLix.Tools;
using System.Data;



using AlnoLix.Localization;
using AlnoLix.ServerAPI.Database;



namespace AlnoLix.Tree
{
/// <summary>
/// History entry with four Guid fields. RefreshMember fills them from a DataRow, and each getter
/// calls GetMembers first while Loaded is false.
/// </summary>
public class ReportingBookFolderUserPermissionHistory : AlnoLix.Tree.HistoryBase
{
	internal ReportingBookFolderUserPermissionHistory(DataObjectBase Parent) : base(Parent)
	{}

	private System.Guid m_ID;
	private System.Guid m_IDFolderReport;
	private System.Guid m_IDAuthorizationObject;
	private System.Guid m_IDPermission;

	/// <summary>
	/// Hands the raw cell object, not its string, to DWConvertion.ToGuid, so DBNull handling is
	/// left to that converter.
	/// </summary>
	internal override void RefreshMember( DataRow dr)
	{
		this.m_ID = DWConvertion.ToGuid(dr["ID"]);
		this.m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
		this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
		this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
	}

	public System.Guid ID
	{
		get
		{
			// All four getters share this check. GetMembers runs only while Loaded is false, so
			// later reads return the stored field directly.
			if (!Loaded)
				GetMembers();
			return m_ID;
		}
	}
	public System.Guid IDFolderReport
	{
		get
		{
			if (!Loaded)
				GetMembers();
			return m_IDFolderReport;
		}
	}
	public System.Guid IDAuthorizationObject
	{
		get
		{
			if (!Loaded)
				GetMembers();
			return m_IDAuthorizationObject;
		}
	}
	public System.Guid IDPermission
	{
		get
		{
			if (!Loaded)
				GetMembers();
			return m_IDPermission;
		}
	}
}
}
