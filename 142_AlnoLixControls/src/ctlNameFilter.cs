/*
 * A filter panel with a name pattern box, three kind check boxes and a search button, bound to one
 * NameFilter. The controls start from the NameFilter's values, and the NameFilter changes only
 * when a search runs. A search is started by the button or by Return in the text box, and it then
 * raises Search followed by Save. Focus entering and leaving the text box is reported through
 * EnterKeyReserved and EnterKeyReleased.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Resource;

namespace AlnoLix.Controls
{
	/// <summary>
	/// The side filter of the role and group lists: a name pattern (* and ; wildcards) and the kinds
	/// System, Initial and Custom, written into the NameFilter it edits when the search runs.
	/// </summary>
	public class ctlNameFilter : UserControl
	{
		private const int Const_DefaultWidth = 200;

		public event delegSearchNameFilter Search;
		public event delegSaveNameFilter Save;
		public event delegEnterKeyReserved EnterKeyReserved;
		public event delegEnterKeyReleased EnterKeyReleased;

		/// <summary>
		/// The filter object comes from the caller and is changed in place by DoSearch.
		/// </summary>
		private NameFilter m_refNameFilter;
		private TextBox txtNameFilter = new TextBox();
		private CheckBox chkSystem = new CheckBox();
		private CheckBox chkInitial = new CheckBox();
		private CheckBox chkCustom = new CheckBox();
		private Button btnSearch = new Button();
		private bool m_ShowSystemUserFilter = true;
		/// <summary>
		/// IsVisible is only a stored flag and is not tied to the control's Visible property. The
		/// permission control's resize handlers read it to size the tree.
		/// </summary>
		private bool m_blnIsVisible = false;
		/// <summary>
		/// LastWidth is only stored here, and it starts at the default width.
		/// </summary>
		private int m_intLastWidth = Const_DefaultWidth;

		public ctlNameFilter(NameFilter nameFilter)
		{
			m_refNameFilter = nameFilter;
			txtNameFilter.SetBounds(4, 4, 180, 20);
			txtNameFilter.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			chkSystem.SetBounds(4, 30, 180, 20);
			chkInitial.SetBounds(4, 52, 180, 20);
			chkCustom.SetBounds(4, 74, 180, 20);
			btnSearch.SetBounds(4, 100, 90, 23);
			chkSystem.Text = "System";
			chkInitial.Text = "Initial";
			chkCustom.Text = "Custom";
			btnSearch.Text = StringResource.Singleton.GetStringWithReplace("Cap_Search");
			// The boxes show the filter's state at construction, and editing them changes nothing
			// until the next search.
			txtNameFilter.Text = nameFilter.NameFormat;
			chkSystem.Checked = nameFilter.MatchSystem;
			chkInitial.Checked = nameFilter.MatchInitial;
			chkCustom.Checked = nameFilter.MatchCustom;
			btnSearch.Click += new EventHandler(btnSearch_Click);
			txtNameFilter.KeyUp += new KeyEventHandler(txtNameFilter_KeyUp);
			txtNameFilter.Enter += new EventHandler(txtNameFilter_Enter);
			txtNameFilter.Leave += new EventHandler(txtNameFilter_Leave);
			Controls.AddRange(new Control[] { txtNameFilter, chkSystem, chkInitial, chkCustom, btnSearch });
			Width = Const_DefaultWidth;
		}

		public bool IsVisible
		{
			get { return m_blnIsVisible; }
			set { m_blnIsVisible = value; }
		}

		public int LastWidth
		{
			get { return m_intLastWidth; }
			set { m_intLastWidth = value; }
		}

		public Button SearchButton
		{
			get { return btnSearch; }
		}

		/// <summary>
		/// The System check box shows only where system objects may be listed; hidden, system objects
		/// are not matched.
		/// </summary>
		public bool ShowSystemUserFilter
		{
			get { return m_ShowSystemUserFilter; }
			set
			{
				m_ShowSystemUserFilter = value;
				chkSystem.Visible = value;
				if (!value)
					chkSystem.Checked = false;
			}
		}

		/// <summary>
		/// True when the filter selects every object: name * and every kind checked.
		/// </summary>
		public bool MatchAll
		{
			get
			{
				// Reads the controls rather than the NameFilter, so edits not yet searched count.
				// An empty box is not treated as the match-all pattern here, unlike in DoSearch.
				return txtNameFilter.Text.Trim() == NameFilter.MatchAllNameFormat
					&& chkSystem.Checked && chkInitial.Checked && chkCustom.Checked;
			}
		}

		private void DoSearch()
		{
			string pattern = txtNameFilter.Text.Trim();
			if (pattern.Length == 0)
				pattern = NameFilter.MatchAllNameFormat;
			// The filter is updated before Search fires, so Search handlers see the new pattern
			// and kinds. Save is raised after Search.
			m_refNameFilter.Initialize(pattern, chkSystem.Checked, chkInitial.Checked, chkCustom.Checked);
			if (Search != null)
				Search(this, new EventArgs());
			if (Save != null)
				Save(this, new EventArgs());
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			DoSearch();
		}

		private void txtNameFilter_KeyUp(object sender, KeyEventArgs e)
		{
			// The handler listens to KeyUp, so the search runs when Return is released.
			if (e.KeyCode == Keys.Return)
				DoSearch();
		}

		private void txtNameFilter_Enter(object sender, EventArgs e)
		{
			if (EnterKeyReserved != null)
				EnterKeyReserved(this, new EventArgs());
		}

		private void txtNameFilter_Leave(object sender, EventArgs e)
		{
			if (EnterKeyReleased != null)
				EnterKeyReleased(this, new EventArgs());
		}
	}
}
