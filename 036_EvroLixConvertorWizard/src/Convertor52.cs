/*
 * Upgrades report catalogs and project metadata to a newer repository layout, handing the
 * format-specific work to a COM convertor object that lives for one Convert run. Convert
 * initializes that object with a GCHandle to the application. For each project it may rewrite OLAP
 * dimension attributes and the project itself. For each catalog it opens a login session, passes
 * it to the COM object and runs the catalog pipeline: folder structure, points of view, repository
 * scripts, report streams and start-report settings, in that order, then marks the catalog
 * upgraded. While a run is active the COM object calls back into comConvertor_UpdateListXML, and
 * ConvertClientList and UpdateReportDefinition return null or false whenever no run is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using EltaNor.Convertor;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Forms;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;

namespace EvroLix.ConvertorWizard
{
    /// <summary>
    /// Implementation of version 5.2 converter
    /// </summary>
    class Convertor52 : EltaNor.Convertor.Convertor52
    {
        /// <summary>
        /// COM convertor shared by every step of a run. It is created at the start of Convert, then
        /// released and set to null in its finally block, so members that test it for null see it
        /// only during Convert.
        /// </summary>
        private EvroLix.InteropComApi.ConvertorClass comConvertor;

        /// <summary>
        /// The base constructor sets up all the state; the COM object is created later, in Convert.
        /// </summary>
        public Convertor52(ConversionContext _context, ProgressWindow _progress)
            : base(_context, _progress)
        {
        }

        /// <summary>
        /// One initialization phase, matching the single progress.NextStep that Convert issues
        /// after the COM object initializes.
        /// </summary>
        public override int InitializationPhases
        {
            get { return 1; }
        }

        /// <summary>
        /// Five phases per catalog, one for each NextPhase call reached from
        /// Convert(IReportCatalog): folders, points of view, scripts, reports and settings.
        /// </summary>
        public override int ConvertCatalogPhases
        {
            get { return 5; }
        }

        /// <summary>
        /// Converts the chosen projects (their dimension properties, then the project) and their catalogs through the
        /// COM convertor, which asks back for each list's new definition (UpdateListXML).
        /// </summary>
        public override ConversionResult Convert()
        {
            // Declared outside the try so the finally block can close a session still open when a
            // catalog fails or throws.
            Application.OVSession session = null;
            // Default GCHandle values are unallocated, so the IsAllocated checks in finally skip
            // handles that were never created.
            GCHandle handle = new GCHandle();
            GCHandle hSession = new GCHandle();
            try
            {
                comConvertor = new EvroLix.InteropComApi.ConvertorClass();
                // Subscribed before Initialize so that list rewrites requested by any later COM
                // call reach this class.
                comConvertor.UpdateListXML += comConvertor_UpdateListXML;
                // The application object is held by a GCHandle whose IntPtr is narrowed to Int32
                // for the COM side. The handle stays allocated until finally frees it.
                handle = GCHandle.Alloc((context as OVConversionContext).Application);
                if (!comConvertor.Initialize(GCHandle.ToIntPtr(handle).ToInt32()))
                {
                    // Returning here still runs finally, which releases the COM object and frees
                    // the handle.
                    EmitMessage(ConvertorMessageLevel.Error, "API Convertor initialization failed.");
                    return ConversionResult.Error;
                }
                progress.NextStep(Resources.Strings.Info_CurrentStep);

                foreach (ProjectConversionInfo projectInfo in context.Projects)
                {
                    EmitMessage(ConvertorMessageLevel.InformationExt, Resources.Strings.Info_ProjectConversion, projectInfo.Project.UniqueName);
                    // Projects not marked for conversion skip the dimension and project updates,
                    // but their catalogs below are still converted.
                    if (projectInfo.ConvertProject)
                    {
                        // Dimension attributes are rewritten before the project itself is
                        // converted.
                        ConvertDimensionProperties(projectInfo);
                        if (!Convert(projectInfo.Project))
                        {
                            EmitMessage(ConvertorMessageLevel.Error, Resources.Strings.Error_ProjectConversionFailed, projectInfo.Project.UniqueName);
                            return ConversionResult.Error;
                        }
                    }

                    foreach (EltaNor.ObjectModel.IReportCatalog reportCatalog in projectInfo.ReportCatalogs)
                    {
                        EmitMessage(ConvertorMessageLevel.InformationExt, Resources.Strings.Info_CatalogConversion, reportCatalog.UniqueName);
                        // Each catalog gets its own login session. The previous session's handle
                        // is freed before a new one is allocated, so only one session handle is
                        // held at a time.
                        session = (context as OVConversionContext).Application.LoginForConversion(context.COS, projectInfo.Project, reportCatalog);
                        if (hSession.IsAllocated)
                        {
                            hSession.Free();
                        }
                        hSession = GCHandle.Alloc(session);
                        // The session handle's pointer is passed as Int32, the same way as the
                        // application handle in Initialize.
                        comConvertor.SetSession(GCHandle.ToIntPtr(hSession).ToInt32());
                        if (!Convert(reportCatalog))
                        {
                            EmitMessage(ConvertorMessageLevel.Error, Resources.Strings.Error_CatalogConversionFailed, reportCatalog.UniqueName);
                            return ConversionResult.Error;
                        }
                        // Detaches the session from the COM object before closing it. When a
                        // catalog fails, this is skipped and finally does both.
                        comConvertor.SetSession(0);
                        session.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions not caught inside the conversion methods end the whole run with
                // Error, and finally still cleans up.
                EmitMessage(ConvertorMessageLevel.Error, Resources.Strings.Error_Unknown, ex);
                return ConversionResult.Error;
            }
            finally
            {
                // Only a session that is still active needs closing here; after a successful
                // catalog it is already closed.
                if (session != null && session.IsActive)
                {
                    comConvertor.SetSession(0);
                    session.Close();
                }
                if (comConvertor != null)
                    Marshal.ReleaseComObject(comConvertor);
                comConvertor = null;
                // Handles are freed last, after the COM side has dropped the session and the COM
                // object has been released.
                if (hSession.IsAllocated)
                    hSession.Free();
                if (handle.IsAllocated)
                    handle.Free();
            }
            return ConversionResult.OK;
        }

        /// <summary>
        /// Rewrites the four primary and secondary attribute strings of every dimension setting on
        /// ODBO database aliases in the project's OLAP subsystem; aliases with other providers are
        /// skipped. Returns with no change when the project is null.
        /// </summary>
        private void ConvertDimensionProperties(ProjectConversionInfo project)
        {
            if (project.Project == null)
                return;

            Torvodex.Olap.ObjectModel.IOlapSubSystem olapSubSystem = project.Project.SubSystems[AlnoLix.ObjectModel.SubSystemType.Olap] as Torvodex.Olap.ObjectModel.IOlapSubSystem;
            foreach (var iDbAlias in olapSubSystem.DatabaseAliases)
            {
                if (!iDbAlias.Provider.IsODBO)
                {
                    continue;
                }
                Torvodex.Olap.ObjectModel.IOlapDatabaseAlias olapAlias = iDbAlias as Torvodex.Olap.ObjectModel.IOlapDatabaseAlias;
                foreach (var dsetting in olapAlias.OlapSettings.DimensionSettings)
                {
                    // Each setting is checked out and, through finally, checked in again even if a
                    // COM call throws, so no setting is left checked out.
                    dsetting.CheckOut();
                    try
                    {
                        string value = dsetting.PrimaryAttributeCube;
                        // A property is written back only when the COM convertor reports a change;
                        // unchanged values are not assigned.
                        if (ConvertDimensionAttribute(ref value))
                        {
                            dsetting.PrimaryAttributeCube = value;
                        }
                        value = dsetting.PrimaryAttributeField;
                        if (ConvertDimensionAttribute(ref value))
                        {
                            dsetting.PrimaryAttributeField = value;
                        }
                        value = dsetting.SecondaryAttributeCube;
                        if (ConvertDimensionAttribute(ref value))
                        {
                            dsetting.SecondaryAttributeCube = value;
                        }
                        value = dsetting.SecondaryAttributeField;
                        if (ConvertDimensionAttribute(ref value))
                        {
                            dsetting.SecondaryAttributeField = value;
                        }
                    }
                    finally
                    {
                        dsetting.CheckIn();
                    }
                }
            }
        }


        /// <summary>
        /// Null or empty values are not sent to the COM convertor and count as unchanged. Otherwise
        /// the COM call may rewrite value in place, and its return value says whether it did.
        /// </summary>
        private bool ConvertDimensionAttribute(ref string value)
        {
            if (!string.IsNullOrEmpty(value) &&
                this.comConvertor.ConvertDimensionAttribute(ref value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the conversion level from UpgradeVersion: below 1 is Unsupported, above 8 is Ok,
        /// and 1 to 8 inclusive needs a content check. For example, version 3 in which every
        /// non-style report has an XML context returns NeedsUpdate, but a single such report with
        /// an empty context makes it Unsupported.
        /// </summary>
        protected override ConvertorVersion CanConvert(EltaNor.ObjectModel.IReportCatalog reportCatalog)
        {
            AlnoLix.Tree.Reporting catalog = reportCatalog as AlnoLix.Tree.Reporting;

            if (catalog.UpgradeVersion < 1)
            {
                return ConvertorVersion.Unsupported;
            }

            if (catalog.UpgradeVersion > 8)
            {
                // latest database version
                return ConvertorVersion.Ok;
            }

            // Only reports in folders one level below each top-level folder are inspected. Reports
            // directly in top-level folders, or deeper, do not affect the result.
            foreach (var f in catalog.ReportingFolders)
            {
                foreach (var subFolder in f.ReportingFolders)
                {
                    foreach (var report in subFolder.ReportingReports)
                    {
                        if (report.ReportingReportTypeEnum != AlnoLix.Tree.EReportingReportType.StyleReport)
                        {
                            if (string.IsNullOrEmpty(report.XMLContext))
                            {
                                return ConvertorVersion.Unsupported;
                            }
                        }
                    }
                }
            }

            return ConvertorVersion.NeedsUpdate;
        }


        /// <summary>
        /// Runs the catalog pipeline. If any step returns false or throws, the method returns false
        /// without calling Upgrade, so the catalog is marked upgraded only after every step
        /// succeeds.
        /// </summary>
        protected override bool Convert(EltaNor.ObjectModel.IReportCatalog reportCatalog)
        {
            try
            {
                if (reportCatalog.Type != ReportCatalogType.EvroLix)
                {
                    EmitMessage(ConvertorMessageLevel.Error, "Trying to convert non-onVision report catalog.");
                    return false;
                }

                // 0. Conversion of folders structure
                List<IFolder> folders = new List<IFolder>();
                // The folder list is captured before UpdateReportingStructure adds its own
                // folders, so the folders created there are not walked by the folder and POV
                // loops.
                CollectFolders(reportCatalog.RealReporting.Folders, folders);
                if (!UpdateReportingStructure(reportCatalog.RealReporting, folders))
                {
                    return false;
                }

                // UpdatePOVs walks the same captured folder list, so folders created by the
                // structure step are not visited.
                if (!UpdatePOVs(folders))
                {
                    return false;
                }

                if (!UpdateScripts(reportCatalog.RealReporting))
                {
                    return false;
                }


                // 1. Conversion of reports - must be done before settings because we need their IDs
                Dictionary<Guid, IReportBase> reports = new Dictionary<Guid, IReportBase>();
                // Collected after the structure step so every folder at any depth is searched. A
                // repeated report ID makes Dictionary.Add throw, which the catch below turns into
                // false.
                CollectReports(reportCatalog.RealReporting.Folders, reports);
                if (!UpdateReports(reports))
                {
                    return false;
                }

                // 2. Prepare for conversion of settings
                if (!UpdateSettings(reportCatalog, reports))
                {
                    return false;
                }

                // success !!!     
            }
            catch (Exception ex)
            {
                EmitMessage(ConvertorMessageLevel.Error, "Exception occured during conversion:\n{0}", ex);
                return false;
            }

            // Upgrade's result becomes this method's result, so a failure to mark the catalog
            // upgraded also fails the conversion.
            return reportCatalog.Upgrade();
        }

        /// <summary>
        /// Converts a client OLAP list by passing its raw stream bytes to the COM convertor.
        /// Returns null when no run is active or when the COM call reports failure.
        /// </summary>
        protected override EltaNor.Convertor.ListData ConvertClientList(Torvodex.Olap.ObjectModel.IClientOlapList list)
        {
            EltaNor.Convertor.ListData conv = null;
            if (this.comConvertor != null)
            {
                AlnoLix.Tree.ProjectList tList = list as AlnoLix.Tree.ProjectList;

                StreamWrapper wrapper = new StreamWrapper(new MemoryStream(tList.Stream));

                string xml;
                string alias;
                string query;
                bool relational;
                if (this.comConvertor.ConvertClientList(wrapper,out xml, out alias, out query,out relational))
                {
                    // An empty alias gives an OLAP client list (the Olap and Client flags
                    // together); any alias gives a relational list. Alias, query and index are
                    // copied in either case.
                    conv = new ListData(string.IsNullOrEmpty(alias) ? Torvodex.Olap.ObjectModel.ListType.Olap | Torvodex.Olap.ObjectModel.ListType.Client : Torvodex.Olap.ObjectModel.ListType.Relational);
                    conv.ListXml = xml;
                    conv.RelationalAlias = alias;
                    conv.RelationalQuery = query;
                    conv.RelationalIndex = relational;
                }

            }
            return conv;
        }



        /// <summary>
        /// Fills conversion structure
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="folders"></param>
        private bool UpdateReportingStructure(EltaNor.ObjectModel.bridaLor.IReportCatalog catalog, List<IFolder> folders)
        {
            // The phase has folders.Count + 3 steps: one per folder in the first loop, then one
            // after the folders are checked in, one after the style reports are checked in, and
            // one after missing root folders are created. For 10 folders that is 13 steps.
            progress.NextPhase(Resources.Strings.Info_UpdatingFolders, Resources.Strings.Info_CurrentStep, folders.Count + 3);

            // set starting report somewhere in the list !!!
            EmitMessage(ConvertorMessageLevel.Info, Resources.Strings.Info_UpdatingFolders);

            AlnoLix.Tree.ReportingFolder realFolder;
            List<AlnoLix.Tree.ReportingReport> styles = new List<AlnoLix.Tree.ReportingReport>();
            bool styleFolderExists = false;
            bool templateFolderExists = false;
            // A standard "Reports" folder is always added and checked in first. It becomes the
            // parent of any retyped standard folder that has no parent.
            IFolder parentFolder = catalog.Folders.Add("Reports", FolderType.Standard);
            AlnoLix.Tree.ReportingFolder defaultParent = parentFolder.Service<AlnoLix.Tree.ReportingFolder>();
            parentFolder.CheckIn(false);
            foreach (IFolder folder in folders)
            {
                realFolder = folder.Service<AlnoLix.Tree.ReportingFolder>();
                // Only folders whose type is still Unknown are retyped. Folders that already have
                // a type only take part in the root-folder checks below.
                if (realFolder.ReportingFolderTypeEnum == AlnoLix.Tree.EReportingFolderType.Unknown)
                {
                    // onVision 5.x folders
                    realFolder.Checkout(true);
                    // Template folders become style-report folders. Each of their reports becomes
                    // a template report, and any template link it has is cleared with a warning.
                    if (realFolder.IsTemplate)   // onVision 5.x template folder
                    {
                        realFolder.ReportingFolderTypeEnum = AlnoLix.Tree.EReportingFolderType.StyleReportFolder;
                        realFolder.Update(true);
                        foreach (AlnoLix.Tree.ReportingReport report in realFolder.ReportingReports)
                        {
                            report.Checkout(true);
                            report.ReportingReportTypeEnum = AlnoLix.Tree.EReportingReportType.TemplateReport;
                            // following situation should not never happen and if it was it's not repairable !!!
                            if (report.ReportTemplate != null)
                            {
                                EmitMessage(ConvertorMessageLevel.Warning, Resources.Strings.Warning_ReportChangedToStyle, report.ID, report.ReportTemplateID);
                                report.ReportTemplate = null;
                            }
                            report.Update(true);

                            // Retyped reports are collected so they can be checked in later
                            // through the report interface, after all folders are checked in.
                            styles.Add(report);
                        }
                    }
                    else
                    {
                        // a non-template folder
                        realFolder.ReportingFolderTypeEnum = AlnoLix.Tree.EReportingFolderType.StandardFolder;
                        // Parentless standard folders move under the new Reports folder, so they
                        // no longer count as root folders in the checks below.
                        if (realFolder.ReportingParentFolder == null)
                        {
                            realFolder.ReportingParentFolder = defaultParent;
                        }
                        realFolder.Update(true);

                        foreach (AlnoLix.Tree.ReportingReport report in realFolder.ReportingReports)
                        {
                            // In standard folders, manipulation reports become view reports and
                            // are collected with the style reports for the later check-in.
                            if (report.ReportingReportTypeEnum == AlnoLix.Tree.EReportingReportType.ManipulationReport)
                            {
                                // VUMulticube reports sent as style reports by the convertor plugin (why ???) 
                                report.Checkout(true);
                                report.ReportingReportTypeEnum = AlnoLix.Tree.EReportingReportType.ViewReport;
                                report.Update(true);

                                styles.Add(report);
                            }
                        }
                    }
                }

                // check next folder's parent...
                if (realFolder.ReportingParentFolder == null && realFolder.ReportingFolderTypeEnum == AlnoLix.Tree.EReportingFolderType.StyleReportFolder)
                {
                    // Set only for a style-report folder at the root, meaning it has no parent
                    // folder; the template-folder check below works the same way.
                    styleFolderExists = true;
                }
                if (realFolder.ReportingParentFolder == null && realFolder.ReportingFolderTypeEnum == AlnoLix.Tree.EReportingFolderType.TemplateFolder)
                {
                    templateFolderExists = true;
                }

                // need to refresh the root folder !!!
                AlnoLix.Tree.Reporting rootReporting = catalog.Service<AlnoLix.Tree.Reporting>();
                // The root folder collection is refreshed on every iteration, so parent changes
                // made for one folder are visible while the next folder is handled.
                rootReporting.ReportingFolders.Refresh();

                progress.NextStep(Resources.Strings.Info_CurrentStep);
            }

            foreach (IFolder folder in folders)
            {
                realFolder = folder.Service<AlnoLix.Tree.ReportingFolder>();
                // Every collected folder is checked in here, after all of them have been updated.
                realFolder.Checkin();
            }

            progress.NextStep(Resources.Strings.Info_CurrentStep);


            // now must check in all created style reports
            // there must not be only few reports becasue it requires binding to XML context !!!
            foreach (AlnoLix.Tree.ReportingReport styleReport in styles)
            {
                // Each collected report is checked in and refreshed through the IReport view of
                // the same object.
                IReport report = (IReport)styleReport;
                report.CheckIn();
                report.Refresh();
            }

            progress.NextStep(Resources.Strings.Info_CurrentStep);

            // create style reports folder if missing
            if (!styleFolderExists)
            {
                // Missing root folders are created and checked in at once, so the catalog always
                // ends with root Style Reports and Template Reports folders.
                IFolder styleFolder = catalog.Folders.Add("Style Reports", FolderType.Style);
                styleFolder.CheckIn(false);
            }

            // create template reports folder if missing
            if (!templateFolderExists)
            {
                IFolder templateFolder = catalog.Folders.Add("Template Reports", FolderType.Template);
                templateFolder.CheckIn(false);
            }

            progress.NextStep(Resources.Strings.Info_CurrentStep);


            EmitMessage(ConvertorMessageLevel.Output, Resources.Strings.Info_UpdatingFolders);

            return true;
        }


        /// <summary>
        /// Updates reports stream
        /// </summary>
        /// <param name="reports"></param>
        /// <returns></returns>
        private bool UpdateReports(Dictionary<Guid, IReportBase> reports)
        {
            // One progress step per report in the dictionary, including reports whose stream is
            // not converted.
            progress.NextPhase(Resources.Strings.Info_UpdatingReports, Resources.Strings.Info_CurrentStep, reports.Count);

            EmitMessage(ConvertorMessageLevel.Info, Resources.Strings.Info_UpdatingReports);

            BinaryReader reader = null;
            AlnoLix.Tree.ReportingReport report52;
            // One engine and page ID, taken from the COM convertor, is used below to look up every
            // report's context.
            EngineContextID engineContext = new EngineContextID(new EngineID((uint)this.comConvertor.EngineID), new PageID((uint)this.comConvertor.PageID));
            foreach (IReportBase report in reports.Values)
            {
                report52 = report.Service<AlnoLix.Tree.ReportingReport>();

                // Only table-based and manipulation reports have their streams converted. Other
                // report types get only the system-variable check at the end of the loop.
                if (report.Type == ReportType.TableBased || report.Type == ReportType.Manipulation)
                {
                    report.CheckOut();
                    // The report is checked out before its stream is read, and checked in once the
                    // converted stream has been stored and updated.
                    StreamWrapper source = report.GetStream();

                    EmitMessage(ConvertorMessageLevel.Debug, "Converting report : " + report.UniqueName + " ID : " + report.ID.ToString());

                    // 1. Convert report stream
                    try
                    {
                        object outobj;
                        // An exception here is logged as an error and stops the whole run, as
                        // does a call that returns no IStream.
                        this.comConvertor.ConvertReportStreamForJava(source, out outobj);
                        // The COM call returns an object that must be an IStream; any other result
                        // fails the whole run.
                        IStream istreamresult = outobj as IStream;
                        if (istreamresult != null)
                        {
                            report.SetStream(istreamresult);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        EmitMessage(ConvertorMessageLevel.Error, "Conversion failed for report '{0}':\n{1}", report.UniqueName, ex);
                        return false;
                    }

                    report.Update();
                    report.CheckIn();

                    // 2. Check out as we will change the report
                    report.CheckOut();

                    // 3. Update report definition
                    if (!UpdateReportDefinition(report))
                    {
                        // A false result from UpdateReportDefinition, which asks the COM convertor
                        // to convert the report by ID and unique name, stops the whole run.
                        EmitMessage(ConvertorMessageLevel.Error,"Update failed for report '{0}'. No report stream obtained.", report.UniqueName);
                        return false;
                    }

                    // When the stored report stream holds data, 5 bytes and three Int32 values (12
                    // bytes) are skipped, so the Boolean is read at byte offset 17 and becomes
                    // CalculateActionConditions. The stream property is then cleared.
                    if (report52.ReportStream != null && report52.ReportStream.Length > 0)
                    {
                        reader = new BinaryReader(new MemoryStream(report52.ReportStream));
                        reader.ReadBytes(5);
                        reader.ReadInt32();
                        reader.ReadInt32();
                        reader.ReadInt32();
                        report.Settings.CalculateActionConditions = reader.ReadBoolean();

                        reader.Close();
                        report52.ReportStream = null;
                    }

                    // 4. Rebind the context for each report to the actual report stream.
                    // This is necessary since the report contains context set for 5.1,
                    // if this wasn't done, the new context would be created when accessing
                    // report.ReportDefinitionContext and it wouldn't correspond to the data
                    // stored in the report (since the 5.1 and 5.2 contexts are different).
                    IReportContext reportContext = report.FindContext(engineContext);

                    // The definition context is overwritten from the context found for the engine
                    // and page ID built above.
                    report.ReportDefinitionContext.UpdateFrom(reportContext);

                    foreach (IReportScript script in report.Scripts)
                    {
                        int index = 0;
                        // Strips every "@Language=VBSCRIPT" marker (18 characters) first, then
                        // every "@Language=JSCRIPT" marker (17 characters), because the JScript
                        // search runs only once no VBScript marker remains. The language ends as
                        // JScript if any JScript marker was present, otherwise as VBScript if a
                        // VBScript marker was; code with one marker of each kind loses both and
                        // ends as JScript.
                        do
                        {
                            index = script.Code.IndexOf("@Language=VBSCRIPT", StringComparison.InvariantCultureIgnoreCase);
                            if (index != -1)
                            {
                                script.Language = ScriptLanguage.VBScript;
                                script.Code = script.Code.Remove(index, 18);
                            }
                            else
                            {
                                index = script.Code.IndexOf("@Language=JSCRIPT", StringComparison.InvariantCultureIgnoreCase);

                                if (index != -1)
                                {
                                    script.Language = ScriptLanguage.JScript;
                                    script.Code = script.Code.Remove(index, 17);
                                }
                            }
                        } while (index != -1);


                        // Scripts that had no marker and no language default to VBScript.
                        if (script.Language == ScriptLanguage.Unknown)
                        {
                            script.Language = ScriptLanguage.VBScript;
                        }
                    }

                    // 5. Check in after update of the report is completed
                    report.Update();
                    report.CheckIn();
                    report52.UnloadLazyProperties();
                }



                // Every report, converted or not, gets the system variables when its definition
                // has none, and each added variable is checked in separately.
                if (report.ReportDefinitionContext.ReportVariables.Count == 0)
                {
                    report.AddSystemVariables();

                    foreach (IReportDefinitionVariable variable in report.ReportDefinitionContext.ReportVariables)
                    {
                        variable.CheckIn();
                    }
                }


                progress.NextStep(Resources.Strings.Info_CurrentStep);
            }

            EmitMessage(ConvertorMessageLevel.Output, Resources.Strings.Info_UpdatingReports);
            return true;
        }


        /// <summary>
        /// Names each point of view from its shared string: the default-language text, else the
        /// first text, else "PointOfView" with a warning. It then maps the values and format types
        /// of its settings. One progress step per folder.
        /// </summary>
        private bool UpdatePOVs(List<IFolder> folders)
        {
            progress.NextPhase(Resources.Strings.Info_UpdatingPOVs, Resources.Strings.Info_CurrentStep, folders.Count);
            EmitMessage(ConvertorMessageLevel.Info, Resources.Strings.Info_UpdatingPOVs);
            AlnoLix.Tree.ReportingFolder reportingFolder;
            QuateTo.ObjectModel.IString name;
            QuateTo.ObjectModel.IText text;
            string povName;
            foreach (IFolder folder in folders)
            {
                reportingFolder = folder.Service<AlnoLix.Tree.ReportingFolder>();
                foreach (AlnoLix.Tree.ReportingPOV pov in reportingFolder.ReportingPOVs)
                {
                    povName = null;
                    pov.Checkout();
                    name = pov.ProjectSharedString as QuateTo.ObjectModel.IString;
                    // The default-language text may be absent, in which case the first text, if
                    // there is one, is used.
                    text = name.Texts[name.DefaultLanguage];
                    if (text != null)
                        povName = text.Text;
                    else if (name.Texts.Count > 0)
                        povName = name.Texts[0].Text;
                    pov.Name = string.IsNullOrEmpty(povName) ? "PointOfView" : povName;
                    pov.Update();
                    pov.Checkin();
                    // The warning is emitted after check-in and reports the fallback name.
                    if (string.IsNullOrEmpty(povName))
                        EmitMessage(ConvertorMessageLevel.Warning, string.Format(Resources.Strings.Warning_POVHasNoName, folder.ID, pov.Name));

                    foreach (AlnoLix.Tree.ReportingPOVSetting povSetting in pov.ReportingPOVSettings)
                    {
                        povSetting.Checkout();
                        // The comparison ignores case, so "<CURVAL>" also becomes "<Current>";
                        // values other than the two markers are kept.
                        if (string.Compare(povSetting.Value, "<curVal>", true) == 0)
                        {
                            povSetting.Value = "<Current>";
                        }
                        else if (string.Compare(povSetting.Value, "<firstVal>", true) == 0)
                        {
                            povSetting.Value = "<First>";
                        }
                        // Format types outside 0 to 16 are reset to 0. For example, 17 or -1
                        // become 0, while 16 is kept.
                        if (povSetting.FormatType.Value < 0 ||
                            povSetting.FormatType.Value > 16)
                            povSetting.FormatType = new AlnoLix.Tree.IntValue(0, false);
                        povSetting.Update();
                        povSetting.Checkin();
                    }
                }
                progress.NextStep(Resources.Strings.Info_CurrentStep);
            }
            EmitMessage(ConvertorMessageLevel.Output, Resources.Strings.Info_UpdatingPOVs);
            return true;
        }

        /// <summary>
        /// Converts repository scripts whose event type is still Unknown and leaves scripts with an
        /// event as they are. The phase is sized by the total script count, but it advances only
        /// for converted scripts.
        /// </summary>
        private bool UpdateScripts(EltaNor.ObjectModel.bridaLor.IReportCatalog catalog)
        {
            progress.NextPhase(Resources.Strings.Info_UpdatingScripts, Resources.Strings.Info_CurrentStep, catalog.Scripts.Count);
            EmitMessage(ConvertorMessageLevel.Info, Resources.Strings.Info_UpdatingScripts);

            foreach (IRepositoryScript script in catalog.Scripts)
            {
                if ((script as AlnoLix.Tree.ReportingScript).ReportingScriptEventEnum == AlnoLix.Tree.EReportingScriptEvent.Unknown)
                {
                    script.CheckOut();

                    // The type-library script is recognized by its exact name. It gets a fixed
                    // name and event, with no language handling.
                    if (script.Name == "####TLBINCLUDES")
                    {
                        script.Name = "TypeLibraries";
                        (script as AlnoLix.Tree.ReportingScript).ReportingScriptEventEnum = AlnoLix.Tree.EReportingScriptEvent.TypeLibraries;
                    }
                    else
                    {
                        // Names without "####ScriptID=" become named scripts; names with it are
                        // split into a base name and a numeric ID.
                        int index = script.Name.IndexOf("####ScriptID=");
                        if (index == -1)
                        {
                            (script as AlnoLix.Tree.ReportingScript).ReportingScriptEventEnum = AlnoLix.Tree.EReportingScriptEvent.NamedScript;
                        }
                        else
                        {
                            // The text after the 13-character marker must parse as an Int32;
                            // otherwise Convert.ToInt32 throws and the catalog conversion fails.
                            // For "Init####ScriptID=3", index is 4, id is 3 and the base name is
                            // "Init".
                            int id = System.Convert.ToInt32(script.Name.Substring(index + 13));
                            string name = script.Name.Substring(0, index);
                            // While the name is taken, the ID's digits are appended again. With
                            // "Init" already present and id 3, the name becomes "Init3", then
                            // "Init33" if that is also taken.
                            while (catalog.Scripts[name] != null)
                            {
                                name += id.ToString();
                            }
                            // After renaming, ID 1 makes a named script and any other ID makes the
                            // report-action-start handler.
                            script.Name = name;

                            (script as AlnoLix.Tree.ReportingScript).ReportingScriptEventEnum = id == 1 ? AlnoLix.Tree.EReportingScriptEvent.NamedScript : AlnoLix.Tree.EReportingScriptEvent.OnReportActionStart;
                        }

                        // only set the language as in version 5.2 they could have also been javascript
                        int index2 = 0;
                        // Same marker stripping as in UpdateReports: VBScript markers are removed
                        // first, then JScript markers, and a JScript marker decides the language.
                        do
                        {
                            index2 = script.Code.IndexOf("@Language=VBSCRIPT", StringComparison.InvariantCultureIgnoreCase);
                            if (index2 != -1)
                            {
                                script.Language = ScriptLanguage.VBScript;
                                script.Code = script.Code.Remove(index2, 18);
                            }
                            else
                            {
                                index2 = script.Code.IndexOf("@Language=JSCRIPT", StringComparison.InvariantCultureIgnoreCase);

                                if (index2 != -1)
                                {
                                    script.Language = ScriptLanguage.JScript;
                                    script.Code = script.Code.Remove(index2, 17);
                                }
                            }
                        } while (index2 != -1);


                        if (script.Language == ScriptLanguage.Unknown)
                        {
                            script.Language = ScriptLanguage.VBScript;
                        }
                    }

                    script.Update();
                    script.CheckIn();

                    progress.NextStep(Resources.Strings.Info_CurrentStep);
                }
            }

            EmitMessage(ConvertorMessageLevel.Output, Resources.Strings.Info_UpdatingScripts);
            return true;
        }

        /// <summary>
        /// Replaces the start-report setting in every user setting and every role setting of the
        /// catalog, turning a stored path or GUID into the converted report's unique name with the
        /// dictionary built by CollectReports. Two progress steps: one for users, one for roles.
        /// </summary>
        private bool UpdateSettings(EltaNor.ObjectModel.IReportCatalog catalog, Dictionary<Guid, IReportBase> reports)
        {
            AlnoLix.Tree.Reporting myReporting = catalog as AlnoLix.Tree.Reporting;

            // Settings are matched by reference against this start-report setting object from the
            // root.
            AlnoLix.Tree.Setting settReporting = myReporting.Root().Settings[AlnoLix.Tree.SettingID.Reporting.ReportingStartReport];

            progress.NextPhase(Resources.Strings.Info_UpdatingSettings, Resources.Strings.Info_CurrentStep, 2);
            EmitMessage(ConvertorMessageLevel.Info, Resources.Strings.Info_UpdatingSettings);

            string v;
            foreach (AlnoLix.Tree.ReportingUserSetting us in myReporting.ReportingUserSettings)
            {
                if (us.Setting == settReporting)
                {
                    AlnoLix.ObjectModel.DWCoreObjectUpdater.CheckOut(us);
                    v = us.Value;
                    UpdateSetting(ref v, reports);
                    us.Value = v;

                    AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(us);
                }
            }

            progress.NextStep(Resources.Strings.Info_CurrentStep);

            foreach (AlnoLix.Tree.ReportingRole rr in myReporting.ReportingRoles)
            {
                foreach (AlnoLix.Tree.ReportingRoleSetting rs in rr.ReportingRoleSettings)
                {
                    if (rs.Setting == settReporting)
                    {
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.CheckOut(rs);
                        v = rs.Value;
                        UpdateSetting(ref v, reports);
                        rs.Value = v;

                        AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(rs);
                    }
                }
            }

            progress.NextStep(Resources.Strings.Info_CurrentStep);


            EmitMessage(ConvertorMessageLevel.Output, Resources.Strings.Info_UpdatingSettings);
            return true;
        }


        /// <summary>
        /// A value with exactly four backslash-separated parts is cut down to its last part. If the
        /// result parses as a GUID, it becomes that report's unique name, or an empty string when
        /// no collected report has that ID. A non-GUID value with '-' after its first character is
        /// cleared, and other values are kept. For example, "a\b\c\{GUID}" keeps the GUID part and
        /// maps it, "Sales-Q1" becomes "", and "Sales" stays.
        /// </summary>
        private void UpdateSetting(ref string value, Dictionary<Guid, IReportBase> reports)
        {
            string[] split = value.Split('\\');
            if (split != null && split.Length == 4)
            {
                value = split[3];
            }

            Guid reportId = Guid.Empty;
            try
            {
                reportId = new Guid(value);
            }
            catch
            {
                if (value.IndexOf('-') > 0)
                {
                    value = "";
                }
            }

            if (reportId != Guid.Empty)
            {
                if (reports.ContainsKey(reportId))
                {
                    value = reports[reportId].UniqueName;
                }
                else
                {
                    value = "";
                }
            }
        }


        /// <summary>
        /// Updates report definition from provided definition
        /// </summary>
        /// <param name="report">report to update</param>
        private bool UpdateReportDefinition(IReportBase report)
        {
            // Returns false when no COM convertor is active.
            if (this.comConvertor == null)
            {
                return false;
            }

            // Style updating is requested only for manipulation reports. The COM convertor
            // receives the report's ID as a string and its unique name.
            bool updateStyles = report.Type == ReportType.Manipulation;

            if (this.comConvertor.ConvertReport(report.ID.ToString(), report.UniqueName, updateStyles,true))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Flattens the folder tree, adding each level's folders before any of their children.
        /// Roots A and B, with child A1 under A, give A, B, A1.
        /// </summary>
        private void CollectFolders(IFolders colFolders, List<IFolder> folders)
        {
            folders.AddRange(colFolders);

            foreach (IFolder f in colFolders)
            {
                if (f.Folders.Count > 0)
                {
                    CollectFolders(f.Folders, folders);
                }
            }
        }

        /// <summary>
        /// Gathers the reports of every folder at any depth, keyed by report ID; Dictionary.Add
        /// throws on a repeated ID.
        /// </summary>
        private void CollectReports(IFolders colFolders, Dictionary<Guid, IReportBase> reports)
        {
            foreach (IFolder f in colFolders)
            {
                foreach (IReportBase r in f.Reports)
                {
                    reports.Add(r.ID, r);
                }

                if (f.Folders.Count > 0)
                {
                    CollectReports(f.Folders, reports);
                }
            }
        }


        /// <summary>
        /// Callback raised by the COM convertor for each list it needs rewritten. The integer list
        /// type is cast to ListType, and the values are wrapped in ListData and passed to the base
        /// UpdateListXML. xml is set in every case, and the result is true only when that XML is
        /// non-empty.
        /// </summary>
        private bool comConvertor_UpdateListXML(string originalXml,
            string relationalAlias, string relationalQuery, bool relationalIndex, int listType, out string xml)
        {
            Torvodex.Olap.ObjectModel.ListType type = (Torvodex.Olap.ObjectModel.ListType)listType;

            ListData listData = new ListData(type);
            listData.ListXml = originalXml;
            listData.RelationalAlias = relationalAlias;
            listData.RelationalQuery = relationalQuery;
            listData.RelationalIndex = relationalIndex;
            xml = this.UpdateListXML(listData);

            return !string.IsNullOrEmpty(xml);
        }

    }
}
