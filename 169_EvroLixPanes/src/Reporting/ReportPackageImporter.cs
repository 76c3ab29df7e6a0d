using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;

using EvroLix.Application;

namespace EvroLix.Forms.Reporting
{
	/// <summary>
	/// Imports a report package (exported reports) into a report folder; when pasting, the copies
	/// carry their description only.
	/// </summary>
	public class ReportPackageImporter : PackageImporter<IFolder>
	{
		public ReportPackageImporter(OVSession ovSession, IFolder target, PrepareImport<IFolder> callback, bool pasteMode)
			: base(ovSession, target, callback, pasteMode) { }

		/// <summary>
		/// Every manifest is accepted for report folders.
		/// </summary>
		protected override bool CheckManifest(IFolder target, string xml)
		{
			return true;
		}

		/// <summary>
		/// When pasting, engine and attribute dispositions are skipped; a normal import brings in every object.
		/// </summary>
		protected override bool OnImportObject(ImportedObjectInformation info, ref ImportAction action)
		{
			if (pasteMode)
			{
				if (info.ObjectType == ContextObjectType.AttributeDisposition ||
					info.ObjectType == ContextObjectType.EngineDisposition)
				{
					action = ImportAction.SkipObject;
					return true;
				}
			}
			return false;
		}
	}
}
