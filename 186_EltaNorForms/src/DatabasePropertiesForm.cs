/*
 * Shows a dialog with two tabs, each holding an UnusedListsControl bound to the application's OLAP
 * subsystem. The constructor creates and wires both controls. Their Initialize calls wait until
 * OnShown, so the window is already up when that work starts. Errors from that work go onto the
 * application's message stack and are shown together once initialization ends. Enter and Escape
 * both close the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace EltaNor.Forms
{
	/// <summary>Summary description for DatabasePropertiesForm.</summary>
	public class DatabasePropertiesForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tbpLists;
		private System.Windows.Forms.TabPage tbpCalculations;
		private System.Windows.Forms.Button btnClose;

		private EltaNor.Common.IApplicationConnection _appConnection;

		private EltaNor.Controls.UnusedListsControl _unavailableLists;
		private EltaNor.Controls.UnusedListsControl _unavailableCalculations;

		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabasePropertiesForm));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tbpLists = new System.Windows.Forms.TabPage();
			this.tbpCalculations = new System.Windows.Forms.TabPage();
			this.btnClose = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tbpLists);
			this.tabControl1.Controls.Add(this.tbpCalculations);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tbpLists
			// 
			resources.ApplyResources(this.tbpLists, "tbpLists");
			this.tbpLists.Name = "tbpLists";
			this.tbpLists.UseVisualStyleBackColor = true;
			// 
			// tbpCalculations
			// 
			resources.ApplyResources(this.tbpCalculations, "tbpCalculations");
			this.tbpCalculations.Name = "tbpCalculations";
			this.tbpCalculations.UseVisualStyleBackColor = true;
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// DatabasePropertiesForm
			// 
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tabControl1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatabasePropertiesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	
		public DatabasePropertiesForm(EltaNor.Common.IApplicationConnection appConnection)
		{
			this.InitializeComponent();

			_appConnection = appConnection;

			_unavailableLists = new EltaNor.Controls.UnusedListsControl();
			_unavailableLists.Dock = System.Windows.Forms.DockStyle.Fill;

			this.tbpLists.Controls.Add(_unavailableLists);

			_unavailableCalculations = new EltaNor.Controls.UnusedListsControl();
			_unavailableCalculations.Dock = System.Windows.Forms.DockStyle.Fill;

			this.tbpCalculations.Controls.Add(_unavailableCalculations);

			// The lists control gets Lists as well as the database aliases. The calculations
			// control gets only the application context and the aliases.
			_unavailableLists.ApplicationContext = _appConnection.Parent;
			_unavailableLists.Lists = _appConnection.OlapSubSystem.Lists;
			_unavailableLists.DatabaseAliases = _appConnection.OlapSubSystem.DatabaseAliases;

			_unavailableCalculations.ApplicationContext = _appConnection.Parent;
			_unavailableCalculations.DatabaseAliases = _appConnection.OlapSubSystem.DatabaseAliases;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Paints the dialog first, because the Initialize calls below block the UI thread.
			this.Refresh();

			Cursor oldCursor = Cursor.Current;

			_appConnection.Parent.Messages.ShowMessages = false;

			// If the lists control throws, the calculations control is never initialized. The
			// exception is added to the stack instead of propagating, and the cursor is restored
			// either way.
			try {
				Cursor.Current = Cursors.WaitCursor;
				_unavailableLists.Initialize();
				_unavailableCalculations.Initialize();
			}
			catch(Exception ex) {
				_appConnection.Parent.Messages.Stack.Add(ex);
			}
			finally {
				Cursor.Current = oldCursor;
			}

			_appConnection.Parent.Messages.ShowMessages = true;
			// The count also includes entries that were on the shared stack before this call, not
			// only errors added here.
			if(_appConnection.Parent.Messages.Stack.Count > 0) {
				_appConnection.Parent.Messages.ShowStack();
			}
		}

		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{

		}
	}
}
