/*
 * A Windows Forms user control that edits one DrawButtonObject as a tab of ObjectPropertiesDialog.
 * The constructor copies the object's name, caption, tooltip, writeback flag and button mode into
 * the controls and subscribes to the parent's GetData event. While the tab is open, radio-button,
 * string-table, pick-list and jump-definition handlers write straight into the object's Data or
 * Actions. The key handlers drop the string-table link once the user edits the text. When the
 * parent raises GetData, parent_GetData validates the name and the chosen mode's definition,
 * copies the remaining edits back, and reports a failing tab through e.ErrorTab.
 */
#region Using directives

using AlnoLix.ObjectModel;
using EvroLix.Forms;
using EvroLix.ObjectModel.DrawObjects;
using EvroLix.SpreadsheetDialogs.Actions;
using EvroLix.SpreadsheetDialogs.Common;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

#endregion //Using directives

namespace EvroLix.SpreadsheetDialogs
{
	/// <summary>
	/// User controls holding the properties of a button.
	/// </summary>
	public class ButtonTabControl : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonPickListMan;
		private System.Windows.Forms.RadioButton radioButtonJump;
		private System.Windows.Forms.RadioButton radioButtonPickList;
		private System.Windows.Forms.RadioButton radioButtonRecalc;
		private System.Windows.Forms.RadioButton radioButtonNoAction;
		private System.Windows.Forms.Button buttonJumpDef;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonStringTable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxCaption;
		/// <summary>
		/// Created in the constructor; shows error icons to the left of the pick-list and
		/// jump-definition buttons.
		/// </summary>
		private System.Windows.Forms.ErrorProvider error;
		/// <summary>
		/// The object being edited. Most handlers write into its Data at once, so picks and mode
		/// changes are already on the object when GetData runs.
		/// </summary>
		private DrawButtonObject drawButtonObject;
		/// <summary>
		/// Supplies the session, connection, engine id and engine context used for string lookups,
		/// dialogs, actions and name checks, and raises GetData.
		/// </summary>
		private ObjectPropertiesDialog parent;
        private System.Windows.Forms.CheckBox cbExecuteWriteback;
        private System.Windows.Forms.GroupBox gbExecuteWriteback;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxTooltip;
        private System.Windows.Forms.Button buttonStringTableTooltip;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textTooltip;
		/// <summary>
		/// Dispose disposes this only when it is non-null; InitializeComponent does not assign it.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// An area validation is needed.
        /// </summary>
        public event EventHandler<AreaEventArgs> AreaValidation;


        /// <summary>
        /// Initializes this user controll for the properties tab dialog.
        /// </summary>
        /// <param name="obj">See paramname.</param>
        /// <param name="parent">See paramname.</param>
		public ButtonTabControl(DrawButtonObject obj, ObjectPropertiesDialog parent)
		{
			this.parent = parent;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            
            drawButtonObject = obj;
            // From here on, parent_GetData validates and stores this tab's edits whenever the
            // dialog raises GetData.
            parent.GetData+=new GetDataDelegate(parent_GetData);

            // The stored name is also the current name that parent_GetData passes to
            // CheckObjectName.
            this.textBoxName.Text = drawButtonObject.Data.Name;
            
            // Initialize the ErrorProvider
            error = new ErrorProvider(this);
            // The icon blinks only when the message for a control changes.
            error.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            error.SetIconAlignment(this.buttonPickListMan, ErrorIconAlignment.MiddleLeft);
            error.SetIconAlignment(this.buttonJumpDef, ErrorIconAlignment.MiddleLeft);

            cbExecuteWriteback.Checked = drawButtonObject.Data.ExecuteWriteback;
			
			// The provider must exist before this switch, because setting Checked fires the
			// CheckedChanged handlers, which call error.SetError. They also write the same mode
			// back and enable the matching definition button. A mode not listed here leaves all
			// four radio buttons unchecked.
			switch (drawButtonObject.Data.ButtonMode)
			{
				case ButtonMode.None:
					radioButtonNoAction.Checked = true;
					break;
				case ButtonMode.Recalc:
					radioButtonRecalc.Checked = true;
					break;
				case ButtonMode.Jump:
					radioButtonJump.Checked = true;
					break;
				case ButtonMode.PickList:
					radioButtonPickList.Checked = true;
					break;
			}
            
			this.textBoxCaption.Text = this.drawButtonObject.Data.Caption;

            // An empty TooltipGuid means the tooltip is plain stored text. Otherwise the localized
            // string is looked up by id, and if none is found the text box keeps its designer
            // text.
            if (drawButtonObject.Data.TooltipGuid == Guid.Empty)
            {
                //For backward compatibility
                this.textTooltip.Text = this.drawButtonObject.Data.Tooltip;
            }
            else
            {
                var context = parent.Session.Connection.Connection.CommonSubSystem.Strings;
                var tooltipText = context[drawButtonObject.Data.TooltipGuid];
                if (tooltipText != null)
                {
                    this.textTooltip.Text = tooltipText.LocalizedText;
                }
            }

            // Called last. Disabling the pick-list radio does not uncheck it or change ButtonMode.
            EnablePickList(this.drawButtonObject.EnablePickListButton);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonTabControl));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonPickListMan = new System.Windows.Forms.Button();
			this.radioButtonJump = new System.Windows.Forms.RadioButton();
			this.radioButtonPickList = new System.Windows.Forms.RadioButton();
			this.radioButtonRecalc = new System.Windows.Forms.RadioButton();
			this.radioButtonNoAction = new System.Windows.Forms.RadioButton();
			this.buttonJumpDef = new System.Windows.Forms.Button();
			this.cbExecuteWriteback = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonStringTable = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxCaption = new System.Windows.Forms.TextBox();
			this.gbExecuteWriteback = new System.Windows.Forms.GroupBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBoxTooltip = new System.Windows.Forms.GroupBox();
			this.buttonStringTableTooltip = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.textTooltip = new System.Windows.Forms.TextBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbExecuteWriteback.SuspendLayout();
			this.groupBoxTooltip.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonPickListMan);
			this.groupBox2.Controls.Add(this.radioButtonJump);
			this.groupBox2.Controls.Add(this.radioButtonPickList);
			this.groupBox2.Controls.Add(this.radioButtonRecalc);
			this.groupBox2.Controls.Add(this.radioButtonNoAction);
			this.groupBox2.Controls.Add(this.buttonJumpDef);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// buttonPickListMan
			// 
			resources.ApplyResources(this.buttonPickListMan, "buttonPickListMan");
			this.buttonPickListMan.Name = "buttonPickListMan";
			this.buttonPickListMan.Click += new System.EventHandler(this.buttonPickListMan_Click);
			// 
			// radioButtonJump
			// 
			resources.ApplyResources(this.radioButtonJump, "radioButtonJump");
			this.radioButtonJump.Name = "radioButtonJump";
			this.radioButtonJump.CheckedChanged += new System.EventHandler(this.radioButtonJump_CheckedChanged);
			// 
			// radioButtonPickList
			// 
			resources.ApplyResources(this.radioButtonPickList, "radioButtonPickList");
			this.radioButtonPickList.Name = "radioButtonPickList";
			this.radioButtonPickList.CheckedChanged += new System.EventHandler(this.radioButtonPickList_CheckedChanged);
			// 
			// radioButtonRecalc
			// 
			resources.ApplyResources(this.radioButtonRecalc, "radioButtonRecalc");
			this.radioButtonRecalc.Name = "radioButtonRecalc";
			this.radioButtonRecalc.CheckedChanged += new System.EventHandler(this.radioButtonRecalc_CheckedChanged);
			// 
			// radioButtonNoAction
			// 
			resources.ApplyResources(this.radioButtonNoAction, "radioButtonNoAction");
			this.radioButtonNoAction.Name = "radioButtonNoAction";
			this.radioButtonNoAction.CheckedChanged += new System.EventHandler(this.radioButtonNoAction_CheckedChanged);
			// 
			// buttonJumpDef
			// 
			resources.ApplyResources(this.buttonJumpDef, "buttonJumpDef");
			this.buttonJumpDef.Name = "buttonJumpDef";
			this.buttonJumpDef.Click += new System.EventHandler(this.buttonJumpDef_Click);
			// 
			// cbExecuteWriteback
			// 
			resources.ApplyResources(this.cbExecuteWriteback, "cbExecuteWriteback");
			this.cbExecuteWriteback.Name = "cbExecuteWriteback";
			this.cbExecuteWriteback.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonStringTable);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxCaption);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// buttonStringTable
			// 
			resources.ApplyResources(this.buttonStringTable, "buttonStringTable");
			this.buttonStringTable.Name = "buttonStringTable";
			this.buttonStringTable.Click += new System.EventHandler(this.buttonStringTable_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// textBoxCaption
			// 
			resources.ApplyResources(this.textBoxCaption, "textBoxCaption");
			this.textBoxCaption.Name = "textBoxCaption";
			this.textBoxCaption.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCaption_KeyDown);
			this.textBoxCaption.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCaption_KeyPress);
			// 
			// gbExecuteWriteback
			// 
			this.gbExecuteWriteback.Controls.Add(this.cbExecuteWriteback);
			resources.ApplyResources(this.gbExecuteWriteback, "gbExecuteWriteback");
			this.gbExecuteWriteback.Name = "gbExecuteWriteback";
			this.gbExecuteWriteback.TabStop = false;
			// 
			// textBoxName
			// 
			resources.ApplyResources(this.textBoxName, "textBoxName");
			this.textBoxName.Name = "textBoxName";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// groupBoxTooltip
			// 
			this.groupBoxTooltip.Controls.Add(this.buttonStringTableTooltip);
			this.groupBoxTooltip.Controls.Add(this.label3);
			this.groupBoxTooltip.Controls.Add(this.textTooltip);
			this.groupBoxTooltip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.groupBoxTooltip, "groupBoxTooltip");
			this.groupBoxTooltip.Name = "groupBoxTooltip";
			this.groupBoxTooltip.TabStop = false;
			// 
			// buttonStringTableTooltip
			// 
			resources.ApplyResources(this.buttonStringTableTooltip, "buttonStringTableTooltip");
			this.buttonStringTableTooltip.Name = "buttonStringTableTooltip";
			this.buttonStringTableTooltip.Click += new System.EventHandler(this.buttonStringTableTooltip_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// textTooltip
			// 
			resources.ApplyResources(this.textTooltip, "textTooltip");
			this.textTooltip.Name = "textTooltip";
			this.textTooltip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTooltip_KeyDown);
			this.textTooltip.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTooltip_KeyPress);
			// 
			// ButtonTabControl
			// 
			this.Controls.Add(this.groupBoxTooltip);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.gbExecuteWriteback);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "ButtonTabControl";
			resources.ApplyResources(this, "$this");
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbExecuteWriteback.ResumeLayout(false);
			this.gbExecuteWriteback.PerformLayout();
			this.groupBoxTooltip.ResumeLayout(false);
			this.groupBoxTooltip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Repeats the constructor's provider setup and its loading of mode and caption from Data.
        /// If it runs, it replaces the error instance, so icons set on the earlier provider are not
        /// cleared through the new one.
        /// </summary>
        private void ButtonTabControl_Load(object sender, System.EventArgs e)
        {
            // Initialize the ErrorProvider
            error = new ErrorProvider(this);
            error.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            error.SetIconAlignment(this.buttonPickListMan, ErrorIconAlignment.MiddleLeft);
            error.SetIconAlignment(this.buttonJumpDef, ErrorIconAlignment.MiddleLeft);

            switch (drawButtonObject.Data.ButtonMode)
            {
                case ButtonMode.None:
                    radioButtonNoAction.Checked = true;
                    break;
                case ButtonMode.Recalc:
                    radioButtonRecalc.Checked = true;
                    break;
                case ButtonMode.Jump:
                    radioButtonJump.Checked = true;
                    break;
                case ButtonMode.PickList:
                    radioButtonPickList.Checked = true;
                    break;
            }
            this.textBoxCaption.Text = this.drawButtonObject.Data.Caption;
        }


        /// <summary>
        /// Enables or disables the pick list option.
        /// </summary>
        /// <param name="enable">True to enable the pick list option.</param>
        public void EnablePickList(bool enable)
        {
            // Only Enabled changes. If the radio is checked, it stays checked.
            this.radioButtonPickList.Enabled = enable;
        }


        /// <summary>
        /// Opens the string picker with the caption's current string preselected. OK with a
        /// selection links the caption to that string's id and localized text. OK with no selection
        /// clears both the link and the caption. Cancel leaves Data unchanged.
        /// </summary>
        private void buttonStringTable_Click(object sender, System.EventArgs e)
        {
            StringTableForm stf = new StringTableForm(parent.Connection, StringTableMode.SelectString);

            var stringContext = parent.Session.Connection.Connection.CommonSubSystem.Strings;
            var textString = stringContext[drawButtonObject.Data.TextGuid];
            if (textString != null)
            {
                stf.SelectedString = textString;
            }

            if (stf.ShowDialog() == DialogResult.OK)
            {
                if (stf.SelectedString != null)
                {
                    this.drawButtonObject.Data.TextGuid = stf.SelectedString.ID;
                    this.drawButtonObject.Data.Caption = stf.SelectedString.LocalizedText;
                    textBoxCaption.Text = drawButtonObject.Data.Caption;
                }
                else
                {
                    this.drawButtonObject.Data.TextGuid = System.Guid.Empty;
                    this.drawButtonObject.Data.Caption = "";
                    textBoxCaption.Text = drawButtonObject.Data.Caption;
                }
            }

        }

        /// <summary>
        /// Works like buttonStringTable_Click, but for the tooltip id and text. Here the picker
        /// form is disposed by the using block.
        /// </summary>
        private void buttonStringTableTooltip_Click(object sender, System.EventArgs e)
        {
            using (StringTableForm stf = new StringTableForm(parent.Connection, StringTableMode.SelectString))
            {
                var stringContext = parent.Session.Connection.Connection.CommonSubSystem.Strings;
                var textString = stringContext[drawButtonObject.Data.TooltipGuid];
                if (textString != null)
                {
                    stf.SelectedString = textString;
                }

                if (stf.ShowDialog() == DialogResult.OK)
                {
                    if (stf.SelectedString != null)
                    {
                        this.drawButtonObject.Data.TooltipGuid = stf.SelectedString.ID;
                        this.drawButtonObject.Data.Tooltip = stf.SelectedString.LocalizedText;
                        textTooltip.Text = drawButtonObject.Data.Tooltip;
                    }
                    else
                    {
                        this.drawButtonObject.Data.TooltipGuid = System.Guid.Empty;
                        this.drawButtonObject.Data.Tooltip = string.Empty;
                        textTooltip.Text = drawButtonObject.Data.Tooltip;
                    }
                }
            }
        }

		private void buttonPickListMan_Click(object sender, System.EventArgs e)
		{
			// Passed by ref, so the dialog can replace the definition. An empty result keeps the
			// previous definition and leaves the error icon as it was.
			string pickString = drawButtonObject.Data.PickListDefinition;
			parent.Session.Application.Callbacks.GetSpreadsheetCallback(parent.EngineID.Engine)
				.ShowPickListDialog(ref pickString, true);
			if (pickString.Length > 0)
			{
				drawButtonObject.Data.PickListDefinition = pickString;
				error.SetError(this.buttonPickListMan, "");
			}
		}
		
		/// <summary>
		/// Edits the button's actions through ActionDefinitionForm. A missing list is created on
		/// demand, and bNewAction lets a cancel remove that new list again.
		/// </summary>
		private void buttonJumpDef_Click(object sender, System.EventArgs e)
		{
			ActionDefinitionForm pAD = null;
			bool bNewAction = false;
			if (drawButtonObject.Actions == null)
			{
				drawButtonObject.Actions = new ActionsList(
                    parent.Connection,
                    parent.EngineID,
					ActionHolders.Button);
				// A new list starts at cell 0,0 with a single Jump action created for the current
				// report. It is marked modified because it has not been saved yet.
				drawButtonObject.Actions.CellColumn = 0;
				drawButtonObject.Actions.CellRow = 0;
				IAction pAction = drawButtonObject.Actions.CreateAction(ActionTypes.Jump, this.parent.EngineContext.ActualReport);
				drawButtonObject.Actions.AddAction(pAction);
				drawButtonObject.Actions.IsModified = true;
				bNewAction = true;
			}

			pAD = new ActionDefinitionForm(parent.Connection,parent.EngineID,drawButtonObject.Actions);

			if (bNewAction)
			{
				pAD.CaptionAsNewAction = true;
			}

			// Forwards only the handlers subscribed at this moment. The form gets the same
			// delegate, not this control.
			if (AreaValidation != null)
			{
				pAD.AreaValidation += new EventHandler<AreaEventArgs>(AreaValidation);
			}

			if (pAD.ShowDialog() == DialogResult.OK)
			{
				// Are there actions defined?
				if (drawButtonObject.Actions.Count > 0)
				{
					// At least one action remains, so any earlier missing-definition icon is
					// cleared.
					error.SetError(this.buttonJumpDef, "");
				}
				else
				{
					error.SetError(this.buttonJumpDef, Strings.ACTIONS_ERROR_NOACTIONDEFINED);
					// Dropping an empty list lets the Jump check in parent_GetData report
					// BTNPROPDLG_ERROR_NOJUMPDEF on the next GetData.
					drawButtonObject.Actions = null;
				}
			}
			else
			{
				if (bNewAction)
				{
					// Only a list created by this click is discarded on cancel. A list that
					// existed before is kept.
					drawButtonObject.Actions = null;
				}
			}
		}
		
		/// <summary>
		/// CheckedChanged fires both on the radio being unchecked and on the one being checked. The
		/// mode is therefore written only when Checked is true, and the errors of the other modes
		/// are cleared then.
		/// </summary>
		private void radioButtonNoAction_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonNoAction.Checked == true)
			{
				drawButtonObject.Data.ButtonMode = ButtonMode.None;
				error.SetError(this.buttonJumpDef, "");
				error.SetError(this.buttonPickListMan, "");
			}
		}
		
		private void radioButtonRecalc_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonRecalc.Checked == true)
			{
				drawButtonObject.Data.ButtonMode = ButtonMode.Recalc;
				error.SetError(this.buttonJumpDef, "");
				error.SetError(this.buttonPickListMan, "");
			}
		}
		
		private void radioButtonPickList_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonPickList.Checked == true)
			{
				drawButtonObject.Data.ButtonMode = ButtonMode.PickList;
				error.SetError(this.buttonJumpDef, "");
			}
			// Runs for both check and uncheck, so the pick-list button is enabled exactly while
			// this radio is checked.
			buttonPickListMan.Enabled = radioButtonPickList.Checked;
		}
		
		private void radioButtonJump_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonJump.Checked == true)
			{
				drawButtonObject.Data.ButtonMode = ButtonMode.Jump;
				error.SetError(this.buttonPickListMan, "");
			}
			// Same as the pick-list handler: the jump-definition button follows this radio's
			// Checked state.
			buttonJumpDef.Enabled = radioButtonJump.Checked;
		}

		/// <summary>
		/// Validates and stores the tab when the dialog collects data. If either name check fails,
		/// ErrorTab is set to 1 and the name box is focused, but the old name is kept. Caption and
		/// tooltip are always copied. A missing definition for the current mode sets ErrorTab to 0,
		/// which overrides 1. Example: mode Jump, Actions null and a valid name give ErrorTab 0 and
		/// an icon beside the jump button.
		/// </summary>
		private void parent_GetData(object sender, GetDataEventArgs e)
		{
			if (!parent.EngineContext.Callback.CheckObjectName(textBoxName.Text, drawButtonObject.Data.Name))
			{
				parent.Connection.Parent.Messages.Error(Strings.APPEARANCETABCTRL_OBJECTNAMEINUSE);
				e.ErrorTab = 1;
			}

			// The 50 is passed as the length limit for a report object name. The validator
			// receives the message sink, so it can report its own error.
			if (!UniqueNameValidator.IsValid(parent.Connection.Parent.Messages, textBoxName.Text, 50,UniqueNameType.ReportObjectName))
			{
				e.ErrorTab = 1;
			}

            if (e.ErrorTab == 1)
            {
                textBoxName.Focus();
                textBoxName.SelectAll();
            }

			if(e.ErrorTab != 1)
			{
                drawButtonObject.Data.Name = textBoxName.Text;
			}
            
            drawButtonObject.Data.Caption = this.textBoxCaption.Text;
            drawButtonObject.Data.Tooltip = this.textTooltip.Text;
            if (drawButtonObject.Data.ButtonMode  == ButtonMode.PickList && drawButtonObject.Data.PickListDefinition.Length == 0)
            {
                error.SetError(this.buttonPickListMan, "");
                // Clearing first makes the same message count as a new error, so the icon blinks
                // again under BlinkIfDifferentError.
                error.SetError(this.buttonPickListMan, Strings.BTNPROPDLG_ERROR_NOPICKDEF);
                e.ErrorTab = 0;
            }
            else if (drawButtonObject.Data.ButtonMode == ButtonMode.Jump && drawButtonObject.Actions == null)
            {
                error.SetError(this.buttonJumpDef, "");
                error.SetError(this.buttonJumpDef, Strings.BTNPROPDLG_ERROR_NOJUMPDEF);
                e.ErrorTab = 0;
            }
            else
            {
                if (drawButtonObject.Data.TextGuid == Guid.Empty)
                {
                    drawButtonObject.Data.Caption = this.textBoxCaption.Text;
                }
                if (drawButtonObject.Data.ButtonMode != ButtonMode.PickList)
                {
                    // Modes other than PickList drop any stored definition, so switching away does
                    // not keep a stale pick list.
                    drawButtonObject.Data.PickListDefinition = "";
                }

                // Reaching here clears ErrorTab to -1 unless the name check above set it to 1;
                // a refused name is not stored and the caller still sees that error.
                if (e.ErrorTab != 1)
                {
                    // Success is signalled as -1. A name failure of 1 is kept, so a refused name
                    // still blocks the dialog.
                    e.ErrorTab = -1;
                }
            }

            // A disabled checkbox always stores false, whatever its checked state shows.
            if (this.cbExecuteWriteback.Enabled)
            {
                this.drawButtonObject.Data.ExecuteWriteback = this.cbExecuteWriteback.Checked;
            }
            else
            {
                this.drawButtonObject.Data.ExecuteWriteback = false;
            }
		}

        /// <summary>
        /// Any typed character turns the caption into free text by clearing TextGuid. The exception
        /// is a backspace at position 0 with nothing selected, which deletes nothing and so keeps
        /// the link.
        /// </summary>
        private void textBoxCaption_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('\b') && textBoxCaption.SelectionStart == 0 && textBoxCaption.SelectionLength == 0)
            {
                return;
            }
            
            this.drawButtonObject.Data.TextGuid = System.Guid.Empty;

        }

        /// <summary>
        /// Delete does not raise KeyPress, so it is handled here. It unlinks the caption only when
        /// the caret is not at the end of the text, where Delete would remove nothing.
        /// </summary>
        private void textBoxCaption_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete
                && textBoxCaption.SelectionStart != textBoxCaption.TextLength)
            {
                this.drawButtonObject.Data.TextGuid = System.Guid.Empty;
            }
        }
        
        /// <summary>
        /// Same rule as textBoxCaption_KeyPress, applied to TooltipGuid.
        /// </summary>
        private void textBoxTooltip_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('\b') && textTooltip.SelectionStart == 0 && textTooltip.SelectionLength == 0)
            {
                return;
            }
            
            this.drawButtonObject.Data.TooltipGuid = System.Guid.Empty;

        }

        /// <summary>
        /// Same rule as textBoxCaption_KeyDown: Delete unlinks the tooltip unless the caret is at
        /// the end of the text.
        /// </summary>
        private void textBoxTooltip_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete
                && textTooltip.SelectionStart != textTooltip.TextLength)
            {
                this.drawButtonObject.Data.TooltipGuid = System.Guid.Empty;
            }
        }
    }
}
