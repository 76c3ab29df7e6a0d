using System;
using System.Linq;
using System.Windows.Forms;

using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;

using EvroLix.Application;

namespace EvroLix.Forms.Reporting
{
	/// <summary>
	/// Derives from PackageImporter to handle OnImportObject virtual method
	/// that allows us to configure (skip) certain objects.
	/// </summary>
	public class BookPackageImporter : PackageImporter< IBookFolder>
	{
		/// <summary>
		/// Create a new instance.
		/// </summary>
		/// <param name="ovSession">Session.</param>
		/// <param name="target">Target</param>
		/// <param name="callback">client callback</param>
		/// <param name="pasteMode">indicates if we are pasting data (true) </param>
		public BookPackageImporter( OVSession ovSession, IBookFolder target, PrepareImport< IBookFolder> callback, bool pasteMode)
			: base(ovSession, target, callback, pasteMode) { }

		/// <summary>
		/// Every manifest is accepted for book folders.
		/// </summary>
		protected override bool CheckManifest( IBookFolder target, string xml)
		{
			return true;
		}

		#region OnImportObject
		/// <summary>
		/// called whenever an object is about to be imported.
		/// Allows us to configure (skip) certain objects.
		/// </summary>
		/// <param name="info">Object imported information.</param>
		/// <param name="action">Action to take next (import or skip).</param>
		/// <returns></returns>
		protected override bool OnImportObject(ImportedObjectInformation info, ref ImportAction action)
		{
			// Skipping applies only when pasting; a normal import brings in every object type.
			if ( pasteMode)
			{
				//No engine or attribute dispositions when pasting objets.
				//Only description
				if ( info.ObjectType == ContextObjectType.AttributeDisposition ||
					info.ObjectType == ContextObjectType.EngineDisposition)
				{
					action = ImportAction.SkipObject;
					// Returns true when action has been set, and false to leave the default action
					// unchanged.
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
