/*
 * Dialog that hosts a COSLoginControl for signing in to a repository, optionally showing the
 * message of an earlier exception above it. Both constructors build the designer controls first,
 * create the login control, then call InitializeCosLogin to place it and size the form. OK
 * validates through the control and saves its credentials before closing.
 */
using System;
using System.Windows.Forms;
using QuateTo.Tools.Authentication;

namespace QuateTo.Controls
{
    public class CosLoginBox : Form
    {
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Panel pnlAuthentication;
        private COSLoginControl loginControl;
        private System.ComponentModel.IContainer components;
        private RichTextBox rtbErrorMessage;
        private Exception exception;

        /// <summary>
        /// The login control is created after InitializeComponent because InitializeCosLogin needs
        /// the panel and error box that it builds.
        /// </summary>
        public CosLoginBox(string appName, string repositoryName, COSLoginControlProviders providers, Exception ex = null)
        {
            InitializeComponent();
            exception = ex;
            loginControl = new COSLoginControl(appName, repositoryName, providers);
            InitializeCosLogin();
        }

        public CosLoginBox(AuthenticationCredentials credentials, COSLoginControlProviders providers, Exception ex = null)
        {
            InitializeComponent();
            exception = ex;
            loginControl = new COSLoginControl();
            loginControl.InitializeProviders(credentials, providers);
            InitializeCosLogin();
        }

        /// <summary>
        /// Fits the panel height to the login control and locks the form to its final size.
        /// </summary>
        private void InitializeCosLogin()
        {
            loginControl.Width = pnlAuthentication.Width;
            loginControl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            loginControl.TabIndex = 1;
            pnlAuthentication.Height = loginControl.Height;
            pnlAuthentication.Controls.Add(loginControl);

            // The repository name from the control's credentials is appended to the title from the
            // resources.
            Text = Text + @" [" + loginControl.CurrentCredentials.RepositoryName + @"]";

            if (exception == null)
            {
                rtbErrorMessage.Visible = false;
                // The form shrinks by the hidden box's height so no blank strip is left.
                Height -= rtbErrorMessage.Height;
            }
            else
            {
                rtbErrorMessage.Text = exception.Message;
            }

            // Equal minimum and maximum sizes stop any resizing, and are set only after the height
            // adjustment.
            MinimumSize = Size;
            MaximumSize = Size;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CosLoginBox));
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlAuthentication = new System.Windows.Forms.Panel();
            this.rtbErrorMessage = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // bCancel
            // 
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            // 
            // bOK
            // 
            resources.ApplyResources(this.bOK, "bOK");
            this.bOK.Name = "bOK";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // pnlAuthentication
            // 
            resources.ApplyResources(this.pnlAuthentication, "pnlAuthentication");
            this.pnlAuthentication.Name = "pnlAuthentication";
            // 
            // rtbErrorMessage
            // 
            resources.ApplyResources(this.rtbErrorMessage, "rtbErrorMessage");
            this.rtbErrorMessage.Name = "rtbErrorMessage";
            this.rtbErrorMessage.ReadOnly = true;
            // 
            // CosLoginBox
            // 
            this.AcceptButton = this.bOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.rtbErrorMessage);
            this.Controls.Add(this.pnlAuthentication);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CosLoginBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// bOK has no DialogResult in the designer, so the form stays open when validation fails.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (loginControl.ValidateAuthInfo() == true)
            {
                var credentials = loginControl.CurrentCredentials;

                if (credentials != null)
                    credentials.Save();

                // Setting DialogResult closes the modal form only after the credentials have been
                // saved.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns the current credentials
        /// </summary>
        public AuthenticationCredentials GetCurrentCredentials()
        {
            return loginControl.CurrentCredentials;
        }
    }
}
