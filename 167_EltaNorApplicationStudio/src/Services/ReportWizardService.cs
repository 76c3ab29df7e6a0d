using System;

namespace EltaNor.ApplicationStudio.Services
{
	using ReportWizard = EvroLix.Forms.ReportWizard;
	using EvroLix.Application;
    using AlnoLix.ObjectModel;
    using EltaNor.ObjectModel.bridaLor;
    using EltaNor.ObjectModel.bridaLor.Engine;

    internal sealed class ReportWizardService : IReportWizardService
	{
		#region Private Members
		ApplicationStudio application;
        /// <summary>
        /// Optional template source session. Null means none is configured, and the wizard can
        /// still run.
        /// </summary>
        OVSession sourceSession;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new ReportWizardService object.
		/// </summary>
		/// <param name="_application">The host application studio instance.</param>
		public ReportWizardService(ApplicationStudio _application)
		{
			application = _application;
		}
		#endregion

		#region IASService member

		/// <summary>
		/// A read-only property indicating the type of this
		/// application studio service.
		/// </summary>
		public ApplicationStudioServiceType Type
		{
			get { return ApplicationStudioServiceType.ReportWizard; }
		}

		/// <summary>
		/// A read-only property providing the name of this
		/// application studio service.
		/// </summary>
		public string Name
		{
			get { return "Application Studio Report Wizard"; }
		}

		/// <summary>
		/// A read-only property providing the description of this
		/// application studio service.
		/// </summary>
		public string Description
		{
			get { return "Application Studio wizard for creating reports based on report templates."; }
		}

		#endregion

		#region IAsReportWizardService

		/// <summary>
		/// A read-only property indicating whether the source repository
		/// used by this report wizard has been configured for this instance.
		/// </summary>
		public bool SourceConnected
		{
			get
			{
                // A session that exists but is no longer active counts as not connected.
                return (sourceSession != null && sourceSession.IsActive);
			}
		}

		/// <summary>
		/// Configures the report wizard service with a source report repository. The
		/// source report repository will be searched for report templates when the
		/// report wizard is run.
		/// </summary>
        public bool ConnectSourceRepository(
            String cosName, String cosTicket, Guid project, Guid catalog)
        {
            // Check the parameters.
            if (String.IsNullOrEmpty(cosName) ||
                String.IsNullOrEmpty(cosTicket))
                return false;

            // Check the project and catalog.
            if(project == Guid.Empty || catalog == Guid.Empty)
                return false;

            // If the source session was already connected,
            // we logout first.
            if (sourceSession != null && sourceSession.IsActive)
                DisconnectSourceRepository();

            // If login returns null, no source session remains, because any earlier one was logged
            // out above.
            sourceSession = application.Application.Login(
                cosName, cosTicket, project, catalog);

            if (sourceSession == null)
                return false;

            return true;
        }


        /// <summary>
        /// Windows sign-on. User and password are passed on as null.
        /// </summary>
        public bool ConnectSourceRepository(
            string cosName, Guid project, Guid catalog)
        {
            return ConnectSourceRepository(
                cosName, SSOType.Windows, null, null,
 project, catalog);
        }

        /// <summary>
        /// User and password sign-on through the DecisionWare provider.
        /// </summary>
        public bool ConnectSourceRepository(
    string cosName, string user, string password, Guid project, Guid catalog)
        {
            return ConnectSourceRepository(
                cosName, SSOType.DecisionWare, user, password,
                project, catalog);
        }

        public bool ConnectSourceRepository(
            string cosName, SSOType authentication,
            string user, string password,
            Guid project, Guid catalog)
        {
            // Check the parameters.
            if (String.IsNullOrEmpty(cosName))
                return false;

            // Check the project and catalog.
            if (project == Guid.Empty || catalog == Guid.Empty)
                return false;

            // If the source session was already connected,
            // we logout first.
            if (sourceSession != null && sourceSession.IsActive)
                DisconnectSourceRepository();

            // Get the COS on the server.
            ICommonObjectStore cos = application.Application.Context.CommonObjectStores[cosName];
            // An unknown store name returns false before any login is tried. Any earlier session
            // has already been logged out by this point.
            if (cos == null)
                return false;

            // Get the SSO provider on the server.
            ISsoProvider provider = cos.SsoProviders[ApplicationStudio.GetProviderType(authentication)];
            // Returns false when the store has no provider for the requested authentication type.
            if (provider == null)
                return false;

            // Login.
            sourceSession = application.Application.Login(
                cosName, user, password, provider,
                project, catalog);

            if (sourceSession == null)
                return false;

            return true;
        }

		/// <summary>
		/// Disconnects the report wizard service's source repository.
		/// </summary>
		public bool DisconnectSourceRepository()
		{
            // Having nothing to close counts as success, so a second call also returns true.
            if (sourceSession == null || !sourceSession.IsActive)
                return true;

            // Logout.
            if (sourceSession.Close())
            {
                // The reference is kept if Close fails, so IsActive still decides later checks.
                sourceSession = null;
                return true;
            }
            return false;
		}

		/// <summary>
		/// Start the report wizard. When ShowWizard returns and the report template was
		/// created, the report ID of the new report is returned.
		/// </summary>
		/// <returns>The ID of the new report template created, if any.</returns>
		public Guid ShowWizard()
		{
			// Only show the wizard when connected.
            if (!application.Connected)
                return Guid.Empty;

            // Only a configured but inactive source session blocks the wizard. Having no source
            // session at all does not.
            if (sourceSession != null && !sourceSession.IsActive)
                return Guid.Empty;

            // False is passed here, while the editing overload passes true.
            ReportWizard.ReportWizard wizard =
                new ReportWizard.ReportWizard(null, false);
			if (wizard.ShowDialog(application.Application.Context.MainWindow) != System.Windows.Forms.DialogResult.OK)
				return Guid.Empty;

			// The wizard returns the Guid of the newly created report object through
			// the Tag property.
			if (wizard.Tag == null)
				return Guid.Empty;

			// Requires Tag to hold an IReportBase. Its ID is the new report's ID.
			return (wizard.Tag as IReportBase).ID;
		}

		/// <summary>
		/// Start the report wizard editing a report.
		/// </summary>
		/// <returns>True if the report was modified.</returns>
        public bool ShowWizard(Guid reportID)
        {
            // Only show the wizard when connected.
            if (!application.Connected)
                return false;

            if (sourceSession != null && !sourceSession.IsActive)
                return false;

            // Get the report step object.
            IReportBase report = application.Session.Connection.Connection.
                ReportCatalog.RealReporting.FindReport(reportID);
            // An ID not found in the catalog returns false before any dialog opens.
            if (report == null)
                return false;

            // The engine is only read in report view, so a definition view context is enough here.
            ReportWizard.ReportWizardInfo info = new ReportWizard.ReportWizardInfo(application.Session,
                new EngineContextID(new EngineID(0), PageID.DefinitionView), false);
            info.Report = report as IReport;
            ReportWizard.ReportWizard wizard = new ReportWizard.ReportWizard(
                info, true);

            // True means only that the dialog was closed with OK.
            return wizard.ShowDialog(application.Application.Context.MainWindow)
                == System.Windows.Forms.DialogResult.OK;
        }
		#endregion
	}
}
