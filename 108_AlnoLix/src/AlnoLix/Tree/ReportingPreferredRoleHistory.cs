/*
 * Holds one historical version of a preferred role assignment that links a project or model, an
 * authorization object and a role. RefreshMember reads the four Guid columns, and each getter
 * calls GetMembers first while Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Factory;
using AlnoLix.Diagnostics;
using AlnoLix.DataPersistence;
using AlnoLix.License;
using AlnoLix.Model.References.BaseReferenceClasses;

namespace AlnoLix.Tree
{
    public partial class ReportingPreferredRoleHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDProjectOrModel;
        private System.Guid m_IDAuthorizationObject;
        private System.Guid m_IDRole;


#region Constructors
internal ReportingPreferredRoleHistory(DataObjectBase Parent)
 : base(Parent)
{
}


/// <summary>
/// All four columns go through DWConvertion.ToGuid without a DBNull check, so the row is expected
/// to have each of them filled.
/// </summary>
internal override void RefreshMember(System.Data.DataRow dr)
{    
                m_ID = DWConvertion.ToGuid(dr["ID"]);
                m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
                m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
                m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
}
#endregion
  
#region Properties
public System.Guid ID
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_ID;
	}
	
}

public System.Guid IDProjectOrModel
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDProjectOrModel;
	}
	
}

public System.Guid IDAuthorizationObject
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDAuthorizationObject;
	}
	
}

public System.Guid IDRole
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDRole;
	}
	
}

#endregion
  
    }
}
