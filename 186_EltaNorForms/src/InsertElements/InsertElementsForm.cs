/*
 * Runs a dialog where the user chooses how elements are inserted: as an element list (horizontal,
 * vertical or subset definition) or as an object name, and in which output format (unique name,
 * caption, optional name, or one of the supplied attributes). The constructor builds the controls
 * and fills the format combo, remembering the index of each kind of entry. It then wires the
 * events and restores the last choices from FormSettings. Both at load and on OK, the radio and
 * combo state is turned into a Data object placed in Tag. OK also writes the choices back to the
 * settings.
 */
namespace EltaNor.Forms.InsertElements
{
    using EltaNor.Common;
    using EltaNor.Controls;
    using EltaNor.Forms.Resources;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using QuateTo.Controls;
    using EltaNor.ObjectModel;

    internal class InsertElementsForm : Form
    {
    	private System.ComponentModel.IContainer components;

    	private ComboBox comboOutputFormat;

    	private Label labelOutputFormat;

    	private RadioButton radioButtonVertical;

    	private RadioButton radioButtonHorizontal;

    	private RadioButton radioButtonSubsetDef;

    	private Label labelDefineOutput;

    	private Button buttonOK;

    	private Button buttonCancel;

    	private PictureBox pictureBoxHorizontal;

    	private PictureBox pictureBoxVertical;

    	private Label labelSubsetExample;

    	private Label separatorDefineOutput;

    	private Panel panelDirection;

    	private RadioButton radioInsertName;

    	private RadioButton radioInsertElementList;

    	private Label separatorOnBottom;

    	private SelectSourceControl selectSourceControl;

    	/// <summary>
    	/// Combo index to restore when subset definition is unchecked; it is seeded with the
    	/// restored or default index at load.
    	/// </summary>
    	private int _comboOutputFormatLastIndex;

    	private IApplicationContext _appContext;

    	private FormSettings formSettings;

    	public enum OutputFormat
    	{
    		UniqueName, 
    		Caption, 
    		Name, 
    		Attribute
    	}

    	public enum OutputType
    	{
    		Horizontal, 
    		Vertical, 
    		SubsetDefinition, 
    		ObjectName
    	}

    	/// <summary>
    	/// Result read by the caller through Tag; AttributeIndex is only assigned when OutputFormat
    	/// becomes Attribute, otherwise it keeps its previous value (0 on a new instance).
    	/// </summary>
    	public class Data
    	{
    		public InsertElementsForm.OutputType OutputType;

    		public InsertElementsForm.OutputFormat OutputFormat;

    		public int AttributeIndex;
    	}

    	private InsertElementsForm.Data data;

    	/// <summary>
    	/// Indices are whatever Items.Add returned, so UniqueName is 0 and Caption 1; Name and the
    	/// attribute start hold int.MaxValue when absent, so no SelectedIndex can ever equal them.
    	/// </summary>
    	private readonly int itemIndexUniqueName;

    	private readonly int itemIndexCaption;

    	private readonly int itemIndexName;

    	private readonly int itemIndexAttributesStart;

    	protected override void Dispose(bool disposing)
    	{
    		if (disposing && this.components != null)
    		{
    			this.components.Dispose();
    		}
    		base.Dispose(disposing);
    	}

    	/// <summary>
    	/// Designer layout; ApplyResources loads the localized geometry, while the visible texts
    	/// are later replaced by InitializeTextsAndImages.
    	/// </summary>
    	private void InitializeComponent()
    	{
    	    var resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertElementsForm));
    		this.comboOutputFormat = new System.Windows.Forms.ComboBox();
    		this.labelOutputFormat = new System.Windows.Forms.Label();
    		this.radioButtonVertical = new System.Windows.Forms.RadioButton();
    		this.radioButtonHorizontal = new System.Windows.Forms.RadioButton();
    		this.radioButtonSubsetDef = new System.Windows.Forms.RadioButton();
    		this.labelDefineOutput = new System.Windows.Forms.Label();
    		this.labelSubsetExample = new System.Windows.Forms.Label();
    		this.pictureBoxHorizontal = new System.Windows.Forms.PictureBox();
    		this.pictureBoxVertical = new System.Windows.Forms.PictureBox();
    		this.buttonOK = new System.Windows.Forms.Button();
    		this.buttonCancel = new System.Windows.Forms.Button();
    		this.separatorDefineOutput = new System.Windows.Forms.Label();
    		this.panelDirection = new System.Windows.Forms.Panel();
    		this.radioInsertName = new System.Windows.Forms.RadioButton();
    		this.radioInsertElementList = new System.Windows.Forms.RadioButton();
    		this.separatorOnBottom = new System.Windows.Forms.Label();
    		this.selectSourceControl = new SelectSourceControl();
    		((System.ComponentModel.ISupportInitialize)(this.pictureBoxHorizontal)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.pictureBoxVertical)).BeginInit();
    		this.panelDirection.SuspendLayout();
    		this.SuspendLayout();
    		// 
            // comboOutputFormat
            //
    		resources.ApplyResources(this.comboOutputFormat, "comboOutputFormat");
    		this.comboOutputFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    		this.comboOutputFormat.FormattingEnabled = true;
    		this.comboOutputFormat.Name = "comboOutputFormat";
    		// 
            // labelOutputFormat
            //
    		resources.ApplyResources(this.labelOutputFormat, "labelOutputFormat");
    		this.labelOutputFormat.Name = "labelOutputFormat";
    		// 
            // radioButtonVertical
            //
    		resources.ApplyResources(this.radioButtonVertical, "radioButtonVertical");
    		this.radioButtonVertical.Checked = true;
    		this.radioButtonVertical.Name = "radioButtonVertical";
    		this.radioButtonVertical.TabStop = true;
    		this.radioButtonVertical.UseVisualStyleBackColor = true;
    		// 
            // radioButtonHorizontal
            //
    		resources.ApplyResources(this.radioButtonHorizontal, "radioButtonHorizontal");
    		this.radioButtonHorizontal.Name = "radioButtonHorizontal";
    		this.radioButtonHorizontal.TabStop = true;
    		this.radioButtonHorizontal.UseVisualStyleBackColor = true;
    		// 
            // radioButtonSubsetDef
            //
    		resources.ApplyResources(this.radioButtonSubsetDef, "radioButtonSubsetDef");
    		this.radioButtonSubsetDef.Name = "radioButtonSubsetDef";
    		this.radioButtonSubsetDef.TabStop = true;
    		this.radioButtonSubsetDef.UseVisualStyleBackColor = true;
    		// 
            // labelDefineOutput
            //
    		resources.ApplyResources(this.labelDefineOutput, "labelDefineOutput");
    		this.labelDefineOutput.Name = "labelDefineOutput";
    		// 
            // labelSubsetExample
            //
    		resources.ApplyResources(this.labelSubsetExample, "labelSubsetExample");
    		this.labelSubsetExample.Name = "labelSubsetExample";
    		this.labelSubsetExample.TabStop = true;
    		// 
            // pictureBoxHorizontal
            //
    		resources.ApplyResources(this.pictureBoxHorizontal, "pictureBoxHorizontal");
    		this.pictureBoxHorizontal.Name = "pictureBoxHorizontal";
    		this.pictureBoxHorizontal.TabStop = false;
    		// 
            // pictureBoxVertical
            //
    		resources.ApplyResources(this.pictureBoxVertical, "pictureBoxVertical");
    		this.pictureBoxVertical.Name = "pictureBoxVertical";
    		this.pictureBoxVertical.TabStop = false;
    		// 
            // buttonOK
            //
    		resources.ApplyResources(this.buttonOK, "buttonOK");
    		this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
    		this.buttonOK.Name = "buttonOK";
    		this.buttonOK.UseVisualStyleBackColor = true;
    		// 
            // buttonCancel
            //
    		resources.ApplyResources(this.buttonCancel, "buttonCancel");
    		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    		this.buttonCancel.Name = "buttonCancel";
    		this.buttonCancel.UseVisualStyleBackColor = true;
    		// 
            // separatorDefineOutput
            //
    		resources.ApplyResources(this.separatorDefineOutput, "separatorDefineOutput");
    		this.separatorDefineOutput.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    		this.separatorDefineOutput.Name = "separatorDefineOutput";
    		// 
            // panelDirection
            //
    		resources.ApplyResources(this.panelDirection, "panelDirection");
    		this.panelDirection.Controls.Add(this.radioButtonVertical);
    		this.panelDirection.Controls.Add(this.pictureBoxHorizontal);
    		this.panelDirection.Controls.Add(this.radioButtonSubsetDef);
    		this.panelDirection.Controls.Add(this.pictureBoxVertical);
    		this.panelDirection.Controls.Add(this.labelSubsetExample);
    		this.panelDirection.Controls.Add(this.radioButtonHorizontal);
    		this.panelDirection.Name = "panelDirection";
    		// 
            // radioInsertName
            //
    		resources.ApplyResources(this.radioInsertName, "radioInsertName");
    		this.radioInsertName.Name = "radioInsertName";
    		this.radioInsertName.UseVisualStyleBackColor = true;
    		// 
            // radioInsertElementList
            //
    		resources.ApplyResources(this.radioInsertElementList, "radioInsertElementList");
    		this.radioInsertElementList.Checked = true;
    		this.radioInsertElementList.Name = "radioInsertElementList";
    		this.radioInsertElementList.TabStop = true;
    		this.radioInsertElementList.UseVisualStyleBackColor = true;
    		// 
            // separatorOnBottom
            //
    		resources.ApplyResources(this.separatorOnBottom, "separatorOnBottom");
    		this.separatorOnBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    		this.separatorOnBottom.Name = "separatorOnBottom";
    		// 
            // selectSourceControl
            //
    		this.selectSourceControl.Appearance = QuaneRaControls.XPStyle.Flat;
    		this.selectSourceControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    		resources.ApplyResources(this.selectSourceControl, "selectSourceControl");
    		this.selectSourceControl.Name = "selectSourceControl";
    		// 
            // InsertElementsForm
            //
    		this.AcceptButton = this.buttonOK;
    		resources.ApplyResources(this, "$this");
    		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    		this.CancelButton = this.buttonCancel;
    		this.Controls.Add(this.selectSourceControl);
    		this.Controls.Add(this.separatorOnBottom);
    		this.Controls.Add(this.radioInsertElementList);
    		this.Controls.Add(this.radioInsertName);
    		this.Controls.Add(this.panelDirection);
    		this.Controls.Add(this.labelDefineOutput);
    		this.Controls.Add(this.comboOutputFormat);
    		this.Controls.Add(this.separatorDefineOutput);
    		this.Controls.Add(this.labelOutputFormat);
    		this.Controls.Add(this.buttonCancel);
    		this.Controls.Add(this.buttonOK);
    		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    		this.HelpButton = true;
    		this.Name = "InsertElementsForm";
    		this.ShowIcon = false;
    		((System.ComponentModel.ISupportInitialize)(this.pictureBoxHorizontal)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.pictureBoxVertical)).EndInit();
    		this.panelDirection.ResumeLayout(false);
    		this.panelDirection.PerformLayout();
    		this.ResumeLayout(false);
    		this.PerformLayout();
    	}

    	/// <summary>
    	/// Order matters: items must exist before InitializeDialogData bounds-checks the saved
    	/// index against Items.Count, and events are registered first so restoring subset
    	/// definition runs its handler and locks the combo. The location is passed by ref and
    	/// written back to info, so the caller receives the computed top-left corner.
    	/// </summary>
    	public InsertElementsForm(InsertElementsInfo info)
    	{
    		this._appContext = info.AppContext;
    		this.InitializeComponent();
    		Point point = info.Location;
    		this.InitializePositionAndLayout(info.ShowOlapBrowser, ref point);
    		info.Location = point;
    		this.InitializeTextsAndImages();
    		this.itemIndexUniqueName = this.comboOutputFormat.Items.Add(EltaNor.Forms.Resources.Strings.InsertElementsForm_Out_UniqueName);
    		this.itemIndexCaption = this.comboOutputFormat.Items.Add(EltaNor.Forms.Resources.Strings.InsertElementsForm_Out_Caption);
    		if (info.UseNameItem)
    		{
    			this.itemIndexName = this.comboOutputFormat.Items.Add(EltaNor.Forms.Resources.Strings.InsertElementsForm_Out_Name);
    		}
    		else
    		{
    			this.itemIndexName = 2147483647;
    		}
    		if (info.Attributes != null && info.Attributes.Length > 0)
    		{
    			for (int i = 0; i < info.Attributes.Length; i++)
    			{
    				if (i == 0)
    				{
    					// Only the first attribute's index is kept; later ones follow it
    					// contiguously. Example: with the name item and three attributes the items
    					// are 0..5, the start is 3, and selecting 5 gives AttributeIndex 2.
    					this.itemIndexAttributesStart = this.comboOutputFormat.Items.Add(info.Attributes[i]);
    				}
    				else
    				{
    					this.comboOutputFormat.Items.Add(info.Attributes[i]);
    				}
    			}
    		}
    		else
    		{
    			this.itemIndexAttributesStart = 2147483647;
    		}
    		this.RegisterEvents();
    		this.InitializeDialogData(info.AppContext);
    		this.InitializeRadioButtons(info);
    	}

    	private void RegisterEvents()
    	{
    		this.radioInsertElementList.CheckedChanged += new System.EventHandler(this.radioInsertElementList_CheckedChanged);
    		this.radioButtonSubsetDef.CheckedChanged += new System.EventHandler(this.radioButtonSubsetDef_CheckedChanged);
    		this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
    		this.HelpRequested += new HelpEventHandler(this.InsertElementsForm_HelpRequested);
    	}

    	/// <summary>
    	/// The height is reduced before centering so the offset uses the final size. Example: a
    	/// 400x300 form at (500,400) is placed at (300,250). The checked block throws
    	/// OverflowException instead of wrapping.
    	/// </summary>
    	private void InitializePositionAndLayout(bool showOlapBrowser, ref Point location)
    	{
    		if (!showOlapBrowser)
    		{
    			this.selectSourceControl.Visible = false;
    			this.separatorDefineOutput.Visible = false;
    			this.labelDefineOutput.Visible = false;
    			// Removes the hidden source selector's height plus a 20-pixel gap.
    			this.Height = this.Height - (this.selectSourceControl.Height + 20);
    		}
    		this.StartPosition = FormStartPosition.Manual;
    		checked
    		{
    			location.Offset((-this.Width) / 2, (-this.Height) / 2);
    		}
    		base.Location = location;
    	}

    	/// <summary>
    	/// Overrides designer texts with the shared resource strings and sets the direction
    	/// pictures.
    	/// </summary>
    	private void InitializeTextsAndImages()
    	{
    		this.labelOutputFormat.Text = EltaNor.Forms.Resources.Strings.InsertElementsForm_OutputFormat;
    		this.radioButtonVertical.Text = EltaNor.Forms.Resources.Strings.InsertElementsForm_Vertical;
    		this.radioButtonHorizontal.Text = EltaNor.Forms.Resources.Strings.InsertElementsForm_Horizontal;
    		this.radioButtonSubsetDef.Text = EltaNor.Forms.Resources.Strings.InsertElementsForm_SubsetDefinition;
    		this.Text = EltaNor.Forms.Resources.Strings.InsertElementsForm_InsertElements;
    		this.labelDefineOutput.Text = EltaNor.Forms.Resources.Strings.InsertElementsForm_DefineOutput;
    		this.buttonOK.Text = EltaNor.Forms.Resources.Strings.BUTTON_TEXT_OK;
    		this.buttonCancel.Text = EltaNor.Forms.Resources.Strings.BUTTON_TEXT_CANCEL;
    		this.pictureBoxVertical.Image = ImageManager.Singleton.GetImage(Images.PIVOTIMAGEINDEX_BOTTOMHEADINGSOVERRIDDEN);
    		this.pictureBoxHorizontal.Image = ImageManager.Singleton.GetImage(Images.PIVOTIMAGEINDEX_RIGHTHEADINGSOVERRIDDEN);
    	}

    	/// <summary>
    	/// Runs after the settings are restored, so when only one of the two options is enabled it
    	/// overrides the saved choice. When both options are enabled, or both are disabled, the
    	/// current checks stay as they are. The combo is usable only for an enabled, checked name
    	/// option, or for an enabled, checked element list without subset definition.
    	/// </summary>
    	private void InitializeRadioButtons(InsertElementsInfo info)
    	{
    		this.radioInsertName.Enabled = info.InsertNameOptionEnabled;
    		this.radioInsertElementList.Enabled = info.DirectionOptionEnabled;
    		if (this.radioInsertName.Enabled && !this.radioInsertElementList.Enabled)
    		{
    			this.radioInsertName.Checked = true;
    		}
    		if (!this.radioInsertName.Enabled && this.radioInsertElementList.Enabled)
    		{
    			this.radioInsertElementList.Checked = true;
    		}
    		this.comboOutputFormat.Enabled = ((this.radioInsertName.Enabled && this.radioInsertName.Checked) || (this.radioInsertElementList.Enabled && this.radioInsertElementList.Checked && !this.radioButtonSubsetDef.Checked));
    	}

    	private void InitializeDialogData(IApplicationContext context)
    	{
    		this.data = new InsertElementsForm.Data();
    		this.data.OutputFormat = InsertElementsForm.OutputFormat.Caption;
    		this.data.OutputType = InsertElementsForm.OutputType.Vertical;
    		this.formSettings = new FormSettings(context.ApplicationInfo, this);
    		// A negative saved value falls to the Caption default without calling
    		// SetOutputFormatData, because data already holds Caption. An out-of-range value, e.g.
    		// 5 when only three items exist, also becomes Caption.
    		int num = this.formSettings.CustomDWORDs["outFormat"];
    		if (num >= 0)
    		{
    			if (num >= this.comboOutputFormat.Items.Count)
    			{
    				num = this.itemIndexCaption;
    			}
    			this.comboOutputFormat.SelectedIndex = (this._comboOutputFormatLastIndex = num);
    			this.SetOutputFormatData();
    		}
    		else
    		{
    			this.comboOutputFormat.SelectedIndex = (this._comboOutputFormatLastIndex = this.itemIndexCaption);
    		}
    		// Values 0 to 3 follow the OutputType order that buttonOK_Click stores; any other
    		// value leaves the designer defaults (Vertical, element list).
    		num = this.formSettings.CustomDWORDs["outType"];
    		if (num == 0)
    		{
    			this.radioButtonHorizontal.Checked = true;
    			this.radioInsertElementList.Checked = true;
    		}
    		else
    		{
    			if (num == 1)
    			{
    				this.radioButtonVertical.Checked = true;
    				this.radioInsertElementList.Checked = true;
    			}
    			else
    			{
    				if (num == 2)
    				{
    					this.radioButtonSubsetDef.Checked = true;
    					this.radioInsertElementList.Checked = true;
    				}
    				else
    				{
    					if (num == 3)
    					{
    						this.radioInsertName.Checked = true;
    					}
    				}
    			}
    		}
    		this.SetOutputTypeData();
    		base.Tag = this.data;
    	}

    	/// <summary>
    	/// Opens the dialog's help topic only when the application supplies a help service.
    	/// </summary>
    	private void InsertElementsForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    	{
    		if (this._appContext.ApplicationHelp != null)
    		{
    			this._appContext.ApplicationHelp.Open(HelpIDs.Designer_FormInsertElements);
    		}
    	}

    	/// <summary>
    	/// Subset definition always uses unique names: the current format is saved and the combo
    	/// locked, and unchecking restores the saved index.
    	/// </summary>
    	private void radioButtonSubsetDef_CheckedChanged(object sender, EventArgs e)
    	{
    		if (this.radioButtonSubsetDef.Checked)
    		{
    			this._comboOutputFormatLastIndex = this.comboOutputFormat.SelectedIndex;
    			this.comboOutputFormat.SelectedIndex = this.itemIndexUniqueName;
    			this.comboOutputFormat.Enabled = false;
    			return;
    		}
    		this.comboOutputFormat.SelectedIndex = this._comboOutputFormatLastIndex;
    		this.comboOutputFormat.Enabled = true;
    	}

    	/// <summary>
    	/// Enables the direction choices only for an element list and swaps the pictures to gray
    	/// variants while it is off.
    	/// </summary>
    	private void radioInsertElementList_CheckedChanged(object sender, EventArgs e)
    	{
    		if (this.radioInsertElementList.Checked)
    		{
    			this.panelDirection.Enabled = true;
    			this.pictureBoxHorizontal.Image = ImageManager.Singleton.GetImage(Images.PIVOTIMAGEINDEX_RIGHTHEADINGSOVERRIDDEN, 0);
    			this.pictureBoxVertical.Image = ImageManager.Singleton.GetImage(Images.PIVOTIMAGEINDEX_BOTTOMHEADINGSOVERRIDDEN, 0);
    			return;
    		}
    		this.panelDirection.Enabled = false;
    		this.pictureBoxHorizontal.Image = ImageManager.Singleton.GetImage(Images.PIVOTIMAGEINDEX_RIGHTHEADINGSGRAY, 0);
    		this.pictureBoxVertical.Image = ImageManager.Singleton.GetImage(Images.PIVOTIMAGEINDEX_BOTTOMHEADINGSGRAY, 0);
    	}

    	/// <summary>
    	/// buttonOK has DialogResult OK, so the form closes after this handler runs. Data is
    	/// rebuilt from the controls because format changes are not tracked live. outFormat stores
    	/// the raw combo index, so its meaning depends on the item list of the next session.
    	/// </summary>
    	private void buttonOK_Click(object sender, EventArgs e)
    	{
    		this.SetOutputTypeData();
    		this.SetOutputFormatData();
    		base.Tag = this.data;
    		this.formSettings.CustomDWORDs["outType"] = (int)this.data.OutputType;
    		this.formSettings.CustomDWORDs["outFormat"] = this.comboOutputFormat.SelectedIndex;
    	}

    	/// <summary>
    	/// The name option is tested first because the direction radios keep their check while it
    	/// is selected. If nothing is checked, the previous OutputType stays.
    	/// </summary>
    	private void SetOutputTypeData()
    	{
    		if (this.radioInsertName.Checked)
    		{
    			this.data.OutputType = InsertElementsForm.OutputType.ObjectName;
    			return;
    		}
    		if (this.radioButtonHorizontal.Checked)
    		{
    			this.data.OutputType = InsertElementsForm.OutputType.Horizontal;
    			return;
    		}
    		if (this.radioButtonVertical.Checked)
    		{
    			this.data.OutputType = InsertElementsForm.OutputType.Vertical;
    			return;
    		}
    		if (this.radioButtonSubsetDef.Checked)
    		{
    			this.data.OutputType = InsertElementsForm.OutputType.SubsetDefinition;
    		}
    	}

    	/// <summary>
    	/// An index matching no entry, such as -1, leaves the previous format unchanged.
    	/// </summary>
    	private void SetOutputFormatData()
    	{
    		if (this.comboOutputFormat.SelectedIndex == this.itemIndexUniqueName)
    		{
    			this.data.OutputFormat = InsertElementsForm.OutputFormat.UniqueName;
    			return;
    		}
    		if (this.comboOutputFormat.SelectedIndex == this.itemIndexCaption)
    		{
    			this.data.OutputFormat = InsertElementsForm.OutputFormat.Caption;
    			return;
    		}
    		if (this.comboOutputFormat.SelectedIndex == this.itemIndexName)
    		{
    			this.data.OutputFormat = InsertElementsForm.OutputFormat.Name;
    			return;
    		}
    		if (this.comboOutputFormat.SelectedIndex >= this.itemIndexAttributesStart)
    		{
    			this.data.OutputFormat = InsertElementsForm.OutputFormat.Attribute;
    			this.data.AttributeIndex = checked(this.comboOutputFormat.SelectedIndex - this.itemIndexAttributesStart);
    		}
    	}
    }
}
