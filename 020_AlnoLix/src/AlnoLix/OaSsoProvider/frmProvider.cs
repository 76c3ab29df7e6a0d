/*
 * Shows a modal list of users and groups from an OaSsoProviderUI, from which the user picks
 * members. The constructor stores the connection parameter, the provider, the members already
 * known and an optional help hook. It then builds the controls, applies localized texts and fills
 * the list. Filling first initializes the provider with the current parameter, then adds each user
 * and group whose name is not among the known members, tagging each item with its SsoMember. The
 * settings button can replace the parameter and refill the list. After an OK close,
 * SelectedMembers and Parameter return the chosen members and the parameter that produced them.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using AlnoLix.SsoProvider;


namespace AlnoLix.OaSsoProvider
{
    public class frmProvider : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblSelect;
        private System.Windows.Forms.Button BTN_OK;
        private System.Windows.Forms.Button BTN_CANCEL;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button BTN_SETTING;
        /// <summary>
        /// Source of the user and group lists. InitData calls its Init with m_Parameter before
        /// every fill, so the lists reflect the current parameter.
        /// </summary>
        private OaSsoProviderUI m_Provider = null;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Members to hide from the list. They are matched by Name only, so a known user named
        /// "Admins" also hides a group named "Admins". Null hides nothing.
        /// </summary>
        private SsoMember[]  m_knownMembers = null;
        private System.Windows.Forms.Button btn_help;
        private System.Windows.Forms.ListView lvwMembers;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        /// <summary>
        /// May be null; help requests then do nothing.
        /// </summary>
        private ISsoProviderHelp m_ISsoProviderHelp = null;
        /// <summary>
        /// Replaced only when the settings dialog returns OK with a different value, and read back
        /// through Parameter.
        /// </summary>
        private string m_Parameter = string.Empty;

        /// <summary>
        /// The fields must be set before InitData runs, because it initializes the provider with
        /// m_Parameter and filters with m_knownMembers. InitializeControls and Localize need the
        /// controls that InitializeComponent creates.
        /// </summary>
        public frmProvider(string Parameter, OaSsoProviderUI Provider, SsoMember[] knownMembers,ISsoProviderHelp providerHelp)
        {
            m_Provider = Provider;
            m_Parameter = Parameter;
            m_knownMembers = knownMembers;
            m_ISsoProviderHelp = providerHelp;
            InitializeComponent();
            InitializeControls();
            Localize();
            InitData();
        }

        private void InitializeControls()
        {
            lvwMembers.Items.Clear();
            // Each column's Tag holds its current sort order, and ListView_ColumnClick casts it
            // back, so it must be set before any header click. Because it starts at Ascending, the
            // first click on a header sorts descending.
            lvwMembers.Columns[0].Tag = SortOrder.Ascending;
            lvwMembers.Columns[1].Tag = SortOrder.Ascending;
            // Multiplying before the integer division keeps precision. A 400-pixel client area
            // gives columns of 300 and 80 pixels, leaving 20 pixels unassigned.
            lvwMembers.Columns[0].Width = lvwMembers.ClientSize.Width * 15 / 20;
            lvwMembers.Columns[1].Width = lvwMembers.ClientSize.Width * 4 / 20;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Get wizard parameter
        /// </summary>
        public string Parameter
        {
            get
            {
                return m_Parameter;
            }
        }

        public SsoMember[] SelectedMembers
        {
            get 
            {
                // Returns null rather than an empty array when nothing is selected, so callers
                // must check for null.
                if (lvwMembers.SelectedItems.Count == 0)
                {
                    return null;
                }
                SsoMember[] ssoMemebers = new SsoMember[lvwMembers.SelectedItems.Count];
                for (int i = 0; i < lvwMembers.SelectedItems.Count; i++)
                {
                    // Each item's Tag is the SsoMember set in CreateListViewItem.
                    ssoMemebers[i] = lvwMembers.SelectedItems[i].Tag as SsoMember;
                }
                return ssoMemebers;
            }
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Wraps a member so that any list control displaying ToString shows its name, or an empty
        /// string when the member is null.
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
                return string.Empty;
            }
        }


        /// <summary>
        /// Runs after InitializeComponent, so these strings replace the designer texts. Each lookup
        /// falls back from the full UI culture to its parent culture and then to the neutral
        /// resource. It yields null when no table has the key.
        /// </summary>
        private void Localize()
        {
            this.Text = EmbeddedStringResourceManager.Singleton.GetString("frmProvider");
            lblSelect.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelect");
            BTN_CANCEL.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");
            BTN_OK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
            BTN_SETTING.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_SETTING");
            btn_help.Text = EmbeddedStringResourceManager.Singleton.GetString("btn_help");
            lvwMembers.Columns[0].Text = EmbeddedStringResourceManager.Singleton.GetString("lblName");
            lvwMembers.Columns[1].Text = EmbeddedStringResourceManager.Singleton.GetString("lblType");
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProvider));
            this.lblSelect = new System.Windows.Forms.Label();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.BTN_CANCEL = new System.Windows.Forms.Button();
            this.BTN_SETTING = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btn_help = new System.Windows.Forms.Button();
            this.lvwMembers = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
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
            // BTN_SETTING
            // 
            resources.ApplyResources(this.BTN_SETTING, "BTN_SETTING");
            this.BTN_SETTING.Name = "BTN_SETTING";
            this.BTN_SETTING.Click += new System.EventHandler(this.BTN_SETTING_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btn_help
            // 
            resources.ApplyResources(this.btn_help, "btn_help");
            this.btn_help.Name = "btn_help";
            this.btn_help.Click += new System.EventHandler(this.btn_help_Click);
            // 
            // lvwMembers
            // 
            this.lvwMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colType});
            this.lvwMembers.FullRowSelect = true;
            resources.ApplyResources(this.lvwMembers, "lvwMembers");
            this.lvwMembers.Name = "lvwMembers";
            this.lvwMembers.UseCompatibleStateImageBehavior = false;
            this.lvwMembers.View = System.Windows.Forms.View.Details;
            this.lvwMembers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            // 
            // frmProvider
            // 
            this.AcceptButton = this.BTN_OK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.BTN_CANCEL;
            this.Controls.Add(this.lvwMembers);
            this.Controls.Add(this.btn_help);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.BTN_SETTING);
            this.Controls.Add(this.BTN_OK);
            this.Controls.Add(this.BTN_CANCEL);
            this.Controls.Add(this.lblSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProvider";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmProvider_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion

        private ListViewItem CreateListViewItem(SsoMember ssoMember)
        {
            ListViewItem item = new ListViewItem(ssoMember.Name);
            // Any member that is not an SsoUser is labeled as a group.
            if (ssoMember is SsoUser)
            {
                item.SubItems.Add(EmbeddedStringResourceManager.Singleton.GetString("lblUser"));
            }
            else
            {
                item.SubItems.Add(EmbeddedStringResourceManager.Singleton.GetString("lblGroup"));
            }
            item.Tag = ssoMember;
            return item;
        }

        /// <summary>
        /// Clears the list, then adds users before groups. Returns false if the provider or an item
        /// throws, and items added before the failure stay in the list.
        /// </summary>
        private bool FillData()
        {
            this.lvwMembers.Items.Clear();

            try 
            {
                List<SsoUser> lstUsers = m_Provider.GetAllUsers();
                List<SsoGroup> lstGroups = m_Provider.GetAllGroups(); 

                bool bFilter = false;

                foreach (SsoUser ssoUser in lstUsers)
                {   
                        bFilter = false;
                        if (m_knownMembers != null )
                        {
                            foreach ( SsoMember ssoMember in m_knownMembers )
                            {
                                // Exact, case-sensitive name comparison; the member's type is not
                                // compared.
                                if ( ssoMember.Name == ssoUser.Name ) 
                                {
                                    bFilter = true; 
                                    break;
                                }
                            }//end for
                        }

                        if( !bFilter )
                        {
                            this.lvwMembers.Items.Add(CreateListViewItem(ssoUser));
                        }
                }//end foreach

                foreach (SsoGroup ssoGroup in lstGroups)
                {
                        bFilter = false;
                        if (m_knownMembers != null )
                        {
                            foreach ( SsoMember ssoMember in m_knownMembers )
                            {
                                if ( ssoMember.Name == ssoGroup.Name )
                                {
                                    bFilter = true; 
                                    break;
                                }
                            }//end for
                        }
                        if( !bFilter )
                        {
                            this.lvwMembers.Items.Add(CreateListViewItem(ssoGroup));
                        }
                }//end foreach

            }catch(Exception)
            {
                return false;
            }
            return true;

        }//end method

        /// <summary>
        /// Asks SsoDefinition for the OA Framework provider topic and passes it to the help hook.
        /// Any failure is swallowed, so help never interrupts the dialog.
        /// </summary>
        void ShowHelp()
        {
            try
            {
                if (m_ISsoProviderHelp != null)
                {
                    m_ISsoProviderHelp.ShowHelpTopic(SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.OaFramework, SsoDefinition.ProviderHelpTopic.Provider));
                }
            }
            catch (Exception)
            {
            }
        }

        private void InitData()
        {
            InitData(false);
        }

        /// <summary>
        /// Reinitializes the provider with the current parameter, then refills the list from it.
        /// </summary>
        private void InitData(bool parameterChanged)
        {
            ((ISsoProviderBase)this.m_Provider).Init(this.m_Parameter, "dummy", string.Empty, null);
            this.FillData();
        }//end method

        private void BTN_OK_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Setting DialogResult before Close makes ShowDialog return OK to the caller, who
                // can then read SelectedMembers and Parameter.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void BTN_CANCEL_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void BTN_SETTING_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The settings dialog starts from the current parameter. The wait cursor stays on
                // this form while the dialog is open.
                frmSetting wiz = new frmSetting(this.m_Parameter,this.m_ISsoProviderHelp);
                DialogResult hr = wiz.ShowDialog();

                // Cancel leaves the parameter and the list unchanged. OK always refills the list,
                // storing the new parameter first if it differs.
                if (hr == DialogResult.OK)
                {
                    if (this.m_Parameter != wiz.Parameter)
                    {
                        this.m_Parameter = wiz.Parameter;
                        InitData(true);
                    }
                    else
                    {
                        InitData();
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void btn_help_Click(object sender, System.EventArgs e)
        {
            
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.ShowHelp();

            }
            catch (Exception)
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void frmProvider_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // KeyPreview lets the form see F1 before the focused control does. Shift+F1 and
                // Ctrl+F1 are ignored, and Handled stops further processing of the key.
                if (e.KeyCode == Keys.F1 && e.Modifiers == 0)
                {
                    e.Handled = true;
                    this.ShowHelp();
                }
            }
            catch (Exception)
            {
            }
        }//end method

        private void ListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            try
            {
                if (!(sender is System.Windows.Forms.ListView))
                {
                    return;
                }
                ListView ltrCtrl = sender as ListView;

                // Toggles the clicked column's stored order. A header clicked for the first time
                // goes from its initial Ascending to Descending.
                if ((SortOrder)ltrCtrl.Columns[e.Column].Tag == SortOrder.Ascending)
                {
                    ltrCtrl.Columns[e.Column].Tag = SortOrder.Descending;
                }
                else
                {
                    ltrCtrl.Columns[e.Column].Tag = SortOrder.Ascending;
                }
                // ListView re-sorts only when its sorter property changes. Clearing it first makes
                // reassigning the same shared comparer instance start a fresh sort with the new
                // column and order.
                ltrCtrl.ListViewItemSorter = null;
                ListViewItemComparer.Instance.Initialize(e.Column, (SortOrder)ltrCtrl.Columns[e.Column].Tag);
                ltrCtrl.ListViewItemSorter = ListViewItemComparer.Instance;
            }
            catch (Exception)
            {
            }
        }//end method

    }//end class
}
