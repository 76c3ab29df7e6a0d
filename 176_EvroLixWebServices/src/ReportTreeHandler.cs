/*
 * Builds SimpleReport trees from a LodReportTree cache, asking the cache to load nodes on demand.
 * LoadRoot returns the top-level nodes with their direct children, or the whole tree when
 * recursive; Load and LoadChildren return one node found by guid together with its direct
 * children. SetupNode copies each node's fields and maps its type by enum name. The same cache
 * serves every call, so what earlier calls loaded is reused.
 */
using System;
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace EvroLix.WebServices
{
  internal class ReportTreeHandler
  {
    #region Constants

    public const string LANGUAGE_ATTRIBUTE = "Language";

    #endregion

    #region Member variables

    private LodReportTree _cache;

    #endregion

    public ReportTreeHandler(LodReportTree cache)
    {
      Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredCtor);
      _cache = cache;
    }

    public string GetCulture()
    {
      Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredGetCulture);

      // Reads the report language of the session's current connector; a culture such as de-DE
      // gives "de-DE", and no language gives the empty string.
      System.Globalization.CultureInfo ci = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;

      return (ci != null ? ci.IetfLanguageTag : string.Empty);
    }

    public List<SimpleReport> LoadRoot(bool recursive)
    {
      Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredLoadRoot);
      List<SimpleReport> lsRoot = new List<SimpleReport>();

      // Recursive calls always reload every level; non-recursive calls load two levels only when
      // the cache has no root yet.
      if (recursive)
      {
        // load the complete tree
        _cache.Load(-1); // all levels
      }
      else if (!_cache.HasRoot)
      {
        _cache.Load(2); // two levels
      }

      SimpleReport report;
      foreach (LodReportTree.Node nodeFolder in _cache.Root.Children)
      {
        report = SetupNode(nodeFolder);

        if (!recursive)
        {
          // Asks the cache to load each top-level folder before its children are copied.
          _cache.Load(nodeFolder, false);
        }

        // In recursive mode the whole subtree is copied; otherwise only the direct children are
        // copied, so deeper nodes stay unloaded until they are asked for.
        LoadSubNodes(report.Children, nodeFolder.Children, recursive);

        // add to list
        lsRoot.Add(report);
      }

      return (lsRoot);
    }

    public SimpleReport Load(string guid)
    {
      Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredLoad);
      LodReportTree.Node nodeFolder = _cache.Load(guid);

      if (nodeFolder != null)
      {
        SimpleReport report = SetupNode(nodeFolder);

        // Only folders get their children loaded and copied; a report node comes back without
        // children.
        if (nodeFolder.Type == LodReportTree.Node.NodeType.Folder)
        {
          _cache.Load(nodeFolder, false);

          LoadSubNodes(report.Children, nodeFolder.Children, false);
        }
        return (report);
      }
      else
      {
        // Null when the cache finds no node for the guid.
        return (null);
      }
    }

    private SimpleReport SetupNode(LodReportTree.Node data)
    {
      Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredSetupNode);
      // Enum.Parse matches by name, so both NodeType enums must share member names; an unmatched
      // name throws ArgumentException.
      return (new SimpleReport()
      {
        Description = data.Description,
        Id = data.ID,
        Text = data.Text,
        Texts = data.Texts,
        Type = (SimpleReport.NodeType)Enum.Parse(typeof(SimpleReport.NodeType), data.Type.ToString()),
        UniqueName = data.UniqueName
      });
    }

    private void LoadSubNodes(List<SimpleReport> subNodes, List<LodReportTree.Node> children, int level, int loadLevel)
    {
      Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredLoadSubNodes);

      SimpleReport report;

      foreach (LodReportTree.Node node in children)
      {
        if (level <= loadLevel && node.Type == LodReportTree.Node.NodeType.Folder)
        {
          if (node.Children == null || node.Children.Count == 0)
          {
            _cache.Load(node, false);
          }
        }

        report = SetupNode(node);
        subNodes.Add(report);

        // recurse
        if (node.Children != null && node.Children.Count > 0)
        {
          LoadSubNodes(report.Children, node.Children, level + 1, loadLevel);
        }
      }
    }

    /// <summary>
    /// Copies one level of children, or the whole subtree when recursive, without asking the cache
    /// to load anything.
    /// </summary>
    private void LoadSubNodes(List<SimpleReport> subNodes, List<LodReportTree.Node> children, bool recursive)
    {
      Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredLoadSubNodes);

      SimpleReport report;

      foreach (LodReportTree.Node node in children)
      {
        report = SetupNode(node);
        subNodes.Add(report);

        // recurse
        if (recursive && node.Children != null && node.Children.Count > 0)
        {
          LoadSubNodes(report.Children, node.Children, true);
        }
      }
    }

    public SimpleReport LoadChildren(string guid)
    {
      // Any exception here, including from the cache or Enum.Parse, is swallowed and gives null,
      // the same as a missing guid.
      try
      {
        Log.WriteInfo(LogIDs.ReportTreeHandlerEnteredLoadChildren);
        LodReportTree.Node nodeFolder = _cache.FindOrLoadFolder(guid);

        if (nodeFolder != null)
        {
          _cache.Load(nodeFolder, false);

          SimpleReport report = SetupNode(nodeFolder);

          LoadSubNodes(report.Children, nodeFolder.Children, false);

          return (report);
        }
      }
      catch (Exception) { }

      return (null);
    }
  }
}
