/*
 * Dialog that lists the provider's groups and users and returns the checked ones through
 * SelectedMembers. Names already in the known-members array are left out of the list. Construction
 * builds the controls, localizes them and calls InitData. InitData fills the list; if that fails,
 * or the parameter was changed in the settings dialog, it asks for temporary admin credentials,
 * re-initializes the provider with them and fills the list again. Help opens from the button or
 * from F1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using AlnoLix.SsoProvider;

namespace AlnoLix.LdapSsoProvider
{
    public partial class frmProvider : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblSelect;
        private Button BTN_OK;
        private Button BTN_CANCEL;
        private System.ComponentModel.Container components = null;
        private CheckedListBox lbMember;
        /// <summary>
        /// Provider parameter string; the settings dialog can replace it, and callers read the
        /// final value through Parameter after the dialog closes.
        /// </summary>
        private string m_Parameter = "";
        /// <summary>
        /// FillData skips any group or user whose Name equals one of these names, using exact,
        /// case-sensitive string comparison.
        /// </summary>
        private SsoMember[] m_knownMembers;
        private Button BTN_SETTING;
        private LdapSsoProviderUI m_Provider;
        private GroupBox groupBox3;

        /// <summary>
        /// The last accepted logon credentials, kept so the next logon dialog starts with them;
        /// both start empty.
        /// </summary>
        private string m_tempUserName = "";
        private string m_tempPassword = "";

        private Button btn_help;
        private ISsoProviderHelp m_ISsoProviderHelp;

        /// <summary>
        /// The fields must be set before InitData runs, because it uses the provider and known
        /// members. Localize must run after InitializeComponent, which creates the controls.
        /// InitData can show the logon dialog before this form itself is shown.
        /// </summary>
        public frmProvider(string Parameter, LdapSsoProviderUI Provider, SsoMember[] knownMembers, ISsoProviderHelp providerHelp)
        {
            m_Provider = Provider;
            m_Parameter = Parameter;
            m_knownMembers = knownMembers;
            m_ISsoProviderHelp = providerHelp;

            InitializeComponent();
            this.Localize();
            this.InitData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public string Parameter
        {
            get
            {
                return m_Parameter;
            }
        }

        /// <summary>
        /// Counts the checked rows in a first pass to size the array, then copies them in a second
        /// pass. For example, five rows with rows 1 and 3 checked give an array of length 2 holding
        /// those members, in the list's sorted display order.
        /// </summary>
        public SsoMember[] SelectedMembers
        {
            get
            {
                int count = 0;
                int i;
                for (i = 0; i < lbMember.Items.Count; i++)
                {
                    if (lbMember.GetItemChecked(i))
                    {
                        count++;
                    }
                }

                SsoMember[] members = new SsoMember[count];

                count = 0;
                for (i = 0; i < lbMember.Items.Count; i++)
                {
                    if (lbMember.GetItemChecked(i))
                    {
                        members[count] = ((ListEntry)lbMember.Items[i]).m_member;
                        count++;
                    }
                }

                return members;
            }
        }

        /// <summary>
        /// Wraps a member so the checked list box shows its Name through ToString; a null member
        /// shows as empty text.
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

                return "";
            }
        }

        private void Localize()
        {
            Icon = Images.Singleton.GetIcon32(Images.IconSelection.Ldap_32x32);
            Text = EmbeddedStringResourceManager.Singleton.GetString("frmProvider");
            lblSelect.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelect");
            BTN_CANCEL.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");
            BTN_OK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
            BTN_SETTING.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_SETTING");
            btn_help.Text = EmbeddedStringResourceManager.Singleton.GetString("btn_help");
        }

        /// <summary>
        /// Clears the list and adds groups first, then users. Returns false on any exception from
        /// the provider, keeping whatever rows were already added. For example, with known member
        /// "Admins" and groups "Admins" and "Staff", only "Staff" is added. Groups and users are
        /// checked against the same names, so a user named like a known group is skipped too.
        /// </summary>
        private bool FillData()
        {
            lbMember.Items.Clear();

            lbMember.CheckOnClick = true;

            try
            {
                List<SsoGroup> groups = m_Provider.GetAllGroups();
                List<SsoUser> users = m_Provider.GetAllUsers();

                // Populate group members

                foreach (SsoGroup group in groups)
                {
                    // Here doAdd becomes true when the name is already known, and a true value
                    // means the entry is not added.
                    bool doAdd = false;

                    foreach (SsoMember knownMember in m_knownMembers)
                    {
                        if (knownMember.Name == group.Name)
                        {
                            // group has been selected, ignore
                            doAdd = true;
                            break;
                        }
                    }

                    if (!doAdd)
                    {
                        lbMember.Items.Add(new ListEntry(group), false);
                    }
                }

                // Populate user members

                foreach (SsoUser user in users)
                {
                    bool doAdd = false;

                    foreach (SsoMember knownMember in m_knownMembers)
                    {
                        if (knownMember.Name == user.Name)
                        {
                            // user has been selected, ignore
                            doAdd = true;
                            break;
                        }
                    }

                    if (!doAdd)
                    {
                        lbMember.Items.Add(new ListEntry(user), false);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null help object does nothing, and any exception from showing the topic is swallowed.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                if (m_ISsoProviderHelp != null)
                {
                    m_ISsoProviderHelp.ShowHelpTopic("DWCORE_LDAP_PROVIDER");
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
        /// When parameterChanged is true, FillData is skipped at first and the logon dialog opens
        /// directly. Otherwise the logon dialog opens only if FillData fails. If the logon is
        /// cancelled, the list stays as FillData left it.
        /// </summary>
        private void InitData(bool parameterChanged)
        {
            if (parameterChanged || !this.FillData())
            {
                frmLogon frmLog = new frmLogon(m_ISsoProviderHelp);
                frmLog.TemporaryAdminUser_Name = m_tempUserName;
                frmLog.TemporaryAdminUser_Password = m_tempPassword;
                DialogResult lDialogResult = frmLog.ShowDialog();
                if (lDialogResult == DialogResult.OK)
                {
                    // Saves the accepted credentials before initializing the provider with the
                    // current parameter. The second FillData result is ignored, so if it fails
                    // again the list may be partial or empty and no further prompt appears.
                    this.m_tempUserName = frmLog.TemporaryAdminUser_Name;
                    this.m_tempPassword = frmLog.TemporaryAdminUser_Password;

                    ((ISsoProviderBase)m_Provider).Init(m_Parameter, this.m_tempUserName, this.m_tempPassword, null);
                    FillData();
                }
            }
        }

        private void BTN_OK_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Callers read SelectedMembers and Parameter after seeing this OK result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch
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
            catch
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cancelling the settings dialog changes nothing. A new parameter forces the logon and
        /// reinitialization; an unchanged one only refills the list, prompting only if that fails.
        /// Any exception is swallowed, and the cursor is reset in finally.
        /// </summary>
        private void BTN_SETTING_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Setup Ldap settings
                frmSetting frm = new frmSetting(m_Parameter, m_ISsoProviderHelp);
                DialogResult result = frm.ShowDialog();

                if (result == DialogResult.OK)
                {
                    if (m_Parameter != frm.Parameter)
                    {
                        m_Parameter = frm.Parameter;

                        // Reinit provider (it also calls init data)
                        InitData(true);
                    }
                    else
                    {
                        InitData();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btn_help_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ShowHelp();
            }
            catch
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// KeyPreview lets the form see keys before the focused control. Only F1 with no modifier
        /// opens help, and marking the key handled stops further processing.
        /// </summary>
        private void frmProvider_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.F1) && (e.Modifiers == Keys.None))
            {
                e.Handled = true;

                ShowHelp();
            }
        }
    }
}
