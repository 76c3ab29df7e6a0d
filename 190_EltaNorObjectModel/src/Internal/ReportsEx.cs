namespace EltaNor.ObjectModel.Internal
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Text;
    using System.Collections;
    using QuateTo.Tools;
    using AlnoLix.Tree;
    using AlnoLix.ObjectModel;
    using EltaNor.Common;
    using EltaNor.ObjectModel;
    using EltaNor.ObjectModel.Events;
    using EltaNor.ObjectModel.bridaLor;
    // The collection implements EltaNor.ObjectModel.IReportCollection: its names, not bridaLor's.
    using IReport = EltaNor.ObjectModel.IReport;
    using IFolder = EltaNor.ObjectModel.IFolder;
    using ReportEventArgs = EltaNor.ObjectModel.Events.ReportEventArgs;


    internal sealed class ReportsEx : ReportingReports, IReportCollection
    {
        #region members
        private bool disposable;
        public IFolder parentFolder;
        #endregion

        #region events

        #region Added
        public event System.EventHandler<ReportEventArgs> Added;
        #endregion

        #region Refreshed
        public event System.EventHandler<ReportCollectionEventArgs> Refreshed;
        #endregion

        #endregion


        #region constructor
        public ReportsEx(DataObjectBase Parent)
            : base(Parent, false)
        {
            parentFolder = Parent as IFolder;
            if (parentFolder != null)
            {
                // Disposable is true only when the application type four parents above the catalog
                // is Automation. Without a parent folder or catalog it stays false.
                disposable = parentFolder.ReportCatalog != null ? (parentFolder.ReportCatalog.Parent.Parent.Parent.Parent.ApplicationInfo.Type == Common.ApplicationType.Automation ? true : false) : false;
            }
        }
        #endregion

        #region destructor
        internal void Dispose()
        {
            // Each report is disposed before the folder link is dropped; every item must be a
            // ReportEx.
            foreach (ReportEx item in this)
            {
                item.Dispose();
            }
            parentFolder = null;
            // Finalization is suppressed because cleanup has already been done here.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        #region properties

        #region this[int index]
        /// <summary>
        ///     Version: 4.6.3.95<br></br>
        ///     Returns the report that is located at a specific index position in the collection.
        /// </summary>
        /// <param name="index">Item position in the collection.</param>
        public new IReport this[int index]
        {
            get
            {
                return (base[index] as IReport);
            }
        }

        #endregion

        #region this[Guid guid]
        /// <summary>
        ///     Version: 4.6.3.95<br></br>
        ///     Returns the report from the collection with the given storage Id.
        ///     If item by this storage Id is not found then null is returned.
        /// </summary>
        /// <param name="guid">Guid by wich the report is stored.</param>
        public IReport this[System.Guid guid]
        {
            get
            {
                return (base[guid] as IReport);
            }
        }

        #endregion

        #region Permission
        /// <summary>
        ///     Version: 4.6.3.95<br></br>
        ///     Returns a member of the CollectionPermissionAccess enumeration,
        ///     reflecting the permissions within this catalog folders
        /// </summary>
        public CollectionPermissionAccess Permission
        {
            get
            {
                CollectionPermissionAccess perm = AlnoLix.ObjectModel.CollectionPermissionAccess.Read;
                // Create is granted only when the folder has the Edit permission, directly or
                // inherited. The cast requires the parent folder to be a FolderEx.
                if (((FolderEx)this.parentFolder).GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                {
                    perm |= AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                }
                return perm;
            }
        }
        #endregion

        #region SortedByLocalizedName
        public ICollection SortedByLocalizedName
        {
            get
            {
                // The values are copied into a new list before sorting, so sorting never reorders
                // the collection itself.
                System.Collections.ArrayList sortedReports = new System.Collections.ArrayList(Dictionary.Values);
                sortedReports.Sort(new ReportLocalizedNameComparer());
                return sortedReports;
            }
        }
        #endregion

        #region SortedByPosition
        public ICollection SortedByPosition
        {
            get
            {
                // Same copy-then-sort approach as above, ordered by report position.
                System.Collections.ArrayList sortedReports = new System.Collections.ArrayList(Dictionary.Values);
                sortedReports.Sort(new ReportPositionComparer());
                return sortedReports;
            }
        }
        #endregion
        #endregion

        #region GetEnumerator
        /// <summary>
        /// Version: 4.6.3.95<br></br>
        /// Returns an enumerator you can use to enumerate the dictionary collection, in the order that the items are stored in the collection. You can use the enumerator object returned by this method to read the collection items. Do not modify the underlying collection, as doing so might cause unpredictable results.
        /// </summary>
        /// <returns></returns>
        public new System.Collections.IEnumerator GetEnumerator()
        {
            // Enumeration runs over the stored values directly, so adding or removing reports
            // while enumerating invalidates the enumerator.
            return Dictionary.Values.GetEnumerator();
        }
        #endregion

        #region Refresh
        /// <summary>
        ///     Version: 4.6.3.95<br></br>
        ///     Refreshes this report catalog report collection on the client.
        /// </summary>
        public bool Refresh()
        {
            // The base collection is reloaded first, so the per-report refresh below runs on the
            // current set of reports. Refreshed is raised last.
            base.Refresh(true);
            // Each item is cast to ReportEx; any other item type would throw here.
            foreach (ReportEx report in this)
            {
                report.Refresh();
            }
            OnRefreshed(new ReportCollectionEventArgs(this));
            return true;
        }

        #endregion

        #region AddExcelReport
        /// <summary>
        ///     Version: 4.6.3.95<br></br>
        ///     Adds a new excel report to this report catalog report collection.
        /// </summary>
        /// <param name="name">The name of a new report.</param>
        /// <param name="description">A inline description of a new report.</param>
        /// <param name="before">A report object that can be used to specify 
        ///     the location of a new report in relation to other reports. A new report is added 
        ///     before a specified report. If value of the parameter is null, then a new report 
        ///     returns the last report in the report collection.</param>
        /// <param name="ext">excel report extension (".xls" for Excel 97/2000 file format, ".xlsx" or ".xlsm" for Excel 2007/2010 file format</param>
        public IExcelReport AddExcelReport(string name, string ext, string description, IReport before)
        {
            // The report type follows the folder type: Standard folders get Excel reports and
            // Template folders get Excel templates. Any other folder type adds nothing and returns
            // null.
            if (this.parentFolder.FolderType == EltaNor.ObjectModel.FolderTypeEnum.Standard)
            {
                return this.AddReportInternal(name, ext, description, before, EReportingReportType.ExcelReport, null, null) as IExcelReport;
            }
            else if (this.parentFolder.FolderType == EltaNor.ObjectModel.FolderTypeEnum.Template)
            {
                return this.AddReportInternal(name, ext, description, before, EReportingReportType.ExcelReportTemplate, null, null) as IExcelReport;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same folder-type rule, but the extension is taken from fileName and the file contents
        /// are stored with the report.
        /// </summary>
        public IExcelReport AddExcelReport(string name, string description, IReport before, string fileName)
        {
            if (this.parentFolder.FolderType == EltaNor.ObjectModel.FolderTypeEnum.Standard)
            {
                return this.AddReportInternal(name, null, description, before, EReportingReportType.ExcelReport, null, fileName) as IExcelReport;
            }
            else if (this.parentFolder.FolderType == EltaNor.ObjectModel.FolderTypeEnum.Template)
            {
                return this.AddReportInternal(name, null, description, before, EReportingReportType.ExcelReportTemplate, null, fileName) as IExcelReport;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// AleaView report
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="before"></param>
        /// <returns></returns>
        public IExcelReport AddAleaViewReport(string name, string description, IReport before)
        {
            // AleaView reports are added regardless of folder type.
            return this.AddReportInternal(name, null, description, before, EReportingReportType.AleaViewReport, null, null) as IExcelReport;
        }

        /// <summary>
        /// Same as above, with the contents read from fileName.
        /// </summary>
        public IExcelReport AddAleaViewReport(string name, string description, IReport before, string fileName)
        {
            return this.AddReportInternal(name, null, description, before, EReportingReportType.AleaViewReport, null, fileName) as IExcelReport;
        }
        #endregion

        #region AddExcelAdhocReport
        /// <summary>
        /// Adds a new excel adhoc report to this report catalog report collection.
        /// </summary>
        /// <param name="name">The name of a new report</param>
        /// <param name="description">A inline description of a new report</param>
        /// <param name="before">A report object that can be used to specify 
        /// the location of a new report in relation to other reports. A new report is added 
        /// before a specified report. If value of the parameter is null, then a new report 
        /// returns the last report in the report collection</param>
        /// <returns>An adhoc report</returns>
        public IExcelAdhocReport AddExcelAdhocReport(string name, string description, IReport before)
        {
            // An empty adhoc report gets the default XML text as its definition.
            return this.AddReportInternal(name, null, description, before, EReportingReportType.AdHocReport, null, null) as IExcelAdhocReport;
        }

        /// <summary>
        /// Adds a new excel adhoc report to this report catalog report collection.
        /// </summary>
        /// <param name="name">The name of a new report</param>
        /// <param name="description">A inline description of a new report</param>
        /// <param name="before">A report object that can be used to specify 
        /// the location of a new report in relation to other reports. A new report is added 
        /// before a specified report. If value of the parameter is null, then a new report 
        /// returns the last report in the report collection</param>
        /// <param name="xmlDoc">an xml document containing the report definition to be copied</param>
        /// <returns>An adhoc report</returns>
        public IExcelAdhocReport
            AddExcelAdhocReport(string name, string description, IReport before, System.Xml.XmlDocument xmlDoc)
        {
            // The given document becomes the definition of the new report.
            return this.AddReportInternal(name, null, description, before,
              EReportingReportType.AdHocReport, xmlDoc, null) as IExcelAdhocReport;
        }

        /// <summary>
        /// Adds a new BIS adhoc report to this report catalog report collection.
        /// </summary>
        /// <param name="name">The name of a new report</param>
        /// <param name="description">A inline description of a new report</param>
        /// <param name="before">A report object that can be used to specify 
        /// the location of a new report in relation to other reports. A new report is added 
        /// before a specified report. If value of the parameter is null, then a new report 
        /// returns the last report in the report collection</param>
        /// <returns>An adhoc report</returns>
        public IExcelAdhocReport AddBISAdhocReport(string name, string description, IReport before)
        {
            return this.AddReportInternal(name, null, description, before, EReportingReportType.RelationalAdHocReport, null, null) as IExcelAdhocReport;
        }

        /// <summary>
        /// Adds a new BIS adhoc report to this report catalog report collection.
        /// </summary>
        /// <param name="name">The name of a new report</param>
        /// <param name="description">A inline description of a new report</param>
        /// <param name="before">A report object that can be used to specify 
        /// the location of a new report in relation to other reports. A new report is added 
        /// before a specified report. If value of the parameter is null, then a new report 
        /// returns the last report in the report collection</param>
        /// <param name="xmlDoc">an xml document containing the report definition to be copied</param>
        /// <returns>An adhoc report</returns>
        public IExcelAdhocReport AddBISAdhocReport(string name, string description, IReport before, System.Xml.XmlDocument xmlDoc)
        {
            return this.AddReportInternal(name, null, description, before,
              EReportingReportType.RelationalAdHocReport, xmlDoc, null) as IExcelAdhocReport;
        }

        public IExcelAdhocReport AddDataLinkAdhocReport(string name, string description, IReport before)
        {
            return this.AddReportInternal(name, null, description, before, EReportingReportType.DatalinkAdHocReport, null, null) as IExcelAdhocReport;
        }

        public IExcelAdhocReport
            AddDataLinkAdhocReport(string name, string description, IReport before, System.Xml.XmlDocument xmlDoc)
        {
            return this.AddReportInternal(name, null, description, before,
              EReportingReportType.DatalinkAdHocReport, xmlDoc, null) as IExcelAdhocReport;
        }
        #endregion
        #region private
        /// <summary>
        /// This function hides a lot of code for adding a new basic report or a folder into a catalog
        /// </summary>
        /// <param name="name">The name of a new report</param>
        /// <param name="description">A inline description of a new report</param>
        /// <param name="before">A report object that can be used to specify 
        /// the location of a new report in relation to other reports. A new report is added 
        /// before a specified report. If value of the parameter is null, then a new report 
        /// returns the last report in the report collection</param>
        /// <param name="reportType">The report type: adhoc, pdf, excel, excelTemplate or combined</param>
        /// <param name="ext">The file extensions of an excel report</param>
        /// <param name="xmlDoc">an xml document containing the report definition to be copied</param>
        /// <returns>An adhoc report</returns>
        private IReport AddReportInternal(string name,
            string ext,
          string description,
          IReport before,
          EReportingReportType reportType, System.Xml.XmlDocument xmlDoc, string fileName)
        {
            // The nesting level of the parent folder is checked before any work, outside the try,
            // so a failure there needs no rollback.
            ObjectHelper.CheckNestingLevel(parentFolder, true);

            try
            {
                // The extension length defaults to 4, the length of ".xls". For Excel reports it
                // comes from the file name when one is given, otherwise from ext.
                // Path.GetExtension includes the dot, so "a.xlsm" gives 5, and a file without an
                // extension gives 0.
                int extensionLenth = 4;
                if (reportType == EReportingReportType.ExcelReport)
                {
                    if (fileName != null)
                    {
                        extensionLenth = Path.GetExtension(fileName).Length;
                    }
                    else
                    {
                        if (ext != null)
                        {
                            extensionLenth = ext.Length;
                        }
                    }
                }
                // Names longer than 50 characters are cut to 50 minus the extension length, so
                // "name + extension" stays within 50. For example, with ".xlsx" (length 5) a
                // 60-character name keeps its first 45 characters. Names of 50 or fewer characters
                // are kept whole, and a null name throws here.
                if (name.Length > 50)
                    name = name.Substring(0, 50 - extensionLenth);

                // Descriptions are capped at 200 characters; a null description throws here.
                if (description.Length > 200)
                    description = description.Substring(0, 200);

                // One transaction spans the report, the shared string, the language and the shared
                // string value, so the report and its localized name are stored together or not at
                // all.
                this.Root().BeginTransaction(ReportingReport.ObjectName(),
                  ProjectSharedString.ObjectName(),
                  ProjectLanguage.ObjectName(),
                  ProjectSharedStringValue.ObjectName());

                // The new report is created through the base collection from the id mapped from
                // the report type. The cast assumes it yields a ReportEx.
                ReportEx report = this.Add(ExtenderEReportingReportType.Id(reportType)) as ReportEx;

                // The name is stored in Unicode decomposed form (FormD), so a precomposed accented
                // letter is stored as a base letter plus a combining mark.
                report.UniqueName = name.Normalize(NormalizationForm.FormD);
                report.Description = description;

                // Adhoc types take the given XML definition when there is one, otherwise a fixed
                // default XML text. Custom code reports and the other types get no definition
                // here.
                switch (reportType)
                {
                    case EReportingReportType.AdHocReport:
                    case EReportingReportType.RelationalAdHocReport:
                    case EReportingReportType.DatalinkAdHocReport:
                        if (xmlDoc != null)
                            report.Definition = xmlDoc;
                        else
                            report.XMLReport = "<xml></xml>";
                        break;
                    case EReportingReportType.Unknown:
                        break;
                }

                // The common subsystem of the catalog's parent supplies both the default language
                // and the shared string store used below.
                QuateTo.ObjectModel.ICommonSubSystem commonSubSystem = this.parentFolder.ReportCatalog.Parent.SubSystems[SubSystemType.Common] as QuateTo.ObjectModel.ICommonSubSystem;

                report.ProjectLanguageDefault = commonSubSystem.Language as ProjectLanguage;

                // Only Excel reports get an "ExcelFormat" property. The file name's extension wins
                // over ext, and ".xls" is used when neither is given.
                if (reportType == EReportingReportType.ExcelReport)
                {
                    string format = ".xls";
                    if (fileName != null)
                    {
                        format = Path.GetExtension(fileName);
                    }
                    else
                    {
                        if (ext != null)
                        {
                            format = ext;
                        }
                    }
                    report.Properties.Add("ExcelFormat", "ExcelFormat", format);
                }

                // create new shared string value of type 'text' (StringId=2)
                QuateTo.ObjectModel.IString newName = commonSubSystem.Strings.Add(QuateTo.ObjectModel.StringType.ReportName, name, name);


                // The shared text string created just above becomes the report's localized name,
                // holding the possibly shortened name.
                report.ProjectNameSharedString = newName as ProjectSharedString;
                // Taking the ChildOrder of before places the new report at that report's position.
                // With a null before, the order is left as Add set it.
                if (before != null)
                    report.ChildOrder = ((ReportingReport)before).ChildOrder;
                if (fileName != null)
                {
                    // The whole file is read into one byte array in memory. The length is cast to
                    // int, so the file must fit in an int-sized array.
                    using (Stream fs = File.OpenRead(fileName))
                    {
                        byte[] bData = new byte[fs.Length];
                        fs.Read(bData, 0, (int)fs.Length);
                        report.FileStream = bData;
                    }
                }
                // The report is written before the commit, so the transaction includes its final
                // state with the file bytes.
                DWCoreObjectUpdater.Update(report);
                this.Root().CommitTransaction();

                IApplicationLog _applicationLog = (this.parentFolder.ReportCatalog.Parent.SubSystems[SubSystemType.Reporting] as IReportingSubSystem).ApplicationLog;
                // Logging happens only after a successful commit, so a logged report id is one
                // that was stored.
                _applicationLog.Debug(LogId.ReportingModel, "Report with the Name: '{0}' and Id: '{1}' added.", report.UniqueName, report.ID);

                // Added is raised only after commit and logging; a failed addition never raises
                // it.
                OnAdded(new ReportEventArgs(report));
                return report;
            }
            catch (Exception)
            {
                // Every failure after the nesting check rolls back and then refreshes, so the
                // collection reloads from storage and drops the half-built report before the
                // exception is rethrown.
                this.Root().RollbackTransaction();
                this.Refresh();
                throw;
            }

        }
        #endregion

        #region event handling



        /// <summary>
        /// Raise event Added
        /// </summary>
        /// <param name="e">held parameters</param>
        private void OnAdded(ReportEventArgs e)
        {
            // The null check skips raising the event when there are no subscribers.
            if (Added != null)
            {
                Added(this, e);
            }
        }

        /// <summary>
        /// Raise event Refreshed
        /// </summary>
        /// <param name="e">held parameters</param>
        private void OnRefreshed(ReportCollectionEventArgs e)
        {
            // Same rule as OnAdded: nothing is raised without subscribers.
            if (Refreshed != null)
            {
                Refreshed(this, e);
            }
        }
        #endregion

        #region IReportCollection method and properties

        /// <summary>
        /// Explicit implementation of the interface count, returning the base collection's count.
        /// </summary>
        int IReportCollection.Count
        {
            get
            {
                return base.Count;
            }
        }
        #endregion
    }
}
