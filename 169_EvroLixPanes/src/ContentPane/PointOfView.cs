using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AxEvroLix.InteropPOV;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Utilities;

namespace EvroLix.Panes.ContentPane
{
	/// <summary>
	/// The report/definition Point of View GUI control.
	/// </summary>
	/// <remarks>
	/// The point of view component is a GUI component that provide means to specify default selections
	/// over lists. Due to the complex nature of the component, and its close binding to the onVision layout, 
	/// and Olap cube implementations via COM, the persistent layout of the object is to be considered to be
	/// implemented at the UI level of the application.
	/// </remarks>
	internal class PointOfView : PointOfViewBase
	{
		/// <summary>
        /// Creates a new instance of the <see cref="PointOfView"/> type.
        /// </summary>
		public PointOfView(ReportEditor reportEditor, Spreadsheet spreadsheet)
			: base(spreadsheet)
		{
			editor = reportEditor;
			pov.PasteOlapList += OnCreatePov;
			pov.DeleteDataPoint += OnDeletePov;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				pov.PasteOlapList -= OnCreatePov;
				pov.DeleteDataPoint -= OnDeletePov;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A list pasted onto the POV adds a point of view to the report, then rebuilds the POV
		/// from the report.
		/// </summary>
		private void OnCreatePov(object sender, _DPovEvents_PasteOlapListEvent e)
		{
			if (spreadsheet != null)
			{
                IReportBase report = spreadsheet.CurrentReport;
				// The pasted list's identifier arrives as a GUID string; a bad format throws here.
				if (editor.Panes.ReportPane.Document.AddPointOfView(report, new Guid(e.pszList)) != null)
				{
				    Load(report);
					// LayoutChanged is raised only when the document actually changed, so
					// listeners can resize the pane.
					if (LayoutChanged != null)
						LayoutChanged(this, System.EventArgs.Empty);
				}
			}
		}

        private void OnDeletePov(object sender, _DPovEvents_DeleteDataPointEvent e)
		{
			if (spreadsheet != null)
			{
                IReportBase report = spreadsheet.CurrentReport;
                // Removal goes by the native data point index in the report's root folder; nothing
                // reloads if it fails.
                if (editor.Panes.ReportPane.Document.RemovePointOfView(report.Parent.RootFolder, e.index))
				{
                    Load(report);
					if (LayoutChanged != null)
						LayoutChanged(this, System.EventArgs.Empty);
				}
			}
		}

		public event EventHandler<EventArgs> LayoutChanged;

		private ReportEditor editor;
	}
}
