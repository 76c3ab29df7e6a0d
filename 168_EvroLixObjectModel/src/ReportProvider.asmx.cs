using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Printing;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.ObjectModel
{
	/// <summary>
	/// Provider for Reporting object model data
	/// </summary>
	public class ReportingModel
	{
		private readonly EltaNor.Common.IApplicationConnection connection;
		private readonly IReportCatalog catalog;

		/// <summary>
		/// Creates instance connected to onVision application passed
		/// </summary>
		/// <param name="_connection">applicataion connection to provide data from</param>
		public ReportingModel(EltaNor.Common.IApplicationConnection _connection)
		{
			this.connection = _connection;
			this.catalog = connection.ReportCatalog.RealReporting;
		}

		/// <summary>
		/// Returns report server global settings
		/// </summary>
		/// <returns>Serialized instance of RepositorySettings</returns>
		public string GetRepositorySettings()
		{
			WSDataProvider.RepositorySettings settings = new WSDataProvider.RepositorySettings();
			IReportCatalogSettings catalogSettings = this.connection.ReportCatalog.RealReporting.Settings;
			IWebServicesSettings webSettings = this.connection.ReportCatalog.RealReporting.Settings.WebServices;

			settings.ShowPOVs = webSettings.ShowPOVs;
			settings.ShowScrollbarForPOVs = webSettings.ShowScrollbarForPOVs;
			settings.NumberOfPOVsInRow = webSettings.NumberOfPOVsInRow;
			settings.MinimumPOVWidth = webSettings.MinimumPOVWidth;
			settings.POVHeight = webSettings.POVHeight;
			settings.PDFFileTargetWindow = webSettings.PDFFileTargetWindow == BrowserWindow.PDFContentTrackingWindow ? WSDataProvider.BrowserWindow.PDFContentTrackingWindow : WSDataProvider.BrowserWindow.SeparatePDFWindow;
			settings.EnablePDFPrinting = webSettings.EnablePDFPrinting;
			settings.PDFPrinterName = webSettings.PDFPrinterName;
			settings.ShowChangePasswordButton = webSettings.ShowChangePasswordButton;
			settings.ShowChangeAliasSettingsButton = webSettings.ShowChangeAliasSettingsButton;
			settings.ShowRefreshButton = webSettings.ShowRefreshButton;
			settings.ShowLogOffButton = webSettings.ShowLogOffButton;
			settings.ShowPDFPrintButton = webSettings.ShowPDFPrintButton;
			settings.ShowExportToExcelButton = webSettings.ShowExportToExcelButton;
			settings.ShowFolderPrintButton = webSettings.ShowFolderPrintButton;
			settings.ShowBackButton = webSettings.ShowBackButton;
			settings.ShowWritebackButton = webSettings.ShowWritebackButton;
			settings.ShowHelpButton = webSettings.ShowHelpButton;
			settings.ShowSchedulingTasksButton = webSettings.ShowSchedulingTasksButton;
			settings.UseDynamicComboBoxes = webSettings.UseDynamicComboBoxes;
			settings.UseDynamicListBoxes = webSettings.UseDynamicListBoxes;
			settings.EmptyWritebackCellText = webSettings.EmptyWritebackCellText;
			settings.UnderlineWritebackCells = webSettings.UnderlineWritebackCells;
			settings.SwapEnterAndTabForWritebackCells = webSettings.SwapEnterAndTabForWritebackCells;
			settings.AutoUpdateAfterSelection = webSettings.AutoUpdateAfterSelection;
			settings.DeleteTemporaryFiles = webSettings.DeleteTemporaryFiles;
			settings.UseClientRegionalSettings = webSettings.UseClientRegionalSettings;
			settings.UseTabsForBrowsing = webSettings.UseTabsForBrowsing;
			settings.UseAutoTermination = webSettings.UseAutoTermination;
			settings.UseImmediateWriteback = webSettings.UseImmediateWriteback;

			settings.WritebackBehavior = (catalogSettings.WritebackBehavior == WritebackBehavior.Method2) ? WSDataProvider.WritebackBehavior.Method2 : WSDataProvider.WritebackBehavior.Method1;
			settings.SchedulerRootFolderDisplayName = catalogSettings.SchedulerRootFolderDisplayName;

			return settings.Save();
		}

		/// <summary>
		/// Loads report catalog tree and returns ReportTree containing loaded folders in tree structure.
		/// </summary>
		/// <param name="sObjId">GUID identifier of report or folder that is integral part of tree to retrieve</param>
		/// <param name="nDirectionUpOrDown">
		/// If less then 0 or if the identifier denotes a report, tree containing report or folder object with specified identifier down to the root is retrieved. Otherwise the folder with its immediate child (sub)folders and reports is retrieved.
		/// </param>
		/// <param name="nLevels">
		/// Used only when no identifier is passed. If less than 0, whole tree is loaded. If equals 0, no folders are loaded. If greater than 0, root folders are loaded.
		/// </param>
		/// <returns>Serialized ReportTree instance.</returns>
		public string SerializeReportTree(string sObjId, int nDirectionUpOrDown, int nLevels)
		{
			if ((this.catalog.SpecialPermission & SpecialPermission.WebAccess) != SpecialPermission.WebAccess)
			{
				return new WSDataProvider.Reports.ReportTree().Save();
			}

			WSDataProvider.Reports.ReportTree tree = null;
			IFolder folder = null;
			IReportBase report = null;

			if (!string.IsNullOrEmpty(sObjId))
			{
				WSDataProvider.Reports.Folder resultFolder = null;
				Guid id = Guid.Empty;
				string resultString = string.Empty;

				try
				{
					id = new Guid(sObjId);

					report = this.catalog.FindReport(id);
					if (report != null)
					{
						folder = report.Parent;
					}

					if (folder == null)
						folder = catalog.FindFolder(id);

					if (folder == null && report == null)
						throw new InvalidOperationException("The requsted object could not be found.");
				}
				catch (FormatException)
				{
					report = this.catalog.FindReport(sObjId);
					if (report != null)
					{
						folder = report.Parent;
					}
					else
					{
						throw new InvalidOperationException("The requsted object could not be found.");
					}
				}

				if (report != null || nDirectionUpOrDown < 0)
				{
					tree = Transform();

					foreach (var rootFolder in catalog.Folders.SortedByPosition)
						tree.Folders.Add(Transform(rootFolder, TreeLoadMode.Single));

					Stack<IFolder> folders = new Stack<IFolder>();
					for (; folder != null; folder = folder.Parent)
					{
						folders.Push(folder);
					}

					LoadDown(tree.Folders, folders);

					resultString = tree.Save();
					return resultString;
				}
				else
				{
					resultFolder = Transform(folder, TreeLoadMode.ImmediateChildren);
					return resultFolder.Save();
				}
			}
			else
			{
				if (nLevels < 0)
				{
					return GetReportTree(TreeLoadMode.FullRecursive);
				}
				else if (nLevels == 0)
				{
					return GetReportTree(TreeLoadMode.Single);
				}
				else
				{
					return GetReportTree(TreeLoadMode.ImmediateChildren);
				}
			}
		}

		/// <summary>
		/// Loads report catalog tree and returns ReportTree containing loaded folders in tree structure.
		/// </summary>
		/// <param name="mode">
		/// Determines which folders should be loaded. If TreeLoadMode.Single, no folders are loaded. If TreeLoadMode.ImmediateChildren, root folders are loaded. If TreeLoadMode.FullRecursive, whole tree is loaded.
		/// </param>
		/// <returns>Serialized ReportTree instance.</returns>
		public string GetReportTree(TreeLoadMode mode)
		{
			if ((this.catalog.SpecialPermission & SpecialPermission.WebAccess) != SpecialPermission.WebAccess)
			{
				return new WSDataProvider.Reports.ReportTree().Save();
			}

			WSDataProvider.Reports.ReportTree tree = Transform();

			if (mode != TreeLoadMode.Single)
			{
				foreach (var rootFolder in catalog.Folders.SortedByPosition)
					tree.Folders.Add(Transform(rootFolder, (mode == TreeLoadMode.ImmediateChildren) ? TreeLoadMode.Single : mode));
			}

			return tree.Save();
		}

		/// <summary>
		/// Loads folder for provided identifier.
		/// </summary>
		/// <param name="folderID">Unique identifier of folder to load.</param>
		/// <param name="mode">
		/// Determines which folders should be loaded. Only basic information about folder is loaded if passed TreeLoadMode is Single. If TreeLoadMode.ImmediateChildren, immediate child (sub)folders are loaded. If TreeLoadMode.FullRecursive, the folder containing the whole tree is returned.
		/// </param>
		/// <returns>Serialized ReportTree instance.</returns>
		public string GetReportFolderChildren(Guid folderID, TreeLoadMode mode)
		{
			if ((this.catalog.SpecialPermission & SpecialPermission.WebAccess) != SpecialPermission.WebAccess)
			{
				return new WSDataProvider.Reports.Folder().Save();
			}

			IFolder folder;

			folder = connection.ReportCatalog.RealReporting.FindFolder(folderID);

			if (folder == null)
				throw new InvalidOperationException("The requsted report folder could not be found.");

			return Transform(folder, mode).Save();
		}

		/// <summary>
		/// Retrievs collection of reports filtered according to filter represented by XML string parameter
		/// </summary>
		/// <param name="xmlFilter">XML encoded ReportFilter instance</param>
		/// <returns>Serialized ReportMetadatas instance</returns>
		public string GetReports(string xmlFilter)
		{
			if (string.IsNullOrEmpty(xmlFilter)) return null;

			var filter = WSDataProvider.XmlObject.Load<WSDataProvider.Reports.ReportFilter>(xmlFilter);
			if (filter == null) return null;

			WSDataProvider.Reports.ReportMetadatas result = new WSDataProvider.Reports.ReportMetadatas();

			IFolder folder = !string.IsNullOrEmpty(filter.ParentFolderUniqueName) ? this.catalog.FindFolder(filter.ParentFolderUniqueName) : null;
			if (folder == null) throw new InvalidOperationException(string.Format(Resources.Strings.EXCEPTION_FOLDER_DOES_NOT_EXIST, filter.ParentFolderUniqueName));

			foreach (var criterion in filter.Criteria)
			{
				criterion.Init(this.GetCriterionExecutor);
			}

			foreach (var report in folder.Reports.SortedByPosition)
			{
				if (filter.Criteria.Count > 0)
				{
					if (filter.Operator == WSDataProvider.Reports.Operator.Or)
					{
						// Check if at least one criterion complies
						if (!filter.Criteria.Any(c => c.Comply(report))) continue;
					}
					else
					{
						// Check if all criteria comply
						if (!filter.Criteria.All(c => c.Comply(report))) continue;
					}
				}

				result.Reports.Add(this.TransformMetadata(report));
			}

			return result.Save();
		}

		/// <summary>
		/// Returns the first predefined scheduling book folder.
		/// </summary>
		/// <param name="mode">
		/// Determines which folders should be included into tree. If TreeLoadMode.Single, only root folders are included.
		/// If TreeLoadMode.ImmediateChildren, immediate child (sub)folders are included.
		/// If TreeLoadMode.FullRecursive, whole tree is included.
		/// </param>
		/// <returns>Serialized BookTree instance.</returns>
		public string GetBookTree(TreeLoadMode mode)
		{
			WSDataProvider.Books.BookTree tree = new WSDataProvider.Books.BookTree();

			foreach (IBookFolder folder in connection.ReportCatalog.RealReporting.BookFolders.Where(folder => folder.Type == BookFolderType.Scheduling))
			{
				tree.Folders.Add(Transform(folder, mode));
				break;
			}

			return tree.Save();
		}

		/// <summary>
		/// Loads book folder for provided identifier.
		/// </summary>
		/// <param name="folderID">Unique identifier of folder to load.</param>
		/// <param name="mode">
		/// Determines which folders should be loaded.
		/// Only basic information about folder is loaded if passed TreeLoadMode is Single.
		/// If TreeLoadMode.ImmediateChildren, immediate child (sub)folders are loaded.
		/// If TreeLoadMode.FullRecursive, the folder containing the whole tree is returned.
		/// </param>
		/// <returns>Serialized BookTree instance.</returns>
		public string GetBookFolderChildren(Guid folderID, TreeLoadMode mode)
		{
			IBookFolder folder = connection.ReportCatalog.RealReporting.FindBookFolder(folderID);

			if (folder == null)
				throw new InvalidOperationException("The requsted book folder could not be found.");

			return Transform(folder, mode).Save();
		}

		/// <summary>
		/// Retrieves book definition
		/// </summary>
		/// <param name="id">Identifier of book to retrieve definition for</param>
		/// <returns>Serialized definition of the book or <code>null</code></returns>
		public string GetBookDefinition(Guid id)
		{
			IBook book = this.catalog.FindBook(id);
			if (book == null) return null;

			return this.TransformDefinition(book).Save();
		}

		/// <summary>
		/// Retrieves book definition
		/// </summary>
		/// <param name="uniqueName">Unique name of book to retrieve definition for</param>
		/// <returns>Serialized definition of the book or <code>null</code></returns>
		public string GetBookDefinition(string uniqueName)
		{
			IBook book = this.catalog.FindBook(uniqueName);
			if (book == null) return null;

			return this.TransformDefinition(book).Save();
		}

		/// <summary>
		/// Retrieves book definition for report specified
		/// </summary>
		/// <param name="id">Identifier of report to retrieve book definition for</param>
		/// <returns>Serialized definition of the book or <code>null</code></returns>
		public string GetBookDefinitionForReport(Guid id)
		{
			IBook book = this.GetBookForReport(id);
			if (book == null) return null;

			string result = null;
			try
			{
				result = this.TransformDefinition(book).Save();
			}
			finally
			{
				book.Delete();
			}

			return result;
		}

		/// <summary>
		/// Retrieves book definition for report specified
		/// </summary>
		/// <param name="uniqueName">Unique name of report to retrieve book definition for</param>
		/// <returns>Serialized definition of the book or <code>null</code></returns>
		public string GetBookDefinitionForReport(string uniqueName)
		{
			IReportBase report = this.catalog.FindReport(uniqueName);
			if (report == null) return null;

			IBook book = this.CreateLocalBook(report);
			if (book == null) return null;

			string result = null;
			try
			{
				result = this.TransformDefinition(book).Save();
			}
			finally
			{
				book.Delete();
			}

			return result;
		}

		/// <summary>
		/// Retrieves book definition for report specified
		/// </summary>
		/// <param name="id">Identifier of report to retrieve book definition for</param>
		/// <returns>Local book containing report identified where it's up to caller to delete <see cref="IBook"/> instance</returns>
		public IBook GetBookForReport(Guid id)
		{
			IReportBase report = this.catalog.FindReport(id);
			if (report == null) return null;

			return this.CreateLocalBook(report);
		}

		/// <summary>
		/// Retrieves book definition of book specified as parameter
		/// </summary>
		/// <param name="book">Book to retrieve definition for</param>
		/// <returns>Serialized definition of the book or <code>null</code></returns>
		public string GetBookDefinition(IBook book)
		{
			return this.TransformDefinition(book).Save();
		}

		/// <summary>
		/// Creates new scheduled task instance from provided serialized task definition
		/// </summary>
		/// <param name="taskDefinition">Serialized scheduled task definition</param>
		/// <returns><see cref="IScheduledTask"/> instance or <code>null</code></returns>
		public IScheduledTask CreateExecutableTask(string taskDefinition)
		{
			var wsTask = WSDataProvider.XmlObject.Load<WSDataProvider.Schedules.ScheduledTaskDefinition>(taskDefinition);
			if (wsTask != null)
			{
				bool success = false;

				IBook book = null;
				IScheduledTask task = null;

				return ObjectModelHelper.ExecuteLocalOperation(() =>
				{
					try
					{
						var bookFolder = this.catalog.BookFolders.First(f => f.Type == BookFolderType.StaticSchedulingBooks);

						// Create/update book
						book = bookFolder.Books.CreateLocalBook();
						if (!this.Update(book, wsTask.Book)) return null;

						// Create/update task
						task = this.catalog.ScheduledTasks.CreateLocalTask(book, ScheduleType.None);
						if (!this.Update(task, wsTask)) return null;

						success = true;

						return task;
					}
					finally
					{
						if (!success && book != null) book.Delete();
						if (!success && task != null) task.Delete();
					}
				});
			}

			return null;
		}

		/// <summary>
		/// Returns all scheduled tasks.
		/// </summary>
		/// <returns>Collection of transformed scheduled tasks serialized in XML format.</returns>
		public string GetScheduledTasks()
		{
			WSDataProvider.Schedules.ScheduledTasks tasks = new WSDataProvider.Schedules.ScheduledTasks();
			foreach (IScheduledTask task in this.catalog.ScheduledTasks)
			{
				tasks.Tasks.Add(this.Transform(task));
			}

			return tasks.Save();
		}

		/// <summary>
		/// Returns definition of scheduled task with specified identifier.
		/// </summary>
		/// <param name="id">Identifier of scheduled task to return definition for</param>
		/// <returns>Scheduled task definition serialized in XML format.</returns>
		public string GetScheduledTaskDefinition(Guid id)
		{
			IScheduledTask task = this.catalog.FindScheduledTask(id);
			if (task == null) return null;

			return TransformDefinition(task).Save();
		}

		/// <summary>
		/// Creates new scheduled task and possibly assigns given report or book for this task at creation
		/// </summary>
		/// <param name="idBook">Id of report book to create task for</param>
		/// <param name="idReport">Id of report to create task for</param>
		/// <returns>XML definition of new scheduled task or <code>null</code></returns>
		public string AddScheduledTask(Guid idBook, Guid idReport)
		{
			if ((this.catalog.SpecialPermission & SpecialPermission.Scheduling) != SpecialPermission.Scheduling)
			{
				return null;
			}

			try
			{
				IScheduledTask task = this.catalog.ScheduledTasks.Add("New task");

				// First look for book
				if (idBook != Guid.Empty)
				{
					// Book should be assigned
					IBook book = catalog.FindBook(idBook);
					if (book != null) task.Book.AssignBook(book);

					// Else one of reports should be assigned
				}
				else if (idReport != Guid.Empty)
				{
					IReportBase report = this.catalog.FindReport(idReport);
					if (report != null)
					{
						switch (report.Type)
						{
							case ReportType.Author:
								task.Book.AssignReport(report as IReport);
								break;
							case ReportType.Link:
								task.Book.AssignReport(report as IReportLink);
								break;
							case ReportType.Snapshot:
								task.Book.AssignReport(report as IReportSnapshot);
								break;
						}
					}
				}

				task.Update();

				return this.TransformDefinition(task).Save();
			}
			catch (Exception)
			{
			}

			return null;
		}

		/// <summary>
		/// Saves a scheduled task - if it already exists, it will be updated instead
		/// </summary>
		/// <param name="definition">New scheduled task definition</param>
		/// <returns>Newly created task's ID or <code>null</code> if an error occured</returns>
		public Guid? SaveScheduledTask(string definition)
		{
			if ((this.catalog.SpecialPermission & SpecialPermission.Scheduling) != SpecialPermission.Scheduling)
			{
				return null;
			}

			try
			{
				var task = WSDataProvider.XmlObject.Load<WSDataProvider.Schedules.ScheduledTaskDefinition>(definition);

				IScheduledTask model = this.catalog.FindScheduledTask(task.ID);
				if (model == null) model = this.catalog.ScheduledTasks.Add("New task");

				if (model != null)
				{
					bool updated = this.Update(model, task);
					if (updated) return model.ID;
				}
			}
			catch (Exception)
			{
			}

			return null;
		}

		/// <summary>
		/// Deletes scheduled task with specified identifier.
		/// </summary>
		/// <param name="id">Identifier of the task to be deleted.</param>
		/// <returns>True, if the task was deleted successfully.</returns>
		public bool DeleteScheduledTask(Guid id)
		{
			if ((this.catalog.SpecialPermission & SpecialPermission.Scheduling) != SpecialPermission.Scheduling)
			{
				return false;
			}

			try
			{
				IScheduledTask task = this.catalog.FindScheduledTask(id);
				if (task != null) return task.Delete();
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Retrieves definition of all available time zones on this server
		/// </summary>
		/// <returns>Serialized time zone definitions</returns>
		public string GetAvailableTimeZones()
		{
			WSDataProvider.Schedules.TimeZones zones = new WSDataProvider.Schedules.TimeZones();
			foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
			{
				zones.Zones.Add(new WSDataProvider.Schedules.TimeZone() { Identifier = zone.Id, Name = zone.DisplayName });
			}

			return zones.Save();
		}

		/// <summary>
		/// Retrieves definition of all available SSO providers on this server
		/// </summary>
		/// <returns>Serialized SSO provider definitions</returns>
		public string GetAvailableSsoProviders()
		{
			WSDataProvider.Schedules.SsoProviders providers = new WSDataProvider.Schedules.SsoProviders();
			foreach (ISsoProvider sso in this.catalog.Parent.Parent.SsoProviders)
			{
				providers.Providers.Add(new WSDataProvider.Schedules.SsoProvider() { Name = sso.Name, Identifier = sso.ID });
			}

			return providers.Save();
		}

        #region Private transformation methods

		private WSDataProvider.Reports.ReportTree Transform()
        {
			return new WSDataProvider.Reports.ReportTree()
			{
                Repository = this.connection.Connection.Parent.Name,
                Project = this.connection.Project.UniqueName,
				ProjectID = this.connection.Project.ID,
				ReportCatalog = this.connection.ReportCatalog.UniqueName,
				ReportCatalogID = this.connection.ReportCatalog.ID
			};
		}

        /// <summary>
        /// Recursively loads folders tree down to top level folder specified in folders stack
        /// </summary>
        /// <param name="folders">Stack of folders identifying current top level folder (i.e. condition is that folders.Peek() represents to currently processed folder)</param>
        /// <param name="wsFolders">List of already loaded folders</param>
        private void LoadDown(List<WSDataProvider.Reports.Folder> wsFolders, Stack<IFolder> folders)
		{
			foreach (var folder in wsFolders)
			{
				if (folder.ID == folders.Peek().ID)
				{
					// Load up to current folder
					foreach (var child in folders.Peek().Folders.SortedByPosition)
						folder.Folders.Add(this.Transform(child, TreeLoadMode.Single));

					foreach (var report in folders.Peek().Reports.SortedByPosition)
						folder.Reports.Add(this.Transform(report));

					// Remove topmost folder
					folders.Pop();

					// If folders are not empty continue further in recursion
					if (folders.Count > 0) this.LoadDown(folder.Folders, folders);
					break;
				}
			}
		}

        /// <summary>
        /// Transforms folder object model instance to web service data provider instance
        /// </summary>
        /// <param name="folder">Object model folder instance</param>
        /// <param name="mode">
        /// Determines which folders should be loaded. Only basic information about folder is loaded if passed TreeLoadMode is Single.
        /// If TreeLoadMode.ImmediateChildren, immediate child (sub)folders are loaded.
        /// If TreeLoadMode.FullRecursive, the folder containing the whole tree is returned.
        /// </param>
        /// <returns>Folder web service data provider instance</returns>
		private WSDataProvider.Reports.Folder Transform(IFolder folder, TreeLoadMode mode)
        {
			var wsFolder = new WSDataProvider.Reports.Folder()
			{
				ID = folder.ID,
				Type = folder.Type,
			};

			this.SetLocalizedString(wsFolder.LocalizedNames, folder.Name);
			this.SetLocalizedString(wsFolder.Descriptions, folder.LocalizedDescription, folder.Description);

			if ((mode == TreeLoadMode.ImmediateChildren) || (mode == TreeLoadMode.FullRecursive))
			{
				foreach (var child in folder.Folders.SortedByPosition)
					wsFolder.Folders.Add(this.Transform(child, (mode == TreeLoadMode.ImmediateChildren) ? TreeLoadMode.Single : mode));

				foreach (var report in folder.Reports.SortedByPosition)
					wsFolder.Reports.Add(this.Transform(report));
			}

			return wsFolder;
        }

        /// <summary>
        /// Transforms object mode report into web service report
        /// </summary>
		private WSDataProvider.Reports.Report Transform(IReportBase report)
        {
			var wsReport = new WSDataProvider.Reports.Report();
			this.CopyData(wsReport, report);

			return wsReport;
		}

        /// <summary>
        /// Transforms object mode report into web service report metadata
        /// </summary>
		private WSDataProvider.Reports.ReportMetadata TransformMetadata(IReportBase report)
		{
			var wsReportMetadata = new WSDataProvider.Reports.ReportMetadata();
			this.CopyData(wsReportMetadata, report);

			foreach (var variable in report.ReportDefinitionContext.ReportVariables)
			{
				wsReportMetadata.Variables.Add(variable.UniqueName);
			}

			return wsReportMetadata;
		}

        /// <summary>
        /// Copies data between object model and web service report instances having common fields
        /// </summary>
		private void CopyData(WSDataProvider.Reports.Report wsReport, IReportBase report)
		{
			wsReport.ID = report.ID;
			wsReport.Type = report.Type;
			wsReport.UniqueName = report.UniqueName;

			wsReport.VisibleInViewer = !report.Settings.HideInViewer;
			wsReport.UseImmediateWriteback = report.Settings.UseImmediateWriteback;
			wsReport.WritebackBehavior = (report.Settings.WritebackBehaviorEffective == WritebackBehavior.Method2) ? WSDataProvider.WritebackBehavior.Method2 : WSDataProvider.WritebackBehavior.Method1;

			this.SetLocalizedString(wsReport.LocalizedNames, report.Name);
			this.SetLocalizedString(wsReport.Descriptions, report.LocalizedDescription, report.Description);
		}

        /// <summary>
        /// Transforms object model book folder into web service book folder
        /// </summary>
		private WSDataProvider.Books.BookFolder Transform(IBookFolder folder, TreeLoadMode mode)
        {
			var wsFolder = new WSDataProvider.Books.BookFolder()
			{
				ID = folder.ID,
			};

			this.SetLocalizedString(wsFolder.LocalizedNames, folder.Name);
			this.SetLocalizedString(wsFolder.Descriptions, folder.LocalizedDescription, folder.Description);

			if ((mode == TreeLoadMode.ImmediateChildren) || (mode == TreeLoadMode.FullRecursive))
			{
				foreach (var child in folder.Folders.SortedByPosition)
					wsFolder.Folders.Add(this.Transform(child, (mode == TreeLoadMode.ImmediateChildren) ? TreeLoadMode.Single : mode));

				foreach (var book in folder.Books.SortedByPosition)
					wsFolder.Books.Add(this.Transform(book));
			}

			return wsFolder;
        }

        /// <summary>
        /// Transforms object mode book into web service book
        /// </summary>
		private WSDataProvider.Books.Book Transform(IBook book)
        {
			var wsBook = new WSDataProvider.Books.Book();
			this.CopyData(wsBook, book);

            return wsBook;
        }

		/// <summary>
		/// Transforms full object mode book definition into web service book
		/// model (deep transformation).
		/// </summary>
		private WSDataProvider.Books.ReportBook TransformDefinition(IBook book)
		{
			var wsBook = new WSDataProvider.Books.ReportBook();
			CopyData(wsBook, book);
			wsBook.EditMode = book.ViewerEditMode;

			wsBook.ReportLayout = book.ReportLayoutMode;
			wsBook.GlobalPageNumbering = book.Settings.UseGlobalPageNumbering;

			CopyDefinitionData(wsBook, book);

			return wsBook;
		}

		/// <summary>
		/// Transforms full object mode book definition into web service book
		/// model (deep transformation).
		/// </summary>
		private WSDataProvider.Books.ReportBook TransformDefinition(IBookDefinition book)
		{
			var wsBook = new WSDataProvider.Books.ReportBook();

			// Common data
			wsBook.ReportLayout = book.ReportLayoutMode;
			wsBook.GlobalPageNumbering = book.Settings.UseGlobalPageNumbering;

			CopyDefinitionData(wsBook, book);

			return wsBook;
		}

		/// <summary>
        /// Copies data between object model and web service book instances having common fields
        /// </summary>
		private void CopyData(WSDataProvider.Books.Book wsBook, IBook book)
        {
			wsBook.ID = book.ID;
			wsBook.UniqueName = book.UniqueName;

			wsBook.CanUseForPrinting = book.CanUseForPrinting;
			wsBook.CanUseForScheduling = book.CanUseForScheduling;
			wsBook.CanUseForBursting = book.CanUseForBursting;

			this.SetLocalizedString(wsBook.LocalizedNames, book.Name);
			this.SetLocalizedString(wsBook.Descriptions, book.LocalizedDescription, book.Description);
		}

		/// <summary>
		/// Copies data between object model and web service book instances having common fields
		/// </summary>
		private void CopyDefinitionData(WSDataProvider.Books.ReportBook wsBook, IBookDefinition book)
		{
			// Paper size
			if (!book.ReportLayout.UseDefaultPaperSize)
				wsBook.PaperSize = new WSDataProvider.PaperSize() { Name = book.ReportLayout.PaperSize.PaperName, Value = book.ReportLayout.PaperSize.RawKind };

			foreach (var size in PaperSizes.Sizes)
				wsBook.AvailablePaperSizes.Add(new WSDataProvider.PaperSize() { Name = size.PaperName, Value = size.RawKind });

			// Report
			wsBook.CenterHorizontally = book.ReportLayout.CenterHorizontally;
			wsBook.CenterVertically = book.ReportLayout.CenterVertically;
			wsBook.Landscape = book.ReportLayout.Landscape;
			wsBook.LeftMargin = book.ReportLayout.Margins.Left;
			wsBook.RightMargin = book.ReportLayout.Margins.Right;
			wsBook.TopMargin = book.ReportLayout.Margins.Top;
			wsBook.BottomMargin = book.ReportLayout.Margins.Bottom;
			wsBook.HeaderMargin = book.ReportLayout.HeaderMargin;
			wsBook.FooterMargin = book.ReportLayout.FooterMargin;
			wsBook.CellGrid = book.ReportLayout.PrintGrid;
			wsBook.RowHeadings = book.ReportLayout.PrintRowsHeader;
			wsBook.RowHeadingsOnlyOnFirstPage = book.ReportLayout.RowsHeaderOnFirstPage;
			wsBook.ColumnHeadings = book.ReportLayout.PrintColumnsHeader;
			wsBook.ColumnHeadingsOnlyOnFirstPage = book.ReportLayout.ColumnsHeaderOnFirstPage;
			wsBook.ScalingType = book.ReportLayout.ScaleMode;
			wsBook.ScalingValue = book.ReportLayout.ScaleFactor;
			this.Transform(wsBook.Header, book.ReportLayout.Header);
			this.Transform(wsBook.Footer, book.ReportLayout.Footer);

			// Reports
			foreach (var report in book.Reports)
			{
				wsBook.Reports.Add(this.Transform(report));
			}
		}

		/// <summary>
		/// Copies data between object model and web service captions
		/// </summary>
		private void Transform(WSDataProvider.Books.PageCaption section, IPageCaption caption)
		{
			section.Enabled = true;
			section.Text = caption.Text;
			section.Color = caption.Color;
			section.Alignment = caption.Alignment;
			section.UseLineSeparator = caption.Separator;

			section.Font = new WSDataProvider.Books.Font()
			{ 
				Name = caption.Font.Name,
				Style = caption.Font.Style,
				Size = caption.Font.SizeInPoints,
			};
		}

		/// <summary>
		/// Transforms object model book row into web service book row
		/// </summary>
		private WSDataProvider.Books.BookReport Transform(IBookReport report)
		{
			var wsBookReport = new WSDataProvider.Books.BookReport()
			{
				ID = report.Report.ID,
				UniqueName = report.Report.UniqueName,
				Position = report.Position,
				IsChild = report.IsChild,
				ReportType = report.Type,
				ReportFileName = report.ReportFileName
			};
			this.SetLocalizedString(wsBookReport.LocalizedNames, report.Report.Name);
			this.SetLocalizedString(wsBookReport.Descriptions, report.Report.LocalizedDescription, report.Report.Description);

			// Parameters
			foreach (IBookReportParameter parameter in report.Parameters)
			{
				// Translate IDs to UniqueNames
				this.Translate(parameter);
				wsBookReport.Parameters.Add(this.Transform(parameter));
			}

			return wsBookReport;
		}

		/// <summary>
		/// Transforms object model selection into web service selection
		/// </summary>
		private WSDataProvider.Books.ParameterSelection Transform(QuaneRa.Executor.ListObjectModel.Selection selection)
		{
			switch (selection.SelectionType)
			{
				case QuaneRa.Executor.ListObjectModel.SelectionType.Member: 
					return new WSDataProvider.Books.MemberSelection(selection.UniqueName.Value, selection.UniqueName.Caption);
				case QuaneRa.Executor.ListObjectModel.SelectionType.Children: 
					return new WSDataProvider.Books.ChildrenSelection(selection.UniqueName.Value, selection.UniqueName.Caption);
				case QuaneRa.Executor.ListObjectModel.SelectionType.Descendants:
					return new WSDataProvider.Books.DescendantsSelection(selection.UniqueName.Value, selection.UniqueName.Caption);
				case QuaneRa.Executor.ListObjectModel.SelectionType.Level:
					return new WSDataProvider.Books.LevelSelection(selection.UniqueName.Value, selection.UniqueName.Caption);
				case QuaneRa.Executor.ListObjectModel.SelectionType.RangeOnLevel:
				case QuaneRa.Executor.ListObjectModel.SelectionType.RangeOverLevels:
					QuaneRa.Executor.ListObjectModel.RangeBase rangeSelection = selection as QuaneRa.Executor.ListObjectModel.RangeBase;
					WSDataProvider.Books.MemberSelection from = new WSDataProvider.Books.MemberSelection(rangeSelection.From.MemberUName.Value, rangeSelection.From.MemberUName.Caption);
					WSDataProvider.Books.MemberSelection to = new WSDataProvider.Books.MemberSelection(rangeSelection.To.MemberUName.Value, rangeSelection.To.MemberUName.Caption);
					if (rangeSelection.SelectionType == QuaneRa.Executor.ListObjectModel.SelectionType.RangeOnLevel)
					{
						return new WSDataProvider.Books.RangeOnLevelSelection(from, to);
					}
					else
					{
						return new WSDataProvider.Books.RangeOverLevelsSelection(from, to);
					}
				default:
					return null;
			}
		}

		/// <summary>
		/// Transforms object model parameter into web service parameter
		/// </summary>
		private WSDataProvider.Books.Parameter Transform(IBookReportParameter parameter)
		{
			var wsParameter = new WSDataProvider.Books.Parameter()
			{
				UniqueName = parameter.ContextID.ToString(),
				Position = parameter.Position,
				IsVisible = parameter.IsVisible,
				IsEditable = parameter.IsEditable,
				DrivesBursting = parameter.DrivesBursting,
				SelectionMode = parameter.SelectionMode
			};

			if (parameter.ContextID.Type == ContextObjectType.PointOfView)
				wsParameter.Name = (parameter.PointOfView != null) ? parameter.PointOfView.LocalizedName : "";
			else
				wsParameter.Name = (parameter.ReportObject != null) ? parameter.ReportObject.Name : "";

			if (parameter.SelectionMode == ParameterSelectionMode.List)
			{
				foreach (var selection in parameter.Selections.Selections)
				{
					var wsSelection = this.Transform(selection);

					if (wsSelection != null)
						wsParameter.Selections.Add(wsSelection);
				}
			}

			return wsParameter;
		}

		/// <summary>
		/// Transform full book web service data provider to object model book
		/// definition (deep transformation).
		/// </summary>
		private bool Update(IBookDefinition book, WSDataProvider.Books.ReportBook wsBook)
		{
			// Common information
			book.ReportLayoutMode = wsBook.ReportLayout;
			book.Settings.UseGlobalPageNumbering = wsBook.GlobalPageNumbering;

			// Paper settings
			book.ReportLayout.UseDefaultPaperSize = wsBook.UseDefaultPaperSize;
			if (!wsBook.UseDefaultPaperSize)
				book.ReportLayout.PaperSize = PaperSizes.Find(wsBook.PaperSize.Value);

			// Report
			book.ReportLayout.CenterHorizontally = wsBook.CenterHorizontally;
			book.ReportLayout.CenterVertically = wsBook.CenterVertically;
			book.ReportLayout.Landscape = wsBook.Landscape;
			book.ReportLayout.Margins.Left = wsBook.LeftMargin;
			book.ReportLayout.Margins.Right = wsBook.RightMargin;
			book.ReportLayout.Margins.Top = wsBook.TopMargin;
			book.ReportLayout.Margins.Bottom = wsBook.BottomMargin;
			book.ReportLayout.HeaderMargin = wsBook.HeaderMargin;
			book.ReportLayout.FooterMargin = wsBook.FooterMargin;
			book.ReportLayout.PrintGrid = wsBook.CellGrid;
			book.ReportLayout.PrintRowsHeader = wsBook.RowHeadings;
			book.ReportLayout.RowsHeaderOnFirstPage = wsBook.RowHeadingsOnlyOnFirstPage;
			book.ReportLayout.PrintColumnsHeader = wsBook.ColumnHeadings;
			book.ReportLayout.ColumnsHeaderOnFirstPage = wsBook.ColumnHeadingsOnlyOnFirstPage;
			book.ReportLayout.ScaleMode = (ScalingMode)(short)(int)wsBook.ScalingType;
			book.ReportLayout.ScaleFactor = wsBook.ScalingValue;

			this.Update(book.ReportLayout.Header, wsBook.Header);
			this.Update(book.ReportLayout.Footer, wsBook.Footer);

			// Reports
			if (book.Reports.Count > 0)
			{
				// We delete all reports because comparation is quite complex
				var backupArray = new List<IBookReport>(book.Reports);
				foreach (var report in backupArray)
				{
					report.Delete();
				}
			}

			foreach (var wsReport in wsBook.Reports)
			{
				IReportBase report = catalog.FindReport(wsReport.ID);
				if (report == null)
					continue;

				IBookReport bookReport;
				switch (report.Type)
				{
					case ReportType.Author:
						bookReport = book.Reports.Add(report as IReport);
						break;
					case ReportType.Link:
						bookReport = book.Reports.Add(report as IReportLink);
						break;
					case ReportType.Snapshot:
						bookReport = book.Reports.Add(report as IReportSnapshot);
						break;
					default:
						continue;
				}

				bookReport.Type = wsReport.ReportType;
				bookReport.IsChild = wsReport.IsChild;
				bookReport.Position = wsReport.Position;
				bookReport.ReportFileName = wsReport.ReportFileName;
				foreach (var parameter in wsReport.Parameters)
				{
					var contextID = new ContextObjectID(parameter.UniqueName);
					IBookReportParameter bookParameter;
					if (contextID.Type == ContextObjectType.PointOfView)
					{
						bookParameter = bookReport.Parameters.Add((report as IReport).PointOfViews[contextID.ID]);
					}
					else if (contextID.Type == ContextObjectType.ReportObject)
					{
						bookParameter = bookReport.Parameters.Add(report.ReportDefinitionContext.ReportObjects[contextID]);
					}
					else continue;

					bookParameter.IsEditable = parameter.IsEditable;
					bookParameter.IsVisible = parameter.IsVisible;
					bookParameter.DrivesBursting = parameter.DrivesBursting;
					bookParameter.Position = parameter.Position;
					bookParameter.SelectionMode = parameter.SelectionMode;
					if (bookParameter.SelectionMode == ParameterSelectionMode.List)
					{
						bookParameter.Selections = new QuaneRa.Executor.ListObjectModel.StructureSelection();
						bookParameter.Selections.Selections = new QuaneRa.Executor.ListObjectModel.GenericList<QuaneRa.Executor.ListObjectModel.Selection>();
						foreach (var selection in parameter.Selections)
						{
							bookParameter.Selections.Selections.Add(this.Transform(selection));
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Updates specified page caption instance according to provided web service data provider.
		/// </summary>
		private void Update(IPageCaption caption, WSDataProvider.Books.PageCaption wsCaption)
		{
			caption.Text = wsCaption.Text;
			caption.Color = wsCaption.Color;
			caption.Alignment = wsCaption.Alignment;
			caption.Separator = wsCaption.UseLineSeparator;

			var font = System.Drawing.SystemFonts.GetFontByName(wsCaption.Font.Name);
			var family = (font != null) ? font.FontFamily : FontFamily.Families.FirstOrDefault(f => string.Equals(f.Name, wsCaption.Font.Name, StringComparison.OrdinalIgnoreCase));
			if (family != null)
				caption.Font = new Font(family, wsCaption.Font.Size, wsCaption.Font.Style, GraphicsUnit.Point);
		}

		/// <summary>
		/// Transform web service data provider into object model selection instance.
		/// </summary>
		private QuaneRa.Executor.ListObjectModel.Selection Transform(WSDataProvider.Books.ParameterSelection wsSelection)
		{
			switch (wsSelection.Type)
			{
				case WSDataProvider.Books.ParameterSelectionType.Member:
					return new QuaneRa.Executor.ListObjectModel.MemberSelection((wsSelection as WSDataProvider.Books.MemberSelection).UniqueName);
				case WSDataProvider.Books.ParameterSelectionType.Children:
					return new QuaneRa.Executor.ListObjectModel.Children((wsSelection as WSDataProvider.Books.ChildrenSelection).UniqueName);
				case WSDataProvider.Books.ParameterSelectionType.Descendants:
					return new QuaneRa.Executor.ListObjectModel.Descendants(QuaneRa.Executor.ListObjectModel.DescendantsType.AllDescendants, (wsSelection as WSDataProvider.Books.DescendantsSelection).UniqueName, null, null);
				case WSDataProvider.Books.ParameterSelectionType.Level:
					return new QuaneRa.Executor.ListObjectModel.LevelSelection((wsSelection as WSDataProvider.Books.LevelSelection).UniqueName);
				case WSDataProvider.Books.ParameterSelectionType.RangeOnLevel:
					return new QuaneRa.Executor.ListObjectModel.RangeOnLevel((wsSelection as WSDataProvider.Books.RangeOnLevelSelection).From.UniqueName, (wsSelection as WSDataProvider.Books.RangeOnLevelSelection).To.UniqueName);
				case WSDataProvider.Books.ParameterSelectionType.RangeOverLevels:
					return new QuaneRa.Executor.ListObjectModel.RangeOverLevels((wsSelection as WSDataProvider.Books.RangeOverLevelsSelection).From.UniqueName, (wsSelection as WSDataProvider.Books.RangeOverLevelsSelection).To.UniqueName);
				default:
					return null;
			}
		}

		/// <summary>
		/// Retrieves caption of specified olap member using it's unique name
		/// </summary>
		private string GetMemberCaption(Torvodex.Olap.ObjectModel.IOlapList olapList, string uniqueName)
		{
			string result = uniqueName;

			var mainHierarchy = (olapList != null) ? olapList.GetCalcedHierarchy() : null;
			if ((olapList != null) && (mainHierarchy != null))
			{
				result = mainHierarchy.GetMemberCaption(uniqueName);
			}

			return result;
		}

		/// <summary>
		/// Converts cryptic values (identifiers) used in <see cref="IBookReportParameter"/> instance to more readable format
		/// (by now unique names <code>PointOfView</code>and <code>ReportObject</code> are presented). Conversion is performed in in-place manner.
		/// </summary>
		/// <param name="parameter">Report parameter to translate</param>
		private void Translate(IBookReportParameter parameter)
		{
			Torvodex.Olap.ObjectModel.IOlapList olapList = null;
			if (parameter.ContextID.Type == ContextObjectType.PointOfView)
				olapList = (parameter.PointOfView != null) ? parameter.PointOfView.List as Torvodex.Olap.ObjectModel.IOlapList : null;
			else
				olapList = (parameter.ReportObject != null) ? parameter.ReportObject.List as Torvodex.Olap.ObjectModel.IOlapList : null;

			if (parameter.SelectionMode == ParameterSelectionMode.List)
			{
				foreach (var selection in parameter.Selections.Selections)
					selection.UniqueName.Caption = this.GetMemberCaption(olapList, selection.UniqueName.Value);
			}
		}

		/// <summary>
		/// Transforms object model scheduled task into web service scheduled task.
		/// </summary>
		private WSDataProvider.Schedules.ScheduledTask Transform(IScheduledTask task)
        {
			var wsTask = new WSDataProvider.Schedules.ScheduledTask();
			this.CopyData(wsTask, task);
			// The task list carries no run-as password; only the definition, which is edited and saved back, holds it.
			wsTask.RunAsUserPassword = null;

			var history = task.GetLastActivity();
			if (history != null)
			{
				wsTask.LastRun = history.StartedAt;
				wsTask.LastRunStatus = history.Status;
				wsTask.LastRunDuration = history.Duration;
				wsTask.LastRunMessage = history.Message;
			}
			else
				wsTask.LastRunStatus = WSDataProvider.Schedules.ExecutionStatus.Unknown;

			var nextRun = task.GetNextRun();
			wsTask.NextRun = nextRun.HasValue ? nextRun.Value : DateTime.MinValue;

			return wsTask;
        }

		/// <summary>
		/// Transforms object model scheduled task into web service definition of scheduled task.
		/// </summary>
		private WSDataProvider.Schedules.ScheduledTaskDefinition TransformDefinition(IScheduledTask task)
		{
			var wsTask = new WSDataProvider.Schedules.ScheduledTaskDefinition();
			this.CopyData(wsTask, task);

			// Schedule
			wsTask.Schedule.DaysEvery = task.Schedule.DaysEvery;
			wsTask.Schedule.DaysEveryWhat = task.Schedule.DaysEveryWhat;
			wsTask.Schedule.DaysMode = (WSDataProvider.Schedules.DaysMode)System.Enum.Parse(typeof(WSDataProvider.Schedules.DaysMode), task.Schedule.DaysMode.ToString());
			wsTask.Schedule.DaysOfMonth = task.Schedule.DaysOfMonth;
			wsTask.Schedule.DaysOfWeek = task.Schedule.DaysOfWeek;
			wsTask.Schedule.Months = task.Schedule.Months;
			wsTask.Schedule.MonthsMode = (WSDataProvider.Schedules.MonthsMode)System.Enum.Parse(typeof(WSDataProvider.Schedules.MonthsMode), task.Schedule.MonthsMode.ToString());
			wsTask.Schedule.OncePerDay = task.Schedule.OncePerDay;
			wsTask.Schedule.RepeatEvery = task.Schedule.RepeatEvery;
			wsTask.Schedule.RepeatEveryWhat = (WSDataProvider.Schedules.RepeatEveryMode)System.Enum.Parse(typeof(WSDataProvider.Schedules.RepeatEveryMode), task.Schedule.RepeatEveryWhat.ToString());
			wsTask.Schedule.TimeFrom = task.Schedule.TimeFrom;
			wsTask.Schedule.TimeMode = (WSDataProvider.Schedules.TimeMode)System.Enum.Parse(typeof(WSDataProvider.Schedules.TimeMode), task.Schedule.TimeMode.ToString());
			wsTask.Schedule.TimeTo = task.Schedule.TimeTo;

			// Book/report
			if (task.Book.Definition != null)
			{
				wsTask.BookType = task.Book.Type;
				if (task.Book.Type == ScheduledTaskBookType.Book)
					wsTask.Book = TransformDefinition(task.Book.Definition as IBook);
				else
					wsTask.Book = TransformDefinition(task.Book.Definition);
			}

			// Delivering
			if (task.Type == ScheduleType.Print)
				wsTask.Print = this.Transform(task.Definition as IScheduledTaskPrint);
			else if (task.Type == ScheduleType.Export)
				wsTask.Export = this.Transform(task.Definition as IScheduledTaskExport);

			// Notification
			wsTask.Notification.Mode = new WSDataProvider.Schedules.NotificationMode();
			if (task.Notification.Mode != NotificationMode.None)
			{
				wsTask.Notification.Mode.Success = ((1 & (int)task.Notification.Mode) == 1);
				wsTask.Notification.Mode.FirstFailure = ((2 & (int)task.Notification.Mode) == 2);
				wsTask.Notification.Mode.EveryFailure = ((4 & (int)task.Notification.Mode) == 4);

				wsTask.Notification.EmailTo = task.Notification.EmailTo;
				wsTask.Notification.EmailCc = task.Notification.EmailCc;
				wsTask.Notification.EmailBcc = task.Notification.EmailBcc;
				wsTask.Notification.Subject = task.Notification.Subject;
				wsTask.Notification.Message = task.Notification.Message;
			}
			else
				wsTask.Notification.Mode.Never = true;

			return wsTask;
		}

		/// <summary>
		/// Copies data between general object model scheduled task and web service scheduled task objects
		/// </summary>
		/// <param name="wsTask">Web service scheduled task</param>
		/// <param name="task">Object model scheduled task</param>
		private void CopyData(WSDataProvider.Schedules.ScheduledTask wsTask, IScheduledTask task)
		{
			wsTask.ID = task.ID;
			wsTask.Enabled = task.IsEnabled;
			wsTask.Type = task.Type;
			wsTask.Owner = task.Owner;
			wsTask.OutputFormat = task.OutputFormat;
			wsTask.StartTime = task.StartTime;
			wsTask.EndTime = task.EndTime;
			wsTask.TimeZone = new WSDataProvider.Schedules.TimeZone() { Name = task.TimeZone.DisplayName, Identifier = task.TimeZone.Id };
			wsTask.RunAsUserAuthentication = new WSDataProvider.Schedules.SsoProvider() { Name = task.RunAsUserAuthentication.Name, Identifier = task.RunAsUserAuthentication.ID };
			wsTask.RunAsUserName = task.RunAsUserName;
			wsTask.RunAsUserPassword = task.RunAsUserPassword;
			wsTask.BookValid = (task.Book.Type != ScheduledTaskBookType.Book) || ((task.Book.Definition != null) && (task.Book.Definition as IBook).CanUseForScheduling);

			this.SetLocalizedString(wsTask.LocalizedNames, task.Name);
			this.SetLocalizedString(wsTask.Descriptions, task.LocalizedDescription, task.Description);
		}

		/// <summary>
		/// Transforms object model scheduled task delivery into web service data provider.
		/// </summary>
		private WSDataProvider.Schedules.ScheduledTaskPrint Transform(IScheduledTaskPrint delivery)
		{
			return new WSDataProvider.Schedules.ScheduledTaskPrint()
			{
				Printer = delivery.Printer,
				PaperSize = delivery.UseDefaultPaperSize ? null : new WSDataProvider.PaperSize() { Name = delivery.PaperSize.PaperName, Value = delivery.PaperSize.RawKind },
				PaperSource = delivery.UseDefaultPaperSource ? null : new WSDataProvider.PaperSource() { Name = delivery.PaperSource.SourceName, Value = delivery.PaperSource.RawKind },
				NumberOfCopies = delivery.NumberOfCopies,
				Collate = delivery.Collate,
				PageMode = (WSDataProvider.Schedules.PageMode)System.Enum.Parse(typeof(WSDataProvider.Schedules.PageMode), delivery.PageMode.ToString()),
				DuplexMode = delivery.DuplexMode,
				FromPage = delivery.FromPage,
				ToPage = delivery.ToPage,
				PagesMode = delivery.PagesMode,
			};
		}

		/// <summary>
		/// Transforms object model scheduled task delivery into web service data provider.
		/// </summary>
		private WSDataProvider.Schedules.ScheduledTaskExport Transform(IScheduledTaskExport delivery)
		{
			var export = new WSDataProvider.Schedules.ScheduledTaskExport()
			{
				FilenameSuffix = delivery.FilenameSuffix,
				CompressFiles = delivery.CompressFiles,
				ArchiveFilename = delivery.ArchiveFilename,
			};
			export.DeliveryTarget = delivery.DeliveryTarget;
			if (delivery.DeliveryTarget != FileDeliveryTarget.None)
			{
				export.DestinationValueMode = delivery.DestinationValueMode;
				export.Destination = delivery.Destination;
				export.SubFolderMode = delivery.SubFolderMode;
				export.OverwriteFiles = delivery.OverwriteFiles;
			}
			export.SendEmail = delivery.SendEmail;
			if (delivery.SendEmail)
			{
				export.EmailToValueMode = delivery.EmailToValueMode;
				export.EmailTo = delivery.EmailTo;
				export.EmailCcValueMode = delivery.EmailCcValueMode;
				export.EmailCc = delivery.EmailCc;
				export.EmailBccValueMode = delivery.EmailBccValueMode;
				export.EmailBcc = delivery.EmailBcc;
				export.Subject = delivery.Subject;
				export.Message = delivery.Message;
				export.AttachmentMode = new WSDataProvider.Schedules.AttachmentMode();
				export.AttachmentMode.AttachFileLink = ((delivery.AttachmentMode & AttachmentMode.AttachLocalLink) == AttachmentMode.AttachLocalLink);
				export.AttachmentMode.AttachOnlineLink = ((delivery.AttachmentMode & AttachmentMode.AttachOnlineLink) == AttachmentMode.AttachOnlineLink);
				export.AttachmentMode.AttachReport = ((delivery.AttachmentMode & AttachmentMode.Attach) == AttachmentMode.Attach);
				export.AttachmentMaximumSize = delivery.AttachmentMaximumSize;
			}

			return export;
		}

		/// <summary>
		/// Updates specified scheduled task instance according to provided web service data provider.
		/// </summary>
		private bool Update(IScheduledTask task, WSDataProvider.Schedules.ScheduledTaskDefinition wsTask)
		{
			// General settings
			task.Type = wsTask.Type;
			this.UpdateLocalizedString(task.Name, wsTask.LocalizedNames);
			if (task.LocalizedDescription == null)
			{
				task.Description = string.Empty;
			}
			this.UpdateLocalizedString(task.LocalizedDescription, wsTask.Descriptions);
			task.IsEnabled = wsTask.Enabled;
			task.OutputFormat = wsTask.OutputFormat;
			task.StartTime = wsTask.StartTime;
			task.EndTime = wsTask.EndTime;
			if (wsTask.TimeZone != null) task.TimeZone = TimeZoneInfo.FindSystemTimeZoneById(wsTask.TimeZone.Identifier);
			if (wsTask.RunAsUserAuthentication != null) task.RunAsUserAuthentication = this.catalog.Parent.Parent.SsoProviders[wsTask.RunAsUserAuthentication.Identifier];
			task.RunAsUserName = wsTask.RunAsUserName;
			task.RunAsUserPassword = wsTask.RunAsUserPassword;

			// Schedule
			task.Schedule.DaysEvery = wsTask.Schedule.DaysEvery;
			task.Schedule.DaysEveryWhat = wsTask.Schedule.DaysEveryWhat;
			task.Schedule.DaysMode = (EltaNor.Common.DaysMode)System.Enum.Parse(typeof(EltaNor.Common.DaysMode), wsTask.Schedule.DaysMode.ToString());
			task.Schedule.DaysOfMonth = wsTask.Schedule.DaysOfMonth;
			task.Schedule.DaysOfWeek = wsTask.Schedule.DaysOfWeek;
			task.Schedule.Months = wsTask.Schedule.Months;
			task.Schedule.MonthsMode = (EltaNor.Common.MonthsMode)System.Enum.Parse(typeof(EltaNor.Common.MonthsMode), wsTask.Schedule.MonthsMode.ToString());
			task.Schedule.OncePerDay = wsTask.Schedule.OncePerDay;
			task.Schedule.RepeatEvery = wsTask.Schedule.RepeatEvery;
			task.Schedule.RepeatEveryWhat = (EltaNor.Common.RepeatEveryMode)System.Enum.Parse(typeof(EltaNor.Common.RepeatEveryMode), wsTask.Schedule.RepeatEveryWhat.ToString());
			task.Schedule.TimeFrom = wsTask.Schedule.TimeFrom;
			task.Schedule.TimeMode = (EltaNor.Common.TimeMode)System.Enum.Parse(typeof(EltaNor.Common.TimeMode), wsTask.Schedule.TimeMode.ToString());
			task.Schedule.TimeTo = wsTask.Schedule.TimeTo;

			// Book/report
			task.Book.StartEdit();
			if (wsTask.BookType == ScheduledTaskBookType.Book)
			{
				IBook book = this.catalog.FindBook(wsTask.Book.ID);
				if (book == null) return false;

				task.Book.AssignBook(book);
			}
			else if (wsTask.BookType == ScheduledTaskBookType.BookDefinition)
			{
				if (task.Book.Type == ScheduledTaskBookType.Book)
					task.Book.MakeBookLocal();
				else if (task.Book.Type == ScheduledTaskBookType.ReportDefinition)
					task.Book.AssignBook(CreateLocalBook((IBook)null));

				if (!this.Update(task.Book.Definition, wsTask.Book)) return false;
			}
			else if (wsTask.BookType == ScheduledTaskBookType.ReportDefinition)
			{
				// Create new local book
				if (task.Book.Type != ScheduledTaskBookType.ReportDefinition)
				{
					IReportBase report = catalog.FindReport(wsTask.Book.Reports[0].ID);
					if (report == null)
						return false;

					task.Book.AssignBook(CreateLocalBook(report));
				}

				// We need to update the book with WsTask data...
				if (!this.Update(task.Book.Definition, wsTask.Book))
					return false;
			}

			// Delivering
			if (task.Type == ScheduleType.Print)
			{
				var print = task.Definition as IScheduledTaskPrint;
				var wsPrint = wsTask.Print;

				print.Printer = wsPrint.Printer;
				print.NumberOfCopies = wsPrint.NumberOfCopies;
				print.Collate = wsPrint.Collate;
				print.PageMode = (EltaNor.ObjectModel.bridaLor.PageMode)System.Enum.Parse(typeof(EltaNor.ObjectModel.bridaLor.PageMode), wsPrint.PageMode.ToString());
				print.DuplexMode = wsPrint.DuplexMode;
				print.FromPage = wsPrint.FromPage;
				print.ToPage = wsPrint.ToPage;
				print.PagesMode = wsPrint.PagesMode;
				print.PaperSize = wsPrint.UseDefaultPaperSize ? PaperSizes.DefaultSize : PaperSizes.Find(wsPrint.PaperSize.Value);
				print.PaperSource = wsPrint.UseDefaultPaperSource ? PaperSources.DefaultSource : PaperSources.FindOrCreate(wsPrint.PaperSource.Value);
			}
			else if (task.Type == ScheduleType.Export)
			{
				var export = task.Definition as IScheduledTaskExport;
				var wsExport = wsTask.Export;

				export.FilenameSuffix = wsExport.FilenameSuffix;
				export.CompressFiles = wsExport.CompressFiles;
				export.ArchiveFilename = wsExport.ArchiveFilename;
				export.DeliveryTarget = wsExport.DeliveryTarget;
				if (wsExport.DeliveryTarget != WSDataProvider.Schedules.FileDeliveryTarget.None)
				{
					export.DestinationValueMode = wsExport.DestinationValueMode;
					export.Destination = (export.DestinationValueMode != ValueMode.Dynamic) ? wsExport.Destination : null;
					export.SubFolderMode = wsExport.SubFolderMode;
					export.OverwriteFiles = wsExport.OverwriteFiles;
				}
				export.SendEmail = wsExport.SendEmail;
				if (wsExport.SendEmail)
				{
					export.EmailToValueMode = wsExport.EmailToValueMode;
					export.EmailTo = (export.EmailToValueMode != ValueMode.Dynamic) ? wsExport.EmailTo : null;
					export.EmailCcValueMode = wsExport.EmailCcValueMode;
					export.EmailCc = (export.EmailCcValueMode != ValueMode.Dynamic) ? wsExport.EmailCc : null;
					export.EmailBccValueMode = wsExport.EmailBccValueMode;
					export.EmailBcc = (export.EmailBccValueMode != ValueMode.Dynamic) ? wsExport.EmailBcc : null;
					export.Subject = wsExport.Subject;
					export.Message = wsExport.Message;
					export.AttachmentMode = AttachmentMode.None;
					if (wsExport.AttachmentMode.AttachReport) export.AttachmentMode |= AttachmentMode.Attach;
					if (wsExport.AttachmentMode.AttachFileLink) export.AttachmentMode |= AttachmentMode.AttachLocalLink;
					if (wsExport.AttachmentMode.AttachOnlineLink) export.AttachmentMode |= AttachmentMode.AttachOnlineLink;
					export.AttachmentMaximumSize = wsExport.AttachmentMaximumSize;
				}

			}

			// Notifications
			if ((wsTask.Notification != null) && !wsTask.Notification.Mode.Never)
			{
				task.Notification.Mode = NotificationMode.None;
				if (wsTask.Notification.Mode.Success) task.Notification.Mode |= NotificationMode.Success;
				if (wsTask.Notification.Mode.FirstFailure) task.Notification.Mode |= NotificationMode.FirstFailure;
				if (wsTask.Notification.Mode.EveryFailure) task.Notification.Mode |= NotificationMode.EveryFailure;

				task.Notification.EmailTo = wsTask.Notification.EmailTo;
				task.Notification.EmailCc = wsTask.Notification.EmailCc;
				task.Notification.EmailBcc = wsTask.Notification.EmailBcc;
				task.Notification.Subject = wsTask.Notification.Subject;
				task.Notification.Message = wsTask.Notification.Message;
			}
			else
				task.Notification.Mode = NotificationMode.None;

			return task.Update();
		}

		/// <summary>
		/// Sets possibly localalized object model string to provided dictionary.
		/// </summary>
		/// <param name="values">Object model string can set in place instance of this dictionary.</param>
		/// <param name="s">Object model string</param>
		/// <param name="fallback">
		/// If the string is not available, this string is taken as default.
		/// Normally, this can be used for immutable strings such as unique names, etc., when such strings cannot be assigned directly.
		/// </param>
		private void SetLocalizedString(Dictionary<string, string> values, IString s, string fallback = null)
		{
			if (s != null)
			{
				foreach (var text in s.Texts)
				{
					var cultureName = System.Globalization.CultureInfo.GetCultureInfo(text.Language.LCID).Name;
					if (!values.ContainsKey(cultureName))
						values.Add(cultureName, text.Text);
				}
			}
			else if (fallback != null)
			{
				values.Add(System.Globalization.CultureInfo.InvariantCulture.Name, fallback);
			}
		}

		/// <summary>
		/// Updates object model string according to localized values
		/// </summary>
		/// <param name="s">Object model string can be updated in place</param>
		/// <param name="values">Localized values</param>
		private void UpdateLocalizedString(IString s, Dictionary<string, string> values)
		{
			ICommonSubSystem subsys = this.catalog.Parent.SubSystems[SubSystemType.CommonModel] as ICommonSubSystem;
			foreach (var item in values)
			{
				System.Globalization.CultureInfo ci;
				try
				{
					ci = System.Globalization.CultureInfo.GetCultureInfo(item.Key);
				}
				catch
				{
					ci = null;
				}
				ILanguage language = (ci != null) ? subsys.Languages[ci.Name] : null;
				if (language != null)
				{
					if (s.Texts[language] == null)
					{
						s.Texts.Add(language, item.Value);
					}
					else
					{
						IText t = s.Texts[language];
						t.Text = item.Value;
						t.CheckIn();
					}
				}
			}
		}

		private IBook CreateLocalBook(IBook book)
		{
			var bookFolder = catalog.BookFolders.First(f => f.Type == BookFolderType.StaticSchedulingBooks);
			if (bookFolder == null)
				return null;

			IBook localBook = bookFolder.Books.CreateLocalBook(book);

			return localBook;
		}

		/// <summary>
		/// Creates new local book for the specified report
		/// </summary>
		/// <param name="report">The report to create book for</param>
		private IBook CreateLocalBook(IReportBase report)
		{
			var bookFolder = catalog.BookFolders.First(f => f.Type == BookFolderType.StaticSchedulingBooks);
			if (bookFolder == null)
				return null;

			IBook book = null;
			switch (report.Type)
			{
				case ReportType.Author:
					book = bookFolder.Books.CreateLocalBook(report as IReport);
					break;
				case ReportType.Link:
					book = bookFolder.Books.CreateLocalBook(report as IReportLink);
					break;
				case ReportType.Snapshot:
					book = bookFolder.Books.CreateLocalBook(report as IReportSnapshot);
					break;
			}

			return book;
		}

		private WSDataProvider.Reports.ReportCriterionExecutor GetCriterionExecutor(WSDataProvider.Reports.ReportCriterionType type)
		{
			WSDataProvider.Reports.ReportCriterionExecutor result = null;

			WSDataProvider.Reports.ReportCriterionExecutor executor1 = null;
			WSDataProvider.Reports.ReportCriterionExecutor executor2 = null;

			if (type == WSDataProvider.Reports.ReportCriterionType.ReportVariableExistence)
			{
				if (executor1 == null)
				{
					executor1 = new WSDataProvider.Reports.ReportCriterionExecutor((criterion, arg) =>
					{
						return this.MatchReportVariable(criterion as WSDataProvider.Reports.ReportVariableExistenceCriterion, arg as IReportBase);
					});
				}

				result = executor1;
			}
			else if (type == WSDataProvider.Reports.ReportCriterionType.ReportVariableValue)
			{
				if (executor2 == null)
				{
					executor2 = new WSDataProvider.Reports.ReportCriterionExecutor((criterion, arg) =>
					{
						return this.MatchReportVariableValue(criterion as WSDataProvider.Reports.ReportVariableValueCriterion, arg as IReportBase);
					});
				}

				result = executor2;
			}

			return result;
		}

		private bool MatchReportVariable(WSDataProvider.Reports.ReportVariableExistenceCriterion criterion, IReportBase report)
		{
			return report.ReportDefinitionContext.ReportVariables.Any(v => string.Compare(v.UniqueName, criterion.VariableUniqueName, !criterion.CaseSensitive) == 0);
		}

		private bool MatchReportVariableValue(WSDataProvider.Reports.ReportVariableValueCriterion criterion, IReportBase report)
		{
			var variable = report.ReportDefinitionContext.ReportVariables.FirstOrDefault(v => string.Compare(v.UniqueName, criterion.VariableUniqueName, !criterion.CaseSensitive) == 0);
			if (variable == null) return false;

			return string.Compare(variable.Value, criterion.VariableValue, !criterion.CaseSensitive) == 0;
		}
        #endregion
	}
}
