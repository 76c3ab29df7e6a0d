/*
 * A user control that edits one plug-in's deployment settings through properties that read and
 * write its text boxes, check box and labels, plus plain properties that no control backs. The
 * save button copies the current field values into a new DeploymentDetails, hands it to Helper and
 * then shows a confirmation in the message label. PluginFeatureId and DefaultLogicalId are read
 * only at save time, so the caller must set them before the user saves.
 */
using System;
using System.Windows.Forms;
using Dorveren.Configuration.classes;

namespace Dorveren.Configuration.Usercontrols
{
    /// <summary>
    /// The deployment settings of one application plug-in (title, site, host, port, version, tenant,
    /// context, logical id, https), filled from the property bag or an earlier deployment entry. Save
    /// puts them in Helper's pending deployment list, which Helper.AddToDeploymentList writes to the
    /// site collection's deployment list.
    /// </summary>
    public partial class PluginConfiguration : UserControl
    {
        public PluginConfiguration()
        {
            // Creates the designer controls; every text-backed property below reads or writes
            // them, so none can be used before this runs.
            InitializeComponent();
        }

        /// <summary>
        /// Not shown on the form; it is copied into FeatureId on save, so Guid.Empty is sent if it
        /// is never set.
        /// </summary>
        public Guid PluginFeatureId { get; set; }
        public string SiteCollectionName { get; set; }
        /// <summary>
        /// Used only on save, in place of a null or empty logical id box.
        /// </summary>
        public string DefaultLogicalId { get; set; }

        public string PluginFeatureName
        {
            get { return lblPluginName.Text; }
            set { lblPluginName.Text = value; }
        }

        /// <summary>
        /// The control writes "Saved." here after a save, and callers may also write to it.
        /// </summary>
        public string OperationMessage
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public string Title
        {
            get { return txtTitle.Text; }
            set { txtTitle.Text = value; }
        }

        public string SiteUrl
        {
            get { return txtSiteUrl.Text; }
            set { txtSiteUrl.Text = value; }
        }

        public string HostName
        {
            get { return txtHostName.Text; }
            set { txtHostName.Text = value; }
        }

        /// <summary>
        /// Kept as raw text: nothing here checks that it is a number, so whatever the box holds is
        /// passed on.
        /// </summary>
        public string Port
        {
            get { return txtPort.Text; }
            set { txtPort.Text = value; }
        }

        public string ApplicationVersion
        {
            get { return txtVersion.Text; }
            set { txtVersion.Text = value; }
        }

        public string DefaultTenant
        {
            get { return txtTenant.Text; }
            set { txtTenant.Text = value; }
        }

        public string Context
        {
            get { return txtContext.Text; }
            set { txtContext.Text = value; }
        }

        public string LogicalId
        {
            get { return txtLogicalId.Text; }
            set { txtLogicalId.Text = value; }
        }

        /// <summary>
        /// Backed by the check box, so this is the only field that is not a string.
        /// </summary>
        public bool UseHttps
        {
            get { return chkUseHttps.Checked; }
            set { chkUseHttps.Checked = value; }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DeploymentDetails details = new DeploymentDetails();
            details.FeatureId = PluginFeatureId;
            details.Title = Title;
            details.SiteUrl = SiteUrl;
            details.HostName = HostName;
            details.Port = Port;
            details.ApplicationVersion = ApplicationVersion;
            details.DefaultTenant = DefaultTenant;
            details.Context = Context;
            // Example: with an empty box and DefaultLogicalId "A1", the saved id is "A1"; a box
            // holding "B2" saves "B2". A box holding only spaces is not empty, so its text is
            // kept.
            details.LogicalId = string.IsNullOrEmpty(LogicalId) ? DefaultLogicalId : LogicalId;
            details.UseHttps = UseHttps;
            Helper.AddToDorveren10DeploymentList(details);
            // Set only after the Helper call returns; if that call throws, the label keeps its old
            // text.
            OperationMessage = "Saved.";
        }
    }
}
