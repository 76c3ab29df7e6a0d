/*
 * Wizard page where the user enters the sparkline's data source formula and the cell that will
 * hold the sparkline; moving forward writes both into the wizard model's active sparkline. Its
 * controls are created on the first Activate call rather than in the constructor, so no other
 * member may use them before that. Later activations only reapply the text selection and tab order
 * through PreSelectText. Deactivate checks both formulas with the wizard and keeps the user on the
 * page, showing an error icon, until they pass.
 */
using System;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Common;
using EltaNor.Forms;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard
{
    internal class DataSourcePage: UserControl, IWizardPage
	{
        #region Fields

        private System.Windows.Forms.Label _labelDataSource;
        private System.Windows.Forms.Label _labelTargetCell;
        private InputFormulaTextBox _textDataSource;
        private InputFormulaTextBox _textTargetCell;
        private System.Windows.Forms.ErrorProvider _errorDataSource;
        private System.Windows.Forms.ErrorProvider _errorTargetCell;
        private readonly SparklineWizard _wizard;
        private System.ComponentModel.IContainer components;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// This function is called after the wizard object has been created, but
        /// as controls will be created in Activate function which is called for every
        /// page just before it is displayed, _wizard has to be provided to this
        /// constructor and saved for future use
        /// </summary>
        protected internal DataSourcePage(SparklineWizard wizard)
        {
            _wizard = wizard;
        }

        #endregion Constructors			
		
		#region IWizardPage Members

		public void Activate(bool firstTime, Object previousPageData)
		{
            // Returning to the page skips InitializeComponent, which would otherwise create and
            // add a second set of controls.
            if (!firstTime)
            {
                PreSelectText();
                return;
            }
            InitializeComponent();

            _errorDataSource.SetIconAlignment(_textDataSource, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            _errorTargetCell.SetIconAlignment(_textTargetCell, System.Windows.Forms.ErrorIconAlignment.MiddleRight);

            Sparkline sparkline = _wizard.Model.ActiveSparkline; 
            // For a model supplied by the caller, or a sparkline with no data source yet, the
            // target cell is fixed to the sparkline's existing containing cell and disabled.
            // Otherwise the box starts empty and must be filled in.
            if (_wizard.IsModelProvided || string.IsNullOrEmpty(sparkline.DataSource))
			{
				//Model is constructed by the caller, which means that the caller needs to examine the data
                //and initialize a new model.
                //I.e. since we are now creating a new spark line (as opposite to changing existing one) we 
				//have to redefine the ContainingCell
                _textTargetCell.Text = "=" + _wizard.SparklineWizardCallbacks.CellRefToText(sparkline.ContainingCell);
				_textTargetCell.Enabled = false;
			}
            else
            {
				_textTargetCell.Text = string.Empty;
            }
			
			//define default values for data source
            if (string.IsNullOrEmpty(sparkline.DataSource))
            {
                //Default - selection
                this._textDataSource.Text = "=";
            }
            else
			{
                this._textDataSource.Text = sparkline.DataSource;
            }
            
			// With no data source the box holds "=" and the caret is placed after it; otherwise
			// the existing text is selected.
			PreSelectText();
			_wizard.SupressButtonFocus = true;
		}

		public string Caption
		{
			get { return Strings.SparklineWizard_DataSource; }
		}

        public bool Deactivate(bool advancing, out Object nextPageData)
		{
			nextPageData = null;

			if (advancing)
			{
				Sparkline sparkline = _wizard.Model.ActiveSparkline;
                
                //Clear all datsource association.
                sparkline.DataspaceFillInfo.Property = new EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo.None();

                // The DataspaceFillInfo property was reset to None just above, before any check,
                // so it stays None even when validation fails and the page stays open.
                if (_wizard.IsFormulaValid(_textDataSource.Text))
                {
                    sparkline.DataSource = _textDataSource.Text;
                    _errorDataSource.Clear();
                }
                else
                {
                    _errorDataSource.SetError(_textDataSource, Strings.ERROR_INVALID_DATASOURCE_FORMULA);
                    return false;
                }
                
                // DataSource is already stored at this point. If the target formula is invalid,
                // ContainingCell keeps its old value; if it parses to an empty reference, that
                // empty value is stored before the error is shown.
                if (_wizard.IsFormulaValid(_textDataSource.Text) && _wizard.IsFormulaValid(_textTargetCell.Text))
                {
                    sparkline.ContainingCell = _wizard.SparklineWizardCallbacks.TextToCellRef(this._textTargetCell.Text);
                    
                    if (!(sparkline.ContainingCell.IsEmpty))
                    {
                        _errorTargetCell.Clear();
                        
                        return true;
                    }
                }

                //Error: Invalid range specified
				_errorTargetCell.SetError(_textTargetCell, Strings.ERROR_INVALIDRANGE);
                return false;                
			}

            // Moving back skips all validation and leaves the model untouched.
            return true;
		}

        public string Description 
		{
			get { return Strings.SparklineWizard_DataSourceDescription; }
		}

        public bool ErrorInBox
		{
			get { return false; }
		}

        public string ErrorText
		{
			get { return string.Empty; }
		}

        public void ForEachAction(Object parameter, bool isActive)
		{}

        public int NextPage
		{
			get { return -2; }
		}

        public void OnHelp()
		{
            this._wizard.ApplicationHelp.Open(EltaNor.Common.HelpIDs.HID_ADAPTUI_SPARKLINEWIZARD);
		}

        public int PreviousPage
		{
			get { return 0; }
		}

        public bool ShowFinishButton
		{
			get { return true; }
		}

        public bool ShowHelpButton
		{
			get { return true; }
		}

		#endregion IWizardPage Members

        #region Private methods

        private void PreSelectText()
        {            
            Sparkline sparkline = _wizard.Model.ActiveSparkline;
            if (string.IsNullOrEmpty(sparkline.DataSource))
            {
                // Places the caret at position 1, just after a leading "=", with nothing selected.
                _textDataSource.Select(1, 0);
            }
            else
            {
                // Re-reads the model value, replacing whatever the box currently holds.
                _textDataSource.Text = sparkline.DataSource;
				// An editable target cell gets TabIndex 1 and the data source gets 3, so tabbing
				// starts at the target cell, which also receives the selection.
				if (_textTargetCell.Enabled)
				{
					_textTargetCell.TabIndex = 1;
					_textDataSource.TabIndex = 3;
					_textTargetCell.SelectAll();
				}
				else
				{
					_textDataSource.SelectAll();
				}
            }
        }

        /// <summary>
        /// Designer-style setup. The two ErrorProviders are owned by the components container and
        /// attached to this page, so their icons appear beside the text boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourcePage));
            this._labelDataSource = new System.Windows.Forms.Label();
            this._textDataSource = new InputFormulaTextBox();
            this._errorDataSource = new System.Windows.Forms.ErrorProvider(this.components);
            this._errorTargetCell = new System.Windows.Forms.ErrorProvider(this.components);
            this._labelTargetCell = new System.Windows.Forms.Label();
            this._textTargetCell = new InputFormulaTextBox();
            ((System.ComponentModel.ISupportInitialize)(this._errorDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorTargetCell)).BeginInit();
            this.SuspendLayout();
            // 
            // _labelDataSource
            // 
            resources.ApplyResources(this._labelDataSource, "_labelDataSource");
            this._labelDataSource.Name = "_labelDataSource";
            // 
            // _textDataSource
            // 
            resources.ApplyResources(this._textDataSource, "_textDataSource");
            this._textDataSource.Name = "_textDataSource";
            this._textDataSource.ShowCustomString = false;
            // 
            // _errorDataSource
            // 
            this._errorDataSource.ContainerControl = this;
            // 
            // _errorTargetCell
            // 
            this._errorTargetCell.ContainerControl = this;
            // 
            // _labelTargetCell
            // 
            resources.ApplyResources(this._labelTargetCell, "_labelTargetCell");
            this._labelTargetCell.Name = "_labelTargetCell";
            // 
            // _textTargetCell
            // 
            resources.ApplyResources(this._textTargetCell, "_textTargetCell");
            this._textTargetCell.Name = "_textTargetCell";
            this._textTargetCell.ShowCustomString = false;
            // 
            // DataSourcePage
            // 
            this.Controls.Add(this._textTargetCell);
            this.Controls.Add(this._labelTargetCell);
            this.Controls.Add(this._textDataSource);
            this.Controls.Add(this._labelDataSource);
            this.Name = "DataSourcePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this._errorDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorTargetCell)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Private methods
    }
}
