/*
 * Offers a choice between an LDAP user search and a group search through two radio buttons, each
 * of which enables its own filter text box. ValidateFilter and ExecuteSearch both read which box
 * is enabled to decide the mode. Until a radio button is clicked, neither box is enabled, so both
 * methods take the group path.
 */
namespace AlnoLix.LdapSsoProvider
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using ZalneZa.Repository.SsoProvider;

    internal class SearchControl : SsoSearchControl
    {
        /// <summary>
        /// Created once from the UI object in the constructor, and used by ExecuteSearch for the
        /// user and group lookups.
        /// </summary>
        private readonly LdapHelper _helper;

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbGroupFilter;
        private System.Windows.Forms.TextBox tbUserFilter;
        private System.Windows.Forms.RadioButton rbSearchForGroup;
        private System.Windows.Forms.RadioButton rbSearchForUser;
        private System.Windows.Forms.GroupBox gbSearchType;

        internal SearchControl(LdapSsoProviderUi ui, string domain)
        {
            this._helper = ui.CreateHelper();

            this.InitializeComponent();
            // Must run after InitializeComponent, because it reads the text boxes and radio
            // buttons that method creates.
            this.InitializeComponents();
        }

        public override void Localize()
        {
            this.rbSearchForUser.Text = Strings.SearchForUser;
            this.rbSearchForGroup.Text = Strings.SearchForGroup;
            this.gbSearchType.Text = Strings.SearchType;
        }

        public override bool ValidateFilter(System.Windows.Forms.ErrorProvider error)
        {
            // The enabled text box marks the chosen mode. When neither box is enabled, because no
            // radio button has been clicked yet, the group branch runs, and the empty group box
            // fails validation.
            if (this.tbUserFilter.Enabled)
            {
                if (string.IsNullOrWhiteSpace(this.tbUserFilter.Text))
                {
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(this.tbGroupFilter.Text))
                {
                    return false;
                }
            }

            return true;
        }

        public override IEnumerable<MemberNode> ExecuteSearch()
        {
            // Uses the same mode test as ValidateFilter: a disabled user box means a group search,
            // which also covers the initial state. Each result is wrapped in an LdapMemberNode.
            if (!this.tbUserFilter.Enabled)
            {
                return this._helper.SearchGroups(this.tbGroupFilter.Text).Select(ssoUser => new LdapMemberNode(ssoUser));
            }

            return this._helper.SearchUsers(this.tbUserFilter.Text).Select(ssoUser => new LdapMemberNode(ssoUser));
        }

        #region Generated code

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name = "disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbGroupFilter = new System.Windows.Forms.TextBox();
            this.tbUserFilter = new System.Windows.Forms.TextBox();
            this.rbSearchForGroup = new System.Windows.Forms.RadioButton();
            this.rbSearchForUser = new System.Windows.Forms.RadioButton();
            this.gbSearchType = new System.Windows.Forms.GroupBox();
            this.gbSearchType.SuspendLayout();
            this.SuspendLayout();

            // tbGroupFilter
            this.tbGroupFilter.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.tbGroupFilter.Location = new System.Drawing.Point(25, 101);
            this.tbGroupFilter.Name = "tbGroupFilter";
            this.tbGroupFilter.Size = new System.Drawing.Size(234, 20);
            this.tbGroupFilter.TabIndex = 3;

            // tbUserFilter
            this.tbUserFilter.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.tbUserFilter.Location = new System.Drawing.Point(25, 49);
            this.tbUserFilter.Name = "tbUserFilter";
            this.tbUserFilter.Size = new System.Drawing.Size(234, 20);
            this.tbUserFilter.TabIndex = 2;

            // rbSearchForGroup
            this.rbSearchForGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.rbSearchForGroup.Location = new System.Drawing.Point(6, 75);
            this.rbSearchForGroup.Name = "rbSearchForGroup";
            this.rbSearchForGroup.Size = new System.Drawing.Size(226, 24);
            this.rbSearchForGroup.TabIndex = 1;
            this.rbSearchForGroup.TabStop = true;
            this.rbSearchForGroup.Text = "Search for &Group:";
            this.rbSearchForGroup.UseVisualStyleBackColor = true;

            // rbSearchForUser
            this.rbSearchForUser.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.rbSearchForUser.Location = new System.Drawing.Point(6, 19);
            this.rbSearchForUser.Name = "rbSearchForUser";
            this.rbSearchForUser.Size = new System.Drawing.Size(243, 24);
            this.rbSearchForUser.TabIndex = 0;
            this.rbSearchForUser.TabStop = true;
            this.rbSearchForUser.Text = "Search for &User:";
            this.rbSearchForUser.UseVisualStyleBackColor = true;

            // gbSearchType
            this.gbSearchType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.gbSearchType.Controls.Add(this.tbGroupFilter);
            this.gbSearchType.Controls.Add(this.rbSearchForUser);
            this.gbSearchType.Controls.Add(this.tbUserFilter);
            this.gbSearchType.Controls.Add(this.rbSearchForGroup);
            this.gbSearchType.Location = new System.Drawing.Point(12, 12);
            this.gbSearchType.Name = "gbSearchType";
            this.gbSearchType.Size = new System.Drawing.Size(354, 134);
            this.gbSearchType.TabIndex = 7;
            this.gbSearchType.TabStop = false;
            this.gbSearchType.Text = "Search Type";

            // SearchControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbSearchType);
            this.MinimumSize = new System.Drawing.Size(378, 161);
            this.Name = "SearchControl";
            this.Size = new System.Drawing.Size(378, 161);
            this.gbSearchType.ResumeLayout(false);
            this.gbSearchType.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private void InitializeComponents()
        {
            this.SuspendLayout();
            // Both filters start disabled, so nothing can be typed until a radio button picks a
            // mode.
            this.tbGroupFilter.Enabled = false;
            this.tbUserFilter.Enabled = false;
            this.rbSearchForGroup.Click += this.GroupSearchClick;
            this.rbSearchForUser.Click += this.UserSearchClick;
            this.ResumeLayout();
        }

        /// <summary>
        /// Enables only the box tied to the clicked radio button, so exactly one box is enabled
        /// afterwards.
        /// </summary>
        private void UserSearchClick(object sender, EventArgs e)
        {
            this.tbGroupFilter.Enabled = false;
            this.tbUserFilter.Enabled = true;
        }

        private void GroupSearchClick(object sender, EventArgs e)
        {
            this.tbGroupFilter.Enabled = true;
            this.tbUserFilter.Enabled = false;
        }
    }
}
