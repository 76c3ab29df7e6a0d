namespace EltaNor.ObjectModel.bridaLor
{
  using QuateTo.ObjectModel;
  using AlnoLix.Tree;
  using AlnoLix.ObjectModel;
  using EltaNor.Common;
  using EltaNor.Common.Exceptions;
  using EltaNor.ObjectModel.Internal;
  using EltaNor.ObjectModel.bridaLor.Engine;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// The collection of reports. This class is used from the <see cref="IReportCatalog.Reports"/> property.
  /// </summary>
  class Reports : IReports
  {
    /// <summary>
    /// Folder this collection belongs to; its type picks the report type in Add(name), and its
    /// permission gates Permission.
    /// </summary>
    private Folder parent;
    /// <summary>
    /// Backing data collection; count, indexers and enumeration cover every report it holds, not
    /// just this folder's.
    /// </summary>
    private ReportingReports reports;

    /// <summary>
    /// Creates a new instance of the Reports.
    /// </summary>
    /// <param name="_parent">The parent folder. Catalog or Folder</param>
    /// <param name="_reports">list of all reports in project. Referenced or Live</param>
    public Reports(Folder _parent, ReportingReports _reports)
    {
      parent = _parent;
      reports = _reports;
    }

    #region IReports

    /// <summary>
    /// Gets the number of reports in the whole project.
    /// </summary>
    public int Count { get { return reports.Count; } }

    /// <summary>
    /// Gets a report at the specified index in the whole project.
    /// </summary>
    /// <param name="index">The zero-based index of the report to get in the whole project.</param>
    /// <returns>The IReport at the specified index in the whole project.</returns>
    public IReportBase this[int index]
    {
      get
      {
        // Entries that are not ReportEx yield null instead of throwing.
        ReportEx ex = reports[index] as ReportEx;
        if (null == ex)
          return null;
        return ex.RealReport;
      }
    }

    /// <summary>
    /// Gets a report by its GUID in the whole project.
    /// </summary>
    /// <param name="guid">The GUID of the report to get. The GUID is case insensitive.</param>
    /// <returns>The report with the specified GUID or null if it doesn't exist.</returns>
    public IReportBase this[Guid guid]
    {
      get
      {
        ReportEx ex = reports[guid] as ReportEx;
        if (null == ex)
          return null;
        return ex.RealReport;
      }
    }

    /// <summary>
    /// Gets a report by its unique name in the whole project. The comparison isn't case sensitive.
    /// </summary>
    /// <param name="uniqueName">The unique name of the report to get.</param>
    /// <returns>The report with the specified unique name or null if it doesn't exist.</returns>
    public IReportBase this[string uniqueName]
    {
      get
      {
        ReportEx ex = reports[uniqueName] as ReportEx;
        if (null == ex)
          return null;
        return ex.RealReport;
      }
    }

    /// <summary>
    /// Returns the permission for this collection.
    /// </summary>
    public CollectionPermissionAccess Permission
    {
      get
      {
        // Starts with no rights; read access is granted only when the folder allows seeing
        // content.
        CollectionPermissionAccess access = 0;
        if ((parent.Permission & (ObjectPermissionAccess.Read)) == ObjectPermissionAccess.Read)
          access |= CollectionPermissionAccess.Read;
  
        return access;
      }
    }

    /// <summary>
    /// Updates this catalog with all the latest entries and properties in the database.
    /// </summary>
    /// <returns>true if the reports could have been refreshed; otherwise false.</returns>
    /// <remarks>
    /// Supposed to be used on a server-side to forcefully update the data model collection.
    /// </remarks>
    public bool Refresh()
    {
      // Always Successs
      this.reports.Refresh(true);

      // Call Events
      if (null != Refreshed)
        Refreshed(this, EventArgs.Empty);

      // The underlying refresh reports no failure, so this always returns true.
      return true;
    }

    /// <summary>
    /// Adds an empty report to the report collection. The report will be empty.
    /// </summary>
    /// <param name="name">The name of the report to add. Must not be null and must not be empty.</param>
    /// <returns>The newly created report or null if some error occured.</returns>
    public IReportBase Add(string name)
    {
      // Style and template folders get reports of their own kind; any other folder type gets a
      // standard report.
      ReportType type = ReportType.Standard;
      if (parent.Type == FolderType.Style)
        type = ReportType.Style;
      else if (parent.Type == FolderType.Template)
        type = ReportType.Template;
      ReportBase report =  AddInternal(name, type, null, true);
      return report;
    }

    /// <summary>
    /// Adds a report link to the report collection.
    /// </summary>
    /// <param name="name">The name of the link to add. Must not be null and must not be empty.</param>
    /// <param name="link">The report to link.</param>
    /// <returns>The newly created link or null if some error occured.</returns>
    public IReportLink Add(string name, IReport link)
    {
      if (null == link)
        return null;
      ReportBase linknew = AddInternal(name, ReportType.Link, link, true);
      return linknew as IReportLink;
    }

    /// <summary>
    /// Adds a report to the report collection from a template.
    /// </summary>
    /// <param name="name">The name of the report to add..</param>
    /// <param name="template">The template to add.</param>
    /// <returns>The newly created report or null if some error occured.</returns>
    public IReport Add(string name, IReportTemplate template)
    {
      if (null == template)
        return null;

      // The template copy is only attempted once an empty standard report has been created and
      // saved.
      Report report = (AddInternal(name, ReportType.Standard, null, true) as Report);
      if (null == report)
        return null;

      ReportTemplate template1 = template as ReportTemplate;

      // Copies the template's file bytes into a new array so the report does not share the
      // template's buffer.
      byte[] bytes = new byte[template1.DWReport.FileStream.Length];
      template1.DWReport.FileStream.CopyTo(bytes, 0);
      report.DWReport.FileStream = bytes;

      IReportScript script;
      foreach (IReportScript scriptsrc in template1.Scripts)
      {
        script = report.Scripts.Add(scriptsrc.Type, scriptsrc.Name, scriptsrc.Language);
        script.Code = scriptsrc.Code;
        script.Update();
      }

      // Collects template-to-new ID pairs, so the context and parameters loaded below can refer to
      // the new report's objects.
      ContextObjectIDManager idManager = new ContextObjectIDManager(true);

      // copy variables from Template to the new report
      {
        IReportVariable varnew;
        foreach (IReportVariable vartemplate in template1.ReportDefinitionContext.ReportVariables)
        {
          // System variables already exist on the new report through AddSystemVariables, so they
          // are looked up by name, not added again.
          if (vartemplate.IsSystemVariable)
            varnew = report.ReportDefinitionContext.ReportVariables[vartemplate.UniqueName];
          else
            varnew = (report.ReportDefinitionContext.ReportVariables as ReportDefinitionVariables).AddInternal(Guid.Empty, vartemplate.UniqueName, vartemplate.DefaultValue, null, false, vartemplate.IsPersistent);

          // Every template variable gets a mapping, so the definition loaded below resolves to the
          // new report's variables.
          idManager.Add(vartemplate.ContextObject.ID, varnew.ContextObject.ID);
        }
      }

      //create ID-mapping for context objects between template and new report
      IProject pnew = parent.Catalog.Parent;
      // Strings only need remapping when the template belongs to a different project than the
      // target folder.
      IProject ptemplate = template1.Parent.Catalog.Parent;
      if (pnew.ID != ptemplate.ID)
      {
        ICommonSubSystem commonnew;
        ICommonSubSystem commontemplate;
        // This manager only collects the IDs the template parameters depend on; it is not used for
        // mapping.
        ContextObjectIDManager idManagerQuery = new ContextObjectIDManager(false);
        commonnew = pnew.SubSystems[SubSystemType.Common] as ICommonSubSystem;
        commontemplate = ptemplate.SubSystems[SubSystemType.Common] as ICommonSubSystem;
        (template1.ReportParameters as ReportParameters).CollectDependencies(idManagerQuery);
        foreach (ContextObjectID templateID in idManagerQuery.CollectedIDs)
        {
          // Only string context objects are carried across projects; other collected types are
          // ignored here.
          if (templateID.Type == ContextObjectType.String)
          {
            IString MergeDelimiterTemplate = commontemplate.Strings[templateID.ID];
            if (MergeDelimiterTemplate != null)
            {
              IString MergeDelimiterNew = commonnew.Strings.Add(MergeDelimiterTemplate);
              idManager.Add(MergeDelimiterTemplate.ContextObject.ID, MergeDelimiterNew.ContextObject.ID);
            }
          }
        }
      }

      //copy definition context from Template to new Report
      report.DWReport.XMLContext = template1.DWReport.XMLContext;
      (report.ReportDefinitionContext as ReportContext).LoadContext(idManager);
      // The XML is first set to the template's so LoadContext can read it, then replaced by the
      // remapped definition.
      report.DWReport.XMLContext = (report.ReportDefinitionContext as ReportContext).Definition;

      //copy parameter context from Template to new Report
      ReportParameters reportParams = report.ReportParameters as ReportParameters;
      // The parameters are loaded from the template's XML through the same ID map.
      report.DWReport.XMLTemplateContext = template1.DWReport.XMLTemplateContext;
      reportParams.LoadParameters(idManager);
      report.Update();
      IReportingSubSystem reportingsubsystem = parent.Catalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem;
      // If the stream update fails, the half-built report is deleted so no incomplete copy stays
      // behind.
      if ((reportingsubsystem as ReportingSubSystem).Callback.UpdateReportStream(report, idManager, false) == false)
      {
        report.Delete();
        return null;
      }

      return report;
    }

    /// <summary>
    /// Adds a report snapshot based on the specific engine to the report collection.
    /// </summary>
    /// <param name="name">The name of the report snapshot to add. Must not be null and must not be empty.</param>
    /// <param name="link">The report to link for which a snapshot is done.</param>
    /// <param name="engineID">The context manager for the engine containing all the context members.</param>
    /// <returns>The newly created report or null if some error occured.</returns>
    public IReportSnapshot AddSnapshot(string name, IReport link, Engine.EngineContextID engineID)
    {
      // A null link returns null before anything is created.
      if (null == link)
        return null;

      ReportSnapshot report = AddInternal(name, ReportType.Snapshot, link, true) as ReportSnapshot;
      if (null != report)
      {
        // The context is looked up on the source report, not on the new snapshot, so the snapshot
        // stores the source's state for that engine.
        IReportContext context = link.FindContext(engineID);

        report.SaveSnapshot(context);

        report.Update();
      }
      return report;
    }

    /// <summary>
    /// Same as the IReport overload, but the snapshot links to the target of the report link, while
    /// the context comes from the link itself.
    /// </summary>
    public IReportSnapshot AddSnapshot(string name, IReportLink link, Engine.EngineContextID engineID)
    {
      if (null == link)
        return null;

      ReportSnapshot report = AddInternal(name, ReportType.Snapshot, link.Link, true) as ReportSnapshot;
      if (null != report)
      {
        IReportContext context = link.FindContext(engineID);

        report.SaveSnapshot(context);

        report.Update();
      }
      return report;
    }
    #endregion

    /// <summary>
    /// Ordering by position is applied lazily, each time the result is enumerated.
    /// </summary>
    public IEnumerable<IReportBase> SortedByPosition
    {
      get 
      {
        return this.OrderBy(r => r, Comparers.ReportPositionComparer); 
      }
    }

    #region IFolders Members

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>A IEnumerator object that can be used to iterate through the collection.</returns>
    public IEnumerator<IReportBase> GetEnumerator()
    {
      // Only ReportEx entries are enumerated; others are skipped by the Values filter.
      return reports.Values<ReportEx>().Select(r => r.RealReport).GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion

    /// <summary>
    /// The event that is raised when a report is added to the catalog.
    /// </summary>
    public event EventHandler<ReportEventArgs> Added;

    /// <summary>
    /// The event that is raised when the reports are refreshed from the database.
    /// </summary>
    public event EventHandler<EventArgs> Refreshed;

    #region Internal
    /// <summary>
    /// Adds a report to the internal list of reports.
    /// </summary>
    /// <param name="name">The name of the report to add. Must not be null and must not be empty.</param>
    /// <param name="type">The type of the report to add. Must be a report type.</param>
    /// <param name="link">The report to link (only for links and snapshots) otherwise null. If a snapshot will be created a clone of the report.</param>
    /// <param name="update">Set this to true if you want that the report gets updated. If you set this to false the user must call Update by his own if he wants to save the report. Otherwise the report will be deleted after restarting dataWorks.</param>
    /// <returns>The new report.</returns>
    public ReportBase AddInternal(string name, ReportType type, IReport link, bool update)
    {
      // Checks the folder nesting level first, so a folder that is nested too deeply fails before
      // any transaction starts.
      ObjectHelper.CheckNestingLevel(parent, true);

      Root dataWorks = reports.Root();

      try
      {
        // One transaction covers the report, its name string and its variables, so a failure rolls
        // back all of them together.
        dataWorks.BeginTransaction(ReportingReport.ObjectName(), ProjectSharedString.ObjectName(), ProjectSharedStringValue.ObjectName(), ReportingReportVariable.ObjectName(), ReportingReportVariableVar.ObjectName());
        // Check-in is turned off while the pieces are built; the finally block always turns it
        // back on, even after an exception.
        DWCoreObjectUpdater.AutoCheckIn = false;

        ReportEx report = this.reports.Add(type.Identification()) as ReportEx;

        report.IDReportingParentFolder = parent.ID;

        switch (type)
        {
          case ReportType.Standard:
            // Non-link types get a one-byte placeholder stream instead of an empty one.
            report.FileStream = new byte[1];
            break;
          case ReportType.Link:
            report.LinkedReport = (link != null) ? ((link as ReportBase).DWReport) : null;
            break;
          case ReportType.Snapshot:
            report.LinkedReport = (link != null) ? ((link as ReportBase).DWReport) : null;
            report.XMLReport = ReportSnapshotParameters.EmptyDefinition;
            break;
          case ReportType.Style:
            report.FileStream = new byte[1];
            report.XMLTemplate = ReportStyle.EmptyDefinition;
            break;
          case ReportType.Template:
            report.FileStream = new byte[1];
            report.XMLTemplateContext = ReportParameters.EmptyDefinition;
            break;
        }

        ICommonSubSystem commonsubsystem = this.parent.Catalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;

        report.ProjectLanguageDefault = commonsubsystem.Language as ProjectLanguage;

        // The name is stored as a project shared string in the default language, not on the report
        // row.
        ProjectSharedString projectname = commonsubsystem.Strings.Add(StringType.ReportName, "ReportName", name) as ProjectSharedString;
        report.ProjectNameSharedString = projectname;

        report.XMLContext = ReportContext.EmptyDefinition;
        // With update false the report is not saved here; the caller must call Update or the
        // report is lost.
        if (update)
          DWCoreObjectUpdater.Update(report);

        // Create the variable collection afterwards
        if (type != ReportType.Link && type != ReportType.Snapshot)
        {
          (report.ReportingReportVariables as ReportDefinitionVariables).AddSystemVariables();
        }

        DWCoreObjectUpdater.AutoCheckIn = true;
        // Committed before Added is raised, so handlers only see reports that have been stored.
        dataWorks.CommitTransaction();

        if (null != Added)
          Added(this, new ReportEventArgs(report.RealReport));

        return report.RealReport as ReportBase;

      }
      catch (Exception e)
      {
        dataWorks.RollbackTransaction();
        // Every failure is wrapped in CollectionAddException after rolling back, so callers never
        // receive the raw exception.
        throw new CollectionAddException(this.parent.Catalog.Parent.Parent.Parent.Parent, e, ReportingReport.ObjectName());
      }
      finally
      {
        DWCoreObjectUpdater.AutoCheckIn = true;
      }
    }

    /// <summary>
    /// Doubles the largest ChildOrder in the whole collection; 0 or an empty collection gives 2,
    /// and a maximum of 3 gives 6.
    /// </summary>
    internal float GetNextFreePosition()
    {
      double usedMax = 0;
      foreach (ReportingReport report in this.reports)
      {
        if (usedMax < report.ChildOrder)
          usedMax = report.ChildOrder;
      }

      if (usedMax == 0)
        usedMax = 2;
      else
        usedMax = 2 * usedMax;

      return (float)usedMax;
    }
    #endregion
  }
}
