/*
 * Fills a list view with languages, and each item carries its DWCoreCultureInfo in Tag. On OK it
 * copies into DWCoreCultureInfoCollection the Tags of the checked items in Add mode, or of the one
 * selected item in any other mode. The constructor that takes the project languages first narrows
 * the culture catalogue to the selectable languages the project does not hold yet. Help only
 * raises HelpClicked.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Chooses languages. In Add mode it lists every language of the culture catalogue that the
	/// project does not hold yet, several may be checked; in Delete mode it lists the languages it is
	/// given and one of them is chosen (the new default language).
	/// </summary>
	public class frmSelectLanguage : Form
	{
		public delegate void OnButtonHelp(object sender, EventArgs e);
		public event OnButtonHelp HelpClicked;

		private Label lblDescription = new Label();
		private ListView lvwLanguages = new ListView();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private Button btnHelp = new Button();
		private ArrayList m_Selected = new ArrayList();

		public frmSelectLanguage(ProjectLanguages projectLanguages, SelectLanguageDialogMode mode)
			: this(AvailableLanguages(projectLanguages), mode)
		{
		}

		public frmSelectLanguage(ArrayList languages, SelectLanguageDialogMode mode)
		{
			InitializeComponent();
			lvwLanguages.CheckBoxes = mode == SelectLanguageDialogMode.Add;
			// Without multiple selection, a list that has no check boxes yields at most one chosen
			// language.
			lvwLanguages.MultiSelect = false;
			lvwLanguages.SmallImageList = DWCoreCultureInfos.ImageList;
			foreach (DWCoreCultureInfo info in languages)
			{
				ListViewItem item = lvwLanguages.Items.Add(info.CultureInfo.DisplayName, DWCoreCultureInfos.GetDWCoreCulterInfoImageIndex(info.CultureInfo.Name));
				item.Tag = info;
			}
		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string Description
		{
			get { return lblDescription.Text; }
			set { lblDescription.Text = value; }
		}

		/// <summary>
		/// The chosen languages (DWCoreCultureInfo), after OK.
		/// </summary>
		public ArrayList DWCoreCultureInfoCollection
		{
			get { return m_Selected; }
		}

		private static ArrayList AvailableLanguages(ProjectLanguages projectLanguages)
		{
			ArrayList languages = new ArrayList();
			foreach (DWCoreCultureInfo info in DWCoreCultureInfos.GetDWCoreCultureInfos())
			{
				bool bExists = false;
				foreach (ProjectLanguage language in projectLanguages)
				{
					// Compares culture names ignoring case, so a project entry "de-de" rules out
					// the catalogue culture "de-DE". The loop keeps going after a match, which
					// does not change the result.
					bExists |= String.Compare(language.Culture, info.CultureInfo.Name, true) == 0;
				}
				if (!bExists && info.Selectable)
				{
					languages.Add(info);
				}
			}
			return languages;
		}

		private void InitializeComponent()
		{
			this.Text = StringResource.Singleton.GetString("ManageLanguages_SelectLanguageDialogTitle");
			lblDescription.SetBounds(12, 9, 336, 30);
			lvwLanguages.SetBounds(12, 42, 336, 260);
			lvwLanguages.View = View.List;
			btnOK.SetBounds(111, 312, 75, 23);
			btnCancel.SetBounds(192, 312, 75, 23);
			btnHelp.SetBounds(273, 312, 75, 23);
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			btnHelp.Click += new EventHandler(btnHelp_Click);
			this.Controls.AddRange(new Control[] { lblDescription, lvwLanguages, btnOK, btnCancel, btnHelp });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 345);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The list is rebuilt on every OK from the current checks or selection. If nothing is
			// chosen, the dialog still closes with OK and returns an empty list.
			m_Selected.Clear();
			foreach (ListViewItem item in lvwLanguages.CheckBoxes ? (IEnumerable)lvwLanguages.CheckedItems : lvwLanguages.SelectedItems)
			{
				m_Selected.Add(item.Tag);
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			if (HelpClicked != null)
			{
				HelpClicked(this, e);
			}
		}
	}
}
