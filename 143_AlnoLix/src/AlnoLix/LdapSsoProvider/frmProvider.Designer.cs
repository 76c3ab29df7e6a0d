using System.Windows.Forms;

namespace AlnoLix.LdapSsoProvider
{
    public partial class frmProvider
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProvider));
            this.lblSelect = new System.Windows.Forms.Label();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.BTN_CANCEL = new System.Windows.Forms.Button();
            this.lbMember = new System.Windows.Forms.CheckedListBox();
            this.BTN_SETTING = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btn_help = new System.Windows.Forms.Button();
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
            // frmProvider
            //
            this.AcceptButton = this.BTN_OK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.BTN_CANCEL;
            this.Controls.Add(this.btn_help);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.BTN_SETTING);
            this.Controls.Add(this.lbMember);
            this.Controls.Add(this.BTN_OK);
            this.Controls.Add(this.BTN_CANCEL);
            this.Controls.Add(this.lblSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProvider";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmProvider_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
