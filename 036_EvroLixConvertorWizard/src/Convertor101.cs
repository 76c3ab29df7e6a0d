/*
 * Runs a wizard conversion step that rewrites each selected project and its report catalogs
 * through a COM converter object, reporting progress and messages along the way. Convert() creates
 * the COM converter and hands it a pinned handle to the application. For each project, and then
 * for each catalog in that project, it logs into a conversion session and passes a handle to that
 * session to the COM object before converting. Converting a catalog runs four stages in a fixed
 * order: folder structure, folder-based prints turned into books, report streams and definitions,
 * and user and role settings. The catalog history is then dropped and the catalog is upgraded.
 */
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using AlnoLix.Tools;
using AlnoLix.Tree;
using EltaNor.Convertor;
using EltaNor.Forms;
using EvroLix.ConvertorWizard.Conversion;
using EvroLix.ConvertorWizard.Resources;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;
using EltaNor.OlapObjectModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

namespace EvroLix.ConvertorWizard
{
	/// <summary>
	/// Catalog converter that specialises the shared base converter of the same name; every COM
	/// call made by the helpers depends on the converter and session that Convert() sets up.
	/// </summary>
	class Convertor101 : EltaNor.Convertor.Convertor101
	{
		/// <summary>
		/// COM converter used for report stream and definition conversion; it is created and
		/// released only inside Convert(), and is null outside that call.
		/// </summary>
		private InteropComApi.ConvertorClass _comConvertor;

		public Convertor101(ConversionContext _context, ProgressWindow _progress)
			: base(_context, _progress)
		{
		}

		/// <summary>
		/// The single initialization phase matches the one NextStep call made after the COM
		/// converter is initialised.
		/// </summary>
		public override int InitializationPhases
		{
			get { return 1; }
		}

		/// <summary>
		/// Four phases per catalog, one for each helper that calls progress.NextPhase:
		/// UpdateFolderStructure, ConvertFolderPrints, UpdateReports and UpdateSettings.
		/// </summary>
		public override int ConvertCatalogPhases
		{
			get { return 4; }
		}

		/// <summary>
		/// Asks for confirmation only when history is enabled, because catalog conversion drops the
		/// history; returning false stops the conversion.
		/// </summary>
		public override bool BeforeConversion(ICOSConnection connection, IApplicationMessages messages)
		{
			if (connection.Service<IHistoryAdministration>().IsHistoryEnabled())
			{
				// Only Cancel aborts; any other answer lets the conversion go on.
				if (messages.Question(Strings.Question_DropHistory) == QuestionResult.Cancel)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// This method implements the onVision specific conversion of report defining folders and report definitions.
		/// </summary>
		public override ConversionResult Convert()
		{
			// The session and both handles are declared outside the try block so that the finally
			// block can close and free whatever was created before an early return or an
			// exception.
			Application.OVSession session = null;
			GCHandle handle = new GCHandle();
			GCHandle hSession = new GCHandle();
			try
			{
				_comConvertor = new InteropComApi.ConvertorClass();
				// The application object is pinned by a GCHandle, and the handle's pointer value
				// is what the COM converter receives; the handle stays allocated until the finally
				// block frees it.
				handle = GCHandle.Alloc((context as OVConversionContext).Application);
				if (_comConvertor.Initialize(GCHandle.ToIntPtr(handle).ToInt32()) == false)
				{
					EmitMessage(ConvertorMessageLevel.Error, "API Convertor initialization failed.");
					return ConversionResult.Error;
				}

				progress.NextStep(Strings.Info_CurrentStep);

				// convert all catalogs in all selected projects
                foreach (ProjectConversionInfo projectInfo in context.Projects)
                {
                    DateTime _projDt = DateTime.Now;
                    progress.Text = string.Format(Strings.Info_ProjectConversion, projectInfo.Project.UniqueName);
                    EmitMessage(ConvertorMessageLevel.InformationExt, Strings.Info_ProjectConversion, projectInfo.Project.UniqueName);

                    // 1) Check, if catalog exists
                    EltaNor.ObjectModel.IReportCatalog refCat = projectInfo.FirstCatalog;
                    // A project without a first catalog stops the whole run with Error, including
                    // the projects that follow it.
                    if (refCat == null)
                    {
                        EmitMessage(ConvertorMessageLevel.Error, Strings.Error_NoCatalog, projectInfo.Project.UniqueName);
                        return ConversionResult.Error;
                    }

                    // 1)  Convert Projects
                    if (projectInfo.ConvertProject)
                    {
                        // Project-level conversion logs in against the project's first catalog,
                        // while the catalog loop below logs in again separately for each catalog.
                        session = (context as OVConversionContext).Application.LoginForConversion(
                            context.COS,
                            projectInfo.Project,
                            refCat);

                        // Any handle from an earlier session is freed before the new one is
                        // allocated, so that at most one session handle is held at a time.
                        if (hSession.IsAllocated)
                        {
                            hSession.Free();
                        }
                        hSession = GCHandle.Alloc(session);
                        // The COM converter must know the current session before Convert runs,
                        // because UpdateReports calls into it for every report.
                        _comConvertor.SetSession(GCHandle.ToIntPtr(hSession).ToInt32());
                        if (!Convert(projectInfo.Project))
                        {
                            EmitMessage(ConvertorMessageLevel.Error, Strings.Error_ProjectConversionFailed, projectInfo.Project.UniqueName);
                            return ConversionResult.Error;
                        }
                        // The session is detached from the COM object before it is closed, so the
                        // converter is not left holding a closed session.
                        _comConvertor.SetSession(0);
                        session.Close();
                        GC.Collect();
                    }

                    // 2) catalogs within the project can be different, therefore we iterate processing einvidual ReportCatalog
                    //    unique names are passed along with the COM call ConvertReport to ensure correct context for the COM code 
					foreach (EltaNor.ObjectModel.IReportCatalog reportCatalog in projectInfo.ReportCatalogs)
					{
						DateTime dt = DateTime.Now;
						progress.Text = string.Format(Strings.Info_CatalogConversion, reportCatalog.UniqueName);
						EmitMessage(ConvertorMessageLevel.InformationExt, Strings.Info_CatalogConversion, reportCatalog.UniqueName);

						// A fresh session per catalog gives the COM calls the right catalog
						// context, alongside the unique names passed to ConvertReport.
						session = (context as OVConversionContext).Application.LoginForConversion(
							context.COS,
							projectInfo.Project,
							reportCatalog);

						if (hSession.IsAllocated)
						{
							hSession.Free();
						}
						hSession = GCHandle.Alloc(session);
						_comConvertor.SetSession(GCHandle.ToIntPtr(hSession).ToInt32());
						if (!Convert(reportCatalog))
						{
							EmitMessage(ConvertorMessageLevel.Error, Strings.Error_CatalogConversionFailed, reportCatalog.UniqueName);
							return ConversionResult.Error;
						}
						_comConvertor.SetSession(0);
						session.Close();
						GC.Collect();

						EmitMessage(ConvertorMessageLevel.OkExt, Strings.Info_CatalogConversion, DateTime.Now - dt, reportCatalog.UniqueName);
					}
					EmitMessage(ConvertorMessageLevel.OkExt, Strings.Info_ProjectConversion, DateTime.Now - _projDt, projectInfo.Project.UniqueName);
				}
			}
			catch (Exception ex)
			{
				EmitMessage(ConvertorMessageLevel.Error, Strings.Error_Unknown, ex);
				return ConversionResult.Error;
			}
			finally
			{
				// Closes a session only if one is still active, which happens when a conversion
				// step returned early or threw; sessions closed in the loops are skipped here.
				if (session != null && session.IsActive)
				{
					_comConvertor.SetSession(0);
					session.Close();
				}
				// Releases the COM converter in every outcome and clears the field, so
				// UpdateReportDefinitionWithoutLists returns false if it is called afterwards.
				Marshal.ReleaseComObject(_comConvertor);
				_comConvertor = null;
				if (hSession.IsAllocated)
				{
					hSession.Free();
				}
				if (handle.IsAllocated)
				{
					handle.Free();
				}
			}
			// OK is reached only when every project and catalog converted without an early return.
			return ConversionResult.OK;
		}

		/// <summary>
		/// Accepts catalogs whose UpgradeVersion lies from 8 to 16 inclusive; for example, 7 is
		/// TooOld, 17 is TooNew, and 8 or 16 is OK. Any catalog that is not a Reporting instance
		/// throws.
		/// </summary>
		protected override ConvertorVersion CanConvert(EltaNor.ObjectModel.IReportCatalog reportCatalog)
		{
			AlnoLix.Tree.Reporting reporting = reportCatalog as AlnoLix.Tree.Reporting;
			if (reporting == null)
				throw new InvalidOperationException();
			if (reporting.UpgradeVersion < 8)
				return ConvertorVersion.TooOld;
			if (reporting.UpgradeVersion > 16)
				return ConvertorVersion.TooNew;
			return ConvertorVersion.OK;
		}

		/// <summary>
		/// Runs the four catalog stages in a fixed order and returns the result of Upgrade only
		/// when all of them succeed. Any exception is reported and turned into false before Upgrade
		/// is reached.
		/// </summary>
		protected override bool Convert(EltaNor.ObjectModel.IReportCatalog reportCatalog)
		{
			try
			{
				if (reportCatalog.Type == ReportCatalogType.EvroLix)
				{
					// collect reports
					Dictionary<Guid, EltaNor.ObjectModel.bridaLor.IReportBase> colReports = new Dictionary<Guid, EltaNor.ObjectModel.bridaLor.IReportBase>();
					// Reports are gathered from the whole folder tree before the folders are
					// restructured, keyed by report ID.
					CollectReports(reportCatalog.RealReporting.Folders, colReports);

					// older catalogs: convert list definitions
					bool bConvertLists = false;
					AlnoLix.Tree.Reporting catalog = reportCatalog as AlnoLix.Tree.Reporting;
                    // List definitions are rewritten only for catalogs at version 9 or lower;
                    // given the CanConvert range, that means versions 8 and 9.
                    if (catalog.UpgradeVersion <= 9)
                    {
                        bConvertLists = true;
                    }

					// convert folder structure
					if (!UpdateFolderStructure(catalog))
						return false;

					// convert folder based print
					if (!ConvertFolderPrints(reportCatalog.RealReporting))
						return false;

					// convert reports
					if (!UpdateReports(colReports, bConvertLists, catalog))
						return false;

					// convert settings
					if (!UpdateSettings(catalog))
						return false;

					// history would not work on converted catalog, so drop it
					IHistoryAdministration hs = reportCatalog.Parent.Parent.Service<IHistoryAdministration>();
					// History is dropped with a cutoff set one day after the current time.
					hs.DropHistory(reportCatalog.RealReporting, DateTime.Now.AddDays(1));
				}
				else
				{
					EmitMessage(ConvertorMessageLevel.Error, "Trying to convert non-onVision report catalog.");
					return false;
				}
			}
			catch (Exception cex)
			{
				EmitMessage(ConvertorMessageLevel.Error, "Exception occurred during conversion:\n{0}", cex);
				return false;
			}

			// Upgrade runs only after every stage has succeeded and the history has been dropped.
			return reportCatalog.Upgrade();
		}

		/// <summary>
		/// Ensures that a standard parent folder exists along with the standard and internal book
		/// folders, then walks the folder tree and gives unnamed folders a default name.
		/// ConvertFolderPrints depends on the standard book folder that this step guarantees.
		/// </summary>
		private bool UpdateFolderStructure(AlnoLix.Tree.Reporting catalog)
		{
			EltaNor.ObjectModel.bridaLor.IReportCatalog ovCat = (catalog as EltaNor.ObjectModel.IReportCatalog).RealReporting;

			progress.NextPhase(Strings.Info_UpdatingFolders, Strings.Info_CurrentStep, catalog.ReportingFolders.Count);
			EmitMessage(ConvertorMessageLevel.InformationExt, Strings.Info_UpdatingFolders);

			// check if folder only structure - no template yet at this point...
			bool bHasParentFolders = false;
			// A standard folder without a POV area background counts as an existing parent folder;
			// finding one skips the restructuring below.
			foreach (ReportingFolder folder in catalog.ReportingFolders)
			{
				if (folder.ReportingPOVAreaBackgroundID == Guid.Empty &&
					folder.ReportingFolderTypeEnum == EReportingFolderType.StandardFolder)
				{
					// at least one Folder ...
					bHasParentFolders = true;
					break;
				}
			}

			// With no such folder, a new "Reports" folder is created and every other standard
			// folder is moved under it.
			if (bHasParentFolders == false)
			{
				// create common parent folder
				EltaNor.ObjectModel.bridaLor.IFolder parent = ovCat.Folders.Add("Reports", FolderType.Standard);
				ReportingFolder parentDW = parent.Service<ReportingFolder>();
				parent.CheckIn(false);

				// put all other folders into the parent folder
				List<ReportingFolder> lstFolders = new List<ReportingFolder>();
				// The folders are collected first, skipping the new parent by ID, so that the
				// updates below do not run while the folder collection is being enumerated.
				foreach (ReportingFolder dwf in catalog.ReportingFolders)
				{
					if (dwf.ID == parent.ID)
						continue;
					if (dwf.ReportingFolderTypeEnum == EReportingFolderType.StandardFolder)
					{
						lstFolders.Add(dwf);
					}
				}
				// Moved folders are reparented and temporarily marked Unknown; they are set back
				// to StandardFolder only after the parent itself has been marked StandardFolder.
				foreach (ReportingFolder folder in lstFolders)
				{
					folder.Checkout(true);
					folder.ReportingParentFolder = parentDW;
					folder.ReportingFolderTypeEnum = EReportingFolderType.Unknown;
					folder.Checkin(true);
				}

				// convert parent folder type to Folder
				parentDW.Checkout(true);
				parentDW.ReportingFolderTypeEnum = EReportingFolderType.StandardFolder;
				parentDW.Checkin(true);

				// convert folder types
				foreach (ReportingFolder dwf in lstFolders)
				{
					// Restores the StandardFolder type on each folder that was moved.
					dwf.Checkout(true);
					dwf.ReportingFolderTypeEnum = EReportingFolderType.StandardFolder;
					dwf.Checkin(true);
				}
			}
			// Refreshes the collection so that the walk below sees the new parent and the new
			// folder hierarchy.
			catalog.ReportingFolders.Refresh();

			// check if book folders exist
			bool bReportBookFolder = false;
			bool bInternalBookFolder = false;
			// Scans the book folders for a Standard one and a ScheduleBound one; the loop stops
			// early once both are found.
			foreach (ReportingBookFolder bf in catalog.ReportingBookFolders)
			{
				if (bf.ReportingBookFolderTypeEnum == EReportingBookFolderType.Standard)
					bReportBookFolder = true;
				if (bf.ReportingBookFolderTypeEnum == EReportingBookFolderType.ScheduleBound)
					bInternalBookFolder = true;
				if (bReportBookFolder && bInternalBookFolder)
					break;
			}

			// create report book folder
			if (bReportBookFolder == false)
			{
				EltaNor.ObjectModel.bridaLor.IBookFolder bf = ovCat.BookFolders.Add(
					"Report Books",
					BookFolderType.Standard);
				bf.CheckIn(false);
			}

			// create internal book folder
			if (bInternalBookFolder == false)
			{
				EltaNor.ObjectModel.bridaLor.IBookFolder bf = ovCat.BookFolders.Add(
					"Internal Books",
					BookFolderType.Internal);
				bf.CheckIn(false);
			}

			// iterate all folders and fix empty folder names
			Queue<ReportingFolder> folders = new Queue<ReportingFolder>(catalog.ReportingFolders.Cast<ReportingFolder>());
			while (folders.Count > 0)
			{
				ReportingFolder folder = folders.Dequeue();
				if (folder.ProjectNameSharedString == null)
				{
					FixFolderName(folder, ovCat.Parent);
					EmitMessage(ConvertorMessageLevel.Warning, Strings.Warning_FolderWithoutName, folder.ID, folder.Name);
				}
				// Leaf folders can have a null or empty child collection; both cases are skipped.
				if (folder.ReportingFolders != null && folder.ReportingFolders.Count > 0)
				{
					foreach (ReportingFolder child in folder.ReportingFolders)
					{
						folders.Enqueue(child);
					}
				}
			}

			EmitMessage(ConvertorMessageLevel.OkExt, Strings.Info_UpdatingFolders);
			return true;
		}

		/// <summary>
		/// Converts each collected report in turn: optional list rewrite, name fix, template-folder
		/// adjustments, stream conversion through COM, and definition update. The first failure
		/// returns false, and the caller then stops the catalog.
		/// </summary>
		private bool UpdateReports(Dictionary<Guid, EltaNor.ObjectModel.bridaLor.IReportBase> reports, bool convertlists, AlnoLix.Tree.Reporting catalog)
		{
			progress.NextPhase(Strings.Info_UpdatingReports, Strings.Info_CurrentStep, reports.Count);
			EmitMessage(ConvertorMessageLevel.InformationExt, Strings.Info_UpdatingReports);

			foreach (EltaNor.ObjectModel.bridaLor.IReportBase report in reports.Values)
			{
				if (convertlists)
				{
					// process all lists
					EltaNor.ObjectModel.bridaLor.IReportContext ctx = report.ReportDefinitionContext;
					foreach (EltaNor.ObjectModel.bridaLor.IReportObject robj in ctx.ReportObjects)
					{
						string listDefinition = robj.LocalListDefinition;
						// Only non-empty list definitions whose list type has bit 0x10000000 set
						// are rewritten; all others stay unchanged.
						if ((string.IsNullOrEmpty(listDefinition) == false) &&
							((int)robj.List.Type & 0x10000000) == 0x10000000)
						{
							UpdateListXml(ref listDefinition, true);
							robj.LocalListDefinition = listDefinition;
						}
					}
				}

				// dwr is the tree-level view of the same report and is used for the name, type and
				// folder changes below.
				ReportingReport dwr = report.Service<ReportingReport>();
				if (report.Name == null)
				{
					FixReportName(dwr, report.Parent.Catalog.Parent);
					EmitMessage(ConvertorMessageLevel.Warning, Strings.Warning_ReportWithoutName, report.ID, dwr.Name);
				}

				// Adjusts only non-style reports that live in a Template folder, choosing by
				// whether an XML template is present.
				if (report.Parent.Type == FolderType.Template && report.Type != ReportType.Style)
				{
					dwr.Checkout(true);
					// Without an XML template, the report is moved to a folder by type. Every
					// matching folder is assigned in turn, so the last match found is the one
					// kept.
					if (dwr.XMLTemplate == null)
					{
						if (report.Type == ReportType.Template)
						{
							// template
							foreach (ReportingFolder folder in catalog.ReportingFolders.Cast<ReportingFolder>().Where(
								delegate(ReportingFolder folder) { return folder.ReportingFolderTypeEnum == EReportingFolderType.TemplateFolder; }))
							{
								EmitMessage(ConvertorMessageLevel.Warning, Strings.Warning_ReportChangedFolderToTemplate, dwr.ID);
								dwr.IDReportingParentFolder = folder.ID;
							}
						}
						else
						{
							// standard report
							if (report.Type == ReportType.Menu)
							{
								dwr.ReportingReportTypeEnum = EReportingReportType.StyleMenu;
							}

							// folder
							foreach (ReportingFolder folder in catalog.ReportingFolders.Cast<ReportingFolder>().Where(
								delegate(ReportingFolder folder) { return folder.ReportingFolderTypeEnum == EReportingFolderType.StandardFolder; }))
							{
								EmitMessage(ConvertorMessageLevel.Warning, Strings.Warning_ReportChangedFolderToStandard, dwr.ID);
								dwr.IDReportingParentFolder = folder.ID;
							}
						}
					}
					else
					{
						// custom report
						dwr.ReportingReportTypeEnum = EReportingReportType.CustomReport;
						// A custom report loses any link to a report template, and a warning
						// records the template ID that was removed.
						if (dwr.ReportTemplate != null)
						{
							EmitMessage(ConvertorMessageLevel.Warning, Strings.Warning_ReportChangedToStyle, dwr.ID, dwr.ReportTemplateID);
							dwr.ReportTemplate = null;
						}
					}
					dwr.Checkin(true);
				}

				// check out the report so that its body is writable for SetStream
				report.CheckOut();
				// Only Standard, Style and Template reports carry a stream and a definition that
				// need conversion; every other type is only updated and checked in.
				if (report.Type == ReportType.Standard || report.Type == ReportType.Style || report.Type == ReportType.Template)
				{
					// convert report stream to version 101 format, if required
					StreamWrapper stream = report.GetStream();
					EmitMessage(ConvertorMessageLevel.Information, Strings.Info_ConvertingReport, report.LocalizedName, report.UniqueName);
					try
					{
						object output;
						// The COM converter reads the report's stream and returns a converted
						// stream object through the out parameter.
						_comConvertor.ConvertReportStreamForJava(
							stream,      // IUnknown* pIStreamIn
							out output); // IUnknown** ppIStreamOut

						// Output that is not an IStream ends the whole report pass with false.
						IStream _stream = output as IStream;
                        if (_stream == null)
                        {
                            return false;
                        }
                        report.SetStream(_stream);
					}
					catch (Exception ex)
					{
						EmitMessage(ConvertorMessageLevel.Error, Strings.Error_ReportConversion, report.LocalizedName, report.UniqueName, ex);
						return false;
					}
				}
				// Update and CheckIn run for every report type, so the checkout taken above is
				// always paired unless a failure returned first.
				report.Update();
				report.CheckIn();

				// A second checkout is needed because the report was checked in after its stream
				// was written; the definition update then runs on the stored converted stream.
				if (report.Type == ReportType.Standard || report.Type == ReportType.Style || report.Type == ReportType.Template)
				{
					report.CheckOut();
					// update the report definition
					if (!UpdateReportDefinitionWithoutLists(report))
					{
						EmitMessage(ConvertorMessageLevel.Error, Strings.Error_ReportUpdate, report.LocalizedName, report.UniqueName);
						return false;
					}
					report.Update();
					report.CheckIn();
				}
				// Lazy properties are unloaded after each report to limit how much data stays
				// loaded over a long pass.
				dwr.UnloadLazyProperties();

				// One progress step per report, which matches the step count given to NextPhase.
				progress.NextStep(Strings.Info_CurrentStep);
			}
			EmitMessage(ConvertorMessageLevel.OkExt, Strings.Info_UpdatingReports);
			return true;
		}

		/// <summary>
		/// Convert the folder names from empty string (strange) to "Folder" per language
		/// </summary>
		/// <param name="dwfolder"></param>
		/// <param name="project"></param>
		private static void FixFolderName(AlnoLix.Tree.ReportingFolder dwfolder, AlnoLix.ObjectModel.IProject project)
		{
			// Changes the folder only when the checkout succeeds. If the common subsystem is
			// missing, the folder is checked back in without a name.
			if (dwfolder.Checkout(true))
			{
				QuateTo.ObjectModel.ICommonSubSystem subsystem = project.SubSystems[SubSystemType.Common]
							as QuateTo.ObjectModel.ICommonSubSystem;
				if (subsystem != null)
				{
					// Adds a shared string whose two arguments are both the localized folder name
					// and links it to the folder.
					QuateTo.ObjectModel.IString str = subsystem.Strings.Add(
						Strings.FolderName,
						Strings.FolderName);
					dwfolder.ProjectNameSharedString = str.Service<ProjectSharedString>();
				}
				dwfolder.Checkin(true);
			}
		}

		/// <summary>
		/// Convert the report names from empty string to "Report" per language
		/// </summary>
		/// <param name="dwreport"></param>
		/// <param name="project"></param>
		private static void FixReportName(AlnoLix.Tree.ReportingReport dwreport, AlnoLix.ObjectModel.IProject project)
		{
			// Same rules as FixFolderName, applied to a report: it runs only after a successful
			// checkout and uses the localized report name.
			if (dwreport.Checkout(true))
			{
				QuateTo.ObjectModel.ICommonSubSystem subsystem = project.SubSystems[SubSystemType.Common]
							as QuateTo.ObjectModel.ICommonSubSystem;
				if (subsystem != null)
				{
					QuateTo.ObjectModel.IString str = subsystem.Strings.Add(
						Strings.ReportName,
						Strings.ReportName);
					dwreport.ProjectNameSharedString = str.Service<ProjectSharedString>();
				}
				dwreport.Checkin(true);
			}
		}

		/// <summary>
		/// Replaces each ReportingUseStartReport user or role setting with a
		/// Reporting_Views_StartupMode setting for the same owner, then deletes the old one.
		/// NextStep is called twice, matching the two steps given to NextPhase.
		/// </summary>
		private bool UpdateSettings(AlnoLix.Tree.Reporting catalog)
		{
			Setting set1 = catalog.Root().Settings[SettingID.Reporting.ReportingUseStartReport];
			Setting set2 = catalog.Root().Settings[SettingID.Reporting.Reporting_Views_StartupMode];

			progress.NextPhase(Strings.Info_UpdatingSettings, Strings.Info_CurrentStep, 2);
			EmitMessage(ConvertorMessageLevel.InformationExt, Strings.Info_UpdatingSettings);

			// persons
			List<ReportingUserSetting> lstResettings = new List<ReportingUserSetting>();
			// Old user settings are collected before the loop that adds new settings and deletes
			// old ones, so that loop does not change the collection while it is being enumerated.
			foreach (ReportingUserSetting resetting in catalog.ReportingUserSettings)
			{
				if (resetting.Setting == set1)
				{
					lstResettings.Add(resetting);
				}
			}
			foreach (ReportingUserSetting resetting in lstResettings)
			{
				ReportingUserSetting newresetting = catalog.ReportingUserSettings.Add();
				newresetting.Setting = set2;
				newresetting.AuthorizationObject = resetting.AuthorizationObject;
				// Value mapping: "0" becomes "2", and any other value, including "1", becomes "1".
				if (resetting.Value == "0")
				{
					newresetting.Value = "2";
				}
				else
				{
					// is "1"
					newresetting.Value = "1";
				}
				newresetting.Checkin(true);

				resetting.Checkout(true);
				resetting.Delete(true);
				resetting.Checkin(true);
			}

			// roles
			progress.NextStep(Strings.Info_CurrentStep);
			List<ReportingRoleSetting> lstRolesettings = new List<ReportingRoleSetting>();
			foreach (ReportingRole role in catalog.ReportingRoles)
			{
				// The list is reused for every role, so it is cleared before each role's settings
				// are scanned.
				lstRolesettings.Clear();
				foreach (ReportingRoleSetting resetting in role.ReportingRoleSettings)
				{
					if (resetting.Setting == set1)
					{
						lstRolesettings.Add(resetting);
					}
				}
				// Role settings follow the same value mapping as user settings, but no
				// authorization object is copied, since the new setting belongs to the role's own
				// collection.
				foreach (ReportingRoleSetting resetting in lstRolesettings)
				{
					ReportingRoleSetting newresetting = role.ReportingRoleSettings.Add();
					newresetting.Setting = set2;
					if (resetting.Value == "0")
					{
						newresetting.Value = "2";
					}
					else
					{
						// is "1"
						newresetting.Value = "1";
					}
					newresetting.Checkin(true);

					resetting.Checkout(true);
					resetting.Delete(true);
					resetting.Checkin(true);
				}
			}

			progress.NextStep(Strings.Info_CurrentStep);
			EmitMessage(ConvertorMessageLevel.OkExt, Strings.Info_UpdatingSettings);

			return true;
		}

		/// <summary>
		/// Turns the print definition of each child of the folder-based folder into a book in the
		/// standard book folder, then deletes the old print. First throws if either folder is
		/// missing; Convert turns that exception into a failed catalog.
		/// </summary>
		private bool ConvertFolderPrints(EltaNor.ObjectModel.bridaLor.IReportCatalog catalog)
		{
			IBookFolder bf = catalog.BookFolders.First(delegate(IBookFolder f) { return f.Type == BookFolderType.Standard; });
			IFolder f2 = catalog.Folders.First(delegate(IFolder f) { return f.Type == FolderType.FolderBased; });
			f2.Refresh();

			progress.NextPhase(Strings.Info_ConvertingFolderPrints, Strings.Info_CurrentStep, f2.Folders.Count);
			EmitMessage(ConvertorMessageLevel.InformationExt, Strings.Info_ConvertingFolderPrints);

			// Each direct child of the folder-based folder yields at most one book.
			foreach (IFolder folder in f2.Folders)
			{
				ReportingFolder dwfolder = folder.Service<ReportingFolder>();
				// Folders without a print definition still advance the progress bar, so the step
				// count stays equal to the folder count.
				if (dwfolder.ReportingFolderPrints.Count == 0)
				{
					progress.NextStep(Strings.Info_CurrentStep);
					continue;
				}

				// Only the first print definition of a folder is converted; the recursive delete
				// below removes that definition along with its subtree.
				ReportingFolderPrint print = dwfolder.ReportingFolderPrints[0];
				IBook book = bf.Books.Add(folder.LocalizedName);
				EmitMessage(ConvertorMessageLevel.Information, Strings.Info_ConvertingFolderPrint, folder.LocalizedName, folder.UniqueName, book.LocalizedName, book.UniqueName);
				book.Description = "Generated during conversion of batch print definition for folder " + folder.LocalizedName;
				book.CanUseForPrinting = true;
				book.CanUseForScheduling = true;
				book.Settings.OriginalDefiningFolderUniqueName = folder.UniqueName;

				EltaNor.ObjectModel.bridaLor.IReportBase indexReport;
				ConvertFolderPrint(print, book, out indexReport);

				// Maps each printed report to its print settings, keyed by the resolved report
				// object so that it can be matched against the subfolder reports. A report listed
				// twice makes Dictionary.Add throw.
				Dictionary<EltaNor.ObjectModel.bridaLor.IReportBase, ReportingReportPrint> colOrderedPrints = new Dictionary<EltaNor.ObjectModel.bridaLor.IReportBase, ReportingReportPrint>();
				foreach (ReportingReportPrint reportPrint in print.ReportingReportPrints)
				{
					if (reportPrint.ReportingReport != null)
					{
						colOrderedPrints.Add((reportPrint.ReportingReport as EltaNor.ObjectModel.IReport).RealReport, reportPrint);
					}
				}

				// Reports are added in subfolder position order and then report position order,
				// and only reports that have a print entry are included.
				foreach (IFolder subFolder in folder.Folders.SortedByPosition)
				{
					bool bFirst = true;
					foreach (EltaNor.ObjectModel.bridaLor.IReportBase report in subFolder.Reports.SortedByPosition)
					{
						ReportingReportPrint reportPrint;
						if (colOrderedPrints.TryGetValue(report, out reportPrint))
						{
							IBookReport bookReport;
							if (indexReport != null)
							{
								// When an index report exists, it is added as a table of contents
								// before the first printed report of each subfolder. A subfolder
								// with no printed reports gets none.
								if (bFirst)
								{
									bookReport = AddReportToBook(book, indexReport);
									if (bookReport != null)
									{
										bookReport.Type = BookReportType.TableOfContent;
									}
									bFirst = false;
								}
							}
							bookReport = AddReportToBook(book, report);
							if (bookReport != null)
							{
								ConvertReportPrint(reportPrint, bookReport);
							}
						}
					}
				}
				// The book is saved and checked in before the old print definition is removed.
				book.Update();
				book.CheckIn();

				print.CheckoutRecursive(true, true);
				print.DeleteRecursive(true);
				print.CheckinRecursive(true);

				progress.NextStep(Strings.Info_CurrentStep);
			}

			EmitMessage(ConvertorMessageLevel.OkExt, Strings.Info_ConvertingFolderPrints);
			return true;
		}

		/// <summary>
		/// Copies the layout of a print definition into the book: cover page, index report, header
		/// and footer, page settings, layout mode and viewer edit rights. The index report is
		/// returned instead of added, so that ConvertFolderPrints can place it once per subfolder.
		/// </summary>
		private void ConvertFolderPrint(ReportingFolderPrint print, IBook book, out EltaNor.ObjectModel.bridaLor.IReportBase indexReport)
		{
			indexReport = null;

			// Global page numbering in the book follows the PageNumbering flag of the old print
			// layout.
			PrintLayout layout = PrintLayout.Load(print.XMLPrintLayout);
			book.Settings.UseGlobalPageNumbering = layout.PageNumbering;

			// cover page
			if (layout.CoverPage != null && !string.IsNullOrEmpty(layout.CoverPage.XmlReport))
			{
				EltaNor.ObjectModel.bridaLor.IReportBase report =
					book.Parent.Catalog.FindReport(new Guid(layout.CoverPage.XmlReport));
				if (report != null)
				{
					IBookReport br = AddReportToBook(book, report);
					if (br != null)
					{
						br.Type = BookReportType.CoverPage;
					}
				}
			}
			// index
			if (layout.IndexPage != null && !string.IsNullOrEmpty(layout.IndexPage.XmlReport))
			{
				indexReport = book.Parent.Catalog.FindReport(new Guid(layout.IndexPage.XmlReport));
			}

			ConvertHeaderFooter(book.ReportLayout.Header, layout.Header);
			ConvertHeaderFooter(book.ReportLayout.Footer, layout.Footer);

			PageLayout pageLayout = PageLayout.Load(print.XMLPageLayout);
			// paper size
			if (pageLayout.PropertyGroups[0])
			{
				// PropertyGroups 0 to 3 control paper size, orientation, centering and margins in
				// that order; a group that is not set leaves those book values as they are, except
				// paper size, which falls back to the default.
				book.ReportLayout.UseDefaultPaperSize = pageLayout.UseDefaultPaperSize;
				if (pageLayout.UseDefaultPaperSize == false)
				{
					// The paper size is looked up by the raw kind of the old page setting.
					book.ReportLayout.PaperSize = PaperSizes.Find(pageLayout.PaperSize.RawKind);
				}
			}
			else
			{
				book.ReportLayout.UseDefaultPaperSize = true;
			}
			// orientation
			if (pageLayout.PropertyGroups[1])
			{
				book.ReportLayout.Landscape = pageLayout.Landscape;
			}

			// centering
			if (pageLayout.PropertyGroups[2])
			{
				book.ReportLayout.CenterHorizontally = pageLayout.CenterHorizontally;
				book.ReportLayout.CenterVertically = pageLayout.CenterVertically;
			}

			// margins
			if (pageLayout.PropertyGroups[3])
			{
				book.ReportLayout.HeaderMargin = ToMM(pageLayout.HeaderMargin);
				book.ReportLayout.FooterMargin = ToMM(pageLayout.FooterMargin);

				book.ReportLayout.Margins.Left = ToMM(pageLayout.Margins.Left);
				book.ReportLayout.Margins.Right = ToMM(pageLayout.Margins.Right);
				book.ReportLayout.Margins.Top = ToMM(pageLayout.Margins.Top);
				book.ReportLayout.Margins.Bottom = ToMM(pageLayout.Margins.Bottom);
			}

			// layout mode
			book.ReportLayoutMode = ReportLayoutMode.FromReport;
			// The book uses its own layout when there is a header, a footer or any page property
			// group that is set; otherwise it uses each report's layout.
			if ((layout.Header != null) ||
				(layout.Footer != null) ||
				(pageLayout.PropertyGroups.IsAny(true)))
			{
				book.ReportLayoutMode = ReportLayoutMode.FromBook;
			}

			// Restrictions
			PrintEditSection editSection = (PrintEditSection)Enum.Parse(typeof(PrintEditSection), print.Description);
			// The print's Description text is parsed as PrintEditSection flags; text that does not
			// parse makes Enum.Parse throw, which fails the catalog.
			book.ViewerEditMode = BookEditMode.None;
			if ((editSection & PrintEditSection.Reports) == PrintEditSection.Reports)
			{
				book.ViewerEditMode |= BookEditMode.Reports;
			}
			if ((editSection & PrintEditSection.Ranges) == PrintEditSection.Ranges)
			{
				book.ViewerEditMode |= BookEditMode.Parameters;
			}
			// Both PageLayout and PrintLayout rights map to the single Layout right, and only when
			// the book uses its own layout.
			if (book.ReportLayoutMode == EltaNor.ObjectModel.bridaLor.ReportLayoutMode.FromBook)
			{
				if ((editSection & PrintEditSection.PageLayout) == PrintEditSection.PageLayout)
				{
					book.ViewerEditMode |= BookEditMode.Layout;
				}
				if ((editSection & PrintEditSection.PrintLayout) == PrintEditSection.PrintLayout)
				{
					book.ViewerEditMode |= BookEditMode.Layout;
				}
			}
		}

		/// <summary>
		/// Turns each stored print range into a book report parameter, appended in the order of the
		/// ranges. An empty XMLContent gives an empty set of ranges, so no parameters are added.
		/// </summary>
		private void ConvertReportPrint(ReportingReportPrint print, IBookReport report)
		{
			ObjectPrintRanges objectPrintRanges = string.IsNullOrEmpty(print.XMLContent)
				? new ObjectPrintRanges()
				: ObjectPrintRanges.Load(print.XMLContent);

			foreach (ObjectPrintRange range in objectPrintRanges)
			{
				IBookReportParameter parameter = null;
				// A point-of-view range becomes a parameter only for Standard reports whose POV is
				// found; other ranges resolve through the report objects of the report definition.
				if (range.ObjectID.Type == ContextObjectType.PointOfView)
				{
					if (report.Report.Type == ReportType.Standard)
					{
						IPointOfView pov = (report.Report as EltaNor.ObjectModel.bridaLor.IReport).PointOfViews[range.ObjectID.ID];
						if (pov != null)
						{
							parameter = report.Parameters.Add(pov);
						}
					}
				}
				else
				{
					IReportObject reportObject = report.Report.ReportDefinitionContext.ReportObjects[range.ObjectID];
					if (reportObject != null)
					{
						parameter = report.Parameters.Add(reportObject);
					}
				}

				if (parameter != null)
				{
					// Position is the index of the parameter just appended; for example, the third
					// parameter added gets position 2.
					parameter.Position = report.Parameters.Count - 1;
					parameter.IsVisible = range.Show;
					if (range.HasPrintRange)
					{
						// A print range without a start member selects a single element; with a
						// start member, it becomes one RangeOverLevels selection from MemberFrom
						// to MemberTo. Without any print range, all elements are selected.
						if (string.IsNullOrEmpty(range.MemberFrom))
						{
							parameter.SelectionMode = ParameterSelectionMode.Single;
						}
						else
						{
							parameter.SelectionMode = ParameterSelectionMode.Range;
							parameter.Selections.Enable = true;
							parameter.Selections.Selections = new QuaneRa.Executor.ListObjectModel.GenericList<QuaneRa.Executor.ListObjectModel.Selection>();
							parameter.Selections.Selections.Add(new QuaneRa.Executor.ListObjectModel.RangeOverLevels(range.MemberFrom, range.MemberTo));
						}
					}
					else
					{
						parameter.SelectionMode = ParameterSelectionMode.AllElements;
					}
				}
			}
		}

		/// <summary>
		/// Adds only Standard, Link and Snapshot reports to the book; other types return null, and
		/// every caller checks for that.
		/// </summary>
		private IBookReport AddReportToBook(IBook book, EltaNor.ObjectModel.bridaLor.IReportBase report)
		{
			IBookReport br;
			switch (report.Type)
			{
				case ReportType.Standard:
					{
						br = book.Reports.Add(report as EltaNor.ObjectModel.bridaLor.IReport);
						break;
					}
				case ReportType.Link:
					{
						br = book.Reports.Add(report as IReportLink);
						break;
					}
				case ReportType.Snapshot:
					{
						br = book.Reports.Add(report as IReportSnapshot);
						break;
					}
				default:
					{
						// not supported
						return null;
					}
			}
			// The new entry's position is its index at the end of the book.
			br.Position = book.Reports.Count - 1;
			// Every book report's file name is built from the book's name, not from the report's
			// own name.
			br.ReportFileName = FilePathHelper.MakeValidFileName(book.LocalizedName);
			return br;
		}

		/// <summary>
		/// A null old caption leaves the book caption unchanged. Otherwise alignment is mapped, and
		/// any value other than Left or Center becomes Right.
		/// </summary>
		private void ConvertHeaderFooter(IPageCaption caption, EvroLix.ConvertorWizard.Conversion.PageCaption oldCaption)
		{
			if (oldCaption != null)
			{
                if (oldCaption.Alignment == HorizontalAlignment.Left)
                {
                    caption.Alignment = TextHAlignment.Left;
                }
                else if (oldCaption.Alignment == HorizontalAlignment.Center)
                {
                    caption.Alignment = TextHAlignment.Center;
                }
                else
                {
                    caption.Alignment = TextHAlignment.Right;
                }
				// Color and font are always set to black and the system default font, since the
				// old caption data read here carries only alignment, text and the separator flag.
				caption.Color = Color.Black;
				caption.Font = SystemFonts.DefaultFont;
				caption.Text = oldCaption.Text;
				caption.Separator = oldCaption.SeparatorLine;
			}
		}

		/// <summary>
		/// Divides by 3.937 and rounds to the nearest integer, with midpoints rounding to even; for
		/// example, 100 becomes 25.4 and then 25, and 0 stays 0.
		/// </summary>
		private int ToMM(int margin)
		{
			return (int)Math.Round(margin / 3.937);
		}

		/// <summary>
		/// Depth-first collection of every report in the folder tree into the dictionary.
		/// </summary>
		private static void CollectReports(IEnumerable<EltaNor.ObjectModel.bridaLor.IFolder> colFolders, IDictionary<Guid, EltaNor.ObjectModel.bridaLor.IReportBase> reports)
		{
			foreach (EltaNor.ObjectModel.bridaLor.IFolder f in colFolders)
			{
				foreach (EltaNor.ObjectModel.bridaLor.IReportBase r in f.Reports)
				{
					// Dictionary.Add throws on a duplicate report ID, and Convert reports that
					// exception as a failed catalog.
					reports.Add(r.ID, r);
				}
				if (f.Folders.Count > 0)
				{
					CollectReports(f.Folders, reports);
				}
			}
		}

		/// <summary>
		/// Asks the COM converter to update the stored definition of one report, identified by its
		/// ID string and unique name, with a flag for style reports. It needs the converter and the
		/// session that Convert() sets up.
		/// </summary>
		private bool UpdateReportDefinitionWithoutLists(EltaNor.ObjectModel.bridaLor.IReportBase report)
		{
			// Returns false when it is called outside Convert(), where the converter field is
			// null.
			if (_comConvertor == null)
			{
				return false;
			}
			bool isStyle = (report.Type == ReportType.Style);
			if (_comConvertor.ConvertReport(report.ID.ToString(), report.UniqueName, isStyle, false) == true)
			{
				return true;
			}
			return false;
		}
	}
}
