/*
 * Presents a wizard page where the user picks one project, or all of them, for conversion.
 * Activate fills a drop-down with a ProjectConversionInfo for each project in context.COS.Projects
 * that is convertible with compatible catalogs or has report catalogs. The list is rebuilt only on
 * first display, after a connection change, or when the skip-version-check flag passed from the
 * previous page changes. Deactivate turns the selection into context.Projects, and when nothing
 * can be selected the page offers Finish instead of Next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Convertor.Resources;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using IMessages = QuateTo.Controls.IMessages;

namespace EltaNor.Convertor
{
	/// <summary>
	/// Summary description for ProjectSelectionPage.
	/// </summary>
	public class ProjectSelectionPage : UserControl, IWizardPage
    {
        #region Public methods

        public ProjectSelectionPage(ConversionContext _context)
		{
            context = _context;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The message label stays hidden until Activate finds no eligible project.
            labelMessage.Visible       = false;
        }

        #endregion

        #region IWizardPage implementation

        public int PreviousPage { get { return -1; } }

        /// <summary>
        /// Returns -2 only when FinishWizard holds, meaning nothing is selectable; otherwise -1,
        /// the same value PreviousPage returns.
        /// </summary>
        public int NextPage
        {
            get 
            {
                if( FinishWizard )
                    return -2;

                return -1; 
            }
        }

        public string Caption { get { return Strings.ProjectSelection_Caption; } }

        public string Description {get {return Resources.Strings.ProjectSelection_Description;}}

        public void Activate( bool firstTime, object previousPageData )
        {
            // Starting from the stored flag means null page data keeps the last choice; non-null
            // data must be a bool or the cast throws.
            bool skipCheck = skipVersionCheck;
            if( previousPageData != null )
            {
                skipCheck = (bool)previousPageData;
            }

            // The flag comparison runs before skipVersionCheck is updated below, so a changed flag
            // triggers a rebuild.
            if( firstTime || context.HasConnectionChanged || skipVersionCheck != skipCheck )
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    skipVersionCheck = skipCheck;

                    comboProject.Items.Clear();
                    // Sorting is on only while adding, so projects are ordered by display text.
                    comboProject.Sorted = true;
                    foreach( IProject project in context.COS.Projects )
                    {
                        ProjectConversionInfo info = new ProjectConversionInfo( project,
                                                                            !skipVersionCheck);
                        // Projects are listed when they are convertible with compatible catalogs,
                        // or when they carry at least one report catalog.
                        if(    ( info.ConvertProject && info.HasCompatibleCatalogs )
                            || ( info.ReportCatalogs != null && info.ReportCatalogs.Count > 0 ) )
                        {
                            comboProject.Items.Add( info );
                        }
                    }

                    // Sorting is turned off before the insert so the all-projects entry stays at
                    // index 0.
                    comboProject.Sorted = false;
                    // The all-projects entry appears only with two or more projects, so with a
                    // single project index 0 is that project.
                    if( comboProject.Items.Count > 1 )
                    {
                        comboProject.Items.Insert( 0, Strings.Item_AllProjects );
                    }

                    if( comboProject.Items.Count > 0 )
                    {
                        comboProject.SelectedIndex = 0;
                        comboProject.Enabled       = true;
                        labelMessage.Visible       = false;
                    }
                    else
                    {
                        comboProject.Enabled       = false;
                        labelMessage.Visible       = true;
                    }
                }
                catch( Exception e )
                {
                    // Disabling the combo makes FinishWizard true, so after a failed enumeration
                    // the page offers Finish; items added before the failure remain.
                    comboProject.Enabled = false;

                    context.Context.Messages.Error( Strings.Error_ProjectEnumerationFailed, e );
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        public bool Deactivate( bool advancing, out object nextPageData )
        {
            nextPageData = null;

            // Going back or finishing skips validation and leaves context.Projects unchanged.
            if( advancing && !FinishWizard )
            {
                if( comboProject.Enabled == false || comboProject.SelectedIndex == -1 )
                {
                    // The message is kept for ErrorText, and returning false keeps the wizard on
                    // this page.
                    error = Strings.Error_NoProject;
                    return false;
                }

                List<ProjectConversionInfo> projects = new List<ProjectConversionInfo>();
                // Example: with items "All", A and B, index 0 yields [A, B], while index 2 yields
                // [B].
                if( comboProject.Items.Count > 1 && comboProject.SelectedIndex == 0 )
                {
                    // must be the all option
                    for( int i = 1; i < comboProject.Items.Count; i++ )
                    {
                        projects.Add( comboProject.Items[i] as ProjectConversionInfo );
                    }
                }
                else
                {
                    projects.Add( comboProject.SelectedItem as ProjectConversionInfo );
                }

                context.Projects = projects;
            }
        
            return true;
        }

        public bool ErrorInBox { get { return true; } }

        public string ErrorText { get { return error; } }

        public void OnHelp()
        {
            context.Context.ApplicationHelp.Open(HelpIDs.WizConvert);
        }

        public bool ShowFinishButton { get { return FinishWizard; } }

        public bool ShowHelpButton { get { return true; } }

        /// <summary>
        /// Re-applies the resource strings for the two labels only; the combo box and its items are
        /// untouched.
        /// </summary>
        public void ForEachAction(object parameter, bool isActive)
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( ProjectSelectionPage ));
            resources.ApplyResources( labelProject, "labelProject" );
            resources.ApplyResources( labelMessage, "labelMessage" );
        }

        #endregion

        #region Private methods

        /// <summary>
        /// True when enumeration failed or no project qualified, since both leave the combo
        /// disabled or empty.
        /// </summary>
        bool FinishWizard { get { return ( comboProject.Enabled == false || comboProject.Items.Count == 0 ); } }

        #endregion

        #region Overridden methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// DropDownList restricts the user to the listed items, so SelectedItem is always one of
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( ProjectSelectionPage ) );
            this.labelProject = new Label();
            this.comboProject = new ComboBox();
            this.labelMessage = new Label();
            this.SuspendLayout();
            // 
            // labelProject
            // 
            resources.ApplyResources( this.labelProject, "labelProject" );
            this.labelProject.Name = "labelProject";
            // 
            // comboProject
            // 
            this.comboProject.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboProject.FormattingEnabled = true;
            resources.ApplyResources( this.comboProject, "comboProject" );
            this.comboProject.Name = "comboProject";
            // 
            // labelMessage
            // 
            resources.ApplyResources( this.labelMessage, "labelMessage" );
            this.labelMessage.Name = "labelMessage";
            // 
            // ProjectSelectionPage
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.labelMessage );
            this.Controls.Add( this.comboProject );
            this.Controls.Add( this.labelProject );
            this.Name = "ProjectSelectionPage";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        #region Private data

        private ConversionContext context;

        /// <summary>
        /// Last flag received from the previous page; it starts false, so version checks run until
        /// a page passes true.
        /// </summary>
        bool skipVersionCheck;

        /// <summary>
        /// Set only by Deactivate and never cleared here, so ErrorText may show a stale message.
        /// </summary>
        string error;

        private IContainer components;

        private Label labelProject;

        private ComboBox comboProject;

        private Label labelMessage;

        #endregion
    }
}
