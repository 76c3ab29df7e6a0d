using System.Collections.Generic;
using System.Linq;

using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;

using EvroLix.Application;

namespace EvroLix.Forms.Reporting
{
	/// <summary>
	/// Imports a content package into the root report folder of the session's catalog. Unless
	/// ForceOverwrite is set, the user decides for each object that already exists.
	/// </summary>
	public class ContentPackageImporter : PackageImporter<IFolder>
	{
		public ContentPackageImporter(OVSession ovSession, PrepareImport<IFolder> callback)
			: base(ovSession, ovSession.Connection.Connection.ReportCatalog.RealReporting.Folders.FirstOrDefault(f => f.IsRootFolder), callback, false) { }

		/// <summary>
		/// Existing objects are overwritten without asking.
		/// </summary>
		public bool ForceOverwrite { get; set; }

		/// <summary>
		/// The imported objects are checked in after a successful import.
		/// </summary>
		public bool CheckInAfterImport { get; set; }

		protected override bool CheckManifest(IFolder target, string xml)
		{
			return target != null;
		}

		protected override bool OnImportObject(ImportedObjectInformation info, ref ImportAction action)
		{
			// Update is the action already set; the dialog is asked only without ForceOverwrite.
			return ForceOverwrite;
		}

		public override ActionResult ImportPackageFromFile(string packageFile)
		{
			string xml;
			try
			{
				xml = System.IO.File.ReadAllText(packageFile);
			}
			catch (System.Exception ex)
			{
				MessageStack.Add(ex);
				return ActionResult.Error;
			}
			IEnumerable<IRepositoryObject> imported;
			ActionResult result = ImportPackage(xml, out imported);
			if (result == ActionResult.OK && CheckInAfterImport)
			{
				foreach (ICheckable obj in imported.OfType<ICheckable>())
					obj.CheckIn();
			}
			return result;
		}
	}
}
