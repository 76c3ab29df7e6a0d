/*
 * Edits the e-mail notification settings of a scheduled task as one property page. LoadContent
 * copies the recipients, subject, message and the Mode bit flags into a mail control and three
 * checkboxes. ValidateContent requires a recipient and a subject once any checkbox is ticked.
 * SaveContent writes everything back and rebuilds Mode from the checkboxes. Edits in the mail
 * control are routed to the base class's OnValueFieldChanged handler.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.ScheduledTaskProperties
{
    internal class NotificationControl : BaseControl
    {
        /// <summary>
        /// The parameterless constructor builds the child controls directly.
        /// </summary>
        public NotificationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the connection to the base and builds no controls here; the controls are created
        /// by InitializeComponent in the Initialize override.
        /// </summary>
        public NotificationControl(IApplicationConnection connection) : base(connection)
        { }

        protected override void Initialize()
        {
            base.Initialize();
            InitializeComponent();
        }

        /// <summary>
        /// Page caption.
        /// </summary>
        protected override string PageCaption
        {
            get { return Strings.ScheduledTaskProperties_NotificationPage; }
        }

        protected override HelpIDs HelpContext
        {
            get { return HelpIDs.ScheduledTaskPropertiesNotificationControl; }
        }

        protected override void LoadContent()
        {
            mailControl.To = ScheduledTask.Notification.EmailTo;
            mailControl.Cc = ScheduledTask.Notification.EmailCc;
            mailControl.Subject = ScheduledTask.Notification.Subject;
            mailControl.Message = ScheduledTask.Notification.Message;
            mailControl.Bcc = ScheduledTask.Notification.EmailBcc;

            // Each checkbox reflects one bit of the Mode flags. For Mode = Success | EveryFailure,
            // cbSuccess and cbEachFailure are checked and cbFirstFailure is cleared.
            cbSuccess.Checked = (ScheduledTask.Notification.Mode & NotificationMode.Success) ==
                                NotificationMode.Success;
            cbFirstFailure.Checked = (ScheduledTask.Notification.Mode & NotificationMode.FirstFailure) ==
                                     NotificationMode.FirstFailure;
            cbEachFailure.Checked = (ScheduledTask.Notification.Mode & NotificationMode.EveryFailure) ==
                                    NotificationMode.EveryFailure;
        }

        protected override bool ValidateContent()
        {
            // Recipient and subject are required only when at least one checkbox is ticked; with
            // none ticked, empty fields pass. Both checks run, so a missing To and a missing
            // Subject give two errors, each attached to its own field inside the mail control.
            bool boxChecked = this.GetControls<CheckBox>().Any(x => x.Checked);
            if (boxChecked)
            {
                if (string.IsNullOrEmpty(mailControl.To))
                {
                    AddError(mailControl.GetControl(MailControl.FieldTypes.To), Strings.Error_ScheduledTask_NoEmail);
                }
                if (string.IsNullOrEmpty(mailControl.Subject))
                {
                    AddError(mailControl.GetControl(MailControl.FieldTypes.Subject), Strings.Error_ScheduledTask_NoSubject);
                }
            }

            // The result depends on the error count kept by the base class after these checks.
            return ErrorsCount == 0;
        }

        protected override bool SaveContent(bool fullSave)
        {
            // Address and text fields are saved whether or not any notification is enabled.
            ScheduledTask.Notification.EmailTo = mailControl.To;
            ScheduledTask.Notification.EmailCc = mailControl.Cc;
            ScheduledTask.Notification.EmailBcc = mailControl.Bcc;
            ScheduledTask.Notification.Subject = mailControl.Subject;
            ScheduledTask.Notification.Message = mailControl.Message;

            // Clearing Mode first means unticked boxes drop their bits, and only the ticked ones
            // are OR-ed back. For example, with only cbFirstFailure ticked, Mode becomes
            // FirstFailure.
            ScheduledTask.Notification.Mode = 0;
            if (cbSuccess.Checked)
            {
                ScheduledTask.Notification.Mode |= NotificationMode.Success;
            }
            if (cbFirstFailure.Checked)
            {
                ScheduledTask.Notification.Mode |= NotificationMode.FirstFailure;
            }
            if (cbEachFailure.Checked)
            {
                ScheduledTask.Notification.Mode |= NotificationMode.EveryFailure;
            }

            return true;
        }

        protected override void SinkFieldChangedEvents()
        {
            // Routes mail field edits to the shared change handler before the base subscribes its
            // own fields.
            mailControl.Changed += OnValueFieldChanged;
            base.SinkFieldChangedEvents();
        }

        #region Visual Studio Designer Support

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private GroupBox groupBox1;
        private CheckBox cbEachFailure;
        private CheckBox cbSuccess;
        private CheckBox cbFirstFailure;
        private Panel panel1;
        private MailControl mailControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls are disposed by the
            // base Control disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NotificationControl));
            this.groupBox1 = new GroupBox();
            this.cbFirstFailure = new CheckBox();
            this.cbEachFailure = new CheckBox();
            this.cbSuccess = new CheckBox();
            this.panel1 = new Panel();
            this.mailControl = new MailControl();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout(); 
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbFirstFailure); 
            this.groupBox1.Controls.Add(this.cbEachFailure); 
            this.groupBox1.Controls.Add(this.cbSuccess);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false; 
            // 
            // cbFirstFailure
            // 
            resources.ApplyResources(this.cbFirstFailure, "cbFirstFailure");
            this.cbFirstFailure.Name = "cbFirstFailure";
            this.cbFirstFailure.UseVisualStyleBackColor = true; 
            // 
            // cbEachFailure
            // 
            resources.ApplyResources(this.cbEachFailure, "cbEachFailure");
            this.cbEachFailure.Name = "cbEachFailure";
            this.cbEachFailure.UseVisualStyleBackColor = true; 
            // 
            // cbSuccess
            //
            resources.ApplyResources(this.cbSuccess, "cbSuccess");
            this.cbSuccess.Name = "cbSuccess";
            this.cbSuccess.UseVisualStyleBackColor = true; 
            // 
            // panel1
            //             
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1"; 
            // 
            // mailControl
            // 
            this.mailControl.Bcc = "";
            this.mailControl.Cc = "";
            resources.ApplyResources(this.mailControl, "mailControl");
            this.mailControl.Message = "";
            this.mailControl.Name = "mailControl";
            this.mailControl.Subject = "";
            this.mailControl.To = ""; 
            // 
            // NotificationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mailControl);
            this.Controls.Add(this.panel1);
            this.Name = "NotificationControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
