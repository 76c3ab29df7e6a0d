using System;
using System.Drawing.Printing;

using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ApplicationStudio.Services
{
	using ReportViewer;
	using Model;

	/// <summary>
	/// This class defines the provider service component that enables
	/// a consumer component to print reports.
	/// </summary>
	internal sealed class PrintService : IPrintService, IDisposable
	{
		#region [Private] Definitions

		/// <summary>
		/// Contains a reference to the host application.
		/// </summary>
		private ApplicationStudio _appStudio = null;

		/// <summary>
		/// The report instance we use to export from.
		/// </summary>
		private ReportViewer _reportViewer;
		/// <summary>
		/// The engine context id of _reportViewer's report page in the engine.
		/// </summary>
		private EngineContextID _engineContextID;

		#endregion

		#region IAsService member

		/// <summary>
		/// A read-only property indicating the type of this
		/// application studio service.
		/// </summary>
		public ApplicationStudioServiceType Type
		{
			get { return ApplicationStudioServiceType.Printing; }
		}

		/// <summary>
		/// A read-only property providing the name of this
		/// application studio service.
		/// </summary>
		public string Name
		{
			get { return "Application Studio Print Manager"; }
		}

		/// <summary>
		/// A read-only property providing the description of this
		/// application studio service.
		/// </summary>
		public string Description
		{
			get { return "Application Studio module for printing reports."; }
		}

		#endregion

		#region Constructor <PrintService>[Internal]

		/// <summary>
		/// Constructor of the <code>PrintService</code> class.
		/// </summary>
		/// <param name="appStudio">Contains a reference to the host application.</param>
		public PrintService(ApplicationStudio appStudio)
		{
			IApplicationConnectionService appConnectionService;

			// Both lookups must succeed, or NotLoggedInException is thrown, so this constructor
			// never yields a service without a connection.
			appConnectionService = appStudio.GetService(ApplicationStudioServiceType.Connection)
								   as IApplicationConnectionService;

			if (appConnectionService == null)
				throw new NotLoggedInException();

			// Get the connection object.
			EltaNor.Common.IApplicationConnection appConnection = appConnectionService.GetService(typeof(EltaNor.Common.IApplicationConnection))
									 as EltaNor.Common.IApplicationConnection;

			if (appConnection == null)
				throw new NotLoggedInException();

			_appStudio = appStudio;

			Initialize(appConnection);
		}

		#endregion

		#region Present Other Constructor <PrintService>[Internal]

		/// <summary>
		/// Constructor of the <code>PrintService</code> class.
		/// </summary>
		/// <param name="appStudio">Contains a reference to the host application.</param>
		/// <param name="appConnection">Contains a reference to the connection object.</param>
		internal PrintService(ApplicationStudio appStudio, EltaNor.Common.IApplicationConnection appConnection)
		{
			// This overload runs none of the connection checks. The caller supplies the
			// connection.
			_appStudio = appStudio;

			Initialize(appConnection);
		}

		#endregion

		#region Initialization

		private void Initialize(EltaNor.Common.IApplicationConnection appConnection)
		{
			_reportViewer = new ReportViewer();
			_reportViewer.ApplicationStudio = _appStudio;

			// Must follow the viewer's creation because it reads the viewer's EngineID. It pairs
			// that engine with the report view page.
			_engineContextID = new EngineContextID(new EngineID(_reportViewer.EngineID), PageID.ReportView);
		}

		#endregion

		#region IDisposable Member

		/// <summary>
		/// Disposes of all the resources (other than memory) used by the object.
		/// </summary>
		public void Dispose()
		{
			// _appStudio doubles as the disposed flag. It is cleared at the end, so a second
			// Dispose returns here.
			if (_appStudio == null) return;

			if (_reportViewer != null)
			{
				_reportViewer.Dispose();
				_reportViewer = null;
			}

			_appStudio = null;

		}

		#endregion

		#region PDF Member

		public string GetPDFPrinterName()
		{
			// Must not be called after Dispose, which clears _appStudio.
			return _appStudio.Session.
				Connection.Connection.ReportCatalog.RealReporting.Settings.
				WebServices.PDFPrinterName;
		}

		#endregion

		public bool PrintReport(Guid reportID)
		{
			return false;
		}

		public bool PrintReport(Guid reportID, PrinterSettings printerSettings)
		{
			return false;
		}

		public bool PrintReport(string uniqueName)
		{
			// A null name throws ArgumentNullException before anything else is done.
			if (uniqueName == null)
			{
				throw new ArgumentNullException();
			}

			return false;
		}

		public bool PrintReport(string uniqueName, PrinterSettings printerSettings)
		{
			if (uniqueName == null)
			{
				throw new ArgumentNullException();
			}

			return false;
		}

		public bool PrintFolder(Guid folderID)
		{
			return false;
		}

		public bool PrintFolder(Guid folderID, PrinterSettings printerSettings)
		{
			return false;
		}
	}
}
