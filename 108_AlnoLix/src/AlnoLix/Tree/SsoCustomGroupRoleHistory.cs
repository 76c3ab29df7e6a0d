/*
 * Holds one history row of a custom group role: the row ID and two related identifiers, read from
 * the ID, IDCombAuthObj and IDRole columns by RefreshMember. Each property getter calls GetMembers
 * first whenever Loaded is false, and then returns the stored field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Exposes the History of a single SsoManualGroupRole.
	/// </summary>
	/// <include file='..\include_server_api.xml' path='History/Doc[@for="HistoryBase"]/*' />
	public class SsoCustomGroupRoleHistory : HistoryBase
	{
	#region MemberVariables

	/// <include file='..\include_server_api.xml' path='History/Doc[@for="ID"]/*' />
	private System.Guid m_ID;
	/// <include file='..\include_server_api.xml' path='History/Doc[@for="IDSsoCombiAuthorizationObject"]/*' />
	private System.Guid m_IDCombAuthObj;
	/// <include file='..\include_server_api.xml' path='History/Doc[@for="IDSsoRole"]/*' />
	private System.Guid m_IDRole;
  #endregion

	#region Constructors

	internal SsoCustomGroupRoleHistory(DataObjectBase Parent) : base(Parent) 
	{
	}
	#endregion

	#region DB Handling
	internal override void RefreshMember(System.Data.DataRow dr)
	{
	  // Here DWConvertion.ToGuid receives the raw column object, not its string form.
	  m_ID = DWConvertion.ToGuid(dr["ID"]);
	  m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
	  m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
	}
	#endregion

	#region Class Properties

	/// <include file='..\include_server_api.xml' path='History/Doc[@for="ID"]/*' />
	public System.Guid ID
	{
	  get
	  {
		// Loaded is checked on every read, and the getters never set it themselves.
		if (!Loaded)
		{
		  GetMembers();
		}
		return m_ID;
	  }
	}
	/// <include file='..\include_server_api.xml' path='History/Doc[@for="IDSsoCombiAuthorizationObject"]/*' />
	public System.Guid IDCombAuthObj
	{
	  get
	  {
		if (!Loaded)
		{
		  GetMembers();
		}
		return m_IDCombAuthObj;
	  }
	}
	/// <include file='..\include_server_api.xml' path='History/Doc[@for="IDSsoRole"]/*' />
	public System.Guid IDRole
	{
	  get
	  {
		if (!Loaded)
		{
		  GetMembers();
		}
		return m_IDRole;
	  }
	}
  #endregion
  }
}
