/*
 * Dialog that lists the SSO groups and users for a provider type and parameter as a checkable
 * list, and lets the caller read back the checked members and the current parameter. The settings
 * button can change the parameter, and the list is then rebuilt from the new value.
 */
using System;
using System.Windows.Forms;
using AlnoLix.SsoProvider;

namespace AlnoLix.BPAAuthProvider
{
	/// <summary>
	/// UI form 클래스.
	/// </summary>
	public class frmProvider : Form
	{
		private System.Windows.Forms.Label lblSelect;
		private System.Windows.Forms.Button BTN_OK;
		private System.Windows.Forms.Button BTN_CANCEL;
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.CheckedListBox lbMember;
        private System.Windows.Forms.Button BTN_SETTING;
		private Guid m_ProviderType = Guid.Empty;
		private string m_Parameter = string.Empty;
		private ISsoProviderHelp m_ISsoProviderHelp = null;
		private BPAAuthProviderUI m_providerUI = null;

		public frmProvider(string Parameter, Guid ProviderType, ISsoProviderHelp providerHelp, BPAAuthProviderUI providerUI)
		{
			m_ProviderType = ProviderType;
            m_Parameter = Parameter;
            m_ISsoProviderHelp = providerHelp;
            m_providerUI = providerUI;
			
			// Controls must exist before Localize and FillData set their text and items, so this
			// call comes first.
			InitializeComponent();
			Localize();
			FillData();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Window Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProvider));
            this.lblSelect = new System.Windows.Forms.Label();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.BTN_CANCEL = new System.Windows.Forms.Button();
            this.lbMember = new System.Windows.Forms.CheckedListBox();
            this.BTN_SETTING = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSelect
            // 
            resources.ApplyResources(this.lblSelect, "lblSelect");
            this.lblSelect.Name = "lblSelect";
            // 
            // BTN_OK
            // 
            resources.ApplyResources(this.BTN_OK, "BTN_OK");
            this.BTN_OK.Name = "BTN_OK";
            this.BTN_OK.Click += new System.EventHandler(this.BTN_OK_Click);
            // 
            // BTN_CANCEL
            // 
            resources.ApplyResources(this.BTN_CANCEL, "BTN_CANCEL");
            this.BTN_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BTN_CANCEL.Name = "BTN_CANCEL";
            this.BTN_CANCEL.Click += new System.EventHandler(this.BTN_CANCEL_Click);
            // 
            // lbMember
            // 
            resources.ApplyResources(this.lbMember, "lbMember");
            this.lbMember.Name = "lbMember";
            this.lbMember.Sorted = true;
            // 
            // BTN_SETTING
            // 
            resources.ApplyResources(this.BTN_SETTING, "BTN_SETTING");
            this.BTN_SETTING.Name = "BTN_SETTING";
            this.BTN_SETTING.Click += new System.EventHandler(this.BTN_SETTING_Click);
            // 
            // frmProvider
            // 
            this.AcceptButton = this.BTN_OK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.BTN_CANCEL;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.BTN_SETTING);
            this.Controls.Add(this.lbMember);
            this.Controls.Add(this.BTN_OK);
            this.Controls.Add(this.BTN_CANCEL);
            this.Controls.Add(this.lblSelect);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProvider";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
		#endregion



		/// <summary>
		/// Wraps a member so the list box shows its Name through ToString; a null member shows as
		/// empty text.
		/// </summary>
		internal class ListEntry
		{
			public SsoMember m_member;

			public ListEntry(SsoMember member)
			{
				m_member = member;
			}

			public override string ToString()
			{
				if (m_member != null)
				{
					return m_member.Name;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public string Parameter
		{
			get
			{
                return m_Parameter;
			}
		}

		/// <summary>
		/// Counts the checked items in a first pass to size the array, then copies their members in
		/// list order in a second pass; with 5 items and items 1 and 3 checked, it returns 2
		/// members. It returns an empty array when nothing is checked.
		/// </summary>
		public SsoMember[] SelectedMembers
		{
			get
			{
				int nCount = 0;
				for (int nInx = 0; nInx < lbMember.Items.Count; nInx++)
				{
					if (lbMember.GetItemChecked(nInx))
					{
						nCount++;
					}
				}

				SsoMember[] selectedMembers = new SsoMember[nCount];

				nCount = 0;
				for (int nInx = 0; nInx < lbMember.Items.Count; nInx++)
				{
					if (lbMember.GetItemChecked(nInx))
					{
						ListEntry list = (ListEntry)lbMember.Items[nInx];
						selectedMembers[nCount] = list.m_member;

						nCount++;
					}
				}

				return selectedMembers;
			}
		}

		private void Localize()
		{
			this.Text = EmbeddedStringResourceManager.Singleton.GetString("frmProvider.Text");
            lblSelect.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelect.Text");
            BTN_CANCEL.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");
            BTN_OK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
            BTN_SETTING.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_SETTING");
		}

		private void FillData()
		{
			// Clearing first keeps a refill after a parameter change from duplicating entries, but
			// it also drops any checks the user made.
			lbMember.Items.Clear();
			// Enable items to be checkable.
            lbMember.CheckOnClick = true;

            SsoGroup[] group = HelperClass.GetGroups(m_ProviderType, m_Parameter);
            SsoUser[] user = HelperClass.GetUsers(m_ProviderType, m_Parameter);
			
			// Groups are added before users, but because the list is sorted, entries end up
			// ordered by display name with groups and users mixed.
			for (int i = 0; i < group.Length; i++)
			{
				ListEntry le = new ListEntry(group[i]);
				lbMember.Items.Add(le, false);
			}
			
			for (int i = 0; i < user.Length; i++)
			{
				ListEntry le = new ListEntry(user[i]);
				lbMember.Items.Add(le, false);
			}
		}

		private void BTN_OK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void BTN_CANCEL_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

        private void BTN_SETTING_Click(object sender, System.EventArgs e)
        {
          
            frmSetting form = new frmSetting(m_providerUI, m_ISsoProviderHelp);
            form.Parameter = m_Parameter;
            // The new parameter is taken only when the settings dialog returns OK; otherwise the
            // current parameter and list stay as they are.
            DialogResult dr = form.ShowDialog();
            if (dr == DialogResult.OK)
            {
                m_Parameter = form.Parameter;

                // Parameter was changed,
                // So update all items.
                FillData();
            }
        }
	}
}
