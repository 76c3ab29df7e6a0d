/*
 * Wraps a caller-supplied connection-string builder control in a dialog. The constructor
 * subscribes to the builder's button, busy/ready and help events, copies its title, accept/cancel
 * buttons and size limits, and adds it to the main panel. OK and Cancel set DialogResult and close
 * the form, after which the caller reads the result through GetConnectionString. Help from the
 * builder is re-raised as OnHelpEvent, and FormClosing removes every handler the constructor
 * added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.ServerAPI;
using AlnoLix.Tools;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Handles the events that are used to show context sensitive help for this object.
    /// </summary>
    public delegate void HelpNotificationHandler(object sender, System.EventArgs e);

	public partial class frmConnectionStringBuilder : Form
	{
        private DWCoreConnectionStringBuilderUserControlBase m_ConnBuilder;
        /// <summary>
        /// Raised by ShowHelp for both the builder's help button and its HelpRequested event,
        /// always with empty EventArgs.
        /// </summary>
        public event HelpNotificationHandler OnHelpEvent;

        public frmConnectionStringBuilder(DWCoreConnectionStringBuilderUserControlBase oConnBuilder)
		{
            m_ConnBuilder = oConnBuilder;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, because it adds the builder to pnlMain, which only
            // exists once the designer code has run.
            InitializeControls();
		}

        private void InitializeControls()
        {
            // Hook up event handlers.
            m_ConnBuilder.ButtonOkClick += new EventHandler(oConnBuilder_ButtonOKClick);
            m_ConnBuilder.ButtonCancelClick += new EventHandler(oConnBuilder_ButtonCancelClick);
            m_ConnBuilder.ButtonHelpClick += new EventHandler(oConnBuilder_ButtonHelpClick);
            m_ConnBuilder.Busy += new EventHandler(oConnBuilder_Busy);
            m_ConnBuilder.Ready += new EventHandler(oConnBuilder_Ready);
            m_ConnBuilder.HelpRequested += new HelpEventHandler(oConnBuilder_HelpRequested);

            // Setup buttons. 
            this.AcceptButton = m_ConnBuilder.AcceptButton;
            this.CancelButton = m_ConnBuilder.CancelButton;            

            //
            // Enable the display of the proper information in the caption and the
            // minimum and maximum sizes of the builder window.
            //
            this.Text = m_ConnBuilder.Title;

            // Form limits are the builder's limits plus 20 in width and 50 in height, e.g. a
            // 400x300 builder minimum gives a 420x350 form minimum.
            this.MinimumSize = new Size(m_ConnBuilder.MinimumSize.Width + 20, m_ConnBuilder.MinimumSize.Height + 50);
            this.MaximumSize = new Size(m_ConnBuilder.MaximumSize.Width + 20, m_ConnBuilder.MaximumSize.Height + 50);

            // Place the builder in the main panel.
            pnlMain.Controls.Add(m_ConnBuilder);
        }

        private void ShowHelp()
        {
            // Raising an event with no subscribers would throw NullReferenceException, so with no
            // subscriber the help request is ignored.
            if (OnHelpEvent != null)
            {
                OnHelpEvent(this, new EventArgs());
            }
        }

        public string GetConnectionString(bool bWithPassword)
        {
            return m_ConnBuilder.GetConnectionString(bWithPassword);
        }

        #region Event Handlers
        private void oConnBuilder_ButtonOKClick(object sender, EventArgs e)
        {
            m_ConnBuilder.GetConnectionString(true);

            // Setting DialogResult before Close makes ShowDialog return OK, which tells the caller
            // to fetch the string via GetConnectionString.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void oConnBuilder_ButtonCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void oConnBuilder_ButtonHelpClick(object sender, EventArgs e)
        {
            // Pass click to help mechanism.
            this.ShowHelp();
        }

        private void oConnBuilder_Busy(object sender, EventArgs e)
        {
            DWFormsUtilities.SetClientBusy();
        }


        private void oConnBuilder_Ready(object sender, EventArgs e)
        {
            // Update the user interface.
            DWFormsUtilities.SetClientReady();
        }

        private void oConnBuilder_HelpRequested(object sender, EventArgs e)
        {
            // Pass the event to the help mechanism.
            this.ShowHelp();
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal by target and
        /// method; without this the builder keeps references to this form's handlers after it
        /// closes.
        /// </summary>
        private void frmConnectionStringBuilder_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unhook event handlers.
            m_ConnBuilder.ButtonOkClick -= new EventHandler(oConnBuilder_ButtonOKClick);
            m_ConnBuilder.ButtonCancelClick -= new EventHandler(oConnBuilder_ButtonCancelClick);
            m_ConnBuilder.ButtonHelpClick -= new EventHandler(oConnBuilder_ButtonHelpClick);
            m_ConnBuilder.Busy -= new EventHandler(oConnBuilder_Busy);
            m_ConnBuilder.Ready -= new EventHandler(oConnBuilder_Ready);
            m_ConnBuilder.HelpRequested -= new HelpEventHandler(oConnBuilder_HelpRequested);
        }
        #endregion

        #region Disposal implementation
        /// <summary>
        /// Only the designer container is disposed here; the base call disposes the child controls,
        /// including the builder inside pnlMain.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
