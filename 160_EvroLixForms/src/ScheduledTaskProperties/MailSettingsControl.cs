/*
 * Property page that edits the email delivery settings of a scheduled export task. LoadContent
 * copies the export definition into the checkboxes, the attachment size box and the embedded mail
 * control. ValidateContent checks the entered addresses, subject and size limit, and SaveContent
 * writes the controls back and then refreshes which controls are enabled. UpdateControls is driven
 * by the saved SendEmail flag: when it is off, ChangeControlsEnabledState disables every nested
 * control except the send checkbox and its panel, so mail can still be turned back on. Tasks of
 * any other type load and save nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using MailManager = EvroLix.Utilities.MailManager;
using MailStrings = EvroLix.Forms.Resources.Strings;
using EltaNor.ObjectModel;
using System.Linq;

namespace EvroLix.Forms.ScheduledTaskProperties
{
	internal class MailSettingsControl : BaseControl
	{
		System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		Panel panel1;

		MailControl mailControl;
		GroupBox groupBox1;
		CheckBox cbAttachFileLink;
		CheckBox cbAttachReport;
		Label txAttachmentSizeKb;
		CheckBox cbSendEmail;
		NumericUpDown udAttachmentSize;
		CheckBox cbLimitSize;
		CheckBox cbDynamicAddresses;

		/// <summary>
		/// Builds the layout. mailControl and panel1 sit directly on the page, and panel1 holds the
		/// send and dynamic-address checkboxes plus groupBox1 with the attachment options. Sizes,
		/// positions and texts come from resources, and udAttachmentSize is capped at 2097152 and
		/// starts at 1.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(typeof(MailSettingsControl));
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbDynamicAddresses = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbAttachFileLink = new System.Windows.Forms.CheckBox();
			this.cbAttachReport = new System.Windows.Forms.CheckBox();
			this.txAttachmentSizeKb = new System.Windows.Forms.Label();
			this.udAttachmentSize = new System.Windows.Forms.NumericUpDown();
			this.cbLimitSize = new System.Windows.Forms.CheckBox();
			this.cbSendEmail = new System.Windows.Forms.CheckBox();
			this.mailControl = new EvroLix.Forms.ScheduledTaskProperties.MailControl();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udAttachmentSize)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cbDynamicAddresses);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.cbSendEmail);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// cbDynamicAddresses
			// 
			resources.ApplyResources(this.cbDynamicAddresses, "cbDynamicAddresses");
			this.cbDynamicAddresses.Name = "cbDynamicAddresses";
			this.cbDynamicAddresses.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbAttachFileLink);
			this.groupBox1.Controls.Add(this.cbAttachReport);
			this.groupBox1.Controls.Add(this.txAttachmentSizeKb);
			this.groupBox1.Controls.Add(this.udAttachmentSize);
			this.groupBox1.Controls.Add(this.cbLimitSize);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// cbAttachFileLink
			// 
			resources.ApplyResources(this.cbAttachFileLink, "cbAttachFileLink");
			this.cbAttachFileLink.Name = "cbAttachFileLink";
			this.cbAttachFileLink.UseVisualStyleBackColor = true;
			// 
			// cbAttachReport
			// 
			resources.ApplyResources(this.cbAttachReport, "cbAttachReport");
			this.cbAttachReport.Name = "cbAttachReport";
			this.cbAttachReport.UseVisualStyleBackColor = true;
			// 
			// txAttachmentSizeKb
			// 
			resources.ApplyResources(this.txAttachmentSizeKb, "txAttachmentSizeKb");
			this.txAttachmentSizeKb.Name = "txAttachmentSizeKb";
			// 
			// udAttachmentSize
			// 
			resources.ApplyResources(this.udAttachmentSize, "udAttachmentSize");
			this.udAttachmentSize.Maximum = new decimal(new int[] {
            2097152,
            0,
            0,
            0});
			this.udAttachmentSize.Name = "udAttachmentSize";
			this.udAttachmentSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// cbLimitSize
			// 
			resources.ApplyResources(this.cbLimitSize, "cbLimitSize");
			this.cbLimitSize.Name = "cbLimitSize";
			this.cbLimitSize.UseVisualStyleBackColor = true;
			// 
			// cbSendEmail
			// 
			resources.ApplyResources(this.cbSendEmail, "cbSendEmail");
			this.cbSendEmail.Name = "cbSendEmail";
			this.cbSendEmail.UseVisualStyleBackColor = true;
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
			// MailSettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mailControl);
			this.Controls.Add(this.panel1);
			this.Name = "MailSettingsControl";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udAttachmentSize)).EndInit();
			this.ResumeLayout(false);

		}

		public MailSettingsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This constructor does not call InitializeComponent; the Initialize override below calls
		/// it after base.Initialize.
		/// </summary>
		public MailSettingsControl(IApplicationConnection connection)
			: base(connection)
		{
		}

		#region Base overrides

		protected override void Initialize()
		{
			base.Initialize();
			InitializeComponent();
		}

		protected override string PageCaption
		{
			get { return MailStrings.ScheduledTaskProperties_Mail; }
		}

		protected override HelpIDs HelpContext
		{
			get { return HelpIDs.DistributionTaskPropertiesMail; }
		}

		protected override void LoadContent()
		{
			// Definition is read only for export tasks, so other types leave the controls at their
			// designer defaults.
			if (ScheduledTask.Type != ScheduleType.Export)
				return;

			cbSendEmail.Checked = Definition.SendEmail;
			// AttachmentMode is a flag set and each checkbox tests its own bit, so a mode of
			// AttachReport | AttachFileLink checks both.
			cbAttachReport.Checked = (Definition.AttachmentMode & AttachmentMode.AttachReport) == AttachmentMode.AttachReport;
			cbAttachFileLink.Checked = (Definition.AttachmentMode & AttachmentMode.AttachFileLink) == AttachmentMode.AttachFileLink;
			cbLimitSize.Checked = Definition.HasAttachmentLimit;
			// With no limit the box shows 0 instead of the stored size.
			udAttachmentSize.Value = Definition.HasAttachmentLimit ? Definition.AttachmentMaximumSize : 0;
			mailControl.To = Definition.EmailTo;
			mailControl.Cc = Definition.EmailCc;
			mailControl.Bcc = Definition.EmailBcc;
			mailControl.Subject = Definition.Subject;
			mailControl.Message = Definition.Message;
			cbDynamicAddresses.Checked = Definition.EmailToValueMode == ValueMode.Dynamic;
			// Passing true forces the full enable or disable pass on load, not only when SendEmail
			// has changed.
			UpdateControls(true);
		}

		protected override void UpdateContent()
		{
			// The whole page is disabled for read-only editors and for non-export tasks.
			this.Enabled = !Editor.ReadOnly && ScheduledTask.Type == ScheduleType.Export;

			// A file link is offered only when mail is on and files go to the file system; it is
			// unchecked when disabled so SaveContent cannot store that flag.
			cbAttachFileLink.Enabled = (cbSendEmail.Checked && ScheduledTask.Type == ScheduleType.Export && Definition.DeliveryTarget == FileDeliveryTarget.FileSystem);
			if (!cbAttachFileLink.Enabled)
				cbAttachFileLink.Checked = false;

			// Dynamic addresses need a dynamic book in the editor; clearing the box when disabled
			// makes SaveContent store Static value modes.
			cbDynamicAddresses.Enabled = cbSendEmail.Checked && (Editor as ScheduledTaskEditor).HasDynamicBook;
			if (!cbDynamicAddresses.Enabled)
				cbDynamicAddresses.Checked = false;
		}

		protected override bool ValidateContent()
		{
			if (ScheduledTask.Type != ScheduleType.Export) return true;

			if (cbSendEmail.Checked)
			{
				// A bursting report on a global book or single report lets To stay empty; any
				// other book still needs a To address.
				bool hasBurstingReport = false;
				if (ScheduledTask.Book != null && ScheduledTask.Book.Definition != null)
				{
					if ((ScheduledTask.Book.Type == ScheduledTaskBookType.GlobalBook ||
						ScheduledTask.Book.Type == ScheduledTaskBookType.SingleReport) &&
						ScheduledTask.Book.Definition.BurstingReport != null)
					{
						hasBurstingReport = true;
					}
				}

				// With dynamic addresses To, Cc and Bcc are not checked, matching SaveContent,
				// which leaves the stored addresses untouched in that mode.
				if (!cbDynamicAddresses.Checked)
				{
					if (String.IsNullOrEmpty(mailControl.To) && !hasBurstingReport)
						AddError(mailControl.GetControl(MailControl.FieldTypes.To));

					if (!String.IsNullOrEmpty(mailControl.To) && !MailManager.ValidateEmailAddress(mailControl.To))
						AddError(mailControl.GetControl(MailControl.FieldTypes.To));

					if (!String.IsNullOrEmpty(mailControl.Cc) && !MailManager.ValidateEmailAddress(mailControl.Cc))
						AddError(mailControl.GetControl(MailControl.FieldTypes.Cc));

					if (!String.IsNullOrEmpty(mailControl.Bcc) && !MailManager.ValidateEmailAddress(mailControl.Bcc))
						AddError(mailControl.GetControl(MailControl.FieldTypes.Bcc));
				}

				// The subject is required whenever mail is sent, whether or not addresses are
				// dynamic.
				if (String.IsNullOrEmpty(mailControl.Subject))
					AddError(mailControl.GetControl(MailControl.FieldTypes.Subject));
			}

			// Checked even when mail is off: a ticked limit with a size of 0 is rejected.
			if (cbLimitSize.Checked && udAttachmentSize.Value <= 0)
				AddError(udAttachmentSize);

			return ErrorsCount == 0;
		}

		protected override bool SaveContent(bool fullSave)
		{
			if (ScheduledTask.Type != ScheduleType.Export)
				return true;

			// True only when the send flag is toggled, so UpdateControls re-enables all controls
			// on that transition and not on every save.
			bool changeContent = (cbSendEmail.Checked != Definition.SendEmail);
			Definition.SendEmail = cbSendEmail.Checked;
			// Rebuilt from zero so unchecked options are cleared; both boxes ticked gives
			// AttachReport | AttachFileLink.
			Definition.AttachmentMode = 0;
			if (cbAttachReport.Checked)
				Definition.AttachmentMode |= AttachmentMode.AttachReport;
			if (cbAttachFileLink.Checked)
				Definition.AttachmentMode |= AttachmentMode.AttachFileLink;

			// A ticked limit of 500 stores 500; an unticked limit stores -1.
			if (cbLimitSize.Checked)
				Definition.AttachmentMaximumSize = (int)udAttachmentSize.Value;
			else
				Definition.AttachmentMaximumSize = -1;

			// One checkbox drives the value mode of To, Cc and Bcc together.
			Definition.EmailToValueMode = cbDynamicAddresses.Checked ? ValueMode.Dynamic : ValueMode.Static;
			Definition.EmailCcValueMode = cbDynamicAddresses.Checked ? ValueMode.Dynamic : ValueMode.Static;
			Definition.EmailBccValueMode = cbDynamicAddresses.Checked ? ValueMode.Dynamic : ValueMode.Static;

			Definition.Subject = mailControl.Subject;
			Definition.Message = mailControl.Message;

			// In dynamic mode the earlier static addresses stay in the definition.
			if (!cbDynamicAddresses.Checked)
			{
				Definition.EmailTo = mailControl.To;
				Definition.EmailCc = mailControl.Cc;
				Definition.EmailBcc = mailControl.Bcc;
			}

			UpdateControls(changeContent);

			return true;
		}

		protected override void SinkFieldChangedEvents()
		{
			mailControl.Changed += OnValueFieldChanged;
			base.SinkFieldChangedEvents();
		}

		#endregion

		/// <summary>
		/// Null when the task definition is not an IScheduledTaskExport; each use here follows a
		/// check that the task is an export.
		/// </summary>
		IScheduledTaskExport Definition { get { return ScheduledTask.Definition as IScheduledTaskExport; } }

		/// <summary>
		/// Enablement follows the saved Definition.SendEmail, not the checkbox, so it reflects the
		/// last load or save.
		/// </summary>
		void UpdateControls(bool changeContent)
		{
			if (Definition.SendEmail)
			{
				// Everything is re-enabled first and the dependent options are narrowed below;
				// without changeContent the existing states are kept and only refined.
				if (changeContent)
					ChangeControlsEnabledState(true);
				
				cbAttachFileLink.Enabled = cbSendEmail.Checked
					&& ScheduledTask.Type == ScheduleType.Export
					&& Definition.DeliveryTarget == FileDeliveryTarget.FileSystem;
				if (!cbAttachFileLink.Enabled)
					cbAttachFileLink.Checked = false;

				cbDynamicAddresses.Enabled = cbSendEmail.Checked && (Editor as ScheduledTaskEditor).HasDynamicBook;
				if (!cbDynamicAddresses.Enabled)
					cbDynamicAddresses.Checked = false;

				// The size limit applies only to an attached report, and the size box and its Kb
				// label follow the limit box.
				cbLimitSize.Enabled = cbAttachReport.Checked;
				udAttachmentSize.Enabled = cbLimitSize.Checked;
				txAttachmentSizeKb.Enabled = cbLimitSize.Checked;

				// The address fields of mailControl get false while dynamic addresses are ticked.
				mailControl.ChangeAdressesEnableState(!cbDynamicAddresses.Checked);
			}
			else
			{
				// With mail off every option is disabled, leaving only the send checkbox usable.
				ChangeControlsEnabledState(false);
			}
		}

		/// <summary>
		/// Breadth-first walk over the page's control tree, using a queue instead of recursion,
		/// that sets Enabled on each control it reaches.
		/// </summary>
		void ChangeControlsEnabledState(bool enabled)
		{
			var frontier = new Queue<Control>();
			frontier.Enqueue(this);
			while (frontier.Count > 0)
			{
				var control = frontier.Dequeue();

				// The page, the send checkbox and its panel are skipped, because disabling any of
				// them would also disable the send checkbox and leave no way to turn mail back on.
				if (!ReferenceEquals(control, this) 
					&& !ReferenceEquals(control, cbSendEmail)
					&& !ReferenceEquals(control, panel1)
				)
					control.Enabled = enabled;

				// Every control's children are queued, so controls inside groupBox1 and
				// mailControl are reached too.
				if (control.Controls.Count > 0)
					foreach (var inner in control.Controls.Cast<Control>())
						frontier.Enqueue(inner);
			}
		}
	}
}
