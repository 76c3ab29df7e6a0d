/*
 * Builds a fixed-size dialog entirely in code that collects a name, a description and a type, and
 * checks them when OK is pressed. The constructor lays out the controls, fills the type list and
 * enables fields by FormMode. Callers set ObjectName, ObjectDescription and TypeName before
 * showing the dialog, and read them back after a DialogResult of OK. btnOK_Click is the only path
 * to OK: it trims both texts and checks the name against m_existingInfos. It then either closes
 * the dialog or leaves it open with an ErrorProvider mark on the name box.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Controls;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Name, description and type of a new or existing reporting catalog. The name must not be
	/// empty nor, ignoring case, the name of an existing catalog; the type is one of the names
	/// offered. In Edit mode the type stays, in View mode nothing can change.
	/// </summary>
	public class frmNameDescriptionType : Form
	{
		private TextBox txtName = new TextBox();
		private TextBox txtDescription = new TextBox();
		private ComboBox cboType = new ComboBox();
		private ErrorProvider errProvider = new ErrorProvider();
		/// <summary>
		/// Every entry is cast to ReportingInfo when OK is pressed, so the list must hold only that
		/// type; null skips the duplicate check.
		/// </summary>
		private ArrayList m_existingInfos;

		/// <summary>
		/// Passes an empty list, so only the empty-name rule applies.
		/// </summary>
		public frmNameDescriptionType(string title, FormMode formMode, ArrayList typeNames, int nameMaxLength, int descriptionMaxLength, Icon dialogIcon)
			: this(title, formMode, new ArrayList(), typeNames, nameMaxLength, descriptionMaxLength, dialogIcon)
		{
		}

		public frmNameDescriptionType(string title, FormMode formMode, ArrayList existingReportingInfos, ArrayList typeNames, int nameMaxLength, int descriptionMaxLength, Icon dialogIcon)
		{
			Text = title;
			m_existingInfos = existingReportingInfos;
			Label lblName = new Label();
			Label lblDescription = new Label();
			Label lblType = new Label();
			lblName.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Lable");
			lblDescription.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Description_Lable");
			lblType.Text = StringResource.Singleton.GetString("Cap_Type");
			lblName.SetBounds(12, 15, 90, 20);
			txtName.SetBounds(105, 12, 260, 20);
			lblDescription.SetBounds(12, 45, 90, 20);
			txtDescription.SetBounds(105, 42, 260, 60);
			txtDescription.Multiline = true;
			lblType.SetBounds(12, 115, 90, 20);
			cboType.SetBounds(105, 112, 260, 20);
			cboType.DropDownStyle = ComboBoxStyle.DropDownList;
			// Items are stored as strings, so a value given to TypeName must equal one of these
			// strings to be selected.
			foreach (object typeName in typeNames)
				cboType.Items.Add(Convert.ToString(typeName));
			// Selects the first type so TypeName is not empty; with no types TypeName returns an
			// empty string.
			if (cboType.Items.Count > 0)
				cboType.SelectedIndex = 0;
			txtName.MaxLength = nameMaxLength;
			txtDescription.MaxLength = descriptionMaxLength;
			txtName.Enabled = formMode != FormMode.View;
			txtDescription.Enabled = formMode != FormMode.View;
			cboType.Enabled = formMode == FormMode.Add;

			Button btnOK = new Button();
			Button btnCancel = new Button();
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnOK.SetBounds(209, 145, 75, 23);
			btnCancel.SetBounds(290, 145, 75, 23);
			// Cancel closes through its DialogResult without any check; OK has no DialogResult of
			// its own, so the form stays open until btnOK_Click sets one.
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.AddRange(new Control[] { lblName, txtName, lblDescription, txtDescription, lblType, cboType, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(380, 180);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ShowIcon = dialogIcon != null;
			if (dialogIcon != null)
				Icon = dialogIcon;
		}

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

		public string TypeName
		{
			get { return cboType.SelectedItem == null ? string.Empty : (string)cboType.SelectedItem; }
			set { cboType.SelectedItem = value; }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The trimmed text is written back, so the caller reads it: "  Sales " becomes
			// "Sales", and a name of only spaces becomes empty and is rejected.
			txtName.Text = txtName.Text.Trim();
			txtDescription.Text = txtDescription.Text.Trim();
			// Clears a mark left by an earlier failed attempt before checking again.
			errProvider.SetError(txtName, String.Empty);
			if (txtName.Text.Length == 0)
			{
				errProvider.SetError(txtName, Strings_Controls.Error_NameCannotBeEmpty);
				return;
			}
			if (m_existingInfos != null)
			{
				foreach (ReportingInfo info in m_existingInfos)
				{
					// Compares ignoring case, so "sales" is rejected when a catalog named "Sales"
					// exists.
					if (String.Compare(info.Name, txtName.Text, true) == 0)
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
