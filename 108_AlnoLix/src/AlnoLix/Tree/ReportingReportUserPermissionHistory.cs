/*
 * Holds one earlier version of a report-user-permission row as four Guids. RefreshMember copies
 * each column straight into DWConvertion.ToGuid. Every getter first calls GetMembers when Loaded
 * is false, so values are read on first use.
 */
namespace AlnoLix.Tree
{
 using AlnoLix.Tools;

 using System;
 using System.Data;

 using AlnoLix.ServerAPI.Tree;

 [Serializable]
 public class ReportingReportUserPermissionHistory : HistoryBase
 {
  #region PROPERTIES
  private Guid m_ID;
  private Guid m_IDFolderReport;
  private Guid m_IDAuthorizationObject;
  private Guid m_IDPermission;
  #endregion

  #region METHODS
  internal ReportingReportUserPermissionHistory(DataObjectBase Parent) : base(Parent) { }

  internal override void RefreshMember(DataRow dr)
  {
   m_ID = DWConvertion.ToGuid(dr["ID"]);
   m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
   m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
   m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
  }
  #endregion

  public Guid ID { 
   get {

    // This lazy check repeats in each getter, so whichever property is read first triggers the
    // load.
    if (!Loaded)
     GetMembers();

    return m_ID;
   } 
  }

  public Guid IDFolderReport { 
   get {

    if (!Loaded)
     GetMembers();

    return m_IDFolderReport;
   } 
  }

  public Guid IDAuthorizationObject { 
   get {

    if (!Loaded)
     GetMembers();

    return m_IDAuthorizationObject;
   } 
  }

  public Guid IDPermission { 
   get {

    if (!Loaded)
     GetMembers();

    return m_IDPermission;
   } 
  }
 }
}
