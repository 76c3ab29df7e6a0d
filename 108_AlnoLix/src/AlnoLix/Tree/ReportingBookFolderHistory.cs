/*
 * Holds one history row for a reporting book folder as a read-only snapshot. RefreshMember copies
 * the columns of a DataRow into private fields, and every public property only reads those fields.
 * Each getter first calls GetMembers when Loaded is false, so the fields are filled on first read
 * rather than at construction. Columns that may be DBNull become Guid.Empty or null; the rest are
 * converted directly.
 */
using System;
using System.Data;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  public class ReportingBookFolderHistory : HistoryBase
  {

    private Guid m_ID;
    private Guid m_IDReportingParentBookFolder;
    private Guid m_IDReporting;
    private Guid m_IDProjectNameSharedString;
    private string m_Description;
    private double m_ChildOrder;
    private Guid m_IDReportingBookFolderType;
    private string m_Name;
    private Guid m_IDProjectDescSharedString;

    /// <summary>
    /// The parent is passed straight to HistoryBase and no field is set here, so values exist only
    /// after RefreshMember has run.
    /// </summary>
    internal ReportingBookFolderHistory(DataObjectBase Parent)
      : base(Parent)
    {
    }

    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr["ID"]);
      // IDReportingParentBookFolder, IDProjectNameSharedString, Description, Name and
      // IDProjectDescSharedString accept DBNull and map it to Guid.Empty or null. ID, IDReporting
      // and IDReportingBookFolderType are converted without that check.
      if (dr["IDReportingParentBookFolder"] is DBNull)
        m_IDReportingParentBookFolder = Guid.Empty;
      else
        m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr["IDReportingParentBookFolder"]);
      m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
      if (dr["IDProjectNameSharedString"] is DBNull)
        m_IDProjectNameSharedString = Guid.Empty;
      else
        m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
      if (dr["Description"] is DBNull)
        m_Description = null;
      else
        m_Description = (string)dr["Description"];
      m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
      m_IDReportingBookFolderType = DWConvertion.ToGuid(dr["IDReportingBookFolderType"]);
      if (dr["Name"] is DBNull)
        m_Name = null;
      else
        m_Name = (string)dr["Name"];
      if (dr["IDProjectDescSharedString"] is DBNull)
        m_IDProjectDescSharedString = Guid.Empty;
      else
        m_IDProjectDescSharedString = DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);
    }

    /// <summary>
    /// Like every getter below, this one loads the row through GetMembers only while Loaded is
    /// false, then returns the stored field.
    /// </summary>
    public Guid ID
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_ID;
      }
    }

    public Guid IDReportingParentBookFolder
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_IDReportingParentBookFolder;
      }
    }

    public Guid IDReporting
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_IDReporting;
      }
    }

    public Guid IDProjectNameSharedString
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_IDProjectNameSharedString;
      }
    }

    public string Description
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_Description;
      }
    }

    public double ChildOrder
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_ChildOrder;
      }
    }

    public Guid IDReportingBookFolderType
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_IDReportingBookFolderType;
      }
    }

    public string Name
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_Name;
      }
    }

    public Guid IDProjectDescSharedString
    {
      get
      {
        if (!this.Loaded)
          GetMembers();
        return this.m_IDProjectDescSharedString;
      }
    }


  }
}
