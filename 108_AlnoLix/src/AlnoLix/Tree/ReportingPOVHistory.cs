/*
 * Holds one historical version of a reporting POV entry: name, description, shared string
 * reference, containing folder and sort position. RefreshMember copies the DataRow values, and
 * each getter calls GetMembers first while Loaded is false.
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
    public partial class ReportingPOVHistory : HistoryBase
    {
        private System.Guid m_ID;
        private string m_Name;
        private string m_Description;
        private System.Guid m_IDProjectSharedString;
        private System.Guid m_IDReportingFolder;
        private double m_ChildOrder;


#region Constructors
internal ReportingPOVHistory(DataObjectBase Parent)
 : base(Parent)
{
}


/// <summary>
/// Name and Description accept DBNull and become null. The Guid columns and ChildOrder are read
/// directly and need values.
/// </summary>
internal override void RefreshMember(System.Data.DataRow dr)
{    
                m_ID = DWConvertion.ToGuid(dr["ID"]);
                if(!(dr["Name"] is System.DBNull))
                    m_Name = (string )dr["Name"];
                else
                    m_Name = null;
                    
                if(!(dr["Description"] is System.DBNull))
                    m_Description = (string )dr["Description"];
                else
                    m_Description = null;
                    
                m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
                m_IDReportingFolder = DWConvertion.ToGuid(dr["IDReportingFolder"]);
                m_ChildOrder = System.Convert.ToDouble(dr["ChildOrder"]);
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

public System.Guid IDProjectSharedString
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDProjectSharedString;
	}
	
}

public System.Guid IDReportingFolder
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDReportingFolder;
	}
	
}

/// <summary>
/// The ordering value is a double, so an entry can sit between two others, for example 1.5 between
/// 1 and 2.
/// </summary>
public double ChildOrder
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_ChildOrder;
	}
	
}

#endregion
  
    }
}
