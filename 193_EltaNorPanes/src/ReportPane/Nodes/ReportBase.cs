namespace EltaNor.Panes.ReportPane.Nodes
{
  using System;
  using System.Collections.Generic;
  using QuaneRaControls;
  using EltaNor.Common;
  using EltaNor.ObjectModel;

  /// <summary>
  /// A report node of the report catalog (a leaf under its folder). CreateReport gives the node
  /// class for the report's type.
  /// </summary>
  class ReportBase : ReportPaneObject<IReport>
  {
    protected ReportBase(IReport report)
      : base(report)
    {
      SubscribeEvents();
    }

    /// <summary>
    /// Excel reports get their own node; every other kind the plain report node.
    /// </summary>
    public static ReportBase CreateReport(IReport report)
    {
      if (report.Type == ReportType.ExcelReport)
        return new ExcelReport(report);
      return new ReportBase(report);
    }

    protected override Enum PaneObjectType
    {
      get
      {
        switch (inner.Type)
        {
          case ReportType.ExcelReport: return ReportPaneObjectType.ExcelReport;
          case ReportType.ExcelAdhocReport: return ReportPaneObjectType.ExcelAdHocReport;
          case ReportType.DataLinkAdHocReport: return ReportPaneObjectType.DataLinkAdHocReport;
          case ReportType.BISAdHocReport: return ReportPaneObjectType.BISAdHocReport;
          case ReportType.AleaViewReport: return ReportPaneObjectType.AleaViewReport;
          default: return ReportPaneObjectType.Report;
        }
      }
    }

    protected override string GetNodeText()
    {
      try
      {
        return inner.LocalizedName;
      }
      catch (NullReferenceException)
      {
        return string.Empty;
      }
    }

    protected override string GetNodeTooltip()
    {
      if (inner.IsDeleted)
        return string.Empty;
      return inner.Description;
    }

    protected override Images GetNodeIcon(IconType icon)
    {
      return Images.Report;
    }

    protected override bool CanHaveChildren()
    {
      return false;
    }

    protected override IEnumerator<ITreeItemData> GetChildren()
    {
      yield break;
    }

    /// <summary>
    /// Reports sort after folders and among themselves by text, as folders do.
    /// </summary>
    protected override int Compare(PaneObject<ReportPaneDocument, ReportPaneCommands> other)
    {
      if (other is Folder)
        return 1;
      if (other is ReportBase)
        return string.Compare(GetNodeText(), ((ReportBase)other).GetNodeText(), false, System.Threading.Thread.CurrentThread.CurrentUICulture);
      return 0;
    }

    public void SubscribeEvents()
    {
      inner.Updated += OnReportUpdated;
    }

    public void UnsubscribeEvents()
    {
      inner.Updated -= OnReportUpdated;
    }

    private void OnReportUpdated(object sender, EventArgs e)
    {
      if (treeNode != null)
        treeNode.Refresh();
      else
        UnsubscribeEvents();
    }
  }

  /// <summary>
  /// The node of an Excel report.
  /// </summary>
  class ExcelReport : ReportBase
  {
    public ExcelReport(IReport report)
      : base(report)
    {
    }

    protected override Images GetNodeIcon(IconType icon)
    {
      return Images.ExcelReport;
    }
  }
}
