/*
 * Provides a user control for editing an alias's server and database names. The constructor loads
 * both names from the alias while _dirty is -1, so the TextChanged handlers ignore those
 * assignments. After that, any edit marks the control dirty. A server change clears the database
 * list, and the list is refilled from the alias's catalog names the next time the combo gets
 * focus. UpdateData checks both fields and stores them in the alias only if both pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QuateTo.Controls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace EltaNor.Forms.EditDatabaseAlias
{
	internal partial class DatabaseODBO :
		UserControl, IDatabaseSubControl
	{
		// 1. edit existing alias
		// 2. add new alias
		// after init dirty is -1
		// in edit mode dirty is 0
		// in new alias mode dirty is 1
		private int _dirty = -1;
		/// <summary>
		/// Starts true so the first reload writes the server name to the alias. It is cleared after
		/// that write and set again on each server edit.
		/// </summary>
		private bool _serverNameChanged = true;

		#region Props

		public string ServerName
		{
			get { return tbServerName.Text; }
		}

		/// <summary>
		/// Edit mode starts at 0 and so reads as clean until the user types; new-alias mode starts
		/// at 1 and reads as dirty at once.
		/// </summary>
		public bool IsDirty
		{
			get { return _dirty > 0; }
		}

		#endregion

		#region Construction

		public DatabaseODBO(
			IApplicationConnection appConnection,
			IDatabaseAlias alias,
			bool editAlias,
			IDatabaseSubControlCallback callback)
		{
			_appConnection = appConnection;
			_databaseAlias = alias;
			_editAlias = editAlias;
			_callback = callback;

			InitializeComponent();
			InitializeErrorProviders();

			// With no server name, the database combo stays disabled until tbServer_TextChanged
			// enables it.
			var s = _databaseAlias.ServerName;
			if (String.IsNullOrEmpty(s))
			{
				cbDatabaseName.Enabled = false;
			}
			else
			{
				tbServerName.Text = s;

				var db = _databaseAlias.DatabaseName;
				if (!String.IsNullOrEmpty(db))
				{
					cbDatabaseName.Text = db;
				}
			}

			_dirty = _editAlias ? 0 : 1;
		}

		private void InitializeErrorProviders()
		{
			_epServerName = new ErrorProvider(this);
			_epServerName.SetIconAlignment(this.tbServerName, ErrorIconAlignment.MiddleRight);
			_epServerName.SetIconPadding(this.tbServerName, 2);
			_epServerName.BlinkRate = 500;
			_epServerName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;

			_epDatabaseName = new ErrorProvider(this);
			_epDatabaseName.SetIconAlignment(this.cbDatabaseName, ErrorIconAlignment.MiddleRight);
			_epDatabaseName.SetIconPadding(this.cbDatabaseName, 2);
			_epDatabaseName.BlinkRate = 500;
			_epDatabaseName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
		}

		#endregion

		#region Implementation

		private void ReloadDatabaseNames()
		{
			var serverName = tbServerName.Text;
			if (String.IsNullOrEmpty(serverName))
			{
				cbDatabaseName.Items.Clear();
				return;
			}

			// store server name into database alias
			if (_dirty > 0 && _serverNameChanged)
			{
				// For example, "." is stored as "localhost".
				if (serverName.Equals("."))
				{
					serverName = "localhost";
				}
				_databaseAlias.ServerName = serverName;
				
				_serverNameChanged = false;
			}

			if (cbDatabaseName.Items.Count > 0)
			{
				cbDatabaseName.Items.Clear();
			}

			bool success = false;
			// Cleared before the attempt so that any errors recorded refer to this enumeration.
			_appConnection.Parent.Messages.Stack.Clear();
			try
			{
				// ServerName has already been written to the alias above before CatalogNames is
				// read here.
				UIHelper.WithWaitCursor(() => { cbDatabaseName.Items.AddRange(_databaseAlias.CatalogNames.ToArray()); });

				success = cbDatabaseName.Items.Count > 0;
			}
			catch (Exception ex)
			{
				_appConnection.Parent.Messages.Stack.Add(ex);
			}

			// An error is shown only when no names came back, something is on the stack, and the
			// alias is not DB2. An empty result with nothing on the stack shows no message.
			if (!success
				&& _appConnection.Parent.MessageStack.Count > 0
				&& _databaseAlias.Type != DatabaseAliasType.DB2)
			{
				_appConnection.Parent.Messages.Error(Resources.Strings.Msg_DatabaseEnumerationFailed);
			}

			// The first catalog is chosen only when the box is empty, so a name already typed or
			// loaded is kept.
			if (success && String.IsNullOrEmpty(cbDatabaseName.Text))
			{
				cbDatabaseName.SelectedIndex = 0;
			}
		}

		public bool UpdateData()
		{
			_epServerName.Clear();
			_epDatabaseName.Clear();
			var success = true;

			var serverName = tbServerName.Text;
			if (String.IsNullOrEmpty(serverName))
			{
				success = false;
				_epServerName.SetError(tbServerName, Resources.Strings.Msg_EmptyServerName);
			}

			var databaseName = cbDatabaseName.Text;
			// Essbase and DB2 aliases may leave the database name empty. Both checks run before
			// returning, so both error icons can show at once.
			if (String.IsNullOrEmpty(databaseName)
				&& _databaseAlias.Type != DatabaseAliasType.Essbase
				&& _databaseAlias.Type != DatabaseAliasType.DB2)
			{
				success = false;
				_epDatabaseName.SetError(cbDatabaseName, Resources.Strings.Msg_EmptyDatabaseName);
			}

			if (!success)
			{
				return false;
			}

			// The alias is written only after both checks pass.
			if (serverName.Equals("."))
			{
				serverName = "localhost";
			}
			_databaseAlias.ServerName = serverName;
			_databaseAlias.DatabaseName = databaseName;

			return true;
		}

		#endregion
		private void tbServer_TextChanged(object sender, EventArgs e)
		{
			// This skips the constructor's own Text assignment.
			if (_dirty < 0)
			{
				return;
			}

			// Marks the control dirty and flags the server name to be written again on the next
			// reload.
			_dirty = 1;
			_serverNameChanged = true;
			_epServerName.Clear();

			if (cbDatabaseName.Items.Count > 0)
			{
				cbDatabaseName.Items.Clear();
			}
			// Clearing the items above makes cbDatabaseName_Enter enumerate again for the new
			// server.
			cbDatabaseName.Enabled = !tbServerName.Text.Equals(string.Empty);
		}

		private void cbDatabaseName_Enter(object sender, EventArgs e)
		{
			// An empty or failed enumeration is retried each time the combo gets focus.
			if (cbDatabaseName.Items.Count == 0)
			{
				ReloadDatabaseNames();
			}
		}

		private void cbDatabaseName_TextChanged(object sender, EventArgs e)
		{
			if (_dirty < 0)
			{
				return;
			}

			_dirty = 1;
			_epDatabaseName.Clear();

			// The callback is optional and is told about every text change made after
			// construction.
			if (_callback != null)
			{
				_callback.OnDatabaseChanged(this.cbDatabaseName.Text);
			}
		}
	}
}
