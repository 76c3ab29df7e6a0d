/*
 * Runs a login loop that tests candidate network credentials, optionally through a web proxy, and
 * ends in an Online, Offline or Cancelled state. Every constructor funnels into Initialize, which
 * stores the tester, parent form, candidate list, proxy and prompt flag. Properties set before
 * Login shape the wait dialog, the server login dialog and the proxy login dialog, since all three
 * are built when Login starts. During Login the wait dialog covers each round of tests, and a
 * login dialog is shown only when a test fails and prompting is allowed. Afterwards LoginState,
 * ValidCredentials and ValidProxy hold the result, and Username, Password and SavePassword hold
 * what the user typed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Ixritra.PM;
using Ixritra.PM.Data;
using Ixritra.PM.Windows.Forms;
using Ixritra.PM.Diagnostics;

using System.Net;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// Handles the login process, encapsulating the logic for determining if credentials are valid or not.
	/// PromptCredentialsDialog displays the wait dialog, logic, and login dialog in one call with the result of 
	/// the user operation (login online/offline or cancel) returned.  Note that a modal window is created using 
	/// the specified parent form (supports null to center on the screen).
	/// </summary>
	public class ConnectingLoginDialog
	{
		/// <summary>
		/// The test credentials callback delegate, with signature returning a boolean indicating if the credentials are valid or not.
		/// </summary>
		public delegate bool TestCredentialsCallback( NetworkCredential credentials, object connectionData );


		private const string TraceCategory = "ConnLoginDlg";

		/// <summary>
		/// Candidate credentials in test order. Login works on a copy, so retries that replace the
		/// candidates never change this list.
		/// </summary>
		private List<ICredentials> _initialCredentialsList;
		/// <summary>
		/// Proxy for the first round of tests. Login may replace its local copy with the system
		/// default proxy when proxy credentials are rejected.
		/// </summary>
		private IWebProxy _initialProxy;

		/// <summary>
		/// Set together with _validProxy when a test succeeds. Reset to null when Login ends
		/// Offline or Cancelled.
		/// </summary>
		private ICredentials _validCredentials;
		private IWebProxy _validProxy;

		private ICredentialsTester _credentialsTester;
		private LoginState _loginState;

		/// <summary>
		/// When not empty, replaces the wait dialog's own error text in the message box shown for a
		/// CommunicationException.
		/// </summary>
		private string _communicationsErrorText;

		private string _serverName;

		private Form _parentForm;

		private string _instructionsText;
		private string _waitText;
		private string _titleText;

		private bool _displayWaitDialog = true;

		/// <summary>
		/// Prefills the server login dialog and is overwritten with what the user typed there after
		/// an OK.
		/// </summary>
		private string _userName;
		private string _password;

		private bool _savePassword;
		private bool _showSavePassword;

		private bool _showWorkOfflineButton;

		/// <summary>
		/// When false, the wait dialog is never shown and any failed test ends the login as
		/// Cancelled instead of prompting.
		/// </summary>
		private bool _promptUser = true;

		/// <summary>
		/// Only CenterScreen changes behaviour: it centres the dialogs on the screen under the
		/// cursor even when a parent form exists.
		/// </summary>
		private FormStartPosition _startPosition;

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, ICredentials initialCredentials, string serverName )
		{
			// A single credential becomes a one-element list, so every overload shares the
			// list-based Initialize path.
			List<ICredentials> credentialsList = new List<ICredentials>();
			credentialsList.Add( initialCredentials );

            Initialize( parentForm, credentialsTester, credentialsList, null, serverName, true );
		}

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, ICredentials initialCredentials, IWebProxy initialProxy, string serverName )
		{
			List<ICredentials> credentialsList = new List<ICredentials>();
			credentialsList.Add( initialCredentials );
			
			Initialize( parentForm, credentialsTester, credentialsList, initialProxy, serverName, true );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, ICredentials[] initialCredentialsArray, string serverName )
		{
			List<ICredentials> credentialsList = new List<ICredentials>();
			// Copies each element into a new list. A null array fails here on Length, before
			// Initialize runs.
			for ( int i = 0, count = initialCredentialsArray.Length; i < count; i++ )
			{
				credentialsList.Add( initialCredentialsArray[i] );
			}

			Initialize( parentForm, credentialsTester, credentialsList, null, serverName, true );
		}

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, ICredentials initialCredentials, string serverName, bool promptUser )
		{
			List<ICredentials> credentialsList = new List<ICredentials>();
			credentialsList.Add( initialCredentials );

			Initialize( parentForm, credentialsTester, credentialsList, null, serverName, promptUser );
		}

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, ICredentials initialCredentials, IWebProxy initialProxy, string serverName, bool promptUser )
		{
			List<ICredentials> credentialsList = new List<ICredentials>();
			credentialsList.Add( initialCredentials );

			Initialize( parentForm, credentialsTester, credentialsList, initialProxy, serverName, promptUser );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, ICredentials[] initialCredentialsArray, string serverName, bool promptUser )
		{
			List<ICredentials> credentialsList = new List<ICredentials>();
			for ( int i = 0, count = initialCredentialsArray.Length; i < count; i++ )
			{
				credentialsList.Add( initialCredentialsArray[i] );
			}

			Initialize( parentForm, credentialsTester, credentialsList, null, serverName, promptUser );
		}

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, List<ICredentials> initialCredentialsList, string serverName )
		{
			// The caller's list is stored by reference, so changes the caller makes to it later
			// are seen by the next Login.
			Initialize( parentForm, credentialsTester, initialCredentialsList, null, serverName, true );
		}

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, List<ICredentials> initialCredentialsList, IWebProxy initialProxy, string serverName )
		{
			Initialize( parentForm, credentialsTester, initialCredentialsList, initialProxy, serverName, true );
		}

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, List<ICredentials> initialCredentialsList, string serverName, bool promptUser )
		{
			Initialize( parentForm, credentialsTester, initialCredentialsList, null, serverName, promptUser );
		}

		public ConnectingLoginDialog( Form parentForm, ICredentialsTester credentialsTester, List<ICredentials> initialCredentialsList, IWebProxy initialProxy, string serverName, bool promptUser )
		{
			Initialize( parentForm, credentialsTester, initialCredentialsList, initialProxy, serverName, promptUser );
		}

		public string Instructions
		{
			get { return _instructionsText; }
			set { _instructionsText = value; }
		}

		public string WaitText
		{
			get { return _waitText; }
			set { _waitText = value; }
		}

		public bool DisplayWaitDialog
		{
			get { return _displayWaitDialog; }
			set { _displayWaitDialog = value; }
		}

		/// <summary>
		/// The text displayed when the server cannot be reached.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string CommunicationsErrorText
		{
			get { return this._communicationsErrorText; }
			set { this._communicationsErrorText = value; }
		}

		public string Title
		{
			get { return _titleText; }
			set { _titleText = value; }
		}

		public string Username
		{
			get { return _userName; }
			set { _userName = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public bool SavePassword
		{
			get { return _savePassword; }
			set { _savePassword = value; }
		}

		public bool ShowSavePassword
		{
			get { return _showSavePassword; }
			set { _showSavePassword = value; }
		}

		public bool ShowWorkOfflineButton
		{
			get { return _showWorkOfflineButton; }
			set { _showWorkOfflineButton = value; }
		}

		public ICredentials ValidCredentials
		{
			get { return this._validCredentials; }
		}

		public IWebProxy ValidProxy
		{
			get { return this._validProxy; }
		}

		/// <summary>
		/// A read-only property showing the state after the Login() has been called to display the Login UI to the user.
		/// </summary>
		public LoginState LoginState
		{
			get { return _loginState; }
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public FormStartPosition StartPosition
		{
			get { return this._startPosition; }
			set { _startPosition = value; }
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ShowDialog()
		{
			// The result is only stored; callers read it back through LoginState.
			this._loginState = Login();
		}

		public LoginState Login()
		{
			this._loginState = Login( null );
			return this._loginState;
		}

		public LoginState Login( IWin32Window parentWindow )
		{
			// An explicit parent window wins; otherwise the dialogs are shown over the parent form
			// given to the constructor.
			if ( parentWindow == null && _parentForm != null ) 
			{
				parentWindow = _parentForm;
			}

			// Working copy of the candidates. After a server prompt it is cleared and holds only
			// the typed credential.
			List<ICredentials> testList = new List<ICredentials>();
			if ( _initialCredentialsList != null )
			{
				foreach ( ICredentials credential in _initialCredentialsList )
				{
					testList.Add( credential );
				}
			}
			
			LoginState loginState = LoginState.Unknown;

			// Computed once here and moved after each prompt to the centre of wherever the user
			// left that dialog.
			Point centerPoint = DetermineCenterPoint();

			// The dialogs read the text and flag properties only here, so changing them during a
			// Login has no effect. The using blocks dispose all three even when an exception
			// leaves the loop.
			using ( WaitDialog waitDialog = CreateWaitDialog() )
			using( LoginDialog loginDialog = CreateLoginDialog() )
			using ( LoginDialog proxyLoginDialog = CreateProxyLoginDialog() )
			{
				IWebProxy proxy = _initialProxy;
				// Each pass tests the candidates, then either settles the state or adjusts the
				// proxy or candidates and tests again.
				while ( loginState == LoginState.Unknown )
				{
					if ( _displayWaitDialog == true )
					{
						// center on the parent
						Point location = new Point(
							centerPoint.X - waitDialog.Width / 2,
							centerPoint.Y - waitDialog.Height / 2 );
						waitDialog.Location = location;							
					
						// Shown only once per Login and never when prompting is off. Later passes
						// only move and repaint it.
						if ( _promptUser == true && waitDialog.Visible == false )
						{
							waitDialog.Show( parentWindow );
						}
						waitDialog.Refresh();
					}

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

					// Now do all the network work...
					CredentialsState testReturn = CredentialsState.InvalidCredentials;
					try
					{
						// Stops at the first valid credential or at a proxy rejection. If the list
						// is empty, testReturn stays InvalidCredentials and the user is prompted.
						foreach ( ICredentials credentials in testList )
						{
							testReturn = TestCredentials( credentials, proxy );
							if ( testReturn == CredentialsState.InvalidProxyCredentials )
							{
								break;
							}
							else if ( testReturn == CredentialsState.ValidCredentials )
							{
								_validCredentials = credentials;
								_validProxy = proxy;
								break;
							}
						}
					}
					catch ( CommunicationException ex )
					{
						if ( this._showWorkOfflineButton == false )
						{
							string message = waitDialog.ErrorMessage;
							if ( !string.IsNullOrEmpty( this._communicationsErrorText ) )
							{
								message = this._communicationsErrorText;
							}

							waitDialog.Hide();
							waitDialog.Refresh();

							ErrorDetailMessageBox.Show( parentWindow, message, ex );
							
						}
					}

					bool startLoginDialog = false;
					switch ( testReturn )
					{
						case CredentialsState.ValidCredentials:
							loginState = LoginState.Online;

							break;
						case CredentialsState.InvalidProxyCredentials:
						case CredentialsState.InvalidCredentials:
                            if (_promptUser)
							{ 
								// Proxy rejections escalate over passes. With no proxy, the system
								// default proxy with default credentials is tried. If default
								// credentials were already used, the first server candidate is
								// tried on the proxy instead. After that, the user is asked.
								if ( testReturn == CredentialsState.InvalidProxyCredentials )
								{
									if ( proxy == null )
									{
										TraceFormat.Info("A proxy server is being used, adding proxy support to the test.", TraceCategory);

										// adding default proxy test through
										proxy = WebRequest.DefaultWebProxy;
										proxy.Credentials = CredentialCache.DefaultCredentials;
									}
									else if ( proxy.Credentials == CredentialCache.DefaultCredentials && testList.Count > 0 && testList[0] != CredentialCache.DefaultCredentials )
									{
										TraceFormat.Info("Switching from using default credentials on the proxy server to using the same credentials we're trying on the server.", TraceCategory);
										
										// we tried the default credentials and it didn't work, so try the credentials we're supposed to use
										proxy.Credentials = testList[0];
									}
									else
									{
										TraceFormat.Info("We will need to prompt the user for proxy credentials.", TraceCategory);
										
										// we're going to prompt below for the credentials as we've already tried the default credentials and the initial credentials
										startLoginDialog = true;
									}
								}
								else
								{
									startLoginDialog = true;
								}
							}
							else
							{
								// Without prompting, any rejection ends the loop at once.
								loginState = LoginState.Cancelled;
								_validCredentials = null;
							}
							break;
						default:
							// Any other CredentialsState value stops the login with an exception.
							throw new InvalidEnumValueException( "credentialsState", testReturn.ToString(), typeof( CredentialsState ) );
					}

					if ( startLoginDialog )
					{
						waitDialog.Hide();
						waitDialog.Refresh();

						LoginDialog dlg = null;

						// Both dialogs come from the same using block, so a second prompt reuses a
						// dialog and shows what was typed before.
						if ( testReturn == CredentialsState.InvalidProxyCredentials )
						{
							TraceFormat.Info("Prompting user for proxy credentials.", TraceCategory);
							dlg = proxyLoginDialog;
						}
						else
						{
							TraceFormat.Info("Prompting user for server credentials.", TraceCategory);
							dlg = loginDialog;
						}

						dlg.Location = DetermineLoginDialogLocation( dlg, centerPoint );
						DialogResult dialogResult = dlg.ShowDialog( parentWindow );

						// Recentres on the dialog's final position, so a later prompt or wait
						// dialog appears where the user moved it.
						Point location = dlg.Location;
						centerPoint.X = location.X + dlg.Width / 2;
						centerPoint.Y = dlg.Location.Y + dlg.Height / 2;

						switch ( dialogResult )
						{
							case DialogResult.OK:
								string domain = string.Empty;
								string userName = dlg.Username;
								string password = dlg.Password;
								// SavePassword is copied back only when the checkbox was visible,
								// so a hidden checkbox never clears the stored choice.
								if ( dlg.ShowSavePassword == true )
								{
									_savePassword = dlg.SavePassword;
								}

								// look for domain information
								if ( userName.Contains( @"\" ) )
								{
									domain = userName.Substring( 0, userName.IndexOf( @"\" ) );
									userName = userName.Substring( userName.IndexOf( @"\" ) + 1 );
								}

								NetworkCredential networkCredentials = new NetworkCredential( userName, password, domain );

								// Proxy credentials go onto the proxy, which the escalation above
								// has already made non-null. The server candidates stay unchanged
								// and are retried through it.
								if ( testReturn == CredentialsState.InvalidProxyCredentials )
								{
									proxy.Credentials = networkCredentials;									
								}
								else
								{
									// In this branch dlg is loginDialog, so these are the raw
									// typed values, including any domain prefix.
									_userName = loginDialog.Username;
									_password = loginDialog.Password;									

									testList.Clear();
									testList.Add( networkCredentials );
								}
								break;
							// Abort ends the login as Offline, not Cancelled.
							case DialogResult.Abort:
								loginState = LoginState.Offline;

								// technically, the credentials are not valid, since we can't connect to the server, though the call has to be interpreted as valid...
								_validCredentials = null;
								break;
							// Any other result, such as Cancel or closing the dialog, ends the
							// login as Cancelled.
							default:
								loginState = LoginState.Cancelled;
								_validCredentials = null;
								break;
						}
					}
				}

				this._loginState = loginState;
				return loginState;
			}
		}

		/// <summary>
		/// Sets the shared tester's Credentials and Proxy before each call. The tester therefore
		/// still holds the last pair tested when Login returns.
		/// </summary>
		private CredentialsState TestCredentials( ICredentials credentials, IWebProxy proxy )
		{
			// Check the login
			string userName = GetCredentialsUserName( credentials );

			string testCaption = "About to test credentials for user [" + userName + "]";
			string proxyTestCaption = null;
			
			if ( proxy != null )
			{
				proxyTestCaption = GetCredentialsUserName( proxy.Credentials );
				testCaption += " using user [" + proxyTestCaption + "] to log into a proxy server.";
			}
			else
			{
				testCaption += " with no proxy server.";
			}

			
			TraceFormat.Info( testCaption, TraceCategory );

			// Test the server request...
			_credentialsTester.Credentials = credentials;
			_credentialsTester.Proxy = proxy;

			CredentialsState loginReturn = _credentialsTester.TestCredentials();
			return loginReturn;
		}

		/// <summary>
		/// Determine the center point of the parent, used for the login dialog.
		/// </summary>
		/// <returns>The center point of the parent form, or the current screen if there is no parent.</returns>
		private Point DetermineCenterPoint()
		{
			Point centerPoint = new Point(-1, -1);
			// Example: for a screen at X=1920 with width 1280, the centre X is 1920 + 640 = 2560.
			if ( _parentForm == null || _startPosition == FormStartPosition.CenterScreen )
			{
				// center on the screen
				Screen screen = Screen.FromPoint( Cursor.Position );
				centerPoint.X = screen.Bounds.X + screen.Bounds.Width / 2;
				centerPoint.Y = screen.Bounds.Y + screen.Bounds.Height / 2;
			}
			else
			{
				// Uses the parent's current outer bounds, so a parent moved after construction is
				// still centred on.
				centerPoint.X = _parentForm.Location.X + _parentForm.Width / 2;
				centerPoint.Y = _parentForm.Location.Y + _parentForm.Height / 2;
			}

			return centerPoint;
		}

		public WaitDialog CreateWaitDialog()		
		{
			WaitDialog waitDialog = new WaitDialog();
			waitDialog.StartPosition = FormStartPosition.Manual;

			// A custom WaitText replaces the default text. Otherwise the default message is used
			// as a format string with the server name as its argument.
			if ( !string.IsNullOrEmpty( _waitText ) )
			{
				waitDialog.WaitMessage = _waitText;
			}
			else
			{
				waitDialog.WaitMessage = string.Format( waitDialog.WaitMessage, _serverName );
			}

			// With a parent the dialog is owned by it and kept above it. Without one, TopMost
			// keeps it visible over other windows.
			if ( this._parentForm != null )
			{
				waitDialog.Owner = this._parentForm;
				waitDialog.TopMost = false;
			}
			else
			{
				waitDialog.TopMost = true;
			}

			return waitDialog;
		}

		public LoginDialog CreateLoginDialog()
		{
			LoginDialog dlg = new LoginDialog( this._parentForm );
			dlg.StartPosition = FormStartPosition.Manual;

			if ( string.IsNullOrEmpty( this._instructionsText ) == false )
			{
				dlg.Instructions = this._instructionsText;
			}

			if ( string.IsNullOrEmpty( this._titleText ) == false )
			{
				dlg.Text = this._titleText;
			}

			// Empty values leave the dialog's own defaults in place, so an empty password is never
			// pushed in.
			if ( string.IsNullOrEmpty( this._userName ) == false )
			{
				dlg.Username = this._userName;
			}

			if ( string.IsNullOrEmpty( this._password ) == false )
			{
				dlg.Password = this._password;
			}

			dlg.SavePassword = this._savePassword;
			dlg.ShowSavePassword = this._showSavePassword;
			dlg.ShowWorkOfflineButton = this._showWorkOfflineButton;

			if ( this._parentForm != null )
			{
				dlg.Owner = this._parentForm;
				dlg.TopMost = false;
			}
			else
			{
				dlg.TopMost = true;
			}
			return dlg;
		}

		public LoginDialog CreateProxyLoginDialog()
		{
			LoginDialog dlg = new LoginDialog( this._parentForm );
			dlg.StartPosition = FormStartPosition.Manual;

			// A temporary wait dialog is built only to read its proxy message text, then disposed
			// at once.
			WaitDialog waitDialog = CreateWaitDialog();
			dlg.Instructions = waitDialog.ProxyMessage;
			waitDialog.Dispose();

			dlg.SavePassword = false;
			dlg.ShowSavePassword = false;
			dlg.ShowWorkOfflineButton = false;

			if ( this._parentForm != null )
			{
				dlg.Owner = this._parentForm;
				dlg.TopMost = false;
			}
			else
			{
				dlg.TopMost = true;
			}
			return dlg;
		}

		private Point DetermineLoginDialogLocation( LoginDialog loginDialog, Point centerPointLocation )
		{
			// Border and caption size is the outer bounds minus the client rectangle. It is added
			// to the client size the dialog computes for itself, so centring uses the size the
			// dialog will actually have. Example: bounds 300x200 with client 292x170 gives 8x30; a
			// computed client of 400x250 becomes 408x280, so the location is the centre minus 204
			// and 140.
			Rectangle bounds = loginDialog.Bounds;
			Size nonClientSize = new System.Drawing.Size(
				bounds.Width - loginDialog.ClientRectangle.Width,
				loginDialog.Bounds.Height - loginDialog.ClientRectangle.Height );

			Size clientSize = loginDialog.CalculateClientSize();

			clientSize.Width += nonClientSize.Width;
			clientSize.Height += nonClientSize.Height;

			Point location = new System.Drawing.Point(
				centerPointLocation.X - clientSize.Width / 2,
				centerPointLocation.Y - clientSize.Height / 2 );

			return location;
		}

		private string GetCredentialsUserName( ICredentials credentials )
		{
			string userName = string.Empty;

			// Only NetworkCredential exposes a user name. Any other ICredentials, or null, yields
			// an empty string in the trace text.
			if ( credentials is NetworkCredential )
			{
				userName = ( ( NetworkCredential )credentials ).UserName;
			}

			return userName;
		}

		private void Initialize( Form parentForm, ICredentialsTester credentialsTester, List<ICredentials> initialCredentialsList, IWebProxy initialProxy, string serverName, bool promptUser )
		{
			// The tester is the only argument checked. A null parent form means the dialogs are
			// centred on the screen.
			if ( credentialsTester == null )
			{
				throw new ArgumentNullException( "credentialsTester" );
			}

			_promptUser = promptUser;

			_serverName = serverName;
			_parentForm = parentForm;
			_credentialsTester = credentialsTester;

			_initialCredentialsList = initialCredentialsList;
			_initialProxy = initialProxy;
		}
	}
}
