#region Using

using System;
using System.Threading;
using System.Windows.Forms;

using QuateTo.Tools.Authentication;
using AlnoLix.ObjectModel;
using AlnoLix.Tools.SSO.Exceptions;
using EltaNor.ObjectModel;
using EltaNor.Controls.Resources;

using DWCoreMissingRepositoryException = AlnoLix.Tools.DWCoreMissingRepositoryException;
using DWCoreNotSupportedDatabaseVersionException = AlnoLix.Tools.DWCoreNotSupportedDatabaseVersionException;
using DWCoreSsoProviderException = AlnoLix.Tools.DWCoreSsoProviderException;
using UnknownSSOException = AlnoLix.Tools.SSO.Exceptions.UnknownSSOException;

#endregion

namespace EltaNor.Common
{
	/// <summary>
	/// Enable some delegate methods to be called whenever the application context is requested to create a new connection (log on the database) and 
	/// whenever an existent connection is being closed (log out).
	/// </summary>
	public sealed class ApplicationContext: ObjectModelRoot, IApplicationContext, IWin32Window
	{
		#region Fields

		/// <summary>
		/// Refreshed by parent_HandleCreated when the window handle is recreated, so owners set
		/// later use the current handle rather than the one captured at construction.
		/// </summary>
		private IntPtr hwndMain;		        // Handle used to identify the main form. Use to set de owner of a child window.

		private SynchronizationContext syncContext;

		/// <summary>
		/// Holds the ApplicationResources object.
		/// </summary>
		private ApplicationResources appResources;

		/// <summary>
		/// Holds the ApplicationMessages object.
		/// </summary>
		private ApplicationMessages appMessages;

		/// <summary>
		/// Holds the ApplicationHelp object.
		/// </summary>
		private ApplicationHelp appHelp;

		/// <summary>
		/// Holds the VersionService object.
		/// </summary>
		private VersionService versions;

		private LicenseMode licenseMode;

		private IApplicationConnection registeredConnection;

		private bool _is64bit;

		#endregion

		#region Constructors

		/// <summary>
		/// Use when a Form is available
		/// </summary>
		public ApplicationContext( ApplicationType type, IFormulaParser parser, IFormulaEvaluator evaluator, Form parent )
		{
			// Reading Form.Handle creates the handle if the form has none yet. The HandleCreated
			// subscription keeps hwndMain current if the form later recreates it.
			hwndMain = parent.Handle;
			parent.HandleCreated += new EventHandler( parent_HandleCreated );
			Initialize(type, parser, evaluator);
		}

		/// <summary>
		/// Use when a Form is not available
		/// </summary>
		public ApplicationContext( ApplicationType type, IFormulaParser parser, IFormulaEvaluator evaluator, IntPtr _hwndMain)
		{
			hwndMain = _hwndMain;
			Initialize(type, parser, evaluator);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The context itself is returned as the owner window, so dialogs parented to it are owned
		/// by the window behind Handle.
		/// </summary>
		public IWin32Window MainWindow {
			get { return this; }
		}

		public LicenseMode License
		{
			get { return this.licenseMode; }
		}

		public IApplicationResources ApplicationResources
		{
			get { return this.appResources; }
		}

		public IApplicationMessages Messages
		{
			get { return this.appMessages; }
		}

		public IApplicationHelp ApplicationHelp
		{
			get { return this.appHelp; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Creates a new connection to a repository without any authentication settings. 
		/// </summary>
		/// <remarks>This method should be used only by applications other than DataWise.</remarks>
		/// <param name="cosName">The name of the repository we are connecting to.</param>
		/// <returns>An ApplicationConnection object.</returns>
		public IApplicationConnection CreateConnection( string cosName )
		{
			// Every overload follows the same rule. A missing repository is reported and gives
			// null, and a null logon gives null with no message. Known logon failures go to
			// MessageStack and give null. Any other exception is rethrown with its stack trace
			// intact.
			ICommonObjectStore cos = this.CommonObjectStores[ cosName ];

			if ( cos == null )
			{
				this.appMessages.Error( EltaNor.Controls.Resources.Strings.Error_RepositoryNotFound, cosName );
				return null;
			}

			ICOSConnection conn = null;
			try
			{
				conn = cos.Logon();

				if ( conn == null )
					return null;
			}
			catch ( Exception ex )
			{
				if ( this.HandleConnectionException( ex ) == true )
					return null;
				else
					throw;
			}

			// Passes true, unlike the overload that wraps an existing ICOSConnection, which passes
			// false.
			return new ApplicationConnection( conn, this, true );
		}

		/// <summary>
		/// Creates a new connection to a repository identified by cosName.
		/// </summary>
		/// <param name="cosName">The name of the repository we are connecting to.</param>
		/// <param name="userName">The user name used to connect to the repository.</param>
		/// <param name="password">The password used to connect to the repository.</param>
		/// <returns>An ApplicationConnection object.</returns>
		public IApplicationConnection CreateConnection( string cosName, string userName, string password )
		{
			ICommonObjectStore cos = this.CommonObjectStores[ cosName ];

			if ( cos == null )
			{
				this.appMessages.Error( EltaNor.Controls.Resources.Strings.Error_RepositoryNotFound, cosName );
				return null;
			}

			ICOSConnection conn = null;
			try
			{
				conn = cos.Logon( userName, password);

				if ( conn == null )
					return null;
			}
			catch ( Exception ex )
			{
				if ( this.HandleConnectionException( ex ) == true )
					return null;
				else
					throw;
			}

			return new ApplicationConnection( conn, this, true );
		}

		/// <summary>
		/// Creates a new connection to a repository identified by cosName.
		/// </summary>
		/// <param name="cosName">The name of the repository we are connecting to.</param>
		/// <param name="userName">The user name used to connect to the repository.</param>
		/// <param name="password">The password used to connect to the repository.</param>
		/// <param name="authenticationSystem">The authentication provider used to connect to the repository.</param>
		/// <returns>An ApplicationConnection object.</returns>
		public IApplicationConnection CreateConnection(string cosName, string userName, string password, ISsoProvider authenticationSystem)
		{
			// A null provider gives null without any message, unlike a missing repository.
			if (authenticationSystem == null)
				return null;

			ICommonObjectStore cos = this.CommonObjectStores[cosName];

			if (cos == null)
			{
				this.appMessages.Error(EltaNor.Controls.Resources.Strings.Error_RepositoryNotFound, cosName);
				return null;
			}

			// The credential overload looks up the repository again and handles logon failures the
			// same way.
			AuthenticationCredentials cred = new AuthenticationCredentials(this.ApplicationInfo.Name, cosName) ;

			cred.UserName = userName;
			cred.Password = password;
			cred.SsoProviderType = authenticationSystem.ID;
			return CreateConnection(cred);
		}

		/// <summary>
		/// Creates a new connection to a repository identified by cosName using a ticket.
		/// </summary>
		/// <param name="cosName">The name of the repository we are connecting to.</param>
		/// <param name="ticket">The ticket used to connect to the repository.</param>
		/// <returns>An ApplicationConnection object.</returns>
		public IApplicationConnection CreateConnection( string cosName, string ticket )
		{
			ICommonObjectStore cos = this.CommonObjectStores[ cosName ];

			if ( cos == null )
			{
				this.appMessages.Error( EltaNor.Controls.Resources.Strings.Error_RepositoryNotFound, cosName );
				return null;
			}

			ICOSConnection conn = null;
			try
			{
				conn = cos.Logon( ticket );	
				
				if ( conn == null )
					return null;
			}
			catch ( Exception ex )
			{
				if ( this.HandleConnectionException( ex ) == true )
					return null;
				else
					throw;
			}

			return new ApplicationConnection( conn, this, true );
		}

		public IApplicationConnection CreateConnection( AuthenticationCredentials credentials  )
		{
			ICommonObjectStore cos = CommonObjectStores[credentials.RepositoryName];

			if ( cos == null )
			{
				appMessages.Error( EltaNor.Controls.Resources.Strings.Error_RepositoryNotFound, credentials.RepositoryName );
				return null;
			}

			ICOSConnection conn = null;
			try
			{
				conn = cos.Logon( credentials );

				if ( conn == null )
					return null;
			}
			catch ( Exception ex )
			{
				if ( this.HandleConnectionException( ex ) == true )
					return null;
				else
					throw;
			}

			return new ApplicationConnection( conn, this, true );
		}

		public IApplicationConnection CreateConnection( ICOSConnection cos )
		{
			// A null or disconnected connection gives null and reports nothing.
			if ( cos == null || !cos.Connected )
				return null;

			return new ApplicationConnection( cos, this, false );
		}

		#region Validation
		/// <summary>
		/// The Mondrian MySql exclusion for MassAction is checked before the general provider
		/// rules, so it wins even though IsProviderSupported accepts AndPivot.
		/// </summary>
		public bool IsDatabaseAliasSupported(Torvodex.Olap.ObjectModel.DatabaseAliasType type, EltaNor.DatabaseInterfaces.ProviderDriver driver )
		{
			// Mondrian mysql is not supported on massaction app from applications base data changes.
			if ( type == Torvodex.Olap.ObjectModel.DatabaseAliasType.AndPivot && driver == EltaNor.DatabaseInterfaces.ProviderDriver.Mondrian_MySql && 
				this.ApplicationInfo.Type == ApplicationType.ApplicationType_MassAction)
				return false;

			return IsProviderSupported(type);
		}

		public bool IsProviderSupported(Torvodex.Olap.ObjectModel.DatabaseAliasType type )
		{
			switch(type)
			{
				case Torvodex.Olap.ObjectModel.DatabaseAliasType.OnVision:
					return true;	
				case Torvodex.Olap.ObjectModel.DatabaseAliasType.AndPivot:
				case Torvodex.Olap.ObjectModel.DatabaseAliasType.OleDb:
					return true;

				case Torvodex.Olap.ObjectModel.DatabaseAliasType.SqlServer:
					// SQL Server is only offered in a 32-bit process; _is64bit comes from
					// Environment.Is64BitProcess.
					return  (_is64bit == false);
				
				case Torvodex.Olap.ObjectModel.DatabaseAliasType.SqlServerOnVision:
					return IsSomeOnVisionApplication();

				case Torvodex.Olap.ObjectModel.DatabaseAliasType.Oracle:
					return true;

				case Torvodex.Olap.ObjectModel.DatabaseAliasType.Undefined:
				case Torvodex.Olap.ObjectModel.DatabaseAliasType.SqlServer2000OnVision:
					return false; 

				// Any alias type not listed, including values added later, is treated as
				// unsupported.
				default:
					return false;
			}	
		}

		/// <summary>
		/// Determines whether a given list type is supported by the application under the running environment
		/// </summary>
		/// <param name="type">The list type to validate</param>
		/// <returns>true if the list type is supported, false otherwise</returns>
		public bool IsListSupported(Torvodex.Olap.ObjectModel.ListType type )
		{
			// The first matching flag decides the result, so test order matters. For OleDb |
			// SqlServer the result is true even in a 64-bit process. For SqlServerOnVision |
			// SqlServer in a 32-bit non-OnVision application it is false. A value with none of
			// these flags gives false.
			if ((type & Torvodex.Olap.ObjectModel.ListType.OleDb) == Torvodex.Olap.ObjectModel.ListType.OleDb)
				return true;

			if ((type & Torvodex.Olap.ObjectModel.ListType.SqlServerOnVision) == Torvodex.Olap.ObjectModel.ListType.SqlServerOnVision)
				return IsSomeOnVisionApplication();

			if ((type & Torvodex.Olap.ObjectModel.ListType.OnVision) == Torvodex.Olap.ObjectModel.ListType.OnVision)
				return IsSomeOnVisionApplication();

			if ((type & Torvodex.Olap.ObjectModel.ListType.Text) == Torvodex.Olap.ObjectModel.ListType.Text)
				return IsSomeOnVisionApplication();

			if ((type & Torvodex.Olap.ObjectModel.ListType.SqlServer) == Torvodex.Olap.ObjectModel.ListType.SqlServer)
				return ( _is64bit == false); 

			return false;
		}

		/// <summary>
		/// Messages are suppressed only while the action runs. The saved value, not true, is
		/// restored in finally, so nested calls and exceptions leave the previous setting intact.
		/// </summary>
		public void WithNoMessages( Action action )
		{
			bool shouldShowMessages = this.Messages.ShowMessages;
			this.Messages.ShowMessages = false;
			try 
            {
				action();
			}
			finally 
            {
				this.Messages.ShowMessages = shouldShowMessages;
			}
		}

		public T WithNoMessages<T>( Func<T> action )
		{
			bool shouldShowMessages = this.Messages.ShowMessages;
			this.Messages.ShowMessages = false;
			try 
            {
				return action();
			}
			finally 
            {
				this.Messages.ShowMessages = shouldShowMessages;
			}
		}

		#endregion Validation

		#endregion Public Methods

		#region Public Methods

		/// <summary>
		/// Only the first non-null connection becomes the service source. Later non-null ones are
		/// logged and ignored, and passing null clears the registration.
		/// </summary>
		public void RegisterConnection( IApplicationConnection connection )
		{
			if ( this.registeredConnection != null && connection != null )
			{
				this.ApplicationLog.Warning( LogId.ApplicationContext, "Tried to register non-primary application connection." );
				return;
			}

			this.registeredConnection = connection;
		}

		/// <summary>
		/// Gets the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <returns>A service object of type serviceType. </returns>
		public override object GetService( Type serviceType )
		{
			// Until a connection is registered, every type returns null, including
			// SynchronizationContext.
			if ( this.registeredConnection == null )
				return null;

			if ( serviceType == typeof( ICommonObjectStore ) )
			{
				return this.registeredConnection.Connection.Parent;
			}
			else if ( serviceType == typeof( ICOSConnection ) )
			{
				return this.registeredConnection.Connection;
			}
			else if ( serviceType == typeof( IProject ) || serviceType == typeof(AlnoLix.Tree.Project))
			{
				return this.registeredConnection.Project;
			}
			else if ( serviceType == typeof( IReportCatalog ) || serviceType == typeof(AlnoLix.Tree.Reporting) )
			{
				return this.registeredConnection.ReportCatalog;
			}
			else if ( serviceType == typeof(SynchronizationContext))
			{
				return this.syncContext;
			}
			return null;
		}

		/// <summary>
		/// Gets the service object of the specified type by a related object.
		/// </summary>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <param name="relatedObject">An object that specifies the related object</param>
		/// <returns>A service object of type serviceType. </returns>
		public object GetService( Type serviceType, Guid relatedObject )
		{
			// relatedObject is not used; the lookup is the same as the single-argument overload.
			return GetService( serviceType );
		}

		#endregion Public Methods

		#region Events

		public event EventHandler<LoggingInOutEventArgs> LoggingIn;
		public event EventHandler<LoggedInOutEventArgs> LoggedIn;
		public event EventHandler<LoggingInOutEventArgs> LoggingOut;
		public event EventHandler<LoggedInOutEventArgs> LoggedOut;

		#endregion Events

		#region Properties

        public IntPtr Handle
        {
            get { return this.hwndMain; }
        }

		#endregion Properties

		#region Methods

		public void SetLicense( LicenseMode mode )
		{
			this.licenseMode = mode;
		}

		internal bool SetSubSystemCallback( IProject project, SubSystemType type, ISubSystemCallback callback )
		{
			if ( project == null )
				return false;

			return base.SetSubSystemCallback( project, type, callback );
		}

		/// <summary>
		/// All handlers share one args object, so a later handler can reset Cancel set by an
		/// earlier one. With no subscribers logon always proceeds.
		/// </summary>
		internal bool OnLoggingIn( ApplicationConnection connection )
		{
			if ( this.LoggingIn != null )
			{
				LoggingInOutEventArgs args = new LoggingInOutEventArgs( connection );
				this.LoggingIn( this, args );
                return args.Cancel == false;
			}
			return true;
		}

		internal void OnLoggedIn( ApplicationConnection connection )
		{
			if ( this.LoggedIn != null )
			{
				this.LoggedIn( this, new LoggedInOutEventArgs( connection ) );
			}
		}

		/// <summary>
		/// Same shared-args rule as OnLoggingIn: a handler that leaves Cancel true stops the
		/// logoff.
		/// </summary>
		internal bool OnLoggingOut( ApplicationConnection connection )
		{
			if ( this.LoggingOut != null )
			{
				LoggingInOutEventArgs args = new LoggingInOutEventArgs( connection );
				this.LoggingOut( this, args );

				// Actual connection in the context will be logged off, 
				// but not ApplicationConnection object until the App ask for.
				return args.Cancel == false;
			}
			return true;
		}

		internal void OnLoggedOut( ApplicationConnection connection )
		{
			// The registration is cleared before LoggedOut is raised, so handlers already see
			// GetService return null.
			if ( connection == this.registeredConnection)
			{
				this.registeredConnection = null;
			}

			if ( this.LoggedOut != null )
			{
				this.LoggedOut( this, new LoggedInOutEventArgs( connection ) );
			}
		}

		#endregion Methods

		#region Private Methods

		private void parent_HandleCreated( object sender, EventArgs e )
		{
			// Only reached through the Form constructor's subscription, so sender is that form.
			this.hwndMain = ( sender as Form ).Handle;
		}

		private void Initialize( ApplicationType type, IFormulaParser parser, IFormulaEvaluator evaluator )
		{
			// Each context instance adds its own handler to the process-wide event.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

			this._is64bit = Environment.Is64BitProcess;

			// Captures the creating thread's context. If none is installed yet, for example before
			// a message loop runs, a Windows Forms context is created instead.
			this.syncContext = SynchronizationContext.Current;
			if (this.syncContext == null)
				this.syncContext = new WindowsFormsSynchronizationContext();
			// Must exist before base.Initialize, which receives it.
			this.versions = new VersionService( this );

			base.Initialize( type, parser, evaluator, this.versions );

			// The resource, message and help objects are created after base.Initialize.
			// CreateConnection and the other members that report errors rely on appMessages being
			// set here.
			this.licenseMode = LicenseMode.None;

			// Create the application resources object
			this.appResources = new ApplicationResources( this );

			// Create the application messages object
			this.appMessages = new ApplicationMessages( this );

			// Create the application help object
			this.appHelp = new ApplicationHelp( this );

			// Write a welcome message
            this.ApplicationLog.Info( LogId.ApplicationContext, "Welcome to {0} version {1}", this.ApplicationInfo.Name, this.ApplicationInfo.Version.ToString() );
		}

		/// <summary>
		/// ApplicationType_All counts as an OnVision application for list and provider checks.
		/// </summary>
		private bool IsSomeOnVisionApplication()
		{
			return	this.ApplicationInfo.Type == ApplicationType.ApplicationType_OnVision ||
					this.ApplicationInfo.Type == ApplicationType.ApplicationType_DwReportingServices ||
					this.ApplicationInfo.Type == ApplicationType.ApplicationType_OnVisionStudio ||
					this.ApplicationInfo.Type == ApplicationType.ApplicationType_All;	
		}

		/// <summary>
		/// Exception logger. 
		/// </summary>
		private void CurrentDomain_UnhandledException( Object sender, UnhandledExceptionEventArgs e )
		{
			// ExceptionObject need not derive from Exception, and it may be null, so each case is
			// logged differently.
			Exception exception = e.ExceptionObject as Exception;
			if ( exception != null )
			{
				this.ApplicationLog.Write( LogId.UnhandledException, exception );
			}
			else if ( e.ExceptionObject != null )
			{
				this.ApplicationLog.Critical( LogId.UnhandledException, "Unknown exception: {0}", e.ExceptionObject );
			}
			else
			{
				this.ApplicationLog.Critical( LogId.UnhandledException, "Unknown exception." );
			}
		}

		/// <summary>
		/// Returns true when the exception is a known logon failure. In that case the exception and
		/// then a user-facing string are pushed to MessageStack. False tells the caller to rethrow.
		/// </summary>
		private bool HandleConnectionException( Exception ex )
		{
			if ( ex is WrongUsernamePasswordException )
			{
				this.MessageStack.Add( ex );
				this.MessageStack.Add( EltaNor.Controls.Resources.Strings.Error_WrongUserNamePassword ) ;
			}
			else if ( ex is CustomAuthenticationException )
			{
				this.MessageStack.Add( ex );
				this.MessageStack.Add( EltaNor.Controls.Resources.Strings.Error_WrongUserNamePassword ) ;
			}
			else if ( ex is DWCoreMissingRepositoryException )
			{
				this.MessageStack.Add( ex );
				// A missing repository also pushes its inner exception, between the outer
				// exception and the message.
				if ( ex.InnerException != null )
				{
					this.MessageStack.Add( ex.InnerException );
				}
				this.MessageStack.Add( EltaNor.Controls.Resources.Strings.Error_COSNotFound ) ;
			}
			else if ( ex is UnknownSSOException )
			{
				this.MessageStack.Add( ex );
				this.MessageStack.Add( EltaNor.Controls.Resources.Strings.Error_ProviderNotCorrectlyConfigured ) ;
			}
			else if ( ex is DWCoreNotSupportedDatabaseVersionException )
			{
				this.MessageStack.Add( ex );
				this.MessageStack.Add( EltaNor.Controls.Resources.Strings.Error_COSSchemaNotSupported ) ;
			}
			else if ( ex is DWCoreSsoProviderException )
			{
				this.MessageStack.Add( ex );
				this.MessageStack.Add( EltaNor.Controls.Resources.Strings.Error_ProviderNotCorrectlyConfigured ) ;
			}
			else
				return false;

			return true;
		}

		#endregion Private Methods

		#region IObjectModelRoot Members

		ICommonObjectStores IObjectModelRoot.CommonObjectStores
		{
			get { return this.CommonObjectStores; }
		}

		IApplicationInfo IObjectModelRoot.ApplicationInfo
		{
			get { return this.ApplicationInfo; }
		}

		IApplicationLog IObjectModelRoot.ApplicationLog
		{
			get { return this.ApplicationLog; }
		}

		IMessageStack IObjectModelRoot.MessageStack
		{
			get { return this.MessageStack; }
		}

		IFormulaEvaluator IObjectModelRoot.FormulaEvaluator
		{
			get { return this.FormulaEvaluator; }
		}

		IFormulaParser IObjectModelRoot.FormulaParser
		{
			get { return this.FormulaParser; }
		}

		IVersionService IObjectModelRoot.VersionService
		{
			get { return this.VersionService; }
		}

		#endregion
	}
}
