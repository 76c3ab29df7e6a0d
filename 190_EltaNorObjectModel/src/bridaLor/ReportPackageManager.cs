/*
 * Builds and reads report and folder export packages on top of PackageManager. For export, the
 * first AddForExport call sets Content, then folders are walked recursively and each object is
 * added through the base. The overrides supply the package-specific steps to the base: manifest
 * descriptors, the content check, version gating, and a consistency pass that warns about links or
 * snapshots copied without their targets. The overrides also update report dependencies in
 * dependency order and convert old custom-version 1 layouts into the version 2 shape. That
 * conversion rewrites PackageInfo, moves manifest IDs into attributes and merges the per-report
 * dependency sections.
 */
#region

using System;
using System.Linq;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.Resources;

#endregion

namespace EltaNor.ObjectModel.bridaLor
{
  #region Usings

  #endregion

  internal class ReportPackageManager : PackageManager
  {
    #region Constructors

    /// <summary>
    /// Creates a manager for the given project and sets PackageVersion to 4 after the base
    /// constructor runs.
    /// </summary>
    public ReportPackageManager(IProject project)
      : base(project)
    {
      PackageVersion = 4;
    }

    /// <summary>
    /// Creates a manager over package xml; the callback and the import options go to the base, and
    /// PackageVersion is again set to 4.
    /// </summary>
    public ReportPackageManager(IProject project, String xml, IImportCallback callback, ReportingImportOptions option)
      : base(project, xml, callback, option)
    {
      PackageVersion = 4;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds the folder, then its subfolders in position order, then its reports in dependency
    /// order. A non-null predicate filters each child, so a rejected subfolder skips its whole
    /// subtree. Content becomes Folder only if it is still Unknown, so the first call decides the
    /// package kind.
    /// </summary>
    public void AddForExport(IFolder folder, Predicate<ILocalizableRepositoryObject> exportObject)
    {
      if (this.Content == ContentType.Unknown)
        this.Content = ContentType.Folder;
      this.AddForExportInternal(folder);

      foreach (var fold in folder.Folders.SortedByPosition)
        if (exportObject == null || exportObject.Invoke(fold))
          AddForExport(fold, exportObject);

      // The cast to the concrete Folder reaches ReportsByDependency. Reports pass through the same
      // predicate but are added without recursion.
      foreach (var rep in (folder as Folder).ReportsByDependency)
        if (exportObject == null || exportObject.Invoke(rep))
          AddForExport(rep);
    }

    /// <summary>
    /// Content becomes Report only if it is still Unknown. A report added after a folder leaves
    /// Content as Folder.
    /// </summary>
    public void AddForExport(IReportBase report)
    {
      if (this.Content == ContentType.Unknown)
        this.Content = ContentType.Report;
      this.AddForExportInternal(report);
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Report entries also record whether the report has user variables. Folder entries hold only
    /// ID, unique name and type, and any other object yields null.
    /// </summary>
    protected override ManifestObjectDescriptor CreateManifestDescriptor(IRepositoryObject ro)
    {
      if (ro is IReportBase)
      {
        var report = ro as IReportBase;
        return new ReportManifestDescriptor(report.ID, report.UniqueName, report.Type, (report as ReportBase).HasUserVariables);
      }

      if (ro is IFolder)
      {
        var folder = ro as IFolder;
        return new FolderManifestDescriptor(folder.ID, folder.UniqueName, folder.Type);
      }

      return null;
    }

    /// <summary>
    /// Maps a manifest node name, compared case-sensitively, to an empty descriptor with Guid.Empty
    /// and an Unknown type. An unmatched name yields null.
    /// </summary>
    protected override ManifestObjectDescriptor CreateManifestDescriptor(String nodeName)
    {
      if (String.Compare(nodeName, FolderManifestDescriptor.ManifestIdentifier) == 0)
        return new FolderManifestDescriptor(Guid.Empty, null, FolderType.Unknown);
      if (String.Compare(nodeName, ReportManifestDescriptor.ManifestIdentifier) == 0)
        return new ReportManifestDescriptor(Guid.Empty, null, ReportType.Unknown, false);
      return null;
    }

    protected override bool IsValidContent()
    {
      return Content == ContentType.Folder || Content == ContentType.Report;
    }

    /// <summary>
    /// Every link or snapshot whose target is not in the package gets its own warning before false
    /// is returned; the loop does not stop at the first offender.
    /// </summary>
    protected override bool CheckPackageConsistency()
    {
      var res = base.CheckPackageConsistency();

      foreach (var item in Objects.OfType<IReportBase>())
      {
        if (item.Type == ReportType.Link)
        {
          if (!Objects.Contains((item as IReportLink).Link))
          {
            Project.Parent.Parent.Parent.MessageStack.Add(MessageLevel.Warning, Strings.Warning_CopyLinkAlone, item.LocalizedName);
            res = false;
          }
        }
        else if (item.Type == ReportType.Snapshot && !Objects.Contains((item as IReportSnapshot).Link))
        {
          Project.Parent.Parent.Parent.MessageStack.Add(MessageLevel.Warning, Strings.Warning_CopySnapshotAlone, item.LocalizedName);
          res = false;
        }
      }

      return res;
    }

    protected override bool ImportDependencies()
    {
      if (!base.ImportDependencies())
        return false;

      // Reports are updated sorted by ReportDependencyComparer, and the first failed update aborts
      // the import.
      foreach (ReportBase item in Objects.Where(ro => ro is IReportBase).OrderBy(ro => ro as IReportBase, Comparers.ReportDependencyComparer))
        if (!item.UpdateDependencies(Updater, false))
          return false;

      return true;
    }

    #endregion

    /// <summary>
    /// After the base check passes, a custom version of 2 or lower is rejected with an error
    /// message.
    /// </summary>
    protected override bool CheckVersion()
    {
      if (!base.CheckVersion())
        return false;

      if (Loader.CustomVersion <= 2)
      {
        Project.Parent.Parent.Parent.MessageStack.Add(MessageLevel.Error, Strings.Error_OldPackageVersion);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Only custom version 1 or lower is rewritten here; the base conversion runs afterwards in
    /// every case.
    /// </summary>
    protected override bool Convert()
    {
      if (Loader.CustomVersion <= 1)
      {
        string content;

        if (Loader.ReadElement("PackageInfo", out content))
          {
              Loader.SelectElement("PackageInfo");

              // PackageInfo becomes a ContentType name: "OVReport", matched case-insensitively,
              // gives Report, and any other value gives Folder.
              Loader.WriteElementValue((String.Compare("OVReport", content, true) == 0 ? ContentType.Report : ContentType.Folder).ToString());
              Loader.UnselectElement();
          }
        else
          return false;

        // The tree walk fills these lists in document order: one unique name per folder or report,
        // and one fragment per non-empty dependency section.
        var strings = new System.Collections.Generic.List<String>();
        var variables = new System.Collections.Generic.List<String>();
        var lists = new System.Collections.Generic.List<String>();
        var hierarchies = new System.Collections.Generic.List<String>();
        var uniqueNames = new System.Collections.Generic.List<String>();

        if (String.Compare("OVReport", content, true) == 0)
        {
          if (!ConvertReport(strings, variables, lists, hierarchies, uniqueNames))
            return false;
        }
        else
        {
          if (!ConvertFolder(strings, variables, lists, hierarchies, uniqueNames))
            return false;
        }

        if (!Loader.SelectElement("ObjectManifest"))
          return false;

        // The counter pairs each manifest child with the name at the same index, so manifest order
        // must match the order of the walk.
        var i = 0;
        Loader.ForEachChildElement(() =>
        {
            Loader.WriteAttributeValue("UniqueName", uniqueNames[i]);

            string text;
            // Entries without an ID attribute hold the ID as element text; it is copied into the
            // attribute and the text is cleared.
            if (!Loader.ReadAttribute("ID", out text))
            {
                Loader.ReadElement(out text);
                Loader.WriteAttributeValue("ID", text);
                Loader.WriteElementValue("");
            }

            ++i;
        });

        Loader.UnselectElement();

        // A new Dependencies element gets one child per category that holds all collected
        // fragments joined together.
        Loader.InsertElement("Dependencies");

        MergeAndWrite(NameDependenciesStrings, strings);
        MergeAndWrite(NameDependenciesVariables, variables);
        MergeAndWrite(NameDependenciesLists, lists);
        MergeAndWrite(NameDependenciesHierarchies, hierarchies);

        Loader.UnselectElement();


        // Setting the version to 2 marks the layout as converted.
        Loader.CustomVersion = 2;
      }

      if (!base.Convert())
        return false;

      return true;
    }

    /// <summary>
    /// Joins the fragments in order, so ["&lt;a/&gt;", "&lt;b/&gt;"] gives "&lt;a/&gt;&lt;b/&gt;".
    /// If every fragment is empty or there are none, no element is written.
    /// </summary>
    private void MergeAndWrite(String element, System.Collections.Generic.IEnumerable<String> values)
    {
      var text = values.Aggregate(String.Empty, (s, v) => s + v);


      if (!String.IsNullOrEmpty(text))
      {
        Loader.InsertElement(element);
        Loader.WriteElementXml(text);
        Loader.UnselectElement();
      }
    }

    /// <summary>
    /// If the current node is not a Folder, a Folder child is selected first and unselected at the
    /// end, which keeps the loader's position balanced. The folder's Name is recorded before its
    /// subfolders and reports are visited. The method returns false only when no Folder or Name
    /// element is found.
    /// </summary>
    private bool ConvertFolder(System.Collections.Generic.List<String> strings, System.Collections.Generic.List<String> variables, System.Collections.Generic.List<String> lists, System.Collections.Generic.List<String> hierarchies, System.Collections.Generic.List<String> uniqueNames)
    {
      var fold = false;

      if (String.Compare(Loader.NodeName, "Folder") != 0)
        if (!Loader.SelectElement("Folder"))
          return false;
        else
          fold = true;

      string name;

      if (!Loader.ReadElement("Name", out name))
        return false;

      uniqueNames.Add(name);

      if (Loader.SelectElement("Folders"))
      {
        Loader.ForEachChildElement(() => ConvertFolder(strings, variables, lists, hierarchies, uniqueNames));
        Loader.UnselectElement();
      }

      if (Loader.SelectElement("Reports"))
      {
        Loader.ForEachChildElement(() => ConvertReport(strings, variables, lists, hierarchies, uniqueNames));
        Loader.UnselectElement();
      }

      if (fold)
        Loader.UnselectElement();

      return true;
    }

    /// <summary>
    /// Uses the same selection pattern for a Report node but keys it by the UniqueName attribute. A
    /// missing Report, UniqueName or Dependencies element returns false.
    /// </summary>
    private bool ConvertReport(System.Collections.Generic.List<String> strings, System.Collections.Generic.List<String> variables, System.Collections.Generic.List<String> lists, System.Collections.Generic.List<String> hierarchies, System.Collections.Generic.List<String> uniqueNames)
    {
      var rep = false;

      if (String.Compare(Loader.NodeName, "Report") != 0)
        if (!Loader.SelectElement("Report"))
          return false;
        else
          rep = true;

      string name;

      if (!Loader.ReadAttribute("UniqueName", out name))
        return false;

      uniqueNames.Add(name);

      if (!Loader.SelectElement("Dependencies"))
        return false;

      if (Loader.SelectElement(NameDependenciesStrings))
      {
        // Only sections with child nodes add a fragment, so empty sections add nothing to the
        // merged output.
        if (Loader.NodesCount > 0)
        {
          string value;

          Loader.GetXmlFragment(out value);

          strings.Add(value);
        }

        Loader.UnselectElement();
      }

      if (Loader.SelectElement(NameDependenciesVariables))
      {
        if (Loader.NodesCount > 0)
        {
          string value;

          Loader.GetXmlFragment(out value);

          variables.Add(value);
        }

        Loader.UnselectElement();
      }

      if (Loader.SelectElement(NameDependenciesLists))
      {
        if (Loader.NodesCount > 0)
        {
          string value;

          Loader.GetXmlFragment(out value);

          lists.Add(value);
        }

        Loader.UnselectElement();
      }

      Loader.RemoveElement();

      if (Loader.SelectElement(NameDependenciesHierarchies))
      {
        if (Loader.NodesCount > 0)
        {
          string value;

          Loader.GetXmlFragment(out value);

          hierarchies.Add(value);
        }

        Loader.RemoveElement();
      }

      if (rep)
        Loader.UnselectElement();

      return true;
    }
  }
}
