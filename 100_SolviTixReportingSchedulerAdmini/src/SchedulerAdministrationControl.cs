/*
 * Gives administrators control over a Windows scheduling service. The General tab shows the
 * service state, with start, stop, restart and refresh buttons and the job timeout and concurrency
 * settings. The Connections tab holds the list of scheduler catalogs, and the Jobs tab lists
 * active jobs fetched from a job manager, with an optional timer to refresh them. Almost every
 * edit calls SaveSettings, which writes the XML settings file in the service's application folder
 * and, while the service runs, tells it to apply the new settings. OnShow reloads that file and
 * OnHide saves it. UpdateServiceButtons also decides whether the jobs panel or the not-running
 * label is visible, which gates everything on the Jobs tab.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;
using System.ServiceProcess;

using QuateTo.Controls;
using AlnoLix.Admin.SnapIn.Shared;
using AlnoLix.Resource;
using Strings = SolviTix.Reporting.SchedulerAdministration.Resources.Strings;
using AlnoLix.SSO;
using QuaneRaControls;

using SolviTix.Reporting.Scheduler;
using SolviTix.Reporting.SchedulerAdministration.Resources;

namespace SolviTix.Reporting.SchedulerAdministration
{
    public partial class SchedulerAdministrationControl : UserControl, IAdminExtensionUserControl
    {
        /// <summary>
        /// Created in InitializeConnectionsTab and used by UpdateCatalogsToolbar, so it must not be
        /// touched before Initialize runs.
        /// </summary>
        private CatalogsToolbar catalogToolbar;
        /// <summary>
        /// Created in InitializeJobsManagementTab; AddJob, OnSelectAllJobs and UpdateJobsToolbar
        /// read its SelectAll state and update its buttons.
        /// </summary>
        private JobsToolbar jobsToolbar;

        #region Constructors

        public SchedulerAdministrationControl()
        {
            // InitializeComponent must run first, because Initialize configures the controls it
            // creates.
            InitializeComponent();
            Initialize();
        }

        #endregion

        #region Autorefresh Timer

        /// <summary>
        /// Backing field for the lazily created autorefresh timer; code should go through the Timer
        /// property so the Tick handler is attached exactly once.
        /// </summary>
        private Timer timer;
        private Timer Timer
        {
            get
            {
                // The Tick handler is attached only when the timer is created, so repeated
                // property reads never add duplicate handlers.
                if (this.timer == null)
                {
                    this.timer = new Timer();
                    this.timer.Tick += new EventHandler( timer_Tick );
                }
                return this.timer;
            }
        }

        #endregion

        #region Service Controller

        /// <summary>
        /// Backing field for a single ServiceController that is reused for every status query and
        /// command; its cached status changes only after Refresh or WaitForStatus.
        /// </summary>
        private ServiceController serviceController;
        private ServiceController ServiceController
        {
            get
            {
                if ( this.serviceController == null )
                {
                    // Binds to the scheduling service by its fixed service name; no machine name
                    // is given, so the controller targets the local computer.
                    this.serviceController = new ServiceController( "DorverenSchedulingService" );
                }
                return this.serviceController;
            }
        }

        #endregion
        #region IAdminExtensionUserControl Members

        /// <summary>
        /// Called when page become hidden. Can be used to save data.
        /// </summary>
        public void OnHide()
        {
            this.SaveSettings();
        }

        /// <summary>
        /// Called when page become visible. Can be used to refresh data.
        /// </summary>
        public void OnShow()
        {
            // Reloading replaces the catalog list and the two setting checkboxes with the contents
            // of the settings file.
            this.LoadSettings();
        }

        #endregion
        #region ID checkers

        /// <summary>
        /// Returns true when the command is one of the three it handles, and false otherwise so the
        /// caller can handle the command itself.
        /// </summary>
        internal bool OnJobsCommand( JobViewCommand cmd )
        {
            switch ( cmd )
            {
                case JobViewCommand.Refresh:
                    this.OnRefreshJobs();
                    return true;

                case JobViewCommand.SelectAll:
                    this.OnSelectAllJobs();
                    return true;

                case JobViewCommand.KillJobs:
                    this.OnKillJobs();
                    return true;

                default:
                    return false;
            }
        }

        #endregion

        #region Worker methods

        #region Catalog methods

        /// <summary>
        /// Opens the register dialog on the selected catalog. On OK, AddOrUpdateCatalog rewrites
        /// that node's columns and saves the settings. The toolbar is updated whether or not the
        /// dialog was accepted.
        /// </summary>
        internal void OnEditCatalog()
        {
            ITreeNodeExt2 node = ldtCatalogs.GetSelection().ActiveNode as ITreeNodeExt2;

            // Nothing is selected, or the selection is not an extended node, so there is nothing
            // to edit.
            if ( node == null )
            {
                return;
            }

            RegisterForm regForm = new RegisterForm( node.UserData as SchedulerCatalog );
            if ( regForm.ShowDialog() == DialogResult.OK )
            {
                node = this.AddOrUpdateCatalog( regForm.SchedulerCatalog, node );
            }

            this.UpdateCatalogsToolbar( node );
        }

        /// <summary>
        /// Adds a new root child holding the dialog's catalog, then lets AddOrUpdateCatalog fill in
        /// its check state and columns and save the settings.
        /// </summary>
        internal void OnAddToCatalog()
        {
            RegisterForm regForm = new RegisterForm();

            if ( regForm.ShowDialog() == DialogResult.OK )
            {
                var node = ldtCatalogs.RootNode.AddChild( "" );
                node.UserData = regForm.SchedulerCatalog;

                this.AddOrUpdateCatalog( regForm.SchedulerCatalog, node as ITreeNodeExt2 );
            }
        }

        internal void OnCatalogTasks()
        {
        }

        internal void OnCatalogLogs()
        {
        }

        /// <summary>
        /// Writes one catalog into a list node and creates the node when null is passed, as
        /// LoadSettings does. The node's check state mirrors catalog.Enabled, and the column ids
        /// match the data columns set up in InitializeConnectionsTab. Each call ends with
        /// SaveSettings, so loading N catalogs rewrites the settings file N times.
        /// </summary>
        private ITreeNodeExt2 AddOrUpdateCatalog( SchedulerCatalog catalog, ITreeNodeExt2 node )
        {
            if ( node == null )
            {
                node = ldtCatalogs.RootNode.AddChild(
                    string.Empty, false, 0, catalog ) as ITreeNodeExt2;
            }

            node.Text = " ";
            node.HasCheckBox = true;
            node.CheckState = catalog.Enabled ? CheckboxState.Checked : CheckboxState.Unchecked;

            node.SetColumnText( ( int ) ColumnIDs.Repository, catalog.CatalogInfo.Repository );
            node.SetColumnText( ( int ) ColumnIDs.Project, catalog.CatalogInfo.Project );
            node.SetColumnText( ( int ) ColumnIDs.Catalog, catalog.CatalogInfo.Catalog );
            // Any failure while building the authentication object or looking up the provider puts
            // the not-available text in the Authentication column.
            try
            {
                using ( SSOAuthentication auth = new SSOAuthentication( catalog.CatalogInfo.Repository ) )
                {
                    QuateTo.Tools.Authentication.COSLoginControlProvider cosLoginControlProvider =
                        auth.COSLoginControlProviders[catalog.AuthenticationInfo.AuthenticationSystem];
                    node.SetColumnText( ( int ) ColumnIDs.Authentication,
                        cosLoginControlProvider != null
                        ? cosLoginControlProvider.Name
                        : Strings.NotAvailableProvider );
                }
            }
            catch
            {
                node.SetColumnText( ( int ) ColumnIDs.Authentication, Strings.NotAvailableProvider );
            }
            node.SetColumnText( ( int ) ColumnIDs.User, catalog.AuthenticationInfo.UserName );

            this.SaveSettings();
            return node;
        }

        /// <summary>
        /// A null node disables the catalog toolbar buttons. A node carrying a SchedulerCatalog
        /// enables them, and any other node leaves them as they are.
        /// </summary>
        private void UpdateCatalogsToolbar( ITreeNode node )
        {
            if ( node == null )
            {
                catalogToolbar.SetButtonsEnabled( false );
                return;
            }

            SchedulerCatalog catalog = node.UserData as SchedulerCatalog;
            if ( catalog != null )
            {
                catalogToolbar.SetButtonsEnabled( true );
            }
        }

        #endregion

        #region Jobs methods

        /// <summary>
        /// Reloads the job list from the job manager, then recomputes which toolbar buttons apply
        /// to the new rows.
        /// </summary>
        private void OnRefreshJobs()
        {
            this.FillJobs();
            this.UpdateJobsToolbar();
        }

        /// <summary>
        /// Sets every top-level job node to the toolbar's SelectAll state. Redrawing is suspended
        /// during the batch, and the finally block restores it and refreshes the toolbar even if a
        /// node update throws.
        /// </summary>
        private void OnSelectAllJobs()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ldtJobs.Update = false;
                bool selectAll = jobsToolbar.SelectAll;

                foreach ( ITreeNode node in ldtJobs.RootNode.GetChilds( false ) )
                {
                    if ( selectAll )
                    {
                        node.CheckState = CheckboxState.Checked;
                    }
                    else
                    {
                        node.CheckState = CheckboxState.Unchecked;
                    }
                }
            }
            finally
            {
                ldtJobs.Update = true;
                Cursor.Current = Cursors.Default;
                UpdateJobsToolbar();
            }
        }

        /// <summary>
        /// Kills each checked job that is Running or Pending. Because the catch sits outside the
        /// loop, the first failing kill stops the remaining ones; the finally block still reloads
        /// the list and toolbar so the rows show the service's current state.
        /// </summary>
        private void OnKillJobs()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                foreach ( ITreeNode node in ldtJobs.RootNode.GetChilds( false ) )
                {
                    JobStatus status = node.UserData as JobStatus;
                    if ( status.State == JobState.Running || status.State == JobState.Pending )
                    {
                        if ( node.CheckState == CheckboxState.Checked )
                        {
                            this.KillJob( status.JobId );
                        }
                    }
                }
            }
            catch ( Exception e )
            {
                ShowError( Strings.Error_KillJob, e );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                this.FillJobs();
                this.UpdateJobsToolbar();
            }
        }

        /// <summary>
        /// The first argument is always true. The second is true only when at least one checked job
        /// is Running or Pending, so with no catalogs configured it is always false.
        /// </summary>
        private void UpdateJobsToolbar()
        {
            if ( ldtCatalogs.Count == 0 )
            {
                jobsToolbar.UpdateButtons( true, false );
                return;
            }

            bool atleastOnePendingOrRunningJobSelected = false;

            // The loop stops at the first checked Running or Pending job, because one match is
            // enough to enable the action.
            foreach ( ITreeNode node in ldtJobs.RootNode.GetChilds( false ) )
            {
                JobStatus status = node.UserData as JobStatus;
                if ( status.State == JobState.Running || status.State == JobState.Pending )
                {
                    if ( node.CheckState == CheckboxState.Checked )
                    {
                        atleastOnePendingOrRunningJobSelected = true;
                        break;
                    }
                }
            }

            jobsToolbar.UpdateButtons( true, atleastOnePendingOrRunningJobSelected );
        }

        /// <summary>
        /// Clears the job list and refills it from the job manager with redrawing suspended. If
        /// fetching fails, the list stays empty or partly filled and an error box is shown; the
        /// finally block always resumes redrawing and restores the cursor.
        /// </summary>
        private void FillJobs()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ldtJobs.Update = false;
                ldtJobs.RemoveAll();

                foreach ( JobStatus status in this.GetActiveJobs() )
                {
                    this.AddJob( status );
                }
            }
            catch ( Exception e )
            {
                ShowError( Strings.Error_LoadingJobs, e );
            }
            finally
            {
                ldtJobs.Update = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Each call creates its own job manager and disposes it before returning; ApplyNewSettings
        /// and KillJob below follow the same pattern.
        /// </summary>
        private JobStatus[] GetActiveJobs()
        {
            using ( IJobManager jobManager = JobManager.CreateInstance() )
            {
                return jobManager.GetActiveJobs();
            }
        }

        private void ApplyNewSettings()
        {
            using ( IJobManager jobManager = JobManager.CreateInstance() )
            {
                jobManager.ApplyNewSettings();
            }
        }

        private void KillJob( Guid jobId )
        {
            using ( IJobManager jobManager = JobManager.CreateInstance() )
            {
                jobManager.KillJob( jobId );
            }
        }

        /// <summary>
        /// Adds a job row titled with its schedule name and keeps the JobStatus as UserData, which
        /// UpdateJobsToolbar and OnKillJobs read back. New rows start checked while the toolbar's
        /// SelectAll is on, so a refresh keeps that selection.
        /// </summary>
        private void AddJob( JobStatus status )
        {
            ITreeNodeExt2 node = ldtJobs.RootNode.AddChild(
                status.ScheduleName, false, 0, status ) as ITreeNodeExt2;

            node.HasCheckBox = true;

            if ( jobsToolbar.SelectAll )
            {
                node.CheckState = CheckboxState.Checked;
            }
            node.SetColumnText( ( int ) ColumnIDs.Status, this.GetJobStateText( status.State ) );
            // The "g" format gives the current culture's short date plus short time.
            node.SetColumnText( ( int ) ColumnIDs.Start,
                status.StartTime.ToString( "g", DateTimeFormatInfo.CurrentInfo ) );
        }

        /// <summary>
        /// Failed, Finished and Cancelled all show the same finished text, and any other state
        /// shows the unspecified text.
        /// </summary>
        private string GetJobStateText( JobState state )
        {
            switch ( state )
            {
                case JobState.Pending: return Strings.SchedulerControl_JobStatus_Pending;
                case JobState.Running: return Strings.SchedulerControl_JobStatus_Running;
                case JobState.Failed:
                case JobState.Finished:
                case JobState.Cancelled: return Strings.SchedulerControl_JobStatus_Finished;
                default: return Strings.Unspecified;
            }
        }

        #endregion

        #region Autorefresh

        /// <summary>
        /// The spinner holds seconds; for example, 5 gives 5000 ms. A value of 0 keeps the timer
        /// off and leaves Interval unchanged, because a WinForms timer interval must be greater
        /// than zero.
        /// </summary>
        private void UpdateTimerInterval( bool enable )
        {
            int interval = ( int ) numericAutorefres.Value * 1000;
            this.Timer.Enabled = interval == 0 ? false : enable;

            if ( interval > 0 )
            {
                this.Timer.Interval = interval;
            }
        }

        #endregion

        #region General settings

        /// <summary>
        /// Unchecking only disables the spinner; SaveSettings is what writes 0 for the unchecked
        /// case.
        /// </summary>
        private void EnableConcurrentJobs( bool enable )
        {
            this.numericConcurentJobsNum.Enabled = enable;
        }

        private void EnableJobTimeout( bool enable )
        {
            this.numericJobsTimeout.Enabled = enable;
            this.lblMinutes.Enabled = enable;
        }

        #endregion

        #region Start/stop service

        /// <summary>
        /// If the service cannot be queried, the state falls back to Stopped and Stop stays
        /// disabled. Stop follows CanStop, while Start and Restart depend on the state: Running
        /// allows Restart only, Stopped allows Start only, and Paused allows both. Pending states
        /// leave both off. The jobs panel is shown only while the service is Running.
        /// </summary>
        private void UpdateServiceButtons()
        {
            bool startEnabled = false;
            bool stopEnabled = false;
            bool restartEnabled = false;

            ServiceControllerStatus status = ServiceControllerStatus.Stopped;
            try
            {
                status = this.ServiceController.Status;
                stopEnabled = this.ServiceController.CanStop;
            }
            catch { }

            switch ( status )
            {
                case ServiceControllerStatus.Running:
                    {
                        startEnabled = false;
                        restartEnabled = true;
                        break;
                    }

                case ServiceControllerStatus.Stopped:
                    {
                        startEnabled = true;
                        restartEnabled = false;
                        break;
                    }

                case ServiceControllerStatus.Paused:
                    {
                        startEnabled = true;
                        restartEnabled = true;
                        break;
                    }
            }

            this.btnStart.Enabled = startEnabled;
            this.lblStart.Enabled = startEnabled;
            this.btnStop.Enabled = stopEnabled;
            this.lblStop.Enabled = stopEnabled;
            this.btnRestart.Enabled = restartEnabled;
            this.lblRestart.Enabled = restartEnabled;

            if ( status == ServiceControllerStatus.Running )
            {
                this.labelServiceNotRunning.Visible = false;
                this.panelJobsManagement.Visible = true;
            }
            else
            {
                this.labelServiceNotRunning.Visible = true;
                this.panelJobsManagement.Visible = false;
            }
        }

        /// <summary>
        /// Refresh is needed because the reused ServiceController otherwise keeps reporting its
        /// cached status.
        /// </summary>
        private void RefreshService()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                this.ServiceController.Refresh();
                this.UpdateServiceButtons();
            }
            catch ( Exception e )
            {
                ShowError( Strings.Error_ServiceConnect, e );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
        #endregion

        #region Events handlers

        #region Connetions

        /// <summary>
        /// The deletion is cancelled unless the user answers Yes.
        /// </summary>
        private void lvtCatalogs_NodeDeleting( object sender, ListControlDeletingEventArgs e )
        {
            e.CancelAction = !ShowQuestion( Strings.Question_RemoveCatalogs );
        }

        /// <summary>
        /// The list already lacks the deleted catalog at this point, so the save drops it from the
        /// settings file.
        /// </summary>
        private void lvtCatalogs_NodeDeleted( object sender, ListControlEventArgs e )
        {
            this.SaveSettings();
        }

        private void lvtCatalogs_NodeDoubleClicked( object sender, ListControlEventArgs e )
        {
            this.OnEditCatalog();
            // This save runs even when the edit dialog was cancelled.
            this.SaveSettings();
        }

        /// <summary>
        /// Flips the catalog's Enabled flag instead of reading the node's new check state. This
        /// relies on AddOrUpdateCatalog having set the check state from Enabled, so the two stay in
        /// step.
        /// </summary>
        private void lvtCatalogs_NodeCheckStateChanged( object sender, ListControlEventArgs e )
        {
            SchedulerCatalog catalog = e.Node.UserData as SchedulerCatalog;
            catalog.Enabled = !catalog.Enabled;

            this.SaveSettings();
        }

        private void lvtCatalogs_SelectionChanged( object sender, ListControlEventArgs e )
        {
            this.UpdateCatalogsToolbar( e.Node );
        }

        #endregion
        #region Jobs

        private void lvtJobs_NodeCheckStateChanged( object sender, ListControlEventArgs e )
        {
            this.UpdateJobsToolbar();
        }

        #endregion
        #region General Settings

        /// <summary>
        /// Enables the spinner to match the checkbox and saves at once. While unchecked, the saved
        /// limit is 0 whatever the spinner shows.
        /// </summary>
        private void cbConcurentJobsNumber_CheckedChanged( object sender, EventArgs e )
        {
            CheckBox cb = ( CheckBox ) sender;
            this.EnableConcurrentJobs( cb.Checked );
            this.SaveSettings();
        }

        private void cbJobTimeout_CheckedChanged( object sender, EventArgs e )
        {
            CheckBox cb = ( CheckBox ) sender;
            this.EnableJobTimeout( cb.Checked );
            this.SaveSettings();
        }

        /// <summary>
        /// The spinners save when they lose focus, not on every value change.
        /// </summary>
        private void numericConcurentJobsNum_Leave( object sender, EventArgs e )
        {
            this.SaveSettings();
        }

        private void numericJobsTimeout_Leave( object sender, EventArgs e )
        {
            this.SaveSettings();
        }

        #endregion
        #region Jobs management tab

        /// <summary>
        /// If the service is not running, the jobs panel is hidden and nothing is loaded. Otherwise
        /// the job list is refilled, and the autorefresh timer starts only when at least one job
        /// was listed on entry.
        /// </summary>
        private void tpJobsManagement_Enter( object sender, EventArgs e )
        {
            if ( !this.panelJobsManagement.Visible )
            {
                return;
            }

            this.FillJobs();

            if ( ldtJobs.RootNode.ChildCount == 0 )
            {
                return;
            }

            this.UpdateTimerInterval( cbAutorefresh.Checked );
        }

        /// <summary>
        /// The timer is paused while FillJobs runs and then restored. Re-enabling it restarts the
        /// countdown, so the next tick comes one full interval after the reload finishes.
        /// </summary>
        private void timer_Tick( object sender, EventArgs e )
        {
            bool oldState = this.Timer.Enabled;
            this.Timer.Enabled = false;

            this.FillJobs();

            this.Timer.Enabled = oldState;
        }

        /// <summary>
        /// Leaving the tab always stops autorefresh; tpJobsManagement_Enter decides whether it
        /// starts again.
        /// </summary>
        private void tpJobsManagement_Leave( object sender, EventArgs e )
        {
            this.Timer.Enabled = false;
        }

        private void numericAutorefres_ValueChanged( object sender, EventArgs e )
        {
            this.UpdateTimerInterval( cbAutorefresh.Checked );
        }

        /// <summary>
        /// The seconds spinner and its label are usable only while autorefresh is checked, and the
        /// timer is started or stopped to match.
        /// </summary>
        private void cbAutorefresh_CheckedChanged( object sender, EventArgs e )
        {
            CheckBox cb = ( CheckBox ) sender;
            this.numericAutorefres.Enabled = cb.Checked;
            this.lblAutorefreshSeconds.Enabled = cb.Checked;

            this.UpdateTimerInterval( cb.Checked );
        }

        #endregion
        #region General

        /// <summary>
        /// A paused service is resumed without waiting. A stopped service is started and given up
        /// to 15 seconds to reach Running; if it does not, WaitForStatus throws and the error box
        /// is shown. Any other state is reported as an error. The buttons are recomputed in every
        /// case.
        /// </summary>
        private void btnStart_Click( object sender, EventArgs e )
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                if ( this.ServiceController.Status == ServiceControllerStatus.Paused )
                {
                    this.ServiceController.Continue();
                    ShowInfo( Strings.Info_SuccessfullyResumed );
                }
                else if ( this.ServiceController.Status == ServiceControllerStatus.Stopped )
                {
                    this.ServiceController.Start();
                    this.ServiceController.WaitForStatus(
                        ServiceControllerStatus.Running, new System.TimeSpan( 0, 0, 0, 15 ) );
                    ShowInfo( Strings.Info_SuccessfullyStarted );
                }
                else
                {
                    ShowError( Strings.Error_ServiceNotStopped );
                }
            }
            catch ( Exception ex )
            {
                ShowError( Strings.Error_ServiceStart, ex );
            }
            finally
            {
                this.UpdateServiceButtons();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// When the service reports it cannot stop, an error is shown and the method returns; the
        /// finally block still updates the buttons and resets the cursor.
        /// </summary>
        private void btnStop_Click( object sender, EventArgs e )
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                if ( !this.ServiceController.CanStop )
                {
                    ShowError( Strings.Error_ServiceStop );
                    return;
                }
                this.ServiceController.Stop();
                this.ServiceController.WaitForStatus(
                    ServiceControllerStatus.Stopped, new System.TimeSpan( 0, 0, 0, 15 ) );
                ShowInfo( Strings.Info_SuccessfullyStopped );
            }
            catch ( Exception ex )
            {
                ShowError( Strings.Error_ServiceStop, ex );
            }
            finally
            {
                this.UpdateServiceButtons();
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnRefresh_Click( object sender, EventArgs e )
        {
            this.RefreshService();
        }

        /// <summary>
        /// Stops the service, then starts it again, allowing up to 15 seconds for each transition.
        /// A failure in either step is reported with the start error text.
        /// </summary>
        private void btnRestart_Click( object sender, EventArgs e )
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                if ( !this.ServiceController.CanStop )
                {
                    ShowError( Strings.Error_ServiceStop );
                    return;
                }
                this.ServiceController.Stop();
                this.ServiceController.WaitForStatus(
                    ServiceControllerStatus.Stopped, new System.TimeSpan( 0, 0, 0, 15 ) );
                this.ServiceController.Start();
                this.ServiceController.WaitForStatus(
                    ServiceControllerStatus.Running, new System.TimeSpan( 0, 0, 0, 15 ) );
                ShowInfo( Strings.Info_SuccessfullyRestarted );
            }
            catch ( Exception ex )
            {
                ShowError( Strings.Error_ServiceStart, ex );
            }
            finally
            {
                this.UpdateServiceButtons();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Entering the General tab refreshes the cached status, so the buttons and the jobs panel
        /// visibility reflect the live service.
        /// </summary>
        private void tpGeneral_Enter( object sender, EventArgs e )
        {
            this.RefreshService();
        }

        #endregion

        #endregion

        #region Init methods

        /// <summary>
        /// Each tab is built after the common settings are applied. InitializeGeneralTab sets the
        /// jobs panel visibility before the Jobs tab can be entered, and each tab's toolbar is
        /// created before its update methods use it.
        /// </summary>
        private void Initialize()
        {
            CommonBox.ConfigureGlobalSettings( this, Strings.SchedulerAdministrationText, null );

            this.InitializeGeneralTab();
            this.InitializeConnectionsTab();
            this.InitializeJobsManagementTab();
        }

        /// <summary>
        /// The buttons show icons only; their meaning comes from the labels beside them. Restart
        /// reuses the start icon.
        /// </summary>
        private void InitializeGeneralTab()
        {
            btnStart.Text = string.Empty;
            btnStart.Image = ImageManager.Singleton.GetImage( Images.DES_StartButtonIcon16x16 );

            btnStop.Text = string.Empty;
            btnStop.Image = ImageManager.Singleton.GetImage( Images.DES_StopButtonIcon16x16 );

            btnRefresh.Text = string.Empty;
            btnRefresh.Image = ImageManager.Singleton.GetImage( Images.DES_ToolbarRefreshIcon16x16 );

            btnRestart.Text = string.Empty;
            btnRestart.Image = ImageManager.Singleton.GetImage( Images.DES_StartButtonIcon16x16 );

            this.EnableConcurrentJobs( cbConcurentJobsNumber.Checked );
            this.EnableJobTimeout( cbJobTimeout.Checked );
            this.UpdateServiceButtons();
        }

        /// <summary>
        /// Each data column added to the document has a view column with the same id, so
        /// SetColumnText with a ColumnIDs value fills the matching header. Column 0 is the checkbox
        /// and tree-text column, titled Enabled. The list sorts by Repository by default.
        /// </summary>
        private void InitializeConnectionsTab()
        {
            catalogToolbar = new CatalogsToolbar( this );
            lvtCatalogs.UsedDocument = ldtCatalogs;
            lvtCatalogs.MenuToolbarImageList = catalogToolbar.ImageList;
            lvtCatalogs.AttachToolbar( catalogToolbar );
            lvtCatalogs.ToolbarVisible = true;

            IColumnNode column = lvtCatalogs.Columns[0];
            column.HeaderText = Strings.SchedulerControl_Enabled;
            column.Width = 50;
            column.IsSortable = true;

            ldtCatalogs.AddDataColumn( ( int ) ColumnIDs.Repository );
            ldtCatalogs.AddDataColumn( ( int ) ColumnIDs.Project );
            ldtCatalogs.AddDataColumn( ( int ) ColumnIDs.Catalog );
            ldtCatalogs.AddDataColumn( ( int ) ColumnIDs.Authentication );
            ldtCatalogs.AddDataColumn( ( int ) ColumnIDs.User );

            lvtCatalogs.Columns.AddColumn(
                ( int ) ColumnIDs.Repository, Strings.SchedulerControl_Repository, 100 )
                .IsSortable = true;
            lvtCatalogs.Columns.AddColumn(
                ( int ) ColumnIDs.Project, Strings.SchedulerControl_Project, 100 )
                .IsSortable = true;
            lvtCatalogs.Columns.AddColumn(
                ( int ) ColumnIDs.Catalog, Strings.SchedulerControl_ReportCatalog, 100 )
                .IsSortable = true;
            lvtCatalogs.Columns.AddColumn(
                ( int ) ColumnIDs.Authentication, Strings.SchedulerControl_Authentication, 100 )
                .IsSortable = true;
            lvtCatalogs.Columns.AddColumn(
                ( int ) ColumnIDs.User, Strings.SchedulerControl_User, 100 )
                .IsSortable = true;

            ldtCatalogs.SortColumnID = ( int ) ColumnIDs.Repository;
        }

        /// <summary>
        /// The toolbar must exist before UpdateJobsToolbar runs. With no catalogs loaded yet, that
        /// call leaves the action buttons disabled.
        /// </summary>
        private void InitializeJobsManagementTab()
        {
            jobsToolbar = new JobsToolbar( this );
            lvtJobs.UsedDocument = ldtJobs;
            lvtJobs.MenuToolbarImageList = jobsToolbar.ImageList;
            lvtJobs.AttachToolbar( jobsToolbar );
            lvtJobs.ToolbarVisible = true;
            lvtJobs.NodeCheckStateChanged += new EventHandler<ListControlEventArgs>( lvtJobs_NodeCheckStateChanged );
            this.UpdateJobsToolbar();

            IColumnNode column = lvtJobs.Columns[0];
            column.HeaderText = Strings.SchedulerControl_TaskName;
            column.Width = 150;
            column.IsSortable = true;

            ldtJobs.AddDataColumn( ( int ) ColumnIDs.Status );
            ldtJobs.AddDataColumn( ( int ) ColumnIDs.Start );

            lvtJobs.Columns.AddColumn(
                ( int ) ColumnIDs.Status, Strings.SchedulerControl_JobStatus, 100 )
                .IsSortable = true;
            lvtJobs.Columns.AddColumn(
                ( int ) ColumnIDs.Start, Strings.SchedulerControl_JobStart, 100 )
                .IsSortable = true;
        }

        #endregion

        #region Settings

        /// <summary>
        /// Returns the scheduling service's application folder; the settings file name is appended
        /// to it by SaveSettings and LoadSettings.
        /// </summary>
        private string GetSettingsFilePath()
        {
            EltaNor.Common.ApplicationInfo appInfo =
                new EltaNor.Common.ApplicationInfo( EltaNor.Common.ApplicationType.SchedulingService );
            return appInfo.Path;
        }

        /// <summary>
        /// Builds the settings from the current controls and catalog list, then writes the XML
        /// file. An unchecked option is stored as 0, which LoadSettings reads back as unchecked;
        /// for example, a checked timeout of 30 saves 30, and an unchecked one saves 0.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                SchedulerSettings settings = new SchedulerSettings();
                if ( cbJobTimeout.Checked )
                {
                    settings.JobTimeout = Decimal.ToInt32( numericJobsTimeout.Value );
                }
                else
                {
                    settings.JobTimeout = 0;
                }

                if ( cbConcurentJobsNumber.Checked )
                {
                    settings.MaximumConcurrentJobs = Decimal.ToInt32( numericConcurentJobsNum.Value );
                }
                else
                {
                    settings.MaximumConcurrentJobs = 0;
                }

                List<SchedulerCatalog> catalogs = new List<SchedulerCatalog>();
                // Each top-level node contributes its UserData, so the saved catalog order follows
                // the list's node order.
                foreach ( ITreeNode node in ldtCatalogs.RootNode.GetChilds( false ) )
                {
                    SchedulerCatalog schedulerCatalog = node.UserData as SchedulerCatalog;

                    catalogs.Add( schedulerCatalog );
                }
                settings.Catalogs = catalogs;

                settings.SaveSettings( Path.Combine( this.GetSettingsFilePath(),
                    "SolviTix.Reporting.SchedulerService.xml" ) );

                // Notifying the service is best-effort: it is sent only when the service is
                // Running, and any error from the status query or the notification is ignored once
                // the file has been written.
                try
                {
                    if ( this.ServiceController.Status == ServiceControllerStatus.Running )
                    {
                        ApplyNewSettings();
                    }
                }
                catch { }
            }
            catch ( Exception e )
            {
                ShowError( Strings.Error_SavingSettings, e );
            }
        }

        /// <summary>
        /// Reads the settings file and rebuilds the form. Errors from loading the file or assigning
        /// the spinners are not caught here, and a stored value outside a spinner's range (0 to 999
        /// by default) throws.
        /// </summary>
        private void LoadSettings()
        {
            SchedulerSettings settings = SchedulerSettings.LoadSettings(
                Path.Combine( this.GetSettingsFilePath(),
                    "SolviTix.Reporting.SchedulerService.xml" ) );

            // Each spinner is assigned before its checkbox. The checkbox's change handler saves
            // the settings and reads the spinner, so that save sees the loaded value.
            numericJobsTimeout.Value = settings.JobTimeout;
            cbJobTimeout.Checked = settings.JobTimeout > 0;

            numericConcurentJobsNum.Value = settings.MaximumConcurrentJobs;
            cbConcurentJobsNumber.Checked = settings.MaximumConcurrentJobs > 0;

            // Redrawing is suspended while the catalog list is rebuilt and is always resumed in
            // finally.
            ldtCatalogs.Update = false;
            try
            {
                ldtCatalogs.RemoveAll();

                if ( settings.Catalogs != null )
                {
                    foreach ( SchedulerCatalog schedulerCatalog in settings.Catalogs )
                    {
                        this.AddOrUpdateCatalog( schedulerCatalog, null );
                    }
                }
            }
            catch ( Exception e )
            {
                ShowError( Strings.Error_LoadingSettings, e );
            }
            finally
            {
                ldtCatalogs.Update = true;
            }
        }

        #endregion

        #region Messages

        internal static void ShowInfo( string text )
        {
            CommonBox.ShowInfo( text, null, CommonBoxButtons.OK );
        }

        /// <summary>
        /// Uses the info box with Yes and No buttons, and returns true only for Yes.
        /// </summary>
        internal static bool ShowQuestion( string text )
        {
            return CommonBox.ShowInfo( text, null, CommonBoxButtons.YesNo ) ==
                CommonBoxResult.Yes;
        }

        internal static void ShowError( string text )
        {
            CommonBox.ShowCritical( text, null, CommonBoxButtons.OK );
        }

        /// <summary>
        /// The exception message is passed as the detail text under the main error text.
        /// </summary>
        internal static void ShowError( string text, Exception e )
        {
            CommonBox.ShowCritical( text, new string[] { e.Message }, CommonBoxButtons.OK );
        }

        #endregion

        #region Constants
        /// <summary>
        /// Two column sets share this enum with overlapping values: Enabled through User belong to
        /// the catalog list, and Task through Start to the jobs list. Id 0 is each list's tree
        /// column, which is configured through Columns[0] and never added as a data column.
        /// </summary>
        private enum ColumnIDs
        {
            Enabled = 0,

            Repository = 1,
            Project = 2,
            Catalog = 3,
            Authentication = 4,
            User = 5,

            Task = 0,
            Status = 1,
            Start = 2
        }
        #endregion
    }
}
