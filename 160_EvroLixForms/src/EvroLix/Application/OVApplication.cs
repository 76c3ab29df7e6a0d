/*
 * Wraps an application context and a formula calculator into one entry point that opens repository
 * sessions, shows the splash screen and About box, and writes crash dumps. The constructor builds
 * the calculator first and hands it to the context, so both share one connection view. Every
 * successful login creates an OVSession, then registers the new connection with the context and
 * the calculator. OnLogout reverses this by setting both back to null. Splash handling and the
 * crash dialog depend on whether the application type is MicroStrategy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using AlnoLix.ObjectModel;
using QuateTo.SplashScreen;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.ObjectModel;

namespace EvroLix.Application
{
    /// <summary>
    /// Provides some common features for managed applications that work with onVision.
    /// <para/>
    /// This class implements the feature relevant for application developers.
    /// </summary>
    public sealed class OVApplication
    {
        // The application context to manage the application.
        private IApplicationContext context;
        // Will receive callbacks that comes from managed onVision 
        private ManagedCallbacks callbacks;
        // Calculator instance, that will control the formula authorization.
        private FormulaCalculator calculator;

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The type of the application.</param>
        public OVApplication(EltaNor.Common.ApplicationType type, IntPtr hwndMain)
        {
            // The calculator must exist before the context, because the context constructor
            // receives it in two argument positions. It also gets a reference back to this
            // instance.
            calculator = new FormulaCalculator(this);
            context = new EltaNor.Common.ApplicationContext(type, calculator, calculator, hwndMain);
            callbacks = new ManagedCallbacks();
            // The splash screen is shown only for the MicroStrategy type. The dialog-based Login
            // checks the same type before it waits for and closes the splash, so the two checks
            // must stay in step.
            if (type == ApplicationType.MicroStrategy)
            {
                ShowSplashScreen(hwndMain);
            }
        }


        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The type of the application.</param>
        public OVApplication(EltaNor.Common.ApplicationType type, Form parent)
            : this(type, parent.Handle)
        {
        }


        /// <summary>
        /// Gets the object to register callback routines.
        /// </summary>
        public ManagedCallbacks Callbacks { get { return callbacks; } }

        /// <summary>
        /// Gets the context of this application.
        /// </summary>
        public IApplicationContext Context { get { return context; } }

        /// <summary>
        /// Tries to create a new session for this application by showing a login dialog.
        /// </summary>
        /// <param name="tryAutoLogin">If true this method tries to login automatically with the last used settings. 
        /// The login dialog will only appear if the this login fails.</param>
        /// <param name="showOptions">Indicates whether the login dialog should initially show its option.</param>
        /// <returns>Object to control the connection to a repository or null if the login fails or the user
        /// has cancelled the login dialog.<para/>
        /// The returned session is only valid as long as the session is not logged out. So after calling
        /// <see cref="OVSession.Logout"/> every pointers or references to the instance become invalid.</returns>
        public OVSession Login(bool tryAutoLogin, bool showOptions)
        {
			// The timing scope is disposed on every exit from the block, including the early null
			// return, so the log entry covers the whole login attempt.
			using (IDisposable _timer = ((IObjectModelRoot)context).ApplicationLog.Time(
                TimeId.CreateOVApplicationSession,
                "Creating session via login dialog"))
			{
				IApplicationConnection connection = null;

                // The login form is disposed when this block ends, including when the login fails.
                // Only the connection it returned is used afterwards.
                using (ReportingLoginForm loginForm = new ReportingLoginForm(context))
                {
                    // For MicroStrategy, the splash shown by the constructor is awaited and closed
                    // before the login attempt. For other types no splash was opened here, so this
                    // step is skipped.
                    if (((IObjectModelRoot)context).ApplicationInfo.Type == ApplicationType.MicroStrategy)
                    {
                        WaitForSplashScreen();
                        HideSplashScreen();
                    }
                    // A null connection means the login failed or was cancelled. In that case
                    // nothing is registered and no session is created.
                    connection = loginForm.Login(tryAutoLogin, showOptions);
                    if (connection == null)
                        return null;
                }
                // The session is created first, then the connection is registered with both the
                // context and the calculator. Both must be set so that OnLogout can clear them
                // together.
                OVSession session = new OVSession(this, connection);
                context.RegisterConnection(connection);
                this.calculator.SetConnection(connection);
                return session;
			}
        }

        /// <summary>
        /// Opens a session from explicit credentials and a project and catalog given by Guid,
        /// without showing a dialog. Returns null if creating the connection or logging on fails.
        /// </summary>
        public OVSession Login(string cos, string user, string password, ISsoProvider authenticationSystem, Guid idProject, Guid idCatalog)
        {
            using (IDisposable _timer = ((IObjectModelRoot)context).ApplicationLog.Time(
                TimeId.CreateOVApplicationSession,
                "Creating session to repository '{0}' for user '{1}'", cos, user))
			{
                IApplicationConnection connection = context.CreateConnection(cos, user, password, authenticationSystem);
                if (connection == null)
                    return null;
                // If the connection exists but logon to the project and catalog fails, it is
                // logged out before returning null. This way no half-opened connection is left,
                // and nothing has been registered yet.
                if (!connection.Logon(idProject, idCatalog))
                {
                    connection.Logout();
                    return null;
                }
                OVSession session = new OVSession(this, connection);
                context.RegisterConnection(connection);
                this.calculator.SetConnection(connection);
                return session;
			}
        }

        /// <summary>
        /// Does the same as the Guid overload, but selects the project and catalog by name through
        /// the name-based Logon.
        /// </summary>
        public OVSession Login(string cos, string user, string password, ISsoProvider authenticationSystem, string projectName, string catalogName)
        {
			using (IDisposable _timer = ((IObjectModelRoot)context).ApplicationLog.Time(
                TimeId.CreateOVApplicationSession,
                "Creating session to repository '{0}' for user '{1}'", cos, user))
			{
                IApplicationConnection connection = context.CreateConnection(cos, user, password, authenticationSystem);
                if (connection == null)
                    return null;
                if (!connection.Logon(projectName, catalogName))
                {
                    connection.Logout();
                    return null;
                }
                OVSession session = new OVSession(this, connection);
                context.RegisterConnection(connection);
                this.calculator.SetConnection(connection);
                return session;
			}
        }

        /// <summary>
        /// Ticket-based variant that takes a ticket instead of user and password. The log message
        /// therefore names only the repository.
        /// </summary>
        public OVSession Login(string cos, string ticket, Guid idProject, Guid idCatalog)
        {
			using (IDisposable _timer = ((IObjectModelRoot)context).ApplicationLog.Time(
                TimeId.CreateOVApplicationSession,
                "Creating session to repository '{0}' via ticket", cos))
			{
                IApplicationConnection connection = context.CreateConnection(cos, ticket);
                if (connection == null)
                    return null;
                if (!connection.Logon(idProject, idCatalog))
                {
                    connection.Logout();
                    return null;
                }
                OVSession session = new OVSession(this, connection);
                context.RegisterConnection(connection);
                this.calculator.SetConnection(connection);
                return session;
			}
        }

        /// <summary>
        /// Ticket-based variant that selects the project and catalog by name.
        /// </summary>
        public OVSession Login(string cos, string ticket, string projectName, string catalogName)
        {
			using (IDisposable _timer = ((IObjectModelRoot)context).ApplicationLog.Time(
                TimeId.CreateOVApplicationSession,
                "Creating session to repository '{0}' via ticket", cos))
			{
                IApplicationConnection connection = context.CreateConnection(cos, ticket);
                if (connection == null)
                    return null;
                if (!connection.Logon(projectName, catalogName))
                {
                    connection.Logout();
                    return null;
                }
                OVSession session = new OVSession(this, connection);
                context.RegisterConnection(connection);
                this.calculator.SetConnection(connection);
                return session;
			}
        }

        /// <summary>
        /// Builds a session from an existing repository connection object for conversion work. Here
        /// cos.Parent.Name is read for the log message before any other step, so a null cos or
        /// parent fails immediately.
        /// </summary>
        public OVSession LoginForConversion(ICOSConnection cos, IProject project, IReportCatalog catalog)
        {
			using (IDisposable _timer = ((IObjectModelRoot)context).ApplicationLog.Time(
                TimeId.CreateOVApplicationSession,
                "Creating session to repository '{0}' for conversion", cos.Parent.Name))
			{
                IApplicationConnection connection = context.CreateConnection(cos);
                if (connection == null)
                    return null;
                if (!connection.LogonForConversion(project, catalog))
                {
                    connection.Logout();
                    return null;
                }
                OVSession session = new OVSession(this, connection);
                context.RegisterConnection(connection);
                this.calculator.SetConnection(connection);
                return session;
			}
        }

        public void ShowSplashScreen(IntPtr hwndOwner)
        {
            Image splashImage = context.ApplicationResources.SplashScreenImage;
            if (splashImage != null)
            {
                SplashScreen.SplashImage = splashImage;
            }
            else
            {
                SplashScreen.ApplicationCategory = this.Context.ApplicationInfo.Category;
                SplashScreen.ApplicationName = this.Context.ApplicationInfo.Name;
                SplashScreen.ApplicationVersion = this.Context.ApplicationInfo.ShortVersion;
                SplashScreen.Copyright = this.Context.ApplicationInfo.ShortCopyright;
            }
            SplashScreen.Show(hwndOwner);
        }

        public void HideSplashScreen()
        {
            SplashScreen.Close(true);
        }

        public void WaitForSplashScreen()
        {
            SplashScreen.Wait(false);
        }

        public void AboutForm()
        {
            // The dialog is disposed after ShowDialog returns. As with the splash, a configured
            // About image replaces the category text.
            using (AboutForm dlg = new AboutForm())
            {
                Image aboutImage = context.ApplicationResources.AboutBoxImage;
                if (aboutImage != null)
                {
                    dlg.AboutImage = aboutImage;
                }
                else
                {
                    dlg.ApplicationCategory = this.Context.ApplicationInfo.Category;
                }
				// The lambda reads callbacks.Dialogs only when the button action runs. The next
				// line enables the button only when callbacks and Dialogs are both non-null.
				dlg.RegisterButtonAction = () => callbacks.Dialogs.ShowLicenseDialog();
				dlg.RegisterButton = callbacks != null && callbacks.Dialogs != null;
                // Collects the application identity, paths and repository schema version for the
                // support information that the About dialog shows.
                dlg.SupportInfo = new QuateTo.Tools.SupportInfoBuilder() {
                    ListOwnModulesOnly = true, 
                    ReplaceGACModuleLocation = true, 
                    ApplicationName = this.Context.ApplicationInfo.LongName, 
                    ApplicationDescription = this.Context.ApplicationInfo.Description, 
                    ApplicationFullVersion = this.Context.ApplicationInfo.LongVersion, 
                    Copyright = this.Context.ApplicationInfo.Copyright, 
                    RepositorySchemaVersion = AlnoLix.Global.DWCoreDefinition.DatabaseVersion.SchemaVersion, 
                    ApplicationRootPath = this.Context.ApplicationInfo.Path, 
                    DorverenRootPath = this.Context.ApplicationInfo.DWRootPath
                };
                // Six information modes are added. Each one adds a category of data to the support
                // report.
                dlg.SupportInfo.InfoModes.Add(QuateTo.Tools.SupportInfoMode.ApplicationInfo); 
                dlg.SupportInfo.InfoModes.Add(QuateTo.Tools.SupportInfoMode.CurrentAssemblies);
                dlg.SupportInfo.InfoModes.Add(QuateTo.Tools.SupportInfoMode.CrashDumpInfo);
                dlg.SupportInfo.InfoModes.Add(QuateTo.Tools.SupportInfoMode.DotNetInfo);
                dlg.SupportInfo.InfoModes.Add(QuateTo.Tools.SupportInfoMode.SystemInfo);
                dlg.SupportInfo.InfoModes.Add(QuateTo.Tools.SupportInfoMode.OtherAssemblies);
                dlg.ShowDialog();
            }
        }
        #region Using the application

        /// <summary>
        /// Sets the license mode for this application.
        /// <para/>
        /// Note that the license mode in the initial project is always set to Designer because
        /// it is necessary for importing other repositories. But you can adjust the license mode 
        /// after you have opened any repository for normal use.
        /// </summary>
        /// <param name="mode">Mode that should be enabled.</param>
        public void SetLicense(LicenseMode mode)
        {
            (context as EltaNor.Common.ApplicationContext).SetLicense(mode);
        }

        #endregion Using the application

        #region Crash management
        /// <summary>
        /// Reads the dump directory and dump type from the registry, then either shows a crash
        /// dialog or writes a dump of the current process. Unless overridden, the type defaults to
        /// Mini and the directory to empty.
        /// </summary>
        public void CreateCrashDump()
        {
            string dumpDir = "";
            ZalneZa.Common.UserInterface.CrashDump.CrashDumpType dumpType = ZalneZa.Common.UserInterface.CrashDump.CrashDumpType.Mini;

            RegistryKey key = null;
            bool useRegistrySettings = true;
            // The registry key depends on the application type: MicroStrategy reads the CrashDump
            // key, and any other type reads the WebServices CrashDump key.
            if (((IObjectModelRoot)context).ApplicationInfo.Type == ApplicationType.MicroStrategy)
            {
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TORVODEX AG\OlapStudio\CrashDump");
            }
            else
            {
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TORVODEX AG\OlapStudio\WebServices\CrashDump");
            }
            // If the key is missing, useRegistrySettings stays true while dumpDir stays empty. The
            // dump is then attempted with an empty path.
            if (key != null)
            {
                dumpDir = (string)key.GetValue("DumpDirectory", "");
                // An existing key with an empty or missing DumpDirectory disables the dump
                // entirely.
                if (String.IsNullOrEmpty(dumpDir))
                {
                    useRegistrySettings = false;
                }
                // If DumpType is absent, the default passed in is returned, so the Mini type stays
                // in effect.
                dumpType = (ZalneZa.Common.UserInterface.CrashDump.CrashDumpType)key.GetValue("DumpType", dumpType);
                key.Close();
            }

            // Any exception raised while creating the dump or showing the dialog is swallowed, so
            // this method does not throw from that part.
            try
            {
                if (useRegistrySettings)
                {
                    QuateTo.Tools.CrashDumpSetting settings = new QuateTo.Tools.CrashDumpSetting();
                    settings.ProgramName = this.Context.ApplicationInfo.LongName;
                    settings.Title = this.Context.ApplicationInfo.LongName;
                    settings.Path = dumpDir;

                    // MicroStrategy shows a modal crash form built from the settings and dump
                    // type. Any other type writes the dump directly for the current process, with
                    // no UI.
                    if (((IObjectModelRoot)context).ApplicationInfo.Type == ApplicationType.MicroStrategy)
                    {
                        QuateTo.Controls.SimpleCrashForm simpleForm = new QuateTo.Controls.SimpleCrashForm(settings, dumpType);
                        simpleForm.ShowDialog();
                    }
                    else
                    {
                        settings.CreateCrashDump(System.Diagnostics.Process.GetCurrentProcess(), dumpType);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion Crash management


        #region Internal impelentation

        /// <summary>
        /// Resets the connection in the context and the calculator to null, undoing the
        /// registration done by every Login variant, so neither keeps the logged-out connection.
        /// </summary>
        internal void OnLogout(OVSession connection)
        {
            context.RegisterConnection(null);
            this.calculator.SetConnection(null);
        }
        #endregion Internal impelentation

    }
}
