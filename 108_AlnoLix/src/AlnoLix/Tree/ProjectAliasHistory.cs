/*
 * Holds one history row of a project alias: three Guids and four strings, which RefreshMember
 * fills from a DataRow. Each getter calls GetMembers first while Loaded is false, so the row is
 * read on first access and then served from the fields.
 */
using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Represents a single <see cref="ProjectAliasHistory"/> instance. </summary>
  public class ProjectAliasHistory : HistoryBase
  {
    private Guid m_ID;
    private Guid m_IDProject;
    private Guid m_IDProjectDataSource;
    private string m_Name;
    private string m_Description;
    private string m_DatabaseName;
    private string m_OldName;
        
    internal ProjectAliasHistory(DataObjectBase Parent)
      : base(Parent)
    {
    }

    internal override void RefreshMember(DataRow dr)
    {
            // The Guid columns go to DWConvertion.ToGuid as raw values, whereas the tree objects'
            // RefreshMember passes them through ToString first.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            m_IDProjectDataSource = DWConvertion.ToGuid(dr["IDProjectDataSource"]);
            // Name is cast directly, so a DBNull name throws InvalidCastException. Description,
            // DatabaseName and OldName each turn DBNull into null.
            m_Name = (String) dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (String) dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["DatabaseName"] is DBNull))
            {
                m_DatabaseName = (String) dr["DatabaseName"];
            }
            else
            {
                m_DatabaseName = null;
            }
            if (!(dr["OldName"] is DBNull))
            {
                m_OldName = (String) dr["OldName"];
            }
            else
            {
                m_OldName = null;
            }
    }
        
    public System.Guid ID
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_ID;
      }
    }
    
    public System.Guid IDProject
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDProject;
      }
    }
    
    public System.Guid IDProjectDataSource
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDProjectDataSource;
      }
    }
    
    public System.String Name
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_Name;
      }
    }
    
    public System.String Description
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_Description;
      }
    }
    
    public System.String DatabaseName
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        return m_DatabaseName;
      }
    }
    
    public System.String OldName
    {
      get 
      { 
        if (!Loaded)
        {
          GetMembers();
        }
        // OldName is null when the row holds no old name, so test it for null, not for an empty
        // string.
        return m_OldName;
      }
    }
  }
}
