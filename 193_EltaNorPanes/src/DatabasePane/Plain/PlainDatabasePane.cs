/*
 * Shows the database tree for the application context and adds, edits and deletes database
 * aliases, either through the edit dialog or from settings passed in as parameters. The
 * constructor builds the document and view and subscribes to LoggedIn, which registers alias
 * logging for each connection that logs in; Dispose removes that subscription once. The alias
 * methods share one sequence: require a document with a live connection, check a permission bit on
 * the alias collection or the alias, then change the model and the tree below RootNode[0], whose
 * provider is the CommonObjectStore. When the supplied settings are incomplete, cannot be applied
 * or fail a connection test, the methods open the edit form if bShowUI is true and return false
 * otherwise.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.Controls;

using IList = Torvodex.Olap.ObjectModel.IList;
using EltaNor.Panes.DatabasePane.Nodes;
using EltaNor.Panes.Events;
using EltaNor.ObjectModel;
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using QuateTo.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.Forms;
using EltaNor.Forms.EditDatabaseAlias;

using EltaNor.Panes.Resources;

#endregion

namespace EltaNor.Panes.DatabasePane.Plain
{
	/// <summary>
	/// DatabasePane.
	/// </summary>
	public class PlainDatabasePane : BaseDatabasePane
	{
		#region Private members

		PlainDatabasePaneDocument _document;
		PlainDatabasePaneView _view;
		/// <summary>
		/// Set on the first Dispose call, so the handler removal and base.Dispose run at most once.
		/// </summary>
		bool _disposed;
		/// <summary>
		/// Exposed only through StartedWithAlea; nothing else in this class reads it.
		/// </summary>
		bool _startedWithAlea;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the pane's view.
		/// </summary>
		public override PaneView PaneView
		{
			get { return _view; }
		}

		/// <summary>
		/// Gets the pane's selected element.
		/// </summary>
		public override object Selection
		{
			get 
			{
				// Returns the model object of the active node, or null when no node is active.
				ITreeNodeCollection selection = _document.GetSelection();
				if (selection.ActiveNode == null)
					return null;
				return selection.ActiveNode.UserData;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new instance of DatabasePane
		/// </summary>
		/// <param name="context"></param>
		public PlainDatabasePane(IApplicationContext context) : base(context)
		{
			_document = new PlainDatabasePaneDocument(this);
			_view = new PlainDatabasePaneView(this, _document);
			Controls.Add(_view);
			// Logging is registered per connection as users log in, not once here; Dispose removes
			// this handler.
			this.ApplicationContext.LoggedIn += new EventHandler<LoggedInOutEventArgs>(ApplicationContext_LoggedIn);
		}

		/// <summary>
		/// Returns the pane's ApplicationConnection
		/// </summary>
		/// <returns></returns>
		protected override IApplicationConnection GetApplicationConnection()
		{
			return this._document.ApplicationConnection;
		}

		void ApplicationContext_LoggedIn(object sender, LoggedInOutEventArgs e)
		{
			this.RegisterDatabaseAliasesEventsForLogging(e.Connection);
		}

		#endregion

		#region Protected methods
		/// <summary>
		/// Releases the resources used by the pane.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				this._disposed = true;

				// Removing through a new delegate instance works because delegates compare equal
				// when they have the same target and method.
				this.ApplicationContext.LoggedIn -= new EventHandler<LoggedInOutEventArgs>(ApplicationContext_LoggedIn);

				base.Dispose(disposing);
			}
		}

		#endregion

		#region xxAlias methods
		/// <summary>
		/// Adds a new database alias using the edit form.
		/// </summary>
		/// <returns></returns>
		public bool AddNewAlias()
		{
			// Shows the connection error only when an application context exists; it returns false
			// either way.
			if (this._document == null || this._document.ApplicationConnection == null || this._document.ApplicationConnection.Connection == null)
			{
				if (this._document.ApplicationContext != null)
					this._document.ApplicationContext.Messages.Error(Strings.Error_COSNeeded);
				return false;
			}

			// Check permissions
			if ((this._document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
			{
				// Without Insert permission on the alias collection, it returns false with no
				// message.
				return false;
			}

			// The first root node's provider must be the CommonObjectStore; the cast throws
			// otherwise.
			CommonObjectStore store = (CommonObjectStore) this._document.RootNode[0].Provider;
			try
			{
				EditDatabaseAliasForm editForm = new EditDatabaseAliasForm(this._document.ApplicationConnection);
				if (editForm.ShowDialog(this._document.ApplicationContext.MainWindow) != DialogResult.OK)
				{
                    // A cancelled dialog refreshes the alias collection and the project before
                    // returning false; the catch block does the same before rethrowing.
                    this._document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Refresh();
					this._document.ApplicationConnection.Project.Refresh();
					return false;
				}

				IDatabaseAlias dbAlias = editForm.DatabaseAlias;
				DatabaseAlias alias = new DatabaseAlias(this._document, dbAlias);
				store.AddNewAlias(alias);
                // Registers the new alias with the store and also adds it under the first root
                // node, so the tree shows it without a full refresh.
                this._document.RootNode[0].AddChild(alias);
                return true;
			}
			catch (Exception exc)
			{
                this._document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Refresh();
                this._document.ApplicationConnection.Project.Refresh();
				throw exc;
			}
		}

        /// <summary>
        /// Adds an alias from explicit settings; -1 for the provider or driver, or an empty address
        /// or database, means the settings are incomplete. With bShowUI false, any failed step
        /// returns false without opening a dialog.
        /// </summary>
        public bool AddNewAlias(string sAlias, string sDescription, int ptProvider, int dtDriver, string sAddress, string sDatabase, int authentication, string sLogin, bool bSaveLogin, string sPassword, bool bSavePassword, int iConnectionTimeout, int unStyle, bool bDisplayPlaceholder, int rLocation, int iLocaleIdentifier, int iCommandTimeout, string sMeasure, int asVersion, bool bKeepConnection, bool bShowUI)
		{
            if (this._document == null || this._document.ApplicationConnection == null || this._document.ApplicationConnection.Connection == null)
            {
                if (this._document.ApplicationContext != null)
                {
                    if (bShowUI)
                        this._document.ApplicationContext.Messages.Error(Strings.Error_COSNeeded);
                }
                return false;
            }

			// Check permissions
			if ((this._document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
			{
                return false;
			}

			CommonObjectStore store = (CommonObjectStore) this._document.RootNode[0].Provider;
			try
			{
				bool bInvokeEditAlias = false;
				IDatabaseAlias dbAlias = null;

				// For example, ptProvider = -1 skips alias creation and goes straight to the edit
				// path.
				if (ptProvider == -1 || dtDriver == -1 || string.IsNullOrEmpty(sAddress) || string.IsNullOrEmpty(sDatabase))
				{
					// Invalid alias settings, force edit
					bInvokeEditAlias = true;
				}
				else if (!string.IsNullOrEmpty(sAlias) && CreateNewDBAlias(sAlias, sAddress, sDatabase, ptProvider, dtDriver, out dbAlias))
				{
					// Valid server information, create alias
					object[] property = new object[]
							{
								sDescription,
								sLogin,
								bSaveLogin,
								sPassword,
								bSavePassword,
								authentication,
								iConnectionTimeout,
								unStyle,
								bDisplayPlaceholder,
								rLocation,
								iLocaleIdentifier,
								iCommandTimeout,
								sMeasure,
								asVersion,
								bKeepConnection
							};
					// The property array is positional and uses the same order as in EditAlias.
					// TestConnection runs only if the settings were applied, and Update only when
					// both succeed.
					bInvokeEditAlias = !dbAlias.ModifyCurrentUserSettings(ref property, false, 0) || !dbAlias.TestConnection();
					if (!bInvokeEditAlias)
					{
						dbAlias.Update();
					}
				}
				else
				{
					// Invalid server information, force edit database alias
					bInvokeEditAlias = true;
				}

                // Without UI, any case that needs the form returns false and nothing is registered
                // in the store.
                if (!bShowUI)
                {
                    if (bInvokeEditAlias)
                        return false;
                }

                if (bInvokeEditAlias)
                {
                    if (bShowUI)
                    {
                        this._document.ApplicationContext.Messages.Warning(Strings.Warning_WrongAliasSettings);
                        // The form may replace dbAlias through the ref parameter; cancelling
                        // returns false.
                        if (!InvokeAddEditAliasForm(ref dbAlias, false))
                            return false;
                    }
                }

                // Unlike the dialog overload, this path refreshes the whole store instead of
                // adding one tree node.
                DatabaseAlias alias = new DatabaseAlias(this._document, dbAlias);
                store.AddNewAlias(alias);
                store.Refresh();

                return true;
			}
			catch (Exception exc)
			{
				 // Only the project is refreshed before the exception is rethrown.
				 this._document.ApplicationConnection.Project.Refresh();
				throw exc;
			}
		}
		
		/// <summary>
		/// Deletes the database alias
		/// </summary>
		/// <param name="aliasName"></param>
		/// <returns></returns>
		public bool DeleteAlias(string aliasName)
		{
			// Searches every node returned by GetChilds(true) for an IDatabaseAlias whose
			// UniqueName matches; only the first match is handled.
			INodeCollection children = this._document.RootNode.GetChilds(true);
			foreach (ITreeNode node in children)
			{
				if (node.UserData is IDatabaseAlias)
				{
					IDatabaseAlias dbAlias = node.UserData as IDatabaseAlias;
					if (dbAlias.UniqueName == aliasName)
					{
						PaneCancelEventArgs args = new PaneCancelEventArgs(dbAlias);
						// Listeners can veto the deletion through args.Cancel before the user is
						// asked to confirm.
						this._document.ParentPane.OnNodeDeleting(this, args);
						if (args.Cancel)
							return false;
						if (this._document.ApplicationContext.Messages.Question(Strings.MB_Message_DBAliasDeleting, dbAlias.UniqueName) == QuestionResult.No)
						{
							return false;
						}
						// A connected alias must log out first; if the logout fails, the user is
						// told and nothing is deleted.
						if (dbAlias.Connected)
						{
							if (!dbAlias.Logout())
							{
								this._document.ApplicationContext.Messages.Information(Strings.MB_Message_CannotLogoff);
								return false;
							}
						}
						// Remove list node, without ask user to confirm it
						this._document.SelectNode(node.Parent.ID);
                        // The parent is selected first, so the selection moves off the node before
                        // that node is removed.
                        this._document.RemoveNode(aliasName, true);
						// Delete database alias from repository
						Guid id = dbAlias.ID;
                        dbAlias.Delete();
						// The ID is read before Delete so that the deleted event can still report
						// it.
						this._document.ParentPane.OnNodeDeleted(this, new PaneNodeDeletedEventArgs(PaneObjectType.DatabaseAlias, id, null));
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Removes the Alias node and the IDatabaseAlias from database
		/// </summary>
		/// <param name="dbAlias"></param>
		/// <returns></returns>
		public bool RemoveAlias(IDatabaseAlias dbAlias, bool bShowUI)
		{
			// Deletes without a prompt or vetoing events, unlike DeleteAlias. A null alias, a
			// missing connection or a lack of Delete permission all return false.
			if (dbAlias == null)
				return false;

			if (this._document == null || this._document.ApplicationConnection == null || this._document.ApplicationConnection.Connection == null)
			{
				if (this._document.ApplicationContext != null)
				{
					if (bShowUI)
						this._document.ApplicationContext.Messages.Error(Strings.Error_COSNeeded);
				}
				return false;
			}

			// Check permissions
			if ((dbAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete)
			{
				return false;
			}
			//Remove from the list
			ITreeNode listsNode = this._document.RootNode[0];
			listsNode.RemoveChild(dbAlias.UniqueName, true);
			// The model alias is deleted, and the report catalog updated, only if the node is
			// really gone from the first root node.
			if (listsNode.GetChild(dbAlias.UniqueName) == null)
			{
                dbAlias.Delete();
                this._document.ApplicationConnection.ReportCatalog.Update();
                return true;
			}
            return false;
		}

		/// <summary>
		/// Edits the database alias, invoking the edit window when the settings are missing or invalid
		/// </summary>
		/// <param name="dbAlias"></param>
		/// <param name="sDescription"></param>
		/// <param name="iProvider"></param>
		/// <param name="iDriver"></param>
		/// <param name="sAddress"></param>
		/// <param name="sDatabase"></param>
		/// <param name="iConnectionTimeout"></param>
		/// <returns></returns>
		public bool EditAlias(IDatabaseAlias dbAlias, 
			string sDescription, 
			int iProvider, 
			int iDriver, 
			string sAddress, 
			string sDatabase,
			int iAuthentication,
			string sLogin,
			int iRememberLogin,
			string sPassword,
			int iRememberPassword,
			int iConnectionTimeout,
			int iStyle,
			int iDisplayPlaceHolderElement,
			int iLocation,
			int iLocaleIdentifier,
			int iCommandTimeout,
			string sMeasure,
			int iVersion,
			int iKeepConnection,
			bool bShowUI)
		{
			// Parameters at sentinel values mean "not supplied": -2 keeps the current flag, -1
			// leaves the provider or driver unchanged, and null leaves a string unchanged.
			if (dbAlias == null)
				return false;

			if (this._document == null || this._document.ApplicationConnection == null || this._document.ApplicationConnection.Connection == null)
			{
				if (this._document.ApplicationContext != null)
				{
					if (bShowUI)
						this._document.ApplicationContext.Messages.Error(Strings.Error_COSNeeded);
				}
				return false;
			}

			// Check permissions
			if ((dbAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify &&
				(dbAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
			{
				return false;
			}
            
			CommonObjectStore store = (CommonObjectStore) this._document.RootNode[0].Provider;
			try
			{
				bool bInvokeEditAlias = false;
				// Only when every parameter holds its sentinel, including the fixed password
				// marker string, does the call go straight to the edit form.
				if (sDescription == null &&
					iProvider == -1 &&
					iDriver == -1 &&
					sAddress == null &&
					sDatabase == null &&
					iAuthentication == 0 &&
					sLogin == null &&
					iRememberLogin == -2 &&
					sPassword == "{D7B6E6E6-B575-406a-ADEB-9CC6AAD638CD}" &&
					iRememberPassword == -2 &&
					iConnectionTimeout == -2 &&
					iStyle == 255 &&
					iDisplayPlaceHolderElement == -2 &&
					iLocation == 255 &&
					iLocaleIdentifier == -2 &&
					iCommandTimeout == -2 &&
					sMeasure == null &&
					iVersion == 0 &&
					iKeepConnection == -2)
				{
					// Invoke edit database alias
					bInvokeEditAlias = true;
				}
				else
				{
					bool bRememberLogin = false;
					// Decodes the three-state flags: -2 keeps the current user setting, 0 means
					// false, any other value means true.
					if (iRememberLogin == -2)
						bRememberLogin = dbAlias.CurrentUserSettings.RememberUserName;
					else if (iRememberLogin != 0)
						bRememberLogin = true;
					
					bool bRememberPassword = false;
					if (iRememberPassword == -2)
						bRememberPassword = dbAlias.CurrentUserSettings.RememberPassword;
					else if (iRememberPassword != 0)
						bRememberPassword = true;

					// The ninth element, the display-placeholder flag, is always true here; the
					// placeholder value itself goes in separately as iDisplayPlaceHolderElement.
					object[] property = new object[]
							{
								sDescription,
								sLogin,
								bRememberLogin,
								sPassword,
								bRememberPassword,
								iAuthentication,
								iConnectionTimeout,
								iStyle,
								true,
								iLocation,
								iLocaleIdentifier,
								iCommandTimeout,
								sMeasure,
								iVersion,
								iKeepConnection
							};
					// With the provider and driver unchanged, the alias is edited in place: the
					// server and database change only if given, then the settings are applied and
					// tested before Update.
					if (iProvider == -1 && iDriver == -1)
					{
						if (sAddress != null) dbAlias.ServerName = sAddress;
						if (sDatabase != null) dbAlias.DatabaseName = sDatabase;

						// Refresh properities
						bInvokeEditAlias = !dbAlias.ModifyCurrentUserSettings(ref property, true, iDisplayPlaceHolderElement) || !dbAlias.TestConnection();
						if (!bInvokeEditAlias)
						{
							dbAlias.Update();
							return true;
						}
					}
					else
					{
						// Changing the provider or driver replaces the alias. For example, "Sales"
						// is renamed "Salesdel" to free the name, and a new "Sales" alias is
						// created; on any failure the old name is put back.
						dbAlias.ModifyCurrentUserSettings(ref property, true, iDisplayPlaceHolderElement);

						string sName = dbAlias.UniqueName;
						dbAlias.UniqueName = sName + "del";
						IDatabaseAlias newDBalias = null;
						if (CreateNewDBAlias(sName, sAddress, sDatabase, iProvider, iDriver, out newDBalias))
						{
							bInvokeEditAlias = !newDBalias.ModifyCurrentUserSettings(ref property, false, 0) || !newDBalias.TestConnection();
							if (!bInvokeEditAlias)
							{
                                // If the old alias cannot be removed, its name is restored and the
                                // new alias is not registered.
                                if (!this.RemoveAlias(dbAlias, bShowUI))
                                {
                                    dbAlias.UniqueName = sName;
                                    return false;
                                }
								newDBalias.Update();
								DatabaseAlias alias = new DatabaseAlias(this._document, newDBalias);
								store.AddNewAlias(alias);
								store.Refresh();
								return true;
							}
							else
							{
								newDBalias = null;
								dbAlias.UniqueName = sName;
							}
						}
						else
						{
							newDBalias = null;
							dbAlias.UniqueName = sName;
						}
					}
				}

				// Reached when the settings could not be applied or tested; without UI, it returns
				// false.
				if (bInvokeEditAlias)
				{
					if (bShowUI)
						return InvokeAddEditAliasForm(ref dbAlias, true);
				}
				return false;
			}
			catch (Exception exc)
			{
				this._document.ApplicationConnection.Project.Refresh();
				throw exc;
			}
		}

		/// <summary>
		/// Invokes the add/edit database alias form
		/// </summary>
		/// <param name="dbAlias"></param>
		/// <param name="bEditing"></param>
		/// <returns></returns>
		private bool InvokeAddEditAliasForm(ref IDatabaseAlias dbAlias, bool bEditing)
		{
			// The form is filled from the current alias; on OK, the caller's reference is replaced
			// with the form's alias.
			EditDatabaseAliasForm editForm = new EditDatabaseAliasForm(this._document.ApplicationConnection, dbAlias, bEditing);
			editForm.FillFormFields(dbAlias);
			if (editForm.ShowDialog(this._document.ApplicationContext.MainWindow) != DialogResult.OK)
			{
				// On cancel, the project is refreshed and false is returned.
				this._document.ApplicationConnection.Project.Refresh();
				return false;
			}
			dbAlias = editForm.DatabaseAlias;
			
			return true;
		}

		/// <summary>
		/// Creates the new database alias
		/// </summary>
		/// <param name="sAlias"></param>
		/// <param name="sAddress"></param>
		/// <param name="sDatabase"></param>
		/// <param name="iProvider"></param>
		/// <param name="iDriver"></param>
		/// <param name="dbAlias"></param>
		/// <returns></returns>
		private bool CreateNewDBAlias(string sAlias, string sAddress, string sDatabase, int iProvider, int iDriver, out IDatabaseAlias dbAlias)
		{
			// Returns false with dbAlias null for any provider other than As, Alea or Mpc. The
			// anonymous delegate writes captured locals that are read after ExecuteLocalOperation
			// returns.
			bool bStatus = true;
			IOlapSubSystem oss = this._document.ApplicationConnection.OlapSubSystem;
			IDatabaseAlias currentAlias = null;
			ObjectModelHelper.ExecuteLocalOperation(delegate()
			{
				switch ((DatabaseAliasType)iProvider)
				{
					case DatabaseAliasType.As:
						currentAlias = oss.DatabaseAliases.AddAS(sAlias, sAddress, sDatabase, (ProviderDriver)iDriver);
						// The UniqueName is set explicitly to the requested name after the alias
						// is added.
						currentAlias.UniqueName = sAlias;
						break;
					case DatabaseAliasType.Alea:
						currentAlias = oss.DatabaseAliases.AddAlea(sAlias, sAddress, sDatabase, (ProviderDriver)iDriver);
						currentAlias.UniqueName = sAlias;
						break;
					case DatabaseAliasType.Mpc:
						currentAlias = oss.DatabaseAliases.AddMPC(sAlias, sAddress, sDatabase, (ProviderDriver)iDriver);
						currentAlias.UniqueName = sAlias;
						break;
					default:
						bStatus = false;
						break;
				}
			});
			dbAlias = currentAlias;

			return bStatus;
		}

        #region Feedback and dragging support
		/// <summary>
		/// give feed back when dragging begins. when cube is accepted as drop the target we use copy effect
		/// </summary>
		public void Feedback(GiveFeedbackEventArgs gfbevent)
		{
			// Passes drag feedback to the view, which sets the cursor effect.
			this._view.Feedback(gfbevent);
		}
        #endregion

        #endregion

        /// <summary>
        /// Read and written only by callers; this class stores the flag and does not act on it.
        /// </summary>
        public bool StartedWithAlea
        {
            get { return this._startedWithAlea; }
            set { this._startedWithAlea = value; }
        }
	}
}
