/*
 * Wraps an InputFormulaTextBox with a "..." button that opens a custom data dialog for editing the
 * same formula. The constructor wires the button click and re-raises the inner box's
 * FormulaValidation through this control's own event. The dialog's validation requests go through
 * that same event, so one subscriber judges both typed and dialog-entered formulas. Connection and
 * EngineContextID must be set before the button is clicked, because the dialog is built from them
 * and shown over the connection's main window. Text reads and writes the inner box directly.
 */
#region Using statements
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.SpreadsheetDialogs.Sparklines.Wizard;
#endregion

namespace EvroLix.SpreadsheetDialogs.Common
{
	public sealed class InputFormulaTextBoxEx : UserControl
	{
		#region Private fields ...
		/// <summary>
		/// Windows key-down message code; it is the only message PreProcessMessage hands to the
		/// focused child.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;

		private System.ComponentModel.IContainer components;
		private InputFormulaTextBox inputFormulaTextBox;
		private RadioButton radioButtonCustom;
		/// <summary>
		/// Backing delegate for FormulaValidation; it stays null until a handler is added, which is
		/// why OnFormulaValidation checks it.
		/// </summary>
		private EventHandler<FormulaValidationEventArgs> _expressionValidationDelegate;
		private IApplicationConnection _connection;
		private EngineContextID _engineContext;
		#endregion

		#region Dispose ...
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.inputFormulaTextBox = new InputFormulaTextBox();
			this.radioButtonCustom = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// inputFormulaTextBox
			// 
			this.inputFormulaTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.inputFormulaTextBox.Location = new System.Drawing.Point(1, 1);
			this.inputFormulaTextBox.Name = "inputFormulaTextBox";
			this.inputFormulaTextBox.Size = new System.Drawing.Size(106, 20);
			this.inputFormulaTextBox.TabIndex = 0;
			// 
			// radioButtonCustom
			// 
			this.radioButtonCustom.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonCustom.AutoCheck = false;
			this.radioButtonCustom.Dock = System.Windows.Forms.DockStyle.Right;
			this.radioButtonCustom.Location = new System.Drawing.Point(108, 0);
			this.radioButtonCustom.Name = "radioButtonCustom";
			this.radioButtonCustom.Size = new System.Drawing.Size(26, 22);
			this.radioButtonCustom.TabIndex = 1;
			this.radioButtonCustom.TabStop = true;
			this.radioButtonCustom.Text = "...";
			this.radioButtonCustom.UseVisualStyleBackColor = true;
			// 
			// InputFormulaTextBoxEx
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radioButtonCustom);
			this.Controls.Add(this.inputFormulaTextBox);
			this.Name = "InputFormulaTextBoxEx";
			this.Size = new System.Drawing.Size(134, 22);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region Public event ...
		/// <summary>
		/// FormulaValidation event will fire when the expression contain
		/// invalid name or expression.
		/// </summary>
		public event EventHandler<FormulaValidationEventArgs> FormulaValidation
		{
			add { _expressionValidationDelegate += value; }
			remove { _expressionValidationDelegate -= value; }
		}
		#endregion

		#region Constructors ...
		/// <summary>
		/// Constructor.
		/// </summary>
		public InputFormulaTextBoxEx()
		{
			InitializeComponent();
			this.radioButtonCustom.Click += new EventHandler(OnShowCustomDialog);
			this.inputFormulaTextBox.FormulaValidation +=
				new EventHandler<FormulaValidationEventArgs>(inputFormulaTextBox_FormulaValidation);
		}
		#endregion
		#region EventHandlers ...
		private void inputFormulaTextBox_FormulaValidation(object sender, FormulaValidationEventArgs e)
		{
			OnFormulaValidation(e);
		}

		private void OnShowCustomDialog(object sender, EventArgs e)
		{
			try
			{
				// The button has AutoCheck off, so it is checked by hand to look pressed while the
				// dialog is open; the finally block releases it even if creating or showing the
				// dialog throws.
				this.radioButtonCustom.Checked = true;
				FakeSpreadsheetParser parser = new FakeSpreadsheetParser();
				using (CustomDataDialog dialog = MethodOfCreationPage.CreateCustomDataDialog(
					this._connection, this._engineContext, parser))
				{
					// Specify original custom string.
					if (!String.IsNullOrEmpty(this.inputFormulaTextBox.Text))
					{
						// The current text becomes a single formula entry with an empty name, so
						// the dialog opens on the existing formula.
						CustomDataCollection _customCollection = new CustomDataCollection();
						_customCollection.Add(string.Empty, this.inputFormulaTextBox.Text, CustomDataType.Formula);
						dialog.CustomDataCollection = _customCollection;
					}

					dialog.OnValidateCustomData += new EventHandler<CustomDataValidationEventArgs>(dialog_OnValidateCustomData);

					// Only OK copies the first entry back into the box; any other result, or an
					// empty collection, leaves the text unchanged.
					if (DialogResult.OK == dialog.ShowDialog(this._connection.Parent.MainWindow))
					{
						// If there is any custom string.
						if (dialog.CustomDataCollection != null && dialog.CustomDataCollection.Count > 0)
						{
							this.inputFormulaTextBox.Text = dialog.CustomDataCollection[0].Text;
						}
					}
					// Removing with a fresh delegate works because delegates compare equal by
					// target and method, so this detaches the handler added above.
					dialog.OnValidateCustomData -= new EventHandler<CustomDataValidationEventArgs>(dialog_OnValidateCustomData);
				}
			}
			finally
			{
				this.radioButtonCustom.Checked = false;
			}
		}

		private void dialog_OnValidateCustomData(object sender, CustomDataValidationEventArgs e)
		{
			// A missing or empty collection, or a first entry that is not a formula, is rejected
			// without asking subscribers.
			if (e.CustomDataCollection == null || e.CustomDataCollection.Count <= 0 ||
				e.CustomDataCollection[0].Type != CustomDataType.Formula)
			{
				e.Valid = false;
				return;
			}
			string expression = e.CustomDataCollection[0].Text;
			FormulaValidationEventArgs ea = new FormulaValidationEventArgs(expression);
			OnFormulaValidation(ea);
			// The entry is valid exactly when no FormulaValidation handler left Cancel set.
			e.Valid = !ea.Cancel;
		}
		#endregion
		#region Private methods ...
		private void OnFormulaValidation(FormulaValidationEventArgs e)
		{
			if (_expressionValidationDelegate != null)
				_expressionValidationDelegate(this, e);
		}
		#endregion
		#region Public properties ...
		/// <summary>
		/// Write-only; the value goes straight to the inner box.
		/// </summary>
		public bool ShowCustomString
		{
			set { this.inputFormulaTextBox.ShowCustomString = value; }
		}

		public override string Text
		{
			get { return this.inputFormulaTextBox.Text; }
			set { this.inputFormulaTextBox.Text = value; }
		}

		public IApplicationConnection Connection
		{
			set { this._connection = value; }
		}

		public EngineContextID EngineContextID
		{
			set { this._engineContext = value; }
		}
		#endregion
		#region Overrides ...
		/// <summary>
		/// We need to pass key events here, because customised
		/// autocompletion forms may interfere with the normal
		/// message processing.
		/// </summary>
		/// <param name="msg">message</param>
		/// <returns>was message processed</returns>
		public override bool PreProcessMessage(ref Message msg)
		{
			// Key-down messages go to the focused child first so its autocompletion sees them, and
			// the child's answer is returned; other messages take the normal path.
			if (msg.Msg == WM_KEYDOWN && ActiveControl != null)
			{
				return ActiveControl.PreProcessMessage(ref msg);
			}
			return base.PreProcessMessage(ref msg);
		}
		#endregion
	}
}
