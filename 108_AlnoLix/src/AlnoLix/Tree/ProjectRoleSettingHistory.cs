/*
 * Holds one historical version of a project role setting row: its own ID, the role and setting
 * IDs, and the stored value. RefreshMember copies a DataRow into the fields, and each property
 * getter first calls GetMembers while Loaded is false.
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
    public partial class ProjectRoleSettingHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDSetting;
        private string m_Value;


#region Constructors
internal ProjectRoleSettingHistory(DataObjectBase Parent)
 : base(Parent)
{
}


/// <summary>
/// The ID columns are read through DWConvertion.ToGuid. A DBNull in Value becomes null, so a null
/// Value means the database held no value.
/// </summary>
internal override void RefreshMember(System.Data.DataRow dr)
{    
                m_ID = DWConvertion.ToGuid(dr["ID"]);
                m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
                m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
                if(!(dr["Value"] is System.DBNull))
                    m_Value = (string )dr["Value"];
                else
                    m_Value = null;
}
#endregion
  
#region Properties
/// <summary>
/// Each property in this region follows the same pattern: if Loaded is false, GetMembers is called
/// before the field is returned.
/// </summary>
public System.Guid ID
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_ID;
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

public System.Guid IDSetting
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDSetting;
	}
	
}

public string Value
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_Value;
	}
	
}

#endregion
  
    }
}
