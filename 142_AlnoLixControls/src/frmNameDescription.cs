/*
 * Asks for a name and a description, and closes with OK only when the trimmed name is not empty
 * and, if the name may be edited, matches none of the taken names, ignoring case. The constructor
 * uses FormMode to decide which boxes are editable and sets their maximum lengths. After OK the
 * caller reads the trimmed results through ObjectName and ObjectDescription. Cancel closes the
 * dialog without any check.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using AlnoLix.Resource;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Name and description of a new or existing object. The name must not be empty nor, ignoring
	/// case, one of the names the caller lists as taken.
	/// </summary>
	public class frmNameDescription : Form
	{
		private Label lblName = new Label();
		private Label lblDescription = new Label();
		private TextBox txtName = new TextBox();
		private TextBox txtDescription = new TextBox();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private ErrorProvider errProvider = new ErrorProvider();
		private ArrayList m_alstInvalidNames;

		public frmNameDescription(string title, FormMode formMode, int intNameMaxLength, int intDescriptionMaxLength, System.Drawing.Icon dialogIcon)
			: this(title, formMode, new ArrayList(), intNameMaxLength, intDescriptionMaxLength, dialogIcon)
		{
		}

		public frmNameDescription(string title, FormMode formMode, ArrayList invalidNames, int intNameMaxLength, int intDescriptionMaxLength)
			: this(title, formMode, invalidNames, intNameMaxLength, intDescriptionMaxLength, null)
		{
		}

		public frmNameDescription(string title, FormMode formMode, ArrayList invalidNames, int intNameMaxLength, int intDescriptionMaxLength, System.Drawing.Icon dialogIcon)
		{
			InitializeComponent();
			if (dialogIcon != null)
			{
				// ShowIcon has to be set here, after InitializeComponent has switched it off.
				this.ShowIcon = true;
				this.Icon = dialogIcon;
			}
			this.Text = title;
			lblName.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Lable");
			lblDescription.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Description_Lable");
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			m_alstInvalidNames = invalidNames;
			txtName.MaxLength = intNameMaxLength;
			txtDescription.MaxLength = intDescriptionMaxLength;
			// Edit and View keep the name fixed, and only View locks the description as well.
			txtName.Enabled = formMode != FormMode.Edit && formMode != FormMode.View;
			txtDescription.Enabled = formMode != FormMode.View;
		}

		public string ObjectName
		{
			get { return txtName.Text; }
			set { txtName.Text = value; }
		}

		public FrmObjectNameRule NameRule { get; set; }

		public string ObjectDescription
		{
			get { return txtDescription.Text; }
			set { txtDescription.Text = value; }
		}

		private void InitializeComponent()
		{
			lblName.SetBounds(12, 15, 90, 20);
			txtName.SetBounds(105, 12, 260, 20);
			lblDescription.SetBounds(12, 45, 90, 20);
			txtDescription.SetBounds(105, 42, 260, 60);
			txtDescription.Multiline = true;
			btnOK.SetBounds(209, 115, 75, 23);
			btnCancel.SetBounds(290, 115, 75, 23);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			this.Controls.AddRange(new Control[] { lblName, txtName, lblDescription, txtDescription, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size(380, 150);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "frmNameDescription";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			txtName.Text = txtName.Text.Trim();
			txtDescription.Text = txtDescription.Text.Trim();
			// Clears an error left from an earlier try, so a corrected name is accepted without an
			// old error mark.
			errProvider.SetError(txtName, String.Empty);
			if (txtName.Text == String.Empty)
			{
				errProvider.SetError(txtName, Strings_Controls.Error_NameCannotBeEmpty);
				return;
			}
			// The duplicate check is skipped when the name box is disabled, so an edited object
			// that keeps its own name is not refused; a null list also skips the check. Example:
			// with the taken names "Sales" and "HR", typing " sales " trims to "sales" and is
			// refused.
			if (txtName.Enabled && m_alstInvalidNames != null)
			{
				foreach (object name in m_alstInvalidNames)
				{
					// Convert.ToString turns a null entry into an empty string, which never
					// matches here because the name has already been checked as non-empty.
					if (String.Compare(Convert.ToString(name), txtName.Text, true) == 0)
					{
						errProvider.SetError(txtName, Strings_Controls.Error_NameAlreadyExists);
						return;
					}
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
