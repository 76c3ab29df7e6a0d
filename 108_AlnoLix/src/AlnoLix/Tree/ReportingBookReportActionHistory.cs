/*
 * Holds one history record with five values that RefreshMember copies out of a DataRow. No setters
 * exist. Each getter checks Loaded and calls GetMembers first when it is false, so the fields are
 * filled on first read rather than at construction.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
  /// <summary>
  ///  Represents a ReportingBookReportActionHistory object
  /// </summary>
  public class ReportingBookReportActionHistory : HistoryBase
  {
    // Data members
    private Guid m_ID;
    private Guid m_IDReportingBook;
    private Guid m_IDReportingReport;
    private string m_XMLAction;
    private Guid m_IDXMLActionDefinition;

    // Constructor
    internal ReportingBookReportActionHistory(DataObjectBase Parent)
      : base(Parent)
    {
    }

    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr["ID"]);
      m_IDReportingBook = DWConvertion.ToGuid(dr["IDReportingBook"]);
      m_IDReportingReport = DWConvertion.ToGuid(dr["IDReportingReport"]);
      // XMLAction and IDXMLActionDefinition are the only columns checked for DBNull; DBNull maps
      // to null and Guid.Empty respectively.
      if (!(dr["XMLAction"] is System.DBNull))
      {
        m_XMLAction = (string)dr["XMLAction"];
      }
      else
      {
        m_XMLAction = null;
      }
      if (!(dr["IDXMLActionDefinition"] is System.DBNull))
      {
        m_IDXMLActionDefinition = DWConvertion.ToGuid(dr["IDXMLActionDefinition"]);
      }
      else
      {
        m_IDXMLActionDefinition = Guid.Empty;
      }
    }

    /// <summary>
    /// Same pattern in every getter below: GetMembers runs only while Loaded is false, then the
    /// cached field is returned.
    /// </summary>
    public Guid ID {
      get {
        if (!Loaded)
        {
          GetMembers();
        }
        return m_ID;
      }
    }

    public Guid IDReportingBook {
      get {
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDReportingBook;
      }
    }

    public Guid IDReportingReport {
      get {
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDReportingReport;
      }
    }

    public string XMLAction {
      get {
        if (!Loaded)
        {
          GetMembers();
        }
        return m_XMLAction;
      }
    }

    public Guid IDXMLActionDefinition {
      get {
        if (!Loaded)
        {
          GetMembers();
        }
        return m_IDXMLActionDefinition;
      }
    }

  }
}
