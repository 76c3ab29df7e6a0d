/*
 * Holds one stored history entry of a setting value for a reporting role on a report folder, with
 * its four identifiers and its value read from a DataRow by RefreshMember. The getters return
 * these fields after calling GetMembers whenever Loaded is false.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.SqlClient;
using DConvertion = AlnoLix.Tools.DWConvertion;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Replication;
using AlnoLix.Resource;
using AlnoLix.ServerConnect;
#endregion

namespace AlnoLix.Tree
{
 public class ReportingFolderRoleSettingHistory:HistoryBase
 {
  #region Declarations
  #region Variables
  Guid m_ID;
  Guid m_IDFolderReport;
  Guid m_IDReportingRole;
  Guid m_IDSetting;
  string m_Value;
  #endregion
  #endregion

  #region Constructors
  internal ReportingFolderRoleSettingHistory(DataObjectBase Parent) : base(Parent)
  {

  }
  #endregion

  #region Methods
  internal override void RefreshMember(DataRow dr)
  {
   // The four ID columns are converted without DBNull checks; only Value is checked.
   m_ID=DConvertion.ToGuid(dr["ID"]);
   m_IDFolderReport=DConvertion.ToGuid(dr["IDFolderReport"]);
   m_IDReportingRole=DConvertion.ToGuid(dr["IDReportingRole"]);
   m_IDSetting=DConvertion.ToGuid(dr["IDSetting"]);
   // A DBNull Value is kept as null; any other value is cast to string.
   if(!(dr["Value"] is System.DBNull)) 
    m_Value=(string) dr["Value"];   
   else
    m_Value=null;   
  }

  #endregion

  #region Properties
  public Guid ID
  {
   get 
   { 
    // Lazy load guard shared by all getters: until Loaded is set, each read calls GetMembers.
    if(!Loaded)
    {
     GetMembers();
    }
    return m_ID;
   }
  }
  public Guid IDFolderReport
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_IDFolderReport;
   }
  }
  public Guid IDReportingRole
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_IDReportingRole;
   }
  }
  public Guid IDSetting
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_IDSetting;
   }
  }
  public string Value
  {
   get 
   { 
    if(!Loaded)
    {
     GetMembers();
    }
    return m_Value;
   }
  }
  #endregion 
 }
}
