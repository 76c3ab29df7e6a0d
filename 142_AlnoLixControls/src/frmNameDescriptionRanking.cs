/*
 * Modal dialog for entering an object's name, description and rank. A constructor stores the form
 * mode and the list of taken names, and then Initialize enables or locks inputs for that mode. On
 * OK, ValidateForm trims the inputs and rejects an empty or already taken name via the error
 * provider, and the dialog closes with OK only when validation passes. Callers then read
 * ObjectName, ObjectDescription and either Ranking or RankingValue, where a rank of 0 means no
 * rank.
 */
namespace AlnoLix.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;

	using AlnoLix.Resource;
	using AlnoLix.Tree;
	using QuateTo.Resources;

	public class frmNameDescriptionRanking : System.Windows.Forms.Form
	{

		#region fields
		private System.Windows.Forms.ErrorProvider errProvider;
		private System.ComponentModel.IContainer components;
		

		/// <summary>
		/// Read only by Initialize, so changing it after construction has no effect.
		/// </summary>
		FormMode	m_enumFormMode;

		private System.Windows.Forms.Label lblRanking;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.NumericUpDown numericRank;

		/// <summary>
		/// Names the entered name may not match, ignoring case; every element must be a
		/// ReportingInfo, or the foreach in IsNameValid throws. The first constructor leaves it
		/// empty, so any non-empty name passes there.
		/// </summary>
		ArrayList m_alstInvalidNames;
		#endregion

		#region ctor
		public frmNameDescriptionRanking(
											string			title,                      
											FormMode		formMode,
											ArrayList		typeNames,
											int				intNameMaxLength,
											int				intDescriptionMaxLength,
											System.Drawing.Icon dialogIcon
											)
		{
			// Must run first, because the lines below set properties of controls it creates.
			InitializeComponent();


			// Set Dialog Title
			if(dialogIcon != null)
			{	
				// The designer sets ShowIcon to false, so an icon appears only when one is passed
				// in.
				this.ShowIcon = true;
				this.Icon = dialogIcon;
			}
			this.Text = title;

			lblName.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Lable");
			lblDescription.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Description_Lable");
			lblRanking.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Ranking_Lable");

			this.m_enumFormMode = formMode;
			this.m_alstInvalidNames = new ArrayList();
			// MaxLength limits typing only; text assigned through ObjectName is not cut.
			txtName.MaxLength = intNameMaxLength;
			txtDescription.MaxLength = intDescriptionMaxLength;			
			// Runs after m_enumFormMode is set, because it reads that field.
			Initialize();
		}

		// Constructor with invalidNames
		public frmNameDescriptionRanking(
											string title,
											FormMode formMode,
											ArrayList invalidNames,
											ArrayList typeNames,
											int intNameMaxLength,
											int intDescriptionMaxLength,
											System.Drawing.Icon dialogIcon
											)
		{
			InitializeComponent();

			// Set Dialog Title
			if(dialogIcon != null)
			{	
				this.ShowIcon = true;
				this.Icon = dialogIcon;
			}
			this.Text = title;

			lblName.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Lable");
			lblDescription.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Description_Lable");
			lblRanking.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Ranking_Lable");

			this.m_enumFormMode = formMode;
			this.m_alstInvalidNames = invalidNames;
			txtName.MaxLength = intNameMaxLength;
			txtDescription.MaxLength = intDescriptionMaxLength;			
			Initialize();
		}
		#endregion

		#region methods

		private void Initialize()
		{
			// Add leaves the name editable; Edit locks it; View locks all three inputs. Rename has
			// no case, so every input stays enabled.
			switch (m_enumFormMode)
			{
				case (FormMode.Add):
					numericRank.Enabled = true;
					break;
				case (FormMode.Edit):
					txtName.Enabled = false;
					numericRank.Enabled = true;
					break;
				case (FormMode.View):
					txtName.Enabled = false;
					txtDescription.Enabled = false;
					numericRank.Enabled = false;
					break;
			}
						
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
		}

		/// <summary>
		/// Trims both boxes in place, so the properties return trimmed text afterwards, and clears
		/// the old error before checking. For example, "  Sales " becomes "Sales" and fails if the
		/// list holds "sales".
		/// </summary>
		bool ValidateForm()
		{
			txtName.Text = txtName.Text.Trim();
			txtDescription.Text = txtDescription.Text.Trim();
			
			// check name validity
			errProvider.SetError(txtName, String.Empty);
			if(txtName.Text == String.Empty)
			{
				errProvider.SetError(txtName, Strings_Controls.Error_NameCannotBeEmpty);
				return false;
			}

			if(!IsNameValid())
			{
				errProvider.SetError(txtName, Strings_Controls.Error_NameAlreadyExists);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Only Name decides, so entries of different types with the same name still clash.
		/// </summary>
		bool IsNameValid()
		{
			string strSeedName;
			ReportingType enumSeedType;

			foreach(ReportingInfo objReportingInfo in m_alstInvalidNames)
			{
				strSeedName = objReportingInfo.Name;
				enumSeedType = objReportingInfo.Type;
				if(String.Compare(strSeedName, txtName.Text, true) == 0)
					return false;

			}
			return true;
		}

		#endregion
		
		#region Dispose Method

		/// <summary>
		/// components owns errProvider, which was created with this.components, so disposing the
		/// container also disposes it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		// <summary>
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNameDescriptionRanking));
			this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.lblRanking = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.numericRank = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRank)).BeginInit();
			this.SuspendLayout();
			// 
			// errProvider
			// 
			this.errProvider.ContainerControl = this;
			// 
			// lblRanking
			// 
			resources.ApplyResources(this.lblRanking, "lblRanking");
			this.lblRanking.Name = "lblRanking";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// txtDescription
			// 
			resources.ApplyResources(this.txtDescription, "txtDescription");
			this.txtDescription.Name = "txtDescription";
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.txtName.Name = "txtName";
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// numericRank
			// 
			resources.ApplyResources(this.numericRank, "numericRank");
			this.numericRank.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericRank.Name = "numericRank";
			// 
			// frmNameDescriptionRanking
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.numericRank);
			this.Controls.Add(this.lblRanking);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNameDescriptionRanking";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRank)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region properties


		public string ObjectName
		{
			get { return txtName.Text; }
			set { txtName.Text = value; }
		}

		public string ObjectDescription
		{
			get { return txtDescription.Text; }
			set { txtDescription.Text = value; }
		}

		public string Ranking
		{
			get 
			{ 
				// 0 stands for no rank and becomes an empty string; a value of 5 gives "5".
				if(this.numericRank.Value == 0)
					return "";
				else
					return this.numericRank.Value.ToString();	
			}
			// null or "" resets to 0; text that is not a number makes Convert.ToDecimal throw, and
			// a value above the Maximum of 1000 makes Value throw.
			set 
			{
				if (value != null && value != "")
					this.numericRank.Value = Convert.ToDecimal(value);
				else
					this.numericRank.Value = 0;
			}
		}


		public DoubleValue RankingValue
		{
			get 
			{ 
				// A rank of 0 maps to DoubleValue.NullValue, matching the empty string from
				// Ranking.
				if(numericRank.Value == 0)
                    return  DoubleValue.NullValue;
				else
					return new DoubleValue(Convert.ToDouble(numericRank.Value), false);
			}
		}
		#endregion

		#region events
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			
			// btnOK has no DialogResult set in the designer, so a failed validation keeps the
			// dialog open with the error showing.
			if (ValidateForm())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
		
		}

		private void cbTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clears any name error left by ValidateForm.
			errProvider.SetError(txtName, String.Empty);
		}
		#endregion
	}
}
