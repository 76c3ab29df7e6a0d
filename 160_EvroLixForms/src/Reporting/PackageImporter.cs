/*
 * Imports an XML package into a parent repository object and reports the outcome as an
 * ActionResult. The public entry points go through ImportPackageInternal, which checks the
 * manifest, runs an optional prepare callback, then calls the target's Import with this instance
 * as the callback. For each incoming object, that callback asks OnImportObject for an action and
 * falls back to a shared import dialog when it returns false.
 */
using System;
using System.Collections.Generic;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IReportCatalog = EltaNor.ObjectModel.bridaLor.IReportCatalog;
using EvroLix.Application;

namespace EvroLix.Forms.Reporting
{
	public abstract class PackageImporter<T> : IImportCallback, IPackageImporter where T: IExportImport<IRepositoryObject>
	{
		protected OVSession session;
		protected bool pasteMode;
		protected ImportForm form;

		private readonly T parent;
		private readonly PrepareImport<T> prepareImportCallback;

		/// <summary>
		/// Returning false stops the import before the prepare callback or Import runs.
		/// </summary>
		protected abstract bool CheckManifest(T target, string xml);

		protected PackageImporter(OVSession ovSession, T theParent, PrepareImport<T> callback, bool mode)
		{
			session = ovSession;

			parent = theParent;
			prepareImportCallback = callback;
			pasteMode = mode;

			// One dialog is created up front and reused for every object that needs a user
			// decision.
			form = new ImportForm(ovSession.Application.Context, false);
		}

		public ActionResult ImportPackage(string xml)
		{
			IEnumerable<IRepositoryObject> imported;
			return ImportPackage(xml, out imported);
		}

		public ActionResult ImportPackage(string xml, out IEnumerable<IRepositoryObject> importedObjects)
		{
			ActionResult importResult = ImportPackageInternal(parent, xml, new ReportingImportOptions
			{
				UseIdComparison = false
			}, this, out importedObjects);

			// Dieser Prozess trifft auch Änderungen im Datamart!
			if (session.ReportingForms.RefreshCustomHierarchies != null)
			{
				// The refresh runs whether or not the import succeeded.
				session.ReportingForms.RefreshCustomHierarchies();
			}

			return importResult;
		}

#region virtuals
		public virtual ActionResult ImportPackageFromFile(string packageFile)
		{
			string xml;
			// Open or read failures go to the message stack and yield Error instead of
			// propagating.
			try
			{
				var sreader = System.IO.File.OpenText(packageFile);
				xml = sreader.ReadToEnd();
				sreader.Close();
			}
			catch (Exception ex)
			{
				MessageStack.Add(ex);
				return ActionResult.Error;
			}
			return ImportPackage(xml);
		}
#endregion

#region IImportCallback
		ImportAction IImportCallback.ImportingObject(ImportedObjectInformation info)
		{
			var action = ImportAction.Update;
			if (!OnImportObject(info, ref action))
			{
				// Reached only when OnImportObject returns false; the user's choice in the dialog
				// then replaces the Update default.
				form.ShowDialog(info);
				action = form.SelectedAction;
			}
			return action;
		}
#endregion

		protected virtual bool OnImportObject(ImportedObjectInformation info, ref ImportAction action)
		{
			// Because this accepts every object as Update, the base class never shows the dialog.
			return true;
		}

		protected IReportCatalog Catalog
		{
			get { return session.Connection.Connection.ReportCatalog.RealReporting; }
		}

		protected EltaNor.Common.IMessageStack MessageStack
		{
			get { return session.Application.Context.MessageStack; }
		}

		protected ActionResult ImportPackageInternal(T target, string xml, ReportingImportOptions option, IImportCallback callback, out IEnumerable<IRepositoryObject> importedObjects)
		{
			importedObjects = null;

			if(!CheckManifest(target, xml))
			{
				return ActionResult.Error;
			}

			if (this.prepareImportCallback != null)
			{
				var prepareResult = this.prepareImportCallback(target);
				if (prepareResult != ActionResult.OK)
				{
					return prepareResult;
				}
			}

			importedObjects = target.Import(xml, callback, option);

			// Only null signals failure here; an empty sequence still counts as OK.
			if (importedObjects == null)
			{
				return ActionResult.Error;
			}

			return ActionResult.OK;
		}

	}
}
