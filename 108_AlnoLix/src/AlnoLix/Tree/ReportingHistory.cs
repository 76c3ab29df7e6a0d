/*
 * Represents one historical version of a reporting definition: project, name, description, setting
 * XML, XML definition, type Guid and upgrade version. RefreshMember fills the fields from a
 * DataRow, and each getter calls GetMembers first while Loaded is false. The Properties accessor
 * returns the property history that matches this same stamp version.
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
    public partial class ReportingHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDProject;
        private string m_Name;
        private string m_Description;
        private string m_SettingXML;
        private System.Guid m_IDXMLDefinition;
        private System.Guid m_Type;
        private int m_UpgradeVersion;


#region Constructors
internal ReportingHistory(DataObjectBase Parent)
 : base(Parent)
{
}
 
/// <summary>
/// Creates a new PropertiesHistory on every read and initializes it with the parent and this
/// record's StampVersion. Callers who need it repeatedly should keep the returned instance.
/// </summary>
public PropertiesHistory Properties
{
    get { 
            PropertiesHistory newhist = new PropertiesHistory(this.Root());
            newhist.Init(this.Parent(), this.StampVersion); 
            return newhist;
        }
}


/// <summary>
/// Name, ID, IDProject, Type and UpgradeVersion are read without a DBNull check, so those columns
/// are expected to have values. Description and SettingXML become null on DBNull.
/// </summary>
internal override void RefreshMember(System.Data.DataRow dr)
{    
                m_ID = DWConvertion.ToGuid(dr["ID"]);
                m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
                m_Name = (string )dr["Name"];
                if(!(dr["Description"] is System.DBNull))
                    m_Description = (string )dr["Description"];
                else
                    m_Description = null;
                    
                if(!(dr["SettingXML"] is System.DBNull))
                    m_SettingXML = (string )dr["SettingXML"];
                else
                    m_SettingXML = null;
                    
                // A missing XML definition is stored as Guid.Empty instead of null.
                if(!(dr["IDXMLDefinition"] is System.DBNull))
                    m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
                else
                    m_IDXMLDefinition = System.Guid.Empty;
                    
                m_Type = DWConvertion.ToGuid(dr["Type"]);
                // Convert.ToInt32 accepts any numeric column type, for example a stored 3 of type
                // long becomes int 3.
                m_UpgradeVersion = System.Convert.ToInt32(dr["UpgradeVersion"]);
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

public System.Guid IDProject
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDProject;
	}
	
}

public string Name
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_Name;
	}
	
}

public string Description
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_Description;
	}
	
}

public string SettingXML
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_SettingXML;
	}
	
}

public System.Guid IDXMLDefinition
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDXMLDefinition;
	}
	
}

public System.Guid Type
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_Type;
	}
	
}

public int UpgradeVersion
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_UpgradeVersion;
	}
	
}

#endregion
  
    }
}
