/*
 * Represents one historical version of a project's shared media record. It holds the name,
 * description, media type, the raw media bytes, the file name and the linked project content with
 * its state. RefreshMember maps a DataRow into these fields, using null or Guid.Empty where
 * optional columns hold DBNull. Every property calls GetMembers first while Loaded is false.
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
    public partial class ProjectSharedMediaHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDProject;
        private string m_Name;
        private string m_Description;
        private System.Guid m_IDProjectMediaType;
        private System.Byte[] m_MediaStream;
        private string m_Filename;
        private System.Guid m_IDProjectContent;
        private int m_ProjectContentState;


#region Constructors
internal ProjectSharedMediaHistory(DataObjectBase Parent)
 : base(Parent)
{
}


/// <summary>
/// Name, ID, IDProject, IDProjectMediaType and ProjectContentState are read without a DBNull check,
/// so the row is expected to have values in those columns. Description, MediaStream, Filename and
/// IDProjectContent accept DBNull.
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
                    
                m_IDProjectMediaType = DWConvertion.ToGuid(dr["IDProjectMediaType"]);
                if(!(dr["MediaStream"] is System.DBNull))
                    m_MediaStream = (System.Byte[] )dr["MediaStream"];
                else
                    m_MediaStream = null;
                    
                if(!(dr["Filename"] is System.DBNull))
                    m_Filename = (string )dr["Filename"];
                else
                    m_Filename = null;
                    
                // A DBNull project content reference is stored as Guid.Empty, so callers test for
                // Guid.Empty rather than null.
                if(!(dr["IDProjectContent"] is System.DBNull))
                    m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
                else
                    m_IDProjectContent = System.Guid.Empty;
                    
                // Convert.ToInt32 accepts any numeric column type, for example a stored 2 of type
                // short or long becomes int 2.
                m_ProjectContentState = System.Convert.ToInt32(dr["ProjectContentState"]);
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

public System.Guid IDProjectMediaType
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDProjectMediaType;
	}
	
}

/// <summary>
/// Returns the stored array itself rather than a copy, so changes made by the caller show up in
/// this history object.
/// </summary>
public System.Byte[] MediaStream
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_MediaStream;
	}
	
}

public string Filename
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_Filename;
	}
	
}

public System.Guid IDProjectContent
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_IDProjectContent;
	}
	
}

public int ProjectContentState
{
	get
	{
		if (!Loaded)
			GetMembers();
		return this.m_ProjectContentState;
	}
	
}

#endregion
  
    }
}
