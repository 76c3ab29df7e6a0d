/*
 * Edits the SAP-specific user settings of an authentication through three text boxes: client,
 * language and custom properties. The constructor builds the controls and fills each box from the
 * settings, and each box's Leave handler writes its text back. Every read and write goes through
 * SAPUserSettings, which throws an ArgumentException when the settings are not ISapUserSettings.
 * The handlers catch that exception, and any ArgumentException thrown by the setters, and report
 * it through the application connection's message service instead of letting it escape.
 */
namespace EltaNor.Forms.EditDatabaseAlias
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using QuateTo.Controls;
    using Torvodex.Olap.ObjectModel;
    using EltaNor.Common;
    using EltaNor.Forms.Resources;
    using EltaNor.ObjectModel;

    internal class AuthenticationSAP : UserControl
    {
        private IApplicationConnection _appConnection;
        private IAuthenticationInfo _authenticationInfo;
        private IContainer components;
        private Label lblClient;
        private Label lblLanguage;
        private Label lblProperties;
        private TextBox tbClient;
        private TextBox tbLanguage;
        private TextBox tbProperties;

        public AuthenticationSAP(IApplicationConnection appConnection, IAuthenticationInfo authenticationInfo)
        {
            this._appConnection = appConnection;
            this._authenticationInfo = authenticationInfo;
            this.InitializeComponent();
            // InitializeComponent must run before these lines because it creates the text boxes.
            // An ArgumentException thrown here is not caught, unlike in the handlers, so it
            // reaches whoever creates the control.
            this.tbProperties.Text = this.SAPUserSettings.CustomProperties;
            this.tbClient.Text = this.SAPUserSettings.SAPClient;
            this.tbLanguage.Text = this.SAPUserSettings.SAPLanguage;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AuthenticationSAP));
            this.tbProperties = new TextBox();
            this.lblProperties = new Label();
            this.tbClient = new TextBox();
            this.lblClient = new Label();
            this.tbLanguage = new TextBox();
            this.lblLanguage = new Label();
            base.SuspendLayout();
            resources.ApplyResources(this.tbProperties, "tbProperties");
            this.tbProperties.Name = "tbProperties";
            this.tbProperties.Leave += new EventHandler(this.tbProperties_Leave);
            resources.ApplyResources(this.lblProperties, "lblProperties");
            this.lblProperties.Name = "lblProperties";
            resources.ApplyResources(this.tbClient, "tbClient");
            this.tbClient.Name = "tbClient";
            this.tbClient.Leave += new EventHandler(this.tbClient_Leave);
            resources.ApplyResources(this.lblClient, "lblClient");
            this.lblClient.Name = "lblClient";
            resources.ApplyResources(this.tbLanguage, "tbLanguage");
            this.tbLanguage.Name = "tbLanguage";
            this.tbLanguage.Leave += new EventHandler(this.tbLanguage_Leave);
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.tbProperties);
            base.Controls.Add(this.lblProperties);
            base.Controls.Add(this.tbClient);
            base.Controls.Add(this.lblClient);
            base.Controls.Add(this.tbLanguage);
            base.Controls.Add(this.lblLanguage);
            base.Name = "AuthenticationSAP";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void tbClient_Leave(object sender, EventArgs e)
        {
            try
            {
                // Because saving happens on Leave, an edit reaches the settings only when focus
                // moves off the box.
                this.SAPUserSettings.SAPClient = this.tbClient.Text;
            }
            catch (ArgumentException exception)
            {
                this._appConnection.Parent.Messages.Error(Strings.EDA_WrongUserSettings, exception);
            }
        }

        private void tbLanguage_Leave(object sender, EventArgs e)
        {
            try
            {
                this.SAPUserSettings.SAPLanguage = this.tbLanguage.Text;
            }
            catch (ArgumentException exception)
            {
                this._appConnection.Parent.Messages.Error(Strings.EDA_WrongUserSettings, exception);
            }
        }

        private void tbProperties_Leave(object sender, EventArgs e)
        {
            try
            {
                this.SAPUserSettings.CustomProperties = this.tbProperties.Text;
            }
            catch (ArgumentException exception)
            {
                this._appConnection.Parent.Messages.Error(Strings.EDA_WrongUserSettings, exception);
            }
        }

        private ISapUserSettings SAPUserSettings
        {
            get
            {
                // GetUserSettings is called again for the cast, so the check and the returned
                // object both depend on the two calls yielding the same settings.
                if (!(this._authenticationInfo.GetUserSettings() is ISapUserSettings))
                {
                    throw new ArgumentException(Strings.EDA_WrongUserSettings, "SapUserSettings");
                }
                return (this._authenticationInfo.GetUserSettings() as ISapUserSettings);
            }
        }
    }
}
