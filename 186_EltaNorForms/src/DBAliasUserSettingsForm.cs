using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.Controls;
using AlnoLix.Tree;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Forms
{
	/// <summary>Formulario para la configuración de alias de bases de datos del usuario. </summary>
	public class DBAliasUserSettingsForm : System.Windows.Forms.Form
	{
		#region public enum Mode

		/// <summary>Enum modo de funcionamiento </summary>
		public enum Mode { Definition = 1, Logon = 2, Error = 3, SingleLogon = 4 }

		#endregion
		#region public enum Result

		/// <summary>Enum con los posibles resultados del formulario. </summary>
		public enum Result { OK = 1, Cancel, Skip }

		#endregion

		private IApplicationConnection appConnection;
		private Mode mode;
		private Result result;

		// Se muestran solo los alias borrados al ejecutar en el cliente.
		// Para llegar a esta ventana siempre se ha validado la información de los alias mediante
		// CheckConnection (PreviewForm) o Initialize (ScheduledTasksForm); en casos en los que la información
		// es válida no debería llegarse a esta ventana, pero si se ha llegado las dos validaciones solo devuelven
		// los alias que han dado error para mostrar al usuario (solo los alias borrados).
		private List<IDatabaseAlias> aliases;//Alias que se les ha de mostrar las opciones de conexion.
		private Dictionary<string, string> loginErrors;//mensaje de error de cada login.

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonSkip;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label label;
		private AlnoLix.Controls.uscManageDatabaseAliases management;

		/// <summary>Constructor. </summary>
		/// <param name="connection">conexión aplicación</param>
		/// <param name="mode">modo de funcionamiento</param>
		public DBAliasUserSettingsForm(IApplicationConnection connection, Mode mode)
		{
			this.appConnection = connection;
			this.InitializeComponent();

			this.mode = mode;
			// Cancel is the default, so closing by the Cancel button or the window frame reports
			// Cancel.
			this.result = Result.Cancel;
			this.aliases = null;

			this.AcceptButton = null;
			// Skip is hidden when only one answer makes sense (Definition, SingleLogon). In Error
			// and Logon, Enter means Skip, not OK.
			switch (mode) {
				case Mode.Definition:
					this.buttonSkip.Visible = false;
					this.label.Text = Resources.Strings.DBAliasForm_Label_Definition;
					this.AcceptButton = this.buttonOK;
					break;
				case Mode.Error:
					this.label.Text = Resources.Strings.DBAliasForm_Label_Error;
					this.AcceptButton = this.buttonSkip;
					break;
				case Mode.Logon:
					this.label.Text = Resources.Strings.DBAliasForm_Label_Logon;
					this.AcceptButton = this.buttonSkip;
					break;
				case Mode.SingleLogon:
					this.buttonSkip.Visible = false;
					this.label.Text = Resources.Strings.DBAliasForm_Label_LogonSingle;
					this.AcceptButton = this.buttonOK;
					break;
				default: break;
			}
		}

		/// <summary>Obtiene el resultado de la operación. </summary>
		public Result UserResult
		{
			get { return this.result; }
		}

		/// <summary>Inicializa el contenido de la ventana. </summary>
		public void Initialize(List<IDatabaseAlias> _aliases, Dictionary<string, string> _loginErrors)
		{
			ManageDatabaseAliasesMode mode = ManageDatabaseAliasesMode.Connections_SetUp;
			this.aliases = _aliases;
			this.loginErrors = _loginErrors;
			// If counts differ, it returns before the control is set up and populated, leaving it
			// empty. A null list or dictionary skips this check.
			if (this.aliases != null && this.loginErrors != null &&
				this.aliases.Count != this.loginErrors.Count) {
				//Solo puede haber un error por cada login
				return;
			}

			switch (this.mode) {
				case Mode.Definition:
					mode = ManageDatabaseAliasesMode.Connections_SetUp;
					break;
				case Mode.Logon:
				case Mode.SingleLogon:
					mode = ManageDatabaseAliasesMode.Connections_Login;
					break;
				case Mode.Error:
					mode = ManageDatabaseAliasesMode.Connections_Login_Error;
					break;
			}

			// Size is captured first and restored after Populate, so the control ends with the
			// size it had before setup.
			Size size = this.management.Size;
			this.management.Reporting = appConnection.ReportCatalog as AlnoLix.Tree.Reporting;
			this.management.Mode = mode;
			this.management.AuthorizationObject = management.Reporting.Root().User();
			// Handlers are added on every call, so calling Initialize twice subscribes them twice.
			this.management.OnAliasValidate += new OnAliasValidateDelegate(this.OnValidateAlias);
			this.management.HelpClicked += new uscManageDatabaseAliases.OnButtonHelp(main_HelpClicked);
			this.management.Populate();

			this.management.Size = size;
		}

		void main_HelpClicked(object sender, EventArgs e)
		{
			this.appConnection.Parent.ApplicationHelp.Open(EltaNor.Common.HelpIDs.WorkingWithDatabaseAliases);

		}


		/// <summary>
		/// Aliases missing from the subsystem are hidden. With no alias list every alias is shown;
		/// otherwise only listed ones are. Error text is attached only in Error mode.
		/// </summary>
		private void OnValidateAlias(object sender, OnAliasValidateEventArgs args)
		{
			IDatabaseAlias currentAlias = appConnection.OlapSubSystem.DatabaseAliases[args.AliasName];
			if (currentAlias == null) {
				args.Visible = false;
				return;
			}//currentAlias == null

			if (this.aliases == null) {
				args.Visible = true;
				return;
			}

			//Se comprueba que el alias sea alguno
			//de los que ha dado error y únicamente se le muestra en ese caso.
			args.Visible = false;
			foreach (IDatabaseAlias alias in this.aliases) {
				// Names are matched ignoring case, but the error lookup uses the alias's
				// UniqueName as the dictionary key.
				if (String.Compare(args.AliasName, alias.UniqueName, true) == 0) {
					if (this.mode == Mode.Error && this.loginErrors != null &&
						this.loginErrors.ContainsKey(alias.UniqueName)) {
						args.ErrorDescription = this.loginErrors[alias.UniqueName];
					}
					args.Visible = true;
				}//String.Compare(args.AliasName, alias.UniqueName,true) == 0
			}//foreach
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Outside Definition mode this needs the alias list set by Initialize. Refresh reloads
			// each alias first. Typed credentials are then applied only where the user has not
			// chosen to remember them.
			if (this.mode != Mode.Definition) {
				List<DataSourceLoginData> loginData = this.management.GetLoginData();

				foreach (IDatabaseAlias currentAlias in this.aliases) {
					currentAlias.Refresh();
					foreach (DataSourceLoginData current in loginData)
						if (String.Compare(currentAlias.UniqueName, current.Alias, true) == 0) {
							if (!currentAlias.CurrentUserSettings.RememberUserName)
								currentAlias.CurrentUserSettings.UserName = current.UserName;
							if (!currentAlias.CurrentUserSettings.RememberPassword)
								currentAlias.CurrentUserSettings.Password = current.Password;
							break;
						}
				}//foreach
			}

			// Saved after credentials are applied, so the control's changes are written with them.
			this.management.Save();

			// In Definition mode every alias is reloaded, so later use sees the saved definitions.
			if (this.mode == Mode.Definition && this.appConnection.OlapSubSystem.DatabaseAliases != null) {
				foreach (IDatabaseAlias current in this.appConnection.OlapSubSystem.DatabaseAliases) {
					current.Refresh();
				}//foreach
			}

			this.result = Result.OK;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		private void buttonSkip_Click(object sender, EventArgs e)
		{
			// Skip and Cancel both give DialogResult.Cancel; only UserResult tells them apart.
			this.result = Result.Skip;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			this.appConnection.Parent.ApplicationHelp.Open(EltaNor.Common.HelpIDs.WorkingWithDatabaseAliases);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBAliasUserSettingsForm));
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonSkip = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.label = new System.Windows.Forms.Label();
			this.management = new AlnoLix.Controls.uscManageDatabaseAliases();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonSkip
			// 
			resources.ApplyResources(this.buttonSkip, "buttonSkip");
			this.buttonSkip.Name = "buttonSkip";
			this.buttonSkip.UseVisualStyleBackColor = true;
			this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// label
			// 
			resources.ApplyResources(this.label, "label");
			this.label.Name = "label";
			// 
			// management
			// 
			resources.ApplyResources(this.management, "management");
			this.management.BackColor = System.Drawing.SystemColors.Control;
			this.management.Name = "management";
			this.management.Reporting = null;
			// 
			// DBAliasUserSettingsForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.management);
			this.Controls.Add(this.label);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSkip);
			this.Controls.Add(this.buttonHelp);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DBAliasUserSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
