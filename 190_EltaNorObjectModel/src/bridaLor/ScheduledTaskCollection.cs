/*
 * Manages a report catalog's scheduled tasks on top of the ReportingSchedules base collection. Add
 * creates a persistent task inside a transaction, stores its name as a project shared string and
 * raises Added after commit. CreateLocalTask builds a task with the same defaults but without a
 * transaction, a name or an event. Export and Import both go through ScheduledTaskPackageManager,
 * and Import creates each task through AddInternal before filling it from the package.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.ObjectModel.Internal;

using QuateTo.ObjectModel;
using QuateTo.Tools.Xml;
using AlnoLix.Tree;



namespace EltaNor.ObjectModel.bridaLor
{
	/// <summary>
	/// Carries the newly added task to Added subscribers.
	/// </summary>
	public class ScheduledTaskEventArgs : AddedEventArgs<IScheduledTask>
	{
		#region Constructors
		internal ScheduledTaskEventArgs(
			IScheduledTask task
			)
			: base(task)
		{
		}
		#endregion
	}

	internal class ScheduledTasks: ReportingSchedules, IScheduledTasks
	{
		#region Members
		ReportCatalog catalog;
		#endregion

		#region Events
		public event EventHandler<ScheduledTaskEventArgs> Added;
		public event EventHandler<EventArgs> Refreshed;
		#endregion

		#region Constructors
		public ScheduledTasks(
			DataObjectBase parent,
			bool readOnly
			)
			: base(parent, readOnly)
		{
			// The parent must be a ReportingEx; if its RealReporting is not a ReportCatalog,
			// catalog stays null and later catalog access fails.
			this.catalog = ((parent as Internal.ReportingEx).RealReporting as ReportCatalog);
		}
		#endregion

		#region Properties

		internal ReportCatalog Parent
		{
			get
			{
				return catalog;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Hides the base indexer and casts the result, so a non-task entry reads as null.
		/// </summary>
		new public IScheduledTask this[int index]
		{
			get
			{
				return base[index] as IScheduledTask;
			}
		}

		new public IScheduledTask this[Guid guid]
		{
			get
			{
				return base[guid] as IScheduledTask;
			}
		}


		public CollectionPermissionAccess Permission
		{
			get
			{
				// Only Insert can be granted, and only when the catalog root inherits
				// CreateSchedule permission; otherwise the value is 0.
				CollectionPermissionAccess permission = 0;

				if (this.catalog.DWRoot.GetInheritedPermission(PermissionID.ReportCatalogPermission.CreateSchedule))
				{
					permission |= CollectionPermissionAccess.Insert;
				}

				return permission;
			}
		}

		public IScheduledTask Add(string name)
		{
			// A name-only add defaults to an Export task with Pdf output.
			return AddInternal(name, ScheduleType.Export, ScheduleOutputFormat.Pdf);
		}

		public IScheduledTask Add(string name, ScheduleType type, ScheduleOutputFormat format)
		{
			return AddInternal(name, type, format);
		}

		/// <summary>
		/// Local tasks skip the transaction, shared name, DWCoreObjectUpdater.Update and the Added
		/// event.
		/// </summary>
		public IScheduledTask CreateLocalTask(ScheduleType type)
		{
			return AddLocal(type);
		}
		public IScheduledTask CreateLocalTask(IBook book, ScheduleType type)
		{
			ScheduledTask task = AddLocal(type);
			task.Book.AssignBook(book);
			// The book is assigned first and then made local to this task.
			task.Book.MakeBookLocal();

			return task;
		}
		public IScheduledTask CreateLocalTask(IReport report, ScheduleType type)
		{
			ScheduledTask task = AddLocal(type);
			task.Book.AssignReport(report);

			return task;
		}
		public IScheduledTask CreateLocalTask(IReportLink report, ScheduleType type)
		{
			ScheduledTask task = AddLocal(type);
			task.Book.AssignReport(report);

			return task;
		}
		public IScheduledTask CreateLocalTask(IReportSnapshot report, ScheduleType type)
		{
			ScheduledTask task = AddLocal(type);
			task.Book.AssignReport(report);

			return task;
		}


		public string Export()
		{
			return Export(null);
		}

		/// <summary>
		/// A null predicate exports every task. Every selected task is registered with the manager
		/// before BeginExport and exported after it, and the predicate runs once per pass.
		/// </summary>
		public string Export(Predicate<IScheduledTask> exportObject)
		{
			var packageManager = new ScheduledTaskPackageManager(catalog.Parent);
			foreach (var schedule in this.Values<IScheduledTask>().Where(a => ((exportObject == null) || exportObject(a))))
				packageManager.AddForExport(schedule);

			packageManager.BeginExport();
			// The loop variable's explicit cast requires every selected value to be a
			// ScheduledTask.
			foreach (ScheduledTask task in this.Values<IScheduledTask>().Where(a => ((exportObject == null) || exportObject(a))))
				task.ExportInternal(packageManager);

			packageManager.EndExport();

			return packageManager.Builder.Result;
		}


		public IEnumerable<IScheduledTask> Import(string xml)
		{
			return Import(xml, null, null);
		}

		public IEnumerable<IScheduledTask> Import(string xml, IImportCallback callback, ImportOptions options)
		{
			// Null options, or options of another type, fall back to a default
			// ReportingImportOptions.
			var res = options as ReportingImportOptions;
			if (res == null)
				res = new ReportingImportOptions();

			IEnumerable<IScheduledTask> tasks = null;
			ScheduledTaskPackageManager manager = null;
			try
			{
				manager = new ScheduledTaskPackageManager(catalog.Parent, xml, callback, res);
				// The result is null when the import cannot begin, when any descriptor fails, or
				// when the package content is not scheduled tasks.
				if (!manager.BeginImport(false))
					return null;

				if (manager.Content == ContentType.ScheduledTask)
				{
					if (!manager.ForEachDescriptor<ScheduledTaskPackageManager.ScheduledTaskDescriptor>(
						descriptor => ImportTask(manager, descriptor)))
						return null;
					tasks = manager.ImportedObjects.OfType<IScheduledTask>();
				}
			}
			finally
			{
				// EndImport always runs, and is told whether the import succeeded. If it reports
				// failure, the result becomes null even after every descriptor succeeded.
				if (manager != null && !manager.EndImport(tasks != null))
					tasks = null;
			}

			return tasks;
		}



		public bool Refresh()
		{
			// The base collection reloads before Refreshed is raised, and the method returns true
			// in every case.
			base.Refresh();

			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);
			return true;
		}

		#endregion

		#region IEnumerable interface

		public IEnumerator<IScheduledTask> GetEnumerator()
		{
			return this.Values<IScheduledTask>().GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		#region Import/Export
		private ScheduledTask AddInternal(string name, ScheduleType type, ScheduleOutputFormat format)
		{
			try
			{
				// The transaction covers the schedule, shared string and shared string value
				// objects, because the task name is stored as a shared string.
				Root().BeginTransaction(ReportingSchedule.ObjectName(), ProjectSharedString.ObjectName(), ProjectSharedStringValue.ObjectName());

				ScheduledTask task = Add() as ScheduledTask;
				var commonSubSystem = catalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
				var sharedString = commonSubSystem.Strings.Add(QuateTo.ObjectModel.StringType.ScheduledTaskName, "ScheduleName", name);
				task.ProjectNameSharedString = sharedString as ProjectSharedString;
				task.ReportingBook = null;
				task.AuthorizationObject = Root().User();
				task.IsEnabled = false;
				task.LoggingMode = ScheduleLoggingMode.Default;
				task.Type = type;
				task.OutputFormat = format;
				// New tasks start disabled, begin now, never end (DateTime.MaxValue) and use the
				// local time zone.
				task.StartTime = DateTime.Now;
				task.EndTime = DateTime.MaxValue;
				task.TimeZone = TimeZoneInfo.Local;
				DWCoreObjectUpdater.Update(task);
				Root().CommitTransaction();

				// Added fires only after a successful commit.
				if (Added != null)
					Added(this, new ScheduledTaskEventArgs(task));

				return task;
			}
			catch (Exception ex)
			{
				// Any failure rolls the whole transaction back and is rethrown wrapped in
				// CollectionAddException.
				Root().RollbackTransaction();
				throw new CollectionAddException(catalog.Parent.Parent.Parent.Parent, ex, ReportingSchedule.ObjectName());
			}
		}

		private ScheduledTask AddLocal(ScheduleType type)
		{
			ScheduledTask task = Add() as ScheduledTask;
			task.ReportingBook = null;
			task.AuthorizationObject = Root().User();
			task.IsEnabled = false;
			task.LoggingMode = ScheduleLoggingMode.Default;
			task.Type = type;
			task.StartTime = DateTime.Now;
			task.EndTime = DateTime.MaxValue;
			task.TimeZone = TimeZoneInfo.Local;
			// Export tasks default to Pdf output, and every other type defaults to Html.
			if (type == ScheduleType.Export)
			{
				task.OutputFormat = ScheduleOutputFormat.Pdf;
			}
			else
			{
				task.OutputFormat = ScheduleOutputFormat.Html;
			}

			return task;
		}
		

		private bool ImportTask(PackageManager manager, ScheduledTaskPackageManager.ScheduledTaskDescriptor info)
		{
			// The task is created with a fixed name and settings, and ImportInternal then loads
			// into it the package data identified by info.UniqueName.
			ScheduledTask task = AddInternal("NewScheduledTask", ScheduleType.Export, ScheduleOutputFormat.Html);
			if (task == null)
				return false;

			if (!task.ImportInternal(manager, info.UniqueName, false))
				return false;

			return true;
		}

		#endregion


		#region IRepositoryObjects Members


		/// <summary>
		/// The explicit interface member forwards to the base collection's count.
		/// </summary>
		int IRepositoryObjects.Count
		{
			get { return base.Count; }
		}

		#endregion
	}
}
