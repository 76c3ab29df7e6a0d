/*
 * Imports scheduled-task packages without any manifest check. In paste mode, scheduled-task
 * objects are updated without asking; other objects, and every object outside paste mode, go to
 * the base import dialog.
 */
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Application;

namespace EvroLix.Forms.Reporting
{
	public class ScheduledTaskPackageImporter : PackageImporter<IScheduledTasks>
	{
		public ScheduledTaskPackageImporter(OVSession ovSession, IScheduledTasks target, PrepareImport<IScheduledTasks> callback, bool pasteMode)
			: base(ovSession, target, callback, pasteMode)
		{
		}

		protected override bool CheckManifest(IScheduledTasks target, string xml)
		{
			return true;
		}

		protected override bool OnImportObject(ImportedObjectInformation info, ref ImportAction action)
		{
			if (pasteMode && info.ObjectType == ContextObjectType.ScheduledTask)
			{
				action = ImportAction.Update;
				return true;
			}
			return false;
		}
	}
}
