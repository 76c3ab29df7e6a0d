/*
 * Holds the values gathered across the content package wizard pages: package identity strings,
 * output path, selected report, style and template tree nodes, media, database aliases and
 * variables. CollectAllTypesReports copies the selected tree items into a ContentPackage. Each
 * node's UserData is read as NodeData. A folder is added as a folder; otherwise the item type
 * chooses AddReport, AddStyle or AddTemplate.
 */
using System.Collections.Generic;
using QuateTo.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EvroLix.Forms.Reporting;
using EltaNor.Controls;
using ListControls = QuaneRaControls;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.ContentPackageWizard
{
  internal class WizardPagesData
  {
      public string Name { get; set; }
      public string UniqueName { get; set; }
      public string Version { get; set; }
      public string DependVersion { get; set; }
      public string Description { get; set; }
      public string OutputPath { get; set; }
      public string LocalVariables { get; set; }
      public ListControls.INodeCollection NodeReportsCollection { get; set; }
      public ListControls.INodeCollection NodeStylesCollection { get; set; }
      public ListControls.INodeCollection NodeTemplatesCollection { get; set; }
      public List<ISharedMedium> SharedMedia { get; set; }
      public List<IDatabaseAlias> DatabaseAliases { get; set; }
      public List<IVariable> GlobalVariables { get; set; }
      public bool AllDataCompleted { get; set; }

    /// <summary>
    /// Version, UniqueName, DependVersion, LocalVariables, NodeTemplatesCollection and
    /// DatabaseAliases are left null. All three node collections must be set before
    /// CollectAllTypesReports runs, because its foreach loops throw on a null collection.
    /// </summary>
    public WizardPagesData()
    {
      Name = string.Empty;
      Description = string.Empty;
      OutputPath = string.Empty;
      NodeReportsCollection = null;
      NodeStylesCollection = null;
      SharedMedia = null;
      GlobalVariables = null;
    }

    /// <summary>
    /// Only the top-level nodes of each collection are passed on; GetReports does not visit child
    /// nodes.
    /// </summary>
    public void CollectAllTypesReports(ContentPackage contentPackage)
    {
      foreach (ListControls.ITreeNode treeNode in NodeReportsCollection)
      {
        GetReports(treeNode, contentPackage);
      }

      foreach (ListControls.ITreeNode treeNode in NodeStylesCollection)
      {
        GetReports(treeNode, contentPackage);
      }

      foreach (ListControls.ITreeNode treeNode in NodeTemplatesCollection)
      {
        GetReports(treeNode, contentPackage);
      }
    }

    private void GetReports(ListControls.ITreeNode node, ContentPackage contentPackage)
    {
      if (node == null)
        return;

      if (contentPackage==null)
        return;

      // A null node, a null package, or UserData that is not a NodeData is skipped without error.
      ReportBrowserDocumentBase.NodeData nodeData = node.UserData as ReportBrowserDocumentBase.NodeData;
      if (nodeData == null)
      {
        return;
      }

      // A folder takes precedence over the item type, and ItemType values other than the three
      // below add nothing. The as casts give null when Report does not implement the style or
      // template interface.
      if (nodeData.Folder != null)
      {
        contentPackage.AddFolder(nodeData.Folder);
      }
      else
      {
        switch (nodeData.ItemType)
        {
          case ReportingStructureMode.Report:
            contentPackage.AddReport(nodeData.Report);
            break;
          
          case ReportingStructureMode.StyleReport:
             contentPackage.AddStyle(nodeData.Report as IReportStyle);
            break;
          
          case ReportingStructureMode.Template:
            contentPackage.AddTemplate(nodeData.Report as IReportTemplate);
            break;
        }
      }
    }
  }
}
