/*
 * Modal busy dialog that makes sure a named database interface exists on the server behind
 * context.COS, and activates it on a BackgroundWorker if it does not. ShowDialog starts the worker
 * before showing the form, and the worker's completion closes the form. ShowDialog therefore
 * returns only after the work has ended, giving OK if the interface exists afterwards and No
 * otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using AlnoLix.Tree;
using QuateTo.Controls;
using EltaNor.Convertor.Resources;

namespace EltaNor.Convertor
{
	public class EnableDBInterface : Form
	{
        private System.ComponentModel.IContainer components;
        private BusyBar2 busyBar2;
        private string interfaceToEnable;
        private ConversionContext context;
        /// <summary>
        /// Written on the worker thread and read by ShowDialog once the dialog has closed. It stays
        /// false if the worker throws before its last lines.
        /// </summary>
        private bool dbInterfaceEnabled = false;
        private bool enablingDBInterfaceCompleted = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.busyBar2 = new QuateTo.Controls.BusyBar2();
            this.SuspendLayout();
            // 
            // busyBar2
            // 
            this.busyBar2.Location = new System.Drawing.Point(12, 12);
            this.busyBar2.Name = "busyBar2";
            this.busyBar2.Show3DBackground = true;
            this.busyBar2.Size = new System.Drawing.Size(246, 32);
            this.busyBar2.TabIndex = 1;
            // 
            // EnableDBInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 56);
            this.ControlBox = false;
            this.Controls.Add(this.busyBar2);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(278, 90);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(278, 90);
            this.Name = "EnableDBInterface";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enabling database interfaces";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnableDBInterface_KeyDown);
            this.ResumeLayout(false);

        }

        public EnableDBInterface(ConversionContext context, string interfaceToEnable)
        {
            InitializeComponent();

            this.context = context;
            this.interfaceToEnable = interfaceToEnable;

            Text = Strings.EnableDBInterfaceForm_Caption;
            busyBar2.BusyBar.AutoProgressSpeed = 254;
            busyBar2.BusyBar.ProgressType = BusyBarExt.BusyBarExtTypeConstants.CC99;
            busyBar2.BusyBar.ProgressStyle = BusyBarExt.BusyBarExtStyleConstants.Explorer;
            busyBar2.BusyBar.ShowBorder = false;
            busyBar2.Show3DBackground = true;
        }

        /// <summary>
        /// This hides Form.ShowDialog, so a call made through a Form-typed reference skips the
        /// worker entirely.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            busyBar2.BusyBar.Start();
            EnableDBInterfaceOnBackground();
            // Blocks until EnableDBInterfaceBGCompleted calls Close.
            base.ShowDialog(owner);
            if (dbInterfaceEnabled)
                return DialogResult.OK;
            else
                return DialogResult.No;
        }

        private void EnableDBInterfaceOnBackground()
        {
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerSupportsCancellation = false;
            bg.DoWork += new DoWorkEventHandler(EnableDBInterfaceBG);
            bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(EnableDBInterfaceBGCompleted);
            enablingDBInterfaceCompleted = false;
            bg.RunWorkerAsync();
        }

        private void EnableDBInterfaceBG(object sender, DoWorkEventArgs e)
        {
            // The login runs outside the try. If it throws, DoWork ends early, RunWorkerCompleted
            // still closes the form, and the result is No.
            Root chansoapImp = new Root();
            AlnoLix.Tools.Configuration.IRepositoryRegistration repositoryRegistry =
                context.COS.Parent.Service<AlnoLix.Tools.Configuration.IRepositoryRegistration>();
            chansoapImp.Login(repositoryRegistry, context.LoginInfo.UserName, context.LoginInfo.Password);
            AlnoLix.ServerAPI.Database.IDWCoreAdministration administrationRepository
                = chansoapImp;
            try
            {
                // Activation is attempted only when the interface is missing, and its exceptions
                // are ignored. The check on the next line outside the try decides the result from
                // the server's actual state.
                if (!administrationRepository.ExistDatabaseInterface(interfaceToEnable))
                {
                    administrationRepository.DatabaseInterfaceAction(interfaceToEnable, AlnoLix.ServerAPI.Database.DatabaseInterfaceActionStyle.Activate);
                }
            }
            catch {}
            dbInterfaceEnabled = administrationRepository.ExistDatabaseInterface(interfaceToEnable);
            enablingDBInterfaceCompleted = true;
        }

        private void EnableDBInterfaceBGCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks every key press on the form as handled. Together with ControlBox = false, this
        /// leaves the worker's completion as the way the dialog closes.
        /// </summary>
        private void EnableDBInterface_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

	}
}
