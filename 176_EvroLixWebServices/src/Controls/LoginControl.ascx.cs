/*
 * Renders and drives a login panel that picks a repository (COS), an authentication provider, a
 * project and a report catalog, and then logs the session in through the session's
 * TORVODEXConnector and COSWrapper. On the first request, Page_Load takes one of three paths:
 * Dorveren single sign-on via Cas, federation via IFSProvider, or an interactive path where the
 * user types credentials and presses Connect before Submit. All paths share state through
 * TORVODEXSessionVariables.Instance (stored password, provider set, login flags) and through the
 * four drop-down lists, each of which feeds the next. Login() finally writes the selection cookie,
 * logs in and registers client scripts that move the frames on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Globalization;
using System.Resources;
using EvroLix.WebServices.Application.Classes;
using AlnoLix.ServerAPI;
using EvroLix.InteropWebHost;
using EvroLix.WebServices.Services;
using AlnoLix.Tools.SSO.Exceptions;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;
using ZalneZa.Repository.Sso;
using Strings = global::Resources.Strings;
namespace EvroLix.WebServices.Controls
{
	public class LoginControl : System.Web.UI.UserControl
	{
		/// <summary>
		/// Instance id passed to MakeContextUrl, DoLogin, SetUserRegionalSettings,
		/// LoadRepositoryTree and loadStartReport, and added to validInstances when it is missing.
		/// </summary>
		private const string DefaultInstanceId = "1";
		/// <summary>
		/// True while Page_Load sets the control up on the first request, and the repository-change
		/// handlers return at once while it is set. The Dorveren and interactive paths clear it at
		/// the end of setup, while the IFS path returns with it still set.
		/// </summary>
		private bool _gBlnInit;
		/// <summary>
		/// Set by onAuthenticationSystemChanged and cleared at the start of each Page_Load, so a
		/// later onPasswordChanged in the same request skips one update of the stored password.
		/// </summary>
		private bool _gBlnAuthSysChanged;
		/// <summary>
		/// Filled by LocalizeSite. InitializeAllCOS throws it when no repository is found, and
		/// InitializeLoginControl then shows it with the lists disabled.
		/// </summary>
		private string _gStrNoCosRegistrationFound = string.Empty;
		/// <summary>
		/// Written by ConnectEnabled when the provider list is empty; with Windows authentication
		/// the same text also becomes the caption.
		/// </summary>
		private string _gStrNoProviderAvailable = string.Empty;

		protected HtmlGenericControl LoginContainer;
		protected Panel PanelLoginControl;
		protected Panel PanelLoginControlContent;
		protected Panel PanelCompanyLogo;
		protected Panel PanelLoginControlBannerLeft;
		protected Panel PanelLoginControlBannerRight;
		protected Label L_ProductName;
		protected Label L_AuthenticationSystem;
		protected DropDownList LV_AuthenticationSystem;
		protected Label L_LoginName;
		protected TextBox T_LoginName;
		protected Label L_Password;
		protected TextBox T_Password;
		protected Label L_Repository;
		protected DropDownList LV_Repository;
		protected Button B_Connect;
		protected Label L_Project;
		protected DropDownList LV_Project;
		protected Label L_ReportCatalog;
		protected DropDownList LV_ReportCatalog;
		protected Button B_Submit;
		protected Panel MessageContainer;
		protected Label LabelCaption;
		protected Label LabelErrorMessage;

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// These three cache settings make the browser fetch the form from the server on
				// every visit instead of reusing a stored copy.
				Response.Cache.SetCacheability(HttpCacheability.NoCache);
				Response.Cache.SetNoStore();
				Response.Cache.SetExpires(DateTime.UtcNow.AddYears(-1));

				// The error label is cleared on every request, so any message shown comes from
				// this request only.
				LabelErrorMessage.Text = String.Empty;

				_gBlnAuthSysChanged = false;

				// Setup runs only on the first request and only while the session marks the login
				// as visible. Postbacks are handled by the event handlers further down.
				if ((!IsPostBack) && (TORVODEXSessionVariables.Instance.LoginControlIsVisible))
				{
					Log.WriteInfo(LogIDs.EnteringLoginControlPageLoad);

					// IsLoginException is set by AddPredefinedRepository and
					// InitializePredefinedCOS when no repository name can be found. While it stays
					// set, setup is skipped and the lists stay empty.
					if (TORVODEXSessionVariables.Instance.IsLoginException)
						return;

					var connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

					// LocalizeSite must run before the init paths, because InitializeAllCOS throws
					// the no-repository text that LocalizeSite fills.
					LocalizeSite();

					_gBlnInit = true;

					// Dorveren is checked first. The overload that takes the connector throws when
					// Windows authentication is also on, and the first catch below shows that
					// message with the lists disabled.
					if (IsDorverenSSOEnabled(connector))
					{
						if(!InitializeDorverenSSO(connector))
							return;

						// ImmediateLoginIfPossible submits only when everything is predefined;
						// otherwise the user chooses entries and presses Submit.
						ImmediateLoginIfPossible(sender, e);
					}
					else if (IsIFSEnabled())
					{
						if(!InitializeIFS(connector))
							return;

						ImmediateLoginIfPossible(sender, e);
						// The IFS path returns here, before _gBlnInit is cleared and before the
						// leaving log entry is written.
						return;
					}
					else if (!InitializeLoginControl(sender, e, connector))
						return;

					_gBlnInit = false;
					Log.WriteInfo(LogIDs.LeavingLoginControlPageLoad);
				}

			}
			catch (DorverenSSOAndWindowsAuthCannotBeUsedTogetherException wsException)
			{
				Log.WriteDebug(wsException.ToString());
				ShowErrorMessage(wsException.Message, true, false);
			}
			catch (WSException wsException)
			{
				// Only the combined-SSO exception is shown to the user; WSException and all other
				// exceptions are just logged, so the form stays in whatever state setup reached.
				Log.WriteDebug (wsException.ToString ());
			}
			catch (Exception ex)
			{
				Log.WriteDebug("LoginControl.ascx Page_Load caught this Exception: " + ex);
			}
		}

		/// <summary>
		/// Submits on the user's behalf when all three lists are fixed to one entry, details are
		/// hidden and a report catalog is selected. IsFirstLogin is cleared before B_Submit_Click,
		/// so later loads in the session do not submit on their own again.
		/// </summary>
		private void ImmediateLoginIfPossible(object sender, EventArgs e)
		{
			if (TORVODEXSessionVariables.Instance.IsFirstLogin &&
				!WebServicesEnvironment.Singleton.WSSettings.ShowDetails &&
				WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS &&
				WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject &&
				WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog &&
				LV_ReportCatalog.SelectedIndex > -1)
			{
				TORVODEXSessionVariables.Instance.IsFirstLogin = false;
				B_Submit_Click(sender, e);
			}
		}

		private bool IsIFSEnabled()
		{
			return EvroLix.WebServices.Services.IFSProvider.IsFederationAuthentication;
		}

		/// <summary>
		/// Sets up the federation path: it asks the IFS provider for the user name of the chosen
		/// repository, logs in with it and fills the projects. It returns false only when a login
		/// already exists and HandleSecondLogin refuses it. Every other failure is caught, logged
		/// and shown, and the finally block always applies the single-sign-on layout. The first
		/// three catches also disable the lists, because no usable repository was found.
		/// </summary>
		private bool InitializeIFS(TORVODEXConnector connector)
		{
			var ifsProvider = ServiceLocator.Instance.GetService<IFSProvider>();

			if (ifsProvider.IsLoggedIn() && !HandleSecondLogin(connector))
				return false;

			try
			{
				var cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
				// AddRepositories fills the repository and provider lists and returns the selected
				// repository name, which the provider needs for both GetUserName and Login.
				string repository = AddRepositories(connector, cosWrapper, ifsProvider.GetProviderGuid());
				var userId = ifsProvider.GetUserName(repository);
				if (!string.IsNullOrEmpty(userId))
					SetUserName(userId);

				// Projects are added only after Login returns. An exception from Login skips
				// AddProjects and goes straight to the catches.
				ifsProvider.Login(repository);

				AddProjects(connector, cosWrapper);
			}
			catch (DorverenFsAuthenticationException ex)
			{
				Log.WriteDebug(ex);
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			catch (DesiredRepositoryDoesNotSupportDorverenFsException ex)
			{
				Log.WriteDebug(ex);
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			catch (CannotFindRepositoryWithDorverenFsSupportException ex)
			{
				Log.WriteDebug(ex);
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			catch(CannotGetCOSNameException wsException)
			{
				Log.WriteDebug(wsException);
				ShowDorverenSSOErrorMessage(wsException.Message);
			}
			catch (HttpException hEx)
			{
				Log.WriteDebug(hEx);
			}
			catch(TORVODEXException wsException)
			{
				Log.WriteDebug(wsException);
				Log.WriteError(LogIDs.LoginPageLoadError, wsException.getUserMessage());
				ShowDorverenSSOErrorMessage(wsException.getUserMessage());
			}
			catch(Exception ex)
			{
				Log.WriteError(LogIDs.LoginPageLoadError, ex.ToString());
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			finally
			{
				ConfigureControls(connector);
			}
			return true;
		}

		/// <summary>
		/// Dorveren SSO and Windows authentication exclude each other: when both are on, this
		/// throws, and Page_Load shows the message with all lists disabled.
		/// </summary>
		private bool IsDorverenSSOEnabled(TORVODEXConnector connector)
		{
			var blnDorverenSsoEnabled = Cas.Singleton.IsDorverenSsoEnabled();
			if(blnDorverenSsoEnabled && connector.useNTAuthentication)
				throw new DorverenSSOAndWindowsAuthCannotBeUsedTogetherException();

			return blnDorverenSsoEnabled;
		}

		/// <summary>
		/// Same check without the Windows-authentication test. The event handlers use it to choose
		/// between the SSO branch and the interactive branch.
		/// </summary>
		private bool IsDorverenSSOEnabled()
		{
			return Cas.Singleton.IsDorverenSsoEnabled();
		}

		/// <summary>
		/// Dorveren counterpart of InitializeIFS: the user name comes from Cas, and the COS login
		/// uses a proxy ticket. An empty user name is turned into
		/// DorverenSSOAuthenticationException so it is handled like the other SSO failures.
		/// Projects are added only when LoginToCOSUsingDorverenSSO succeeds; otherwise that method
		/// has already shown the error. It returns false only when a second login is refused.
		/// </summary>
		private bool InitializeDorverenSSO(TORVODEXConnector connector)
		{
			if(connector.isUserLogedIn && !HandleSecondLogin(connector))
				return false;

			try
			{
				string dorverenUser = Cas.Singleton.GetDorverenUserName();
				if (string.IsNullOrEmpty(dorverenUser))
					throw new DorverenSSOAuthenticationException();

				SetUserName(dorverenUser);

				var mispWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
				string repository = AddRepositories(connector, mispWrapper, mispWrapper.DORVEREN_PROVIDER_GUID);

				if (LoginToCOSUsingDorverenSSO(mispWrapper, dorverenUser, repository))
					AddProjects(connector, mispWrapper);
			}
			catch (DorverenSSOAuthenticationException ex)
			{
				Log.WriteDebug(ex);
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			catch (DesiredRepositoryDoesNotSupportDorverenSSOException ex)
			{
				Log.WriteDebug(ex);
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			catch (CannotFoundRepositoryWithDorverenSSOSupportException ex)
			{
				Log.WriteDebug(ex);
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			catch(CannotGetCOSNameException wsException)
			{
				Log.WriteDebug(wsException);
				ShowDorverenSSOErrorMessage(wsException.Message);
			}
			catch (HttpException hEx)
			{
				Log.WriteDebug(hEx);
			}
			catch(TORVODEXException wsException)
			{
				Log.WriteDebug(wsException);
				Log.WriteError(LogIDs.LoginPageLoadError, wsException.getUserMessage());
				ShowDorverenSSOErrorMessage(wsException.getUserMessage());
			}
			catch(Exception ex)
			{
				Log.WriteError(LogIDs.LoginPageLoadError, ex.ToString());
				ShowDorverenSSOErrorMessage(ex.Message);
			}
			finally
			{
				ConfigureControls(connector);
			}
			return true;
		}

		/// <summary>
		/// Gets a fresh proxy ticket from Cas on each call and passes it, with user and repository,
		/// to the COS wrapper. This method never throws. A refused login shows the formatted
		/// message naming the selected repository, any exception shows its own message, and both
		/// cases return false.
		/// </summary>
		private bool LoginToCOSUsingDorverenSSO(COSWrapper cosWrapper, string userName, string repository)
		{
			try
			{
				string proxyTicket = Cas.Singleton.GetProxyTicket();
				if(!cosWrapper.LoginDorverenSSO(repository, userName, proxyTicket))
				{
					string err_msg = string.Format(Strings.Ex_DorverenSSOCannotConnectToCOSException, LV_Repository.SelectedItem.Text);
					ShowDorverenSSOErrorMessage(err_msg);
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowDorverenSSOErrorMessage(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Puts the single-sign-on user into the name box and blanks the rendered password value,
		/// because no password is typed on these paths.
		/// </summary>
		private void SetUserName(string userName)
		{
			T_LoginName.Text = userName;
			T_Password.Attributes.Add("value", string.Empty);
		}

		/// <summary>
		/// Fills the repository list for the SSO paths. It uses either the one configured
		/// repository or every repository that offers providerGuid, then loads the matching
		/// provider entry. It returns the repository name that the callers log in with. Exceptions
		/// from either helper pass on to the caller's catches.
		/// </summary>
		private string AddRepositories(TORVODEXConnector connector, COSWrapper cosWrapper, string providerGuid)
		{
			Log.WriteInfo(LogIDs.StartingAddingDorverenSSORepositories);
			string name;
			if (WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS)
				name = AddPredefinedRepository(connector, cosWrapper, providerGuid);
			else
			{
				var repository = GetLastUsedRepositoryFromCookie();
				name = AddAllRepositories(cosWrapper, providerGuid, repository);
			}

			AddAuthenticationSystem(cosWrapper, name, providerGuid, connector.Culture);

			Log.WriteInfo(LogIDs.AddingDorverenSSORepositoriesFinished);
			return name;
		}

		/// <summary>
		/// The predefined project is used only when both ShowOnlyOneCOS and ShowOnlyOneProject are
		/// set; in every other case all projects are listed.
		/// </summary>
		private void AddProjects(TORVODEXConnector connector, COSWrapper cosWrapper)
		{
			if (WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS)
			{
				if (WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject)
					AddPredefinedProject(connector, cosWrapper);
				else
					AddAllProjects(connector, cosWrapper);
			}
			else
				AddAllProjects(connector, cosWrapper);
		}

		/// <summary>
		/// Uses the repository name held by the connector. An empty name, or a repository without
		/// the given provider, sets IsLoginException (so later Page_Load calls skip setup) and
		/// throws. Which "does not support" exception is thrown depends on whether providerGuid
		/// equals cosWrapper.DORVEREN_PROVIDER_GUID. On success the list holds only this entry,
		/// with value "0", and IsLoginException is cleared.
		/// </summary>
		private string AddPredefinedRepository(TORVODEXConnector connector, COSWrapper cosWrapper, string providerGuid)
		{
			Log.WriteInfo(LogIDs.UsingUserDefinedCOS);
			string repository = connector.getRepository();

			if(String.IsNullOrEmpty(repository))
			{
				TORVODEXSessionVariables.Instance.IsLoginException = true;
				throw new CannotGetCOSNameException();
			}

			if (cosWrapper.HasProvider(repository, providerGuid))
			{
				LV_Repository.Items.Add(createListItem(repository, "0"));
				LV_Repository.SelectedIndex = 0;
				LV_Repository.Attributes["title"] = repository;
				TORVODEXSessionVariables.Instance.IsLoginException = false;
			}
			else
			{
				TORVODEXSessionVariables.Instance.IsLoginException = true;
				if (cosWrapper.DORVEREN_PROVIDER_GUID == providerGuid)
					throw new DesiredRepositoryDoesNotSupportDorverenFsException(repository);

				throw new DesiredRepositoryDoesNotSupportDorverenSSOException(repository);
			}
			return repository;
		}

		/// <summary>
		/// Lists every repository that offers providerGuid, using its position as the item value.
		/// It preselects lastRepository from the cookie on an exact, case-sensitive match, or else
		/// the first entry. Example: repositories A, B, C and a cookie naming B give values "0",
		/// "1", "2", with index 1 selected. An empty result throws instead of leaving an empty
		/// list.
		/// </summary>
		private string AddAllRepositories(COSWrapper cosWrapper, string providerGuid, string lastRepository)
		{
			Log.WriteInfo(LogIDs.AddingAllDorverenSSORepositories);

			var repositories = cosWrapper.GetRepositories(providerGuid);
			if (repositories.Count == 0)
			{
				if (cosWrapper.DORVEREN_PROVIDER_GUID == providerGuid)
					throw new CannotFindRepositoryWithDorverenFsSupportException();

				throw new CannotFoundRepositoryWithDorverenSSOSupportException();
			}

			LV_Repository.Items.Clear();
			LV_Repository.SelectedIndex = -1;

			int iFlag = 0;
			foreach (string repository in repositories)
			{
				LV_Repository.Items.Add(createListItem(repository, iFlag.ToString()));

				if (repository.Equals(lastRepository))
					LV_Repository.SelectedIndex = iFlag;

				++iFlag;
			}
			if (LV_Repository.SelectedIndex == -1)
				LV_Repository.SelectedIndex = 0;

			LV_Repository.Attributes["title"] = LV_Repository.SelectedItem.Text;

			Log.WriteInfo(LogIDs.AllDorverenSSORepositoriesAdded);
			return LV_Repository.SelectedItem.Text;
		}
		/// <summary>
		/// Finds the configured ProjectName among the wrapper's projects by exact, case-sensitive
		/// match. With no match, the project list stays empty and no catalogs are loaded;
		/// ConfigureComboBoxesDorverenSSO then disables the lists and Submit. Otherwise the single
		/// project is selected, with its Guid as value, and its catalogs are added the configured
		/// way.
		/// </summary>
		private void AddPredefinedProject(TORVODEXConnector connector, COSWrapper cosWrapper)
		{
			Log.WriteInfo(LogIDs.UsingUserDefinedProject);
			string projectName = WebServicesEnvironment.Singleton.WSSettings.ProjectName;

			CosProject tempSelectedCosProject = null;
			var cosProjects = cosWrapper.getCosProjects().CosProjects;
			foreach (CosProject cosProject in cosProjects)
			{
				if (cosProject.Name.Equals(projectName))
				{
					tempSelectedCosProject = cosProject;
					break;
				}
			}

			LV_Project.Items.Clear();
			if (tempSelectedCosProject == null)
				return;
			ListItem li = createListItem(tempSelectedCosProject.Name, tempSelectedCosProject.Guid.ToString());
			LV_Project.Items.Add(li);
			LV_Project.SelectedIndex = 0;

			// one report catalog (predefined)?
			if (WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog)
				AddPredefinedReportCatalog(connector, cosWrapper, tempSelectedCosProject);
			else
				AddAllReportCatalogs(connector, cosWrapper, tempSelectedCosProject);
		}

		/// <summary>
		/// Lists the projects that pass InsertProject and selects the cookie's last project through
		/// SelectProject. It then loads catalogs for the selected project, looked up by its Guid
		/// value. With no project, the catalog list is emptied and nothing more is loaded.
		/// </summary>
		private void AddAllProjects(TORVODEXConnector connector, COSWrapper cosWrapper)
		{
			Log.WriteInfo(LogIDs.AddingAllProjectsForDorverenSSO);
			LV_Project.Items.Clear();

			var cosProjects = cosWrapper.getCosProjects().CosProjects;
			foreach (CosProject cosProject in cosProjects)
			{
				if (InsertProject(cosProject.Name))
				{
					var li = createListItem(cosProject.Name, cosProject.Guid.ToString());
					LV_Project.Items.Add(li);
				}
			}

			SelectProject();
			if (LV_Project.SelectedIndex == -1)
			{
				LV_ReportCatalog.Items.Clear();
				return;
			}

			var project = cosWrapper.getCosProjectByGuid(LV_Project.SelectedValue);

			AddAllReportCatalogs(connector, cosWrapper, project);
			Log.WriteInfo(LogIDs.AllProjectsForDorverenSSOAdded);
		}

		/// <summary>
		/// Keeps only catalogs named exactly ReportCatalogName (case-sensitive), and
		/// SelectDefinedReportCatalog picks among them by the configured names. With no match, the
		/// list has no selection and the SSO message disables Submit.
		/// </summary>
		private void AddPredefinedReportCatalog(TORVODEXConnector connector, COSWrapper cosWrapper, CosProject project)
		{
			Log.WriteInfo(LogIDs.UsingUserDefinedReportCatalog);
			string reportCatalogName = WebServicesEnvironment.Singleton.WSSettings.ReportCatalogName;

			LV_ReportCatalog.Items.Clear();
			var reportCatalogs = cosWrapper.getCosReportCatalogsByProjectGuid(project.Name, project.Guid.ToString());
			foreach (CosReportCatalog cosReportCatalog in reportCatalogs)
			{
				if (cosReportCatalog.Name.Equals(reportCatalogName))
				{
					LV_ReportCatalog.Items.Add(createListItem(cosReportCatalog.Name, cosReportCatalog.ID.ToString()));
				}
			}
			if (LV_ReportCatalog.Items.Count != 0)
			{
				SelectDefinedReportCatalog();
				LabelErrorMessage.Text = String.Empty;
			}
			else
			{
				LV_ReportCatalog.SelectedIndex = -1;
				LV_ReportCatalog.Attributes["title"] = String.Empty;
				ShowDorverenSSOErrorMessage(Strings.LABEL_NO_REPORT_CATALOG_AVAILABLE);
			}
		}

		/// <summary>
		/// Like FillReportCatalogs, but the selection always comes from the cookie, and an empty
		/// result is reported through the SSO message, which disables Submit without re-laying out
		/// the buttons.
		/// </summary>
		private void AddAllReportCatalogs(TORVODEXConnector connector, COSWrapper cosWrapper, CosProject project)
		{
			Log.WriteInfo(LogIDs.AddingAllReportCatalogsForDorverenSSO);
			LV_ReportCatalog.Items.Clear();
			var reportCatalogs = cosWrapper.getCosReportCatalogsByProjectGuid(project.Name, project.Guid.ToString());
			foreach (CosReportCatalog cosReportCatalog in reportCatalogs)
			{
				if (InsertProject(project.Name) && InsertReportCatalog(cosReportCatalog.Name))
				{
					LV_ReportCatalog.Items.Add(createListItem(cosReportCatalog.Name, cosReportCatalog.ID.ToString()));
				}
			}
			if (LV_ReportCatalog.Items.Count != 0)
			{
				SelectReportCatalog();
				LabelErrorMessage.Text = String.Empty;
			}
			else
			{
				LV_ReportCatalog.SelectedIndex = -1;
				LV_ReportCatalog.Attributes["title"] = String.Empty;
				ShowDorverenSSOErrorMessage(Strings.LABEL_NO_REPORT_CATALOG_AVAILABLE);
			}
			Log.WriteInfo(LogIDs.AllReportCatalogsForDorverenSSOAdded);
		}

		/// <summary>
		/// Loads the single provider used by the SSO paths into the authentication list and locks
		/// the list. The repository's whole provider set is stored in CurrentProviders so
		/// GetCurrentProvider can resolve the selection later. Nothing happens while the control is
		/// hidden. A WSException is shown through the SSO message, and the list is still locked
		/// afterwards.
		/// </summary>
		private void AddAuthenticationSystem(COSWrapper cosWrapper, string repository, string providerGuid, string culture)
		{
			if (this.Visible == false)
				return;

			Log.WriteInfo(LogIDs.AddingDorverenSSOAuthenticationSystem);
			LV_AuthenticationSystem.Items.Clear();

			ISsoProviderInformation ssoProviderInformation = null;
			try
			{
				TORVODEXSessionVariables.Instance.CurrentProviders = cosWrapper.getSsoProvider(repository);
				ssoProviderInformation = cosWrapper.getSsoProviderInformation(repository, providerGuid);
				if (ssoProviderInformation != null)
					LV_AuthenticationSystem.Items.Add(createListItem(ssoProviderInformation.Name, providerGuid));
			}
			catch (WSException wsException)
			{
				Log.WriteDebug(wsException);
				ShowDorverenSSOErrorMessage(wsException.Message);
			}
			LV_AuthenticationSystem.SelectedIndex = 0;
			LV_AuthenticationSystem.Attributes["title"] = LV_AuthenticationSystem.SelectedItem.Text;
			LV_AuthenticationSystem.Enabled = false;
			Log.WriteInfo(LogIDs.AddingDorverenSSOAuthenticationSystemFinished);
		}

		/// <summary>
		/// Final layout for single sign-on: the name and password boxes are greyed out and
		/// disabled, Connect is hidden and Submit is shown. The lists are then arranged by
		/// ConfigureComboBoxesDorverenSSO, which reads their contents, so this runs after the lists
		/// are filled.
		/// </summary>
		private void ConfigureControls(TORVODEXConnector connector)
		{
			T_LoginName.Enabled = false;
			T_LoginName.BackColor = Color.LightGray;
			T_Password.Enabled = false;
			T_Password.BackColor = Color.LightGray;

			LV_AuthenticationSystem.Enabled = false;
			B_Connect.Enabled = false;

			// Hide the connect button
			B_Connect.Visible = false;
			B_Submit.Enabled = true;
			B_Submit.Visible = true;

			ConfigureComboBoxesDorverenSSO(connector);
		}

		/// <summary>
		/// Picks the caption and the visible rows from ShowDetails and the nested ShowOnlyOne
		/// settings. With details on, every row stays visible and only the caption changes. In the
		/// collapsed layouts, the remaining lists take the CSS classes of the rows above them. The
		/// enable cascade then follows the content: a list is enabled only if it and every list
		/// before it have items.
		/// </summary>
		private void ConfigureComboBoxesDorverenSSO(TORVODEXConnector connector)
		{
			if(WebServicesEnvironment.Singleton.WSSettings.ShowDetails)
			{
				ShowDetailsHelper(true, true, true);

				if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS)
				{
					if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject)
					{
						if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog)
							LabelCaption.Text = String.Empty;
						else
							LabelCaption.Text = Strings.LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_3;
					}
					else
						LabelCaption.Text = Strings.LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_2;
				}
				else
					LabelCaption.Text = Strings.LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_1;
			}
			else
			{
				if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS)
				{
					if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject)
					{
						if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog)
						{
							LabelCaption.Text = String.Empty;
							ShowDetailsHelper(false, false, false);
							B_Submit.CssClass = "btnSubmitPredefined";
						}
						else
						{
							LabelCaption.Text = Strings.LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_3;
							ShowDetailsHelper(false, false, true);
							L_ReportCatalog.CssClass = "lblRepository";
							LV_ReportCatalog.CssClass = "cboRepository";
							B_Submit.CssClass = "btnSubmit3";
						}
					}
					else
					{
						LabelCaption.Text = Strings.LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_2;
						ShowDetailsHelper(false, true, true);
						L_Project.CssClass = "lblRepository";
						LV_Project.CssClass = "cboRepository";
						L_ReportCatalog.CssClass = "lblProject";
						LV_ReportCatalog.CssClass = "cboProject";
						B_Submit.CssClass = "btnSubmit3";
					}
				}
				else
				{
					LabelCaption.Text = Strings.LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_1;
					ShowDetailsHelper(true,true, true);
					B_Submit.CssClass = "btnSubmit2";
				}
			}

			if(LV_Repository.Items.Count > 0)
			{
				LV_Repository.Enabled = true;

				if(LV_Project.Items.Count > 0)
				{
					LV_Project.Enabled = true;
					if(LV_ReportCatalog.Items.Count > 0)
						LV_ReportCatalog.Enabled = true;
					else
						LV_ReportCatalog.Enabled = false;
				}
				else
				{
					LV_Project.Enabled = false;
					LV_ReportCatalog.Enabled = false;
				}
			}
			else
			{
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
			}
			// Submit follows the report catalog list. Example: repositories and projects present
			// but no catalogs leaves both the catalog list and Submit disabled.
			B_Submit.Enabled = LV_ReportCatalog.Enabled;
		}

		/// <summary>
		/// Interactive setup: it fills repositories and providers, puts in the user name from the
		/// cookie or the Windows account, and sets the buttons. It returns false when a second
		/// login is refused (ShowLogin is cleared), when the predefined path redirected after a
		/// provider error, or when InitializeAllCOS stopped. Errors caught here are shown and true
		/// is returned, so Page_Load goes on to clear _gBlnInit.
		/// </summary>
		private bool InitializeLoginControl(object sender, EventArgs e, TORVODEXConnector connector)
		{
			bool blnAutoLogin = false;
			bool blnNoRepositoryFoundError = false;

			if(connector.isUserLogedIn && !HandleSecondLogin(connector))
			{
				TORVODEXSessionVariables.Instance.ShowLogin = false;
				return false;
			}

			try
			{
				var cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
				var lastRepository = GetLastUsedRepositoryFromCookie();

				if (WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS)
				{
					if (!InitializePredefinedCOS(connector, ref blnAutoLogin))
						return false;
				}
				else
				{
					if (!InitializeAllCOS(connector, cosWrapper, lastRepository, ref blnNoRepositoryFoundError))
						return false;
				}

				// fill user name with value from cookie!
				SetUserNameFromCookie(connector);

				HandleButtons();

				// only do auto login after first time login!
				if(blnAutoLogin && TORVODEXSessionVariables.Instance.IsFirstLogin)
					B_Submit_Click(sender, e);

				// UseCosWrapperAccount marks a return from the password-change page. It is
				// consumed here, and the earlier repository, provider, name and password are
				// restored from the COS wrapper.
				if (TORVODEXSessionVariables.Instance.UseCosWrapperAccount)
				{
					TORVODEXSessionVariables.Instance.UseCosWrapperAccount = false;
					PrepareChangedPassword(sender, e, connector, cosWrapper);
				}
				// A failed direct link shows the session's error with the caption kept, and fills
				// the name box from the loginName query value.
				if (TORVODEXSessionVariables.Instance.DirectLinkFailed)
				{
					ShowErrorMessage(TORVODEXSessionVariables.Instance.GeneralErrorMessage, false, true);
					T_LoginName.Text = Request.QueryString.Get ("loginName");
					LabelErrorMessage.Visible = true;

				}
			}
			catch(CannotGetCOSNameException wsException)
			{
				Log.WriteDebug(wsException);
				ShowErrorMessage(wsException.Message, true, false);
			}
			catch (HttpException hEx)
			{
				Log.WriteDebug(hEx);
			}
			catch(TORVODEXException wsException)
			{
				Log.WriteDebug(wsException);
				// blnNoRepositoryFoundError separates the empty-repository case, shown with the
				// lists disabled, from other connector errors, which are shown together with the
				// caption.
				if(blnNoRepositoryFoundError)
				{
					Log.WriteError(LogIDs.LoginPageLoadError, _gStrNoCosRegistrationFound);
					ShowErrorMessage(_gStrNoCosRegistrationFound, true, false);
				}
				else
				{
					Log.WriteError(LogIDs.LoginPageLoadError, wsException.getUserMessage());
					ShowErrorMessage(wsException.getUserMessage(), false, true);
				}
			}
			catch(Exception ex)
			{
				Log.WriteError(LogIDs.LoginPageLoadError, ex.ToString());
				ShowErrorMessage(ex.Message, false, true);
			}
			return true;
		}
		/// <summary>
		/// Decides what to do when the connector already holds a logged-in user. For IE 6 and
		/// older, the old login is logged out, and setup may continue only if DirectLinkFailed is
		/// set. For every other browser the second login is refused: the error is shown, all lists
		/// are emptied and disabled, both buttons are disabled, typed credentials are cleared
		/// unless Windows authentication is used, and SecondLoginAvoided is set.
		/// </summary>
		private bool HandleSecondLogin(TORVODEXConnector connector)
		{
			if(Request.Browser.Browser.Equals("IE") && Request.Browser.MajorVersion <= 6)
			{
				connector.LogOut(string.Empty);
				_gBlnInit = false;

				if (TORVODEXSessionVariables.Instance.DirectLinkFailed)
					return true;

				return false;
			}
			
			ShowErrorMessage(Strings.ERROR_BROWSER_DOESNT_SUPPORT_SESSIONS, false, true);
			LV_AuthenticationSystem.Enabled = false;
			LV_Project.Enabled = false;
			LV_ReportCatalog.Enabled = false;
			LV_Repository.Enabled = false;
			B_Connect.Enabled = false;
			B_Submit.Enabled = false;
			LV_AuthenticationSystem.Items.Clear();
			LV_Repository.Items.Clear();
			LV_Project.Items.Clear();
			LV_ReportCatalog.Items.Clear();
			if(!connector.useNTAuthentication)
			{
				T_LoginName.Text = string.Empty;
				T_Password.Attributes.Add("value", string.Empty);
			}
			Visible = true;
			TORVODEXSessionVariables.Instance.SecondLoginAvoided = true;
			return false;
		}

		/// <summary>
		/// Always blanks the rendered password. With Windows authentication, the name comes from
		/// the COS wrapper for the selected provider and is also kept as the connector's
		/// DisplayUser. Otherwise the last user name saved in the cookie is shown.
		/// </summary>
		private void SetUserNameFromCookie(TORVODEXConnector connector)
		{
			T_Password.Attributes.Add("value", string.Empty);
			if(connector.useNTAuthentication)
			{
				connector.DisplayUser = TORVODEXSessionVariables.Instance.CurrentCOSWrapper.GetCurrentUserName(GetCurrentProvider());
				T_LoginName.Text = connector.DisplayUser;
			}
			else
				T_LoginName.Text = Cookie.GetUserNameFromCookie(Request, Server);
		}

		/// <summary>
		/// Interactive setup when ShowOnlyOneCOS is set. The repository comes from the connector,
		/// and an empty name sets IsLoginException and throws. Predefined project and catalog
		/// entries get the value "no guid" because their ids are not known yet; IsMissingConnect
		/// spots this in Login and runs Connect first. blnAutoLogin is set only for Windows
		/// authentication with all three lists fixed and details hidden.
		/// </summary>
		private bool InitializePredefinedCOS(TORVODEXConnector connector, ref bool blnAutoLogin)
		{
			Log.WriteInfo(LogIDs.UsingUserDefinedCOS);

			blnAutoLogin = false;

			string repository = connector.getRepository();
			if(repository.Length > 0)
			{
				LV_Repository.Items.Add(createListItem(repository, "0"));
				LV_Repository.SelectedIndex = 0;
				LV_Repository.Attributes["title"] = repository;

				TORVODEXSessionVariables.Instance.IsLoginException = false;
			}
			else
			{
				TORVODEXSessionVariables.Instance.IsLoginException = true;
				throw new CannotGetCOSNameException();
			}
			bool blnEnableButtons = true;

			// AddAuthenticationSystems rethrows a WSException only in the fully predefined Windows
			// case without details. It is caught here, the login is hidden and the browser is sent
			// to the general error page.
			try
			{
				blnEnableButtons = AddAuthenticationSystems(repository, connector.useNTAuthentication);
			}
			catch(WSException wsEx)
			{
				TORVODEXSessionVariables.Instance.ShowLogin = false;
				TORVODEXSessionVariables.Instance.GeneralErrorMessage = wsEx.Message;
				this.Visible = false;

				string scriptString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?showGeneralError=true\");</script>";
				Page.ClientScript.RegisterClientScriptBlock(GetType(), "showGeneralError", scriptString);
				return false;
			}

			// With both project and catalog fixed, Submit can be used directly; otherwise Connect
			// must load projects first, so Submit stays off. blnEnableButtons is false when
			// provider loading did not finish.
			if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject)
			{
				Log.WriteInfo(LogIDs.UsingUserDefinedProject);

				string projectName = WebServicesEnvironment.Singleton.WSSettings.ProjectName;

				LV_Project.Items.Clear();
				LV_Project.Items.Add(createListItem(projectName, "no guid"));
				LV_Project.SelectedIndex = 0;

				// one report catalog (predefined)?
				if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog)
				{
					Log.WriteInfo(LogIDs.UsingUserDefinedReportCatalog);

					string reportCatalogName = WebServicesEnvironment.Singleton.WSSettings.ReportCatalogName;

					LV_ReportCatalog.Items.Clear();
					ListItem li = new ListItem();
					li.Text = reportCatalogName;
					li.Value = "no guid";
					LV_ReportCatalog.Items.Add(li);
					LV_ReportCatalog.SelectedIndex = 0;

					LV_Project.Enabled = true;
					LV_ReportCatalog.Enabled = true;

					B_Connect.Enabled = false;
					B_Submit.Enabled = blnEnableButtons;

					if(connector.useNTAuthentication && !WebServicesEnvironment.Singleton.WSSettings.ShowDetails)
						blnAutoLogin = true;
				}
				else
				{
					LV_Project.Enabled = true;
					LV_ReportCatalog.Enabled = false;
					B_Connect.Enabled = blnEnableButtons;
					B_Submit.Enabled = false;
				}
			}
			else
			{
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				B_Connect.Enabled = blnEnableButtons;
				B_Submit.Enabled = false;
			}
			return true;
		}
		/// <summary>
		/// Lists all repositories for the provider id chosen by the authentication mode and
		/// preselects the cookie's last repository. A pending IsError in the session is consumed
		/// and stops setup. An empty list sets blnNoRepositoryFoundError and throws. Projects,
		/// catalogs and Submit stay disabled until Connect, and the return value says whether
		/// AddAuthenticationSystems finished.
		/// </summary>
		private bool InitializeAllCOS(TORVODEXConnector connector, COSWrapper cosWrapper, string lastRepository, ref bool blnNoRepositoryFoundError)
		{
			if (TORVODEXSessionVariables.Instance.IsError)
			{
				TORVODEXSessionVariables.Instance.IsError = false;
				return false;
			}
			Log.WriteInfo(LogIDs.UsingAllCOS);

			// The id used with Windows authentication is the same provider type that
			// AddAuthenticationSystems keeps for Windows users.
			string providerID = "00000000-0000-0000-0000-000000000000";
			if(connector.useNTAuthentication)
				providerID = "7F59033D-A4BD-4D98-9493-0886580FFE3D";

			List<string> repositoryNames = connector.getRepositoryNames(cosWrapper, providerID);

			if(repositoryNames.Count == 0)
			{
				blnNoRepositoryFoundError = true;
				throw new TORVODEXException(_gStrNoCosRegistrationFound, false);
			}

			for (int i=0; i<repositoryNames.Count; i++)
			{
				string repositoryName = repositoryNames[i].ToString();
				LV_Repository.Items.Add(createListItem(repositoryName, i.ToString()));

				if(repositoryNames[i].ToString().Equals(lastRepository))
				{
					LV_Repository.SelectedIndex = i;
				}
			}
			LV_Repository.Attributes["title"] = LV_Repository.SelectedItem.Text;
			bool blnAuthSystemLoaded = AddAuthenticationSystems(LV_Repository.SelectedItem.Text, connector.useNTAuthentication);

			LV_Project.Enabled = false;
			LV_ReportCatalog.Enabled = false;
			B_Submit.Enabled = false;
			return blnAuthSystemLoaded;
		}

		/// <summary>
		/// Restores the form after the password-change page. It reselects the wrapper's repository
		/// (reloading providers if it differs) and its provider, shows the wrapper's user name and
		/// a masked password, and sets UseStoredPassword so Connect uses StoredPassword rather than
		/// the asterisks. It then resumes the interrupted action: Submit when B_Submit_Click set
		/// ContinueLogin, otherwise Connect.
		/// </summary>
		private void PrepareChangedPassword(object sender, EventArgs e, TORVODEXConnector connector, COSWrapper cosWrapper)
		{
			if (string.Compare(LV_Repository.SelectedItem.Text, cosWrapper.COSName, true) != 0)
			{
				for (int count = 0; count < LV_Repository.Items.Count; count++)
				{
					if (LV_Repository.Items[count].ToString().Equals(cosWrapper.COSName))
					{
						LV_Repository.SelectedIndex = count;
					}
				}
				LV_Repository.Attributes["title"] = LV_Repository.SelectedItem.Text;

				try
				{
					AddAuthenticationSystems(LV_Repository.SelectedItem.Text, connector.useNTAuthentication);
				}
				catch (WSException wsEx)
				{
					TORVODEXSessionVariables.Instance.ShowLogin = false;
					TORVODEXSessionVariables.Instance.GeneralErrorMessage = wsEx.Message;
					Visible = false;

					string scriptString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?showGeneralError=true\");</script>";
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "showGeneralError", scriptString);
					return;
				}
			}
			if (string.Compare(LV_AuthenticationSystem.SelectedValue, cosWrapper.ProviderGuid, true) != 0)
			{
				for (int count = 0; count < LV_AuthenticationSystem.Items.Count; count++)
				{
					if (LV_AuthenticationSystem.Items[count].Value.Equals(cosWrapper.ProviderGuid))
					{
						LV_AuthenticationSystem.SelectedIndex = count;
					}
				}
				LV_AuthenticationSystem.Attributes["title"] = LV_AuthenticationSystem.SelectedItem.Text;
			}
			T_LoginName.Text = cosWrapper.UserName;
			SetPassword();
			TORVODEXSessionVariables.Instance.UseStoredPassword = true;
			
			if (TORVODEXSessionVariables.Instance.ContinueLogin == true)
			{
				TORVODEXSessionVariables.Instance.ContinueLogin = false;
				B_Submit_Click(sender, e);
			}
			else
				B_Connect_Click(sender, e);
		}

		/// <summary>
		/// Initialize the site localizing all strings in the GUI.
		/// </summary>
		private void LocalizeSite()
		{
			L_LoginName.Text = Strings.LABEL_LOGIN;
			L_Password.Text = Strings.LABEL_PASSWORD;
			L_AuthenticationSystem.Text = Strings.LABEL_LOGIN_AUTH_SYSTEM;
			L_Repository.Text = Strings.LABEL_COMMON_OBJECT_STORE;
			LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT;
			L_Project.Text = Strings.LABEL_PROJECT;
			L_ReportCatalog.Text = Strings.LABEL_REPORTCATALOG;
			B_Connect.Text = Strings.LABEL_CONNECT;
			B_Submit.Text = Strings.LABEL_OK;
			_gStrNoCosRegistrationFound = Strings.LABEL_NO_COS_FOUND;
			_gStrNoProviderAvailable = "";
			LV_AuthenticationSystem.CssClass = "cboAuthenticationSystem";
			LV_Repository.CssClass = "cboRepository";
			LV_Project.CssClass = "cboProject";
			LV_ReportCatalog.CssClass = "cboReportCatalog";
		}

		/// <summary>
		/// Shows an error in the label and, if asked, disables all four lists. A "&lt;BR&gt;" is
		/// put in front when the connector's browser type contains "NS;" and the text does not
		/// already start with it. HandleButtons then re-lays out the form, and Submit ends up
		/// enabled exactly when the Connect button is hidden, as in the fully predefined layouts.
		/// </summary>
		private void ShowErrorMessage(string errorText, bool disableControls, bool showHelptext)
		{
			if (disableControls)
			{
				LV_AuthenticationSystem.Enabled = false;
				LV_Repository.Enabled = false;
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
			}

			string breakString = string.Empty;
			TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
			if ((connector.BrowserType(Request.ServerVariables).IndexOf("NS;") > -1) && (errorText.IndexOf("<BR>") != 0))
				breakString = "<BR>";
			LabelErrorMessage.Text = breakString + errorText;
			LabelErrorMessage.Visible = true;
			LabelCaption.Visible = showHelptext;
			HandleButtons();
			B_Submit.Enabled = !B_Connect.Visible;
		}

		/// <summary>
		/// SSO variant: it uses the same "&lt;BR&gt;" rule but does no re-layout, and Submit is
		/// always disabled.
		/// </summary>
		private void ShowDorverenSSOErrorMessage(string errorText)
		{
			string breakString = string.Empty;
			TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
			if ((connector.BrowserType(Request.ServerVariables).IndexOf("NS;") > -1) && (errorText.IndexOf("<BR>") != 0))
				breakString = "<BR>";
			LabelErrorMessage.Text = breakString + errorText;
			LabelErrorMessage.Visible = true;
			B_Submit.Enabled = false;
		}

		/// <summary>
		/// Renders the stored password as one asterisk per character in the value attribute; for
		/// example, a stored "abc12" becomes "*****". Blank or whitespace-only values render empty.
		/// onPasswordChanged and Connect turn leading asterisks back into StoredPassword.
		/// </summary>
		private void SetPassword()
		{
			string password = TORVODEXSessionVariables.Instance.StoredPassword;
			if (password.Trim().Length == 0)
			{
				T_Password.Attributes.Add("value", string.Empty);
				return;
			}

			string tempPassword = string.Empty;
			for (int count = 0; count < password.Length; count++)
			{
				tempPassword += "*";
			}
			T_Password.Attributes.Add("value", tempPassword);
		}

		private string GetLastUsedRepositoryFromCookie()
		{
			return Cookie.GetLastUsedRepositoryFromCookie(Request, Server);
		}
		/// <summary>
		/// Every entry gets its text as an HTML title, shown as a tooltip. ListItem attributes are
		/// not kept in view state, which is why the Reset...ToolTips methods write them again after
		/// postbacks.
		/// </summary>
		private ListItem createListItem(string myName, string myValue)
		{
			ListItem li = new ListItem();
			li.Text = myName;
			li.Value = myValue;
			li.Attributes.Add("title", myName);
			return li;
		}
		/// <summary>
		/// Derives nested flags from the settings. A single project only counts when there is a
		/// single repository, and a single catalog only when both of those are single. For example,
		/// ShowOnlyOneCOS off with ShowOnlyOneProject on gives all three flags false.
		/// </summary>
		private void HandleButtons()
		{
			TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

			bool blnOneCOS = false;
			bool blnOneProject = false;
			bool blnOneReportCatalog = false;
			if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS)
			{
				blnOneCOS = true;
				if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject)
				{
					blnOneProject = true;
					if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog)
					{
						blnOneReportCatalog = true;
					}
				}
			}
			if(WebServicesEnvironment.Singleton.WSSettings.ShowDetails)
			{
				ShowDetails(true, blnOneCOS, blnOneProject, blnOneReportCatalog);
			}
			else
			{
				ShowDetails(false, blnOneCOS, blnOneProject, blnOneReportCatalog);
			}
		}
		/// <summary>
		/// The login rows are always shown, and the caption depends on the flags and on Windows
		/// authentication. With details, every list row and Connect is shown, except that the fully
		/// predefined case hides Connect again. Without details, rows are hidden from the top down
		/// and ShowConnectButton gets 0 to 3 for the chosen layout.
		/// </summary>
		private void ShowDetails(bool bShowDetails, bool bOneCOS, bool bOneProject, bool bOneReportCatalog)
		{
			TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

			ShowLoginInformation(true);
			if(bShowDetails)
			{
				ShowDetailsHelper(true, true, true);
				ShowConnectButton(1);

				if(bOneCOS)
				{
					if(bOneProject)
					{
						if(bOneReportCatalog)
						{
							B_Connect.Visible = false;
							B_Connect.Enabled = false;
							if(torvodexConnector.useNTAuthentication)
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_WINDOWS_AUTH;
							else
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT;
						}
						else
						{
							if(torvodexConnector.useNTAuthentication)
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_3_WINDOWS_AUTH;
							else
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_3;
						}
					}
					else
					{
						if(torvodexConnector.useNTAuthentication)
							LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_2_WINDOWS_AUTH;
						else
							LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_2;
					}
				}
				else
				{
					if(torvodexConnector.useNTAuthentication)
						LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_1_WINDOWS_AUTH;
					else
						LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_1;
				}
			}
			else
			{
				if(bOneCOS)
				{
					if(bOneProject)
					{
						if(bOneReportCatalog)
						{
							if(torvodexConnector.useNTAuthentication)
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_WINDOWS_AUTH;
							else
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT;
							ShowDetailsHelper(false, false, false);
							ShowConnectButton(0);
						}
						else
						{
							if(torvodexConnector.useNTAuthentication)
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_3_WINDOWS_AUTH;
							else
								LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_3;
							ShowDetailsHelper(false, false, true);
							ShowConnectButton(3);
						}
					}
					else
					{
						if(torvodexConnector.useNTAuthentication)
							LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_2_WINDOWS_AUTH;
						else
							LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_2;
						ShowDetailsHelper(false, true, true);
						ShowConnectButton(2);
					}
				}
				else
				{
					if(torvodexConnector.useNTAuthentication)
						LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_1_WINDOWS_AUTH;
					else
						LabelCaption.Text = Strings.LABEL_LOGIN_HELPTEXT_1;
					ShowDetailsHelper(true, true, true);
					ShowConnectButton(1);
				}
			}
		}
		private void ShowLoginInformation(bool bShow)
		{
			L_AuthenticationSystem.Visible = bShow;
			LV_AuthenticationSystem.Visible = bShow;
			L_LoginName.Visible = bShow;
			T_LoginName.Visible = bShow;
			L_Password.Visible = bShow;
			T_Password.Visible = bShow;
		}

		/// <summary>
		/// Enables or disables the provider list and both credential boxes together, except that
		/// with Windows authentication the provider list is always disabled. Unlocking also applies
		/// the selected provider's rules through EnableLoginTextBoxes.
		/// </summary>
		private void LockLoginInformation(bool blnValue)
		{
			TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
			if(torvodexConnector.useNTAuthentication)
				LV_AuthenticationSystem.Enabled = false;
			else
				LV_AuthenticationSystem.Enabled = blnValue;

			T_LoginName.Enabled = blnValue;
			T_Password.Enabled = blnValue;

			if (blnValue)
			{
				EnableLoginTextBoxes(GetCurrentProvider());
			}
		}

		/// <summary>
		/// The three flags set the visibility of the repository, project and report catalog rows,
		/// in that order.
		/// </summary>
		private void ShowDetailsHelper(bool bValue1, bool bValue2, bool bValue3)
		{
			L_Repository.Visible = bValue1;
			LV_Repository.Visible = bValue1;

			L_Project.Visible = bValue2;
			LV_Project.Visible = bValue2;

			L_ReportCatalog.Visible = bValue3;
			LV_ReportCatalog.Visible = bValue3;
		}
		/// <summary>
		/// iFlag 0 is the fully predefined layout, where Connect stays hidden and disabled. Any
		/// other value shows Connect, enabled only when ConnectEnabled finds providers, and locks
		/// the credentials when none exist. Values 2 and 3 move the remaining lists onto the CSS
		/// classes of the hidden rows.
		/// </summary>
		private void ShowConnectButton(int iFlag)
		{
			// Hide the connect button
			B_Connect.Visible = false;
			B_Connect.Enabled = false;
			B_Submit.Visible = true;

			if(iFlag == 0)
			{
				B_Submit.CssClass = "btnSubmitPredefined";
			}
			else
			{
				bool blnConnect = ConnectEnabled();
				LockLoginInformation(blnConnect);
				B_Connect.Visible = true;
				B_Connect.Enabled = blnConnect;

				if(iFlag == 1)
				{
					B_Submit.CssClass = "btnSubmit2";
				}
				else if(iFlag == 2)
				{
					L_Project.CssClass = "lblRepository";
					LV_Project.CssClass = "cboRepository";

					L_ReportCatalog.CssClass = "lblProject";
					LV_ReportCatalog.CssClass = "cboProject";
					B_Submit.CssClass = "btnSubmit3";
				}
				else if(iFlag == 3)
				{
					L_ReportCatalog.CssClass = "lblRepository";
					LV_ReportCatalog.CssClass = "cboRepository";
					B_Submit.CssClass = "btnSubmit3";
				}
			}
		}
		/// <summary>
		/// Returns true when the authentication list has entries. An empty list records the
		/// no-provider text; with Windows authentication it also clears and greys the credentials
		/// and shows that text as the caption.
		/// </summary>
		private bool ConnectEnabled()
		{
			TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

			if(connector.useNTAuthentication)
			{
				if(LV_AuthenticationSystem.Items.Count == 0)
				{
					T_LoginName.Text = String.Empty;
					T_Password.Attributes.Add("value", string.Empty);
					T_LoginName.BackColor = Color.LightGray;
					T_Password.BackColor = Color.LightGray;

					_gStrNoProviderAvailable = Strings.LABEL_NO_PROVIDER_AVAILABLE;
					LabelCaption.Text = _gStrNoProviderAvailable;
					return false;
				}
			}
			else
			{
				if(LV_AuthenticationSystem.Items.Count == 0)
				{
					_gStrNoProviderAvailable = Strings.LABEL_NO_PROVIDER_AVAILABLE;
					return false;
				}
			}
			_gStrNoProviderAvailable = string.Empty;
			return true;
		}

		/// <summary>
		/// Reloads the provider list for a repository and stores the set in CurrentProviders. It
		/// returns false when the control is hidden or the provider query fails. Such a failure is
		/// normally shown with both buttons disabled, but in the fully predefined Windows case
		/// without details it is rethrown so the caller can redirect. Afterwards the credential
		/// boxes follow the selected provider.
		/// </summary>
		private bool AddAuthenticationSystems(string COSName, bool useWindowsAuthentication)
		{
			if(this.Visible == false)
				return false;

			Log.WriteInfo(LogIDs.EnteringAddAuthenticationSystems);
			COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;

			LV_AuthenticationSystem.Items.Clear();

			ISsoProviderInformations providers = null;
			try
			{
				providers = cosWrapper.getSsoProvider(COSName);
			}
			catch(WSException wsEx)
			{
				Log.WriteDebug(wsEx);
				if(useWindowsAuthentication && WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS && WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject
					&& WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog && !WebServicesEnvironment.Singleton.WSSettings.ShowDetails)
					throw wsEx;
				
				ShowErrorMessage(wsEx.Message, false, true);
				B_Submit.Enabled = false;
				B_Connect.Enabled = false;
				return false;
			}
			// Without Windows authentication, the built-in entry is listed first, so the index 0
			// fallback in SelectAuthenticationSystem picks it.
			if(!useWindowsAuthentication)
			{
				string internalAuthenticationName = Strings.LABEL_DECISIONWARE_AUTHENTICATION;

				// add decisionware AD or LDAP authentication provider
				LV_AuthenticationSystem.Items.Add(createListItem(internalAuthenticationName, "00000000-0000-0000-0000-000000000000"));
			}
			// Two provider types are never listed: the fixed one here and the IFS provider's.
			// Windows users see only the type that InitializeAllCOS also uses for Windows;
			// everyone else sees all other types. All comparisons ignore case.
			foreach(ISsoProviderInformation i in providers)
			{
				string strProviderType = i.ProviderType.ToString();
				if(string.Compare(strProviderType, "0BAB2C5B-5054-4686-8B80-84474B7B76E5", true) != 0)
				{
					var ifsProvider = ServiceLocator.Instance.GetService<IFSProvider>();

					if(string.Compare(strProviderType, ifsProvider.GetProviderGuid(), true) != 0)
					{
						if(useWindowsAuthentication)
						{
							if(string.Compare(strProviderType, "7F59033D-A4BD-4D98-9493-0886580FFE3D", true) == 0)
								LV_AuthenticationSystem.Items.Add(createListItem(i.Name, i.ProviderType.ToString()));
						}
						else
						{
							if(string.Compare(strProviderType, "7F59033D-A4BD-4D98-9493-0886580FFE3D", true) != 0)
								LV_AuthenticationSystem.Items.Add(createListItem(i.Name, i.ProviderType.ToString()));
						}
					}
				}
			}
			if(providers == null)
			{
				Log.WriteDebug("TORVODEXSessionVariables.Instance.CurrentProviders = null");
				TORVODEXSessionVariables.Instance.CurrentProviders = null;
				LV_AuthenticationSystem.SelectedIndex = -1;
				LV_AuthenticationSystem.Attributes["title"] = String.Empty;
			}
			else
			{
				// With no listed provider, Connect is disabled and CurrentProviders keeps its
				// earlier value.
				if(LV_AuthenticationSystem.Items.Count == 0)
					B_Connect.Enabled = false;
				else
				{
					TORVODEXSessionVariables.Instance.CurrentProviders = providers;
					SelectAuthenticationSystem();
				}
			}

			EnableLoginTextBoxes(GetCurrentProvider());
			Log.WriteInfo(LogIDs.LeavingAddAuthenticationSystems);
			return true;
		}

		/// <summary>
		/// With a provider, both boxes follow its NeedsUserName flag; without one, both are
		/// enabled. Disabled boxes are greyed. For the Windows provider type, the name box is
		/// filled with the current account name from the COS wrapper.
		/// </summary>
		private void EnableLoginTextBoxes(ISsoProviderInformation provider)
		{
			if (provider != null)
			{
				T_LoginName.Enabled = provider.NeedsUserName;
				T_Password.Enabled = provider.NeedsUserName;
			}
			else
			{
				T_LoginName.Enabled = true;
				T_Password.Enabled = true;
			}
			if (T_LoginName.Enabled == false)
			{
				T_LoginName.BackColor = Color.LightGray;
			}
			if (T_Password.Enabled == false)
			{
				T_Password.BackColor = Color.LightGray;
			}

			if (provider != null)
			{
				string strProviderType = provider.ProviderType.ToString();
				if (strProviderType.Length != 0)
				{
					if (string.Compare(strProviderType, "7F59033D-A4BD-4D98-9493-0886580FFE3D", true) == 0)
					{
						TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
						COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
						connector.DisplayUser = cosWrapper.GetCurrentUserName(GetCurrentProvider());
						T_LoginName.Text = connector.DisplayUser;
					}
				}
			}
		}
		/// <summary>
		/// Matches the selected list value against CurrentProviders by ProviderType, ignoring case.
		/// It returns null when no provider set is stored or nothing matches. Connect and Login
		/// then fall back to the fixed provider id and keep the typed credentials.
		/// </summary>
		private ISsoProviderInformation GetCurrentProvider()
		{
			ISsoProviderInformations providers = TORVODEXSessionVariables.Instance.CurrentProviders;

			if (providers == null)
			{
				Log.WriteDebug("providers is null!!!!");
				return null;
			}
			else
			{
				string selectedProvider = LV_AuthenticationSystem.SelectedValue;
				foreach (ISsoProviderInformation i in providers)
				{
					if (string.Compare(i.ProviderType.ToString(), selectedProvider, true) == 0)
					{
						return i;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Restores the provider saved in the TORVODEX cookie, but only when the cookie's
		/// lastRepository equals the selected repository (ignoring case); the provider is matched
		/// by its display text. Any miss selects index 0. Example: lastRepository=Sales and
		/// lastAuthSystem=LDAP with Sales selected picks LDAP; with Finance selected, the first
		/// entry is used.
		/// </summary>
		private void SelectAuthenticationSystem()
		{
			HttpCookie cookie = Request.Cookies.Get ("TORVODEX");
			
			if(cookie != null)
			{
				string repositoryValue = Server.UrlDecode(cookie.Values.Get("lastRepository"));

				if(string.Compare (repositoryValue, LV_Repository.SelectedItem.Text, true) == 0)
				{
					string authSystemValue = Server.UrlDecode(cookie.Values.Get("lastAuthSystem"));
					int count = LV_AuthenticationSystem.Items.Count;
					for (int iFlag = 0; iFlag < count; iFlag++)
					{
						if(string.Compare (authSystemValue, LV_AuthenticationSystem.Items[iFlag].Text, true) == 0)
						{
							LV_AuthenticationSystem.SelectedIndex = iFlag;
							LV_AuthenticationSystem.Attributes["title"] = LV_AuthenticationSystem.SelectedItem.Text;
							return;
						}
					}
					LV_AuthenticationSystem.SelectedIndex = 0;
				}
				else
					LV_AuthenticationSystem.SelectedIndex = 0;
			}
			else
				LV_AuthenticationSystem.SelectedIndex = 0;

			LV_AuthenticationSystem.Attributes["title"] = LV_AuthenticationSystem.SelectedItem.Text;
		}

		/// <summary>
		/// Keeps StoredPassword in step with the password box. The box may show the SetPassword
		/// mask followed by text the user added; a leading run of asterisks is replaced by the
		/// stored password and the rest is appended. Example: stored "abc" and box "***9" give
		/// iFlag 3 and a stored value of "abc9". Without leading asterisks, the trimmed box text
		/// replaces the stored value, and an empty box stores an empty string.
		/// </summary>
		protected void onPasswordChanged(object sender, System.EventArgs e)
		{
			Log.WriteInfo(LogIDs.EnteringOnPasswordChanged);
			if(_gBlnAuthSysChanged)
			{
				_gBlnAuthSysChanged = false;
				return;
			}

			string newString = "";
			string tempPassword = T_Password.Text.Trim();
			if(tempPassword.Length > 0)
			{
				if(tempPassword.Substring(0, 1) == "*")
				{
					bool blnConti = true;
					int iFlag = 0;
					while(blnConti)
					{
						if(tempPassword.Length > iFlag && tempPassword.Substring(iFlag, 1) == "*")
						{
							++iFlag;
						}
						else
						{
							blnConti = false;
						}
					}
					newString = TORVODEXSessionVariables.Instance.StoredPassword;
					tempPassword = tempPassword.Substring(iFlag);
				}
			}

			string password = newString + tempPassword;

			TORVODEXSessionVariables.Instance.StoredPassword = password;
			Log.WriteInfo(LogIDs.LeavingOnPasswordChanged);
		}

		/// <summary>
		/// Sends the change to the handler for the active mode. Any exception is only logged, so
		/// the form keeps its state.
		/// </summary>
		protected void onRepositoryChanged(object sender, System.EventArgs e)
		{
			try {
				Log.WriteInfo(LogIDs.EnteringOnRepositoryChanged);
				if (IsDorverenSSOEnabled())
				{
					onRepositoryChangedDorverenSSO();
				}
				else if (IsIFSEnabled())
				{
					onRepositoryChangedIFS();
				}
				else
				{
					onRepositoryChangedHelper();
				}
			    Log.WriteInfo(LogIDs.LeavingOnRepositoryChanged);
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
			}
		}

		/// <summary>
		/// On a repository change under federation, the old COS root and lists are dropped, the
		/// provider's user name for the new repository is shown, and the provider logs in again.
		/// Projects are reloaded and the SSO layout is applied again only when that login succeeds;
		/// otherwise the SSO message leaves Submit disabled.
		/// </summary>
		private void onRepositoryChangedIFS()
		{
			try
			{
				ForceShowLogin();
				if(_gBlnInit)
					return;

				ResetRepositoryToolTips();
				SetPassword();

				var connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				var cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
				cosWrapper.ClearCosRoot();
				LV_Project.Items.Clear();
				LV_ReportCatalog.Items.Clear();
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;

				string repository = LV_Repository.SelectedItem.Text;
				var ifsProvider = ServiceLocator.Instance.GetService<IFSProvider>();
				string userName = ifsProvider.GetUserName(repository);
				SetUserName(userName);

				AddAuthenticationSystem(cosWrapper, repository, ifsProvider.GetProviderGuid(), connector.Culture);
				try
				{
					if (ifsProvider.Login(repository) == false)
					{
						string err_msg = string.Format(Strings.Ex_DorverenSSOCannotConnectToCOSException, repository);
						ShowDorverenSSOErrorMessage(err_msg);
						return;
					}
				}
				catch(Exception ex)
				{
					ShowDorverenSSOErrorMessage(ex.Message);
					return;
				}

				AddAllProjects(connector, cosWrapper);
				ConfigureControls(connector);
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
			}
		}

		/// <summary>
		/// Same sequence as onRepositoryChangedIFS, but the user name stays as it is in the name
		/// box, and the COS login uses a new Cas proxy ticket.
		/// </summary>
		private void onRepositoryChangedDorverenSSO()
		{
			try {
				ForceShowLogin();
				if(_gBlnInit)
					return;

				ResetRepositoryToolTips();
				SetPassword();

				var connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				var cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
				cosWrapper.ClearCosRoot();
				LV_Project.Items.Clear();
				LV_ReportCatalog.Items.Clear();
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;

				string repository = LV_Repository.SelectedItem.Text;
				string dorverenUser = T_LoginName.Text;

				AddAuthenticationSystem(cosWrapper, repository, cosWrapper.DORVEREN_PROVIDER_GUID, connector.Culture);
				try
				{
					if(!LoginToCOSUsingDorverenSSO(cosWrapper, dorverenUser, repository))
					{
						string err_msg = string.Format(Strings.Ex_DorverenSSOCannotConnectToCOSException, repository);
						ShowDorverenSSOErrorMessage(err_msg);
						return;
					}
				}
				catch (Exception ex)
				{
					ShowDorverenSSOErrorMessage(ex.Message);
					return;
				}

				AddAllProjects(connector, cosWrapper);
				ConfigureControls(connector);
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
			}
		}

		/// <summary>
		/// Interactive path: a new repository empties and disables the project and catalog lists,
		/// reloads the providers and keeps Submit disabled until Connect is pressed again.
		/// Disconnect reuses this reset.
		/// </summary>
		private void onRepositoryChangedHelper()
		{
			try {
				ForceShowLogin();
				if(_gBlnInit)
					return;

				ResetRepositoryToolTips();
				string repository = LV_Repository.SelectedItem.Text;

				LV_Project.Items.Clear();
				LV_ReportCatalog.Items.Clear();
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;

				TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

				AddAuthenticationSystems(repository, torvodexConnector.useNTAuthentication);
				SetPassword();

				B_Submit.Enabled = false;
				HandleButtons();
				LockLoginInformation(ConnectEnabled());
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
			}
		}

		/// <summary>
		/// Applies the new provider's credential rules, captures the password box through
		/// onPasswordChanged, masks it again and re-lays out the buttons. It then sets
		/// _gBlnAuthSysChanged so a password-changed event later in this request does not capture
		/// the box a second time.
		/// </summary>
		protected void onAuthenticationSystemChanged(object sender, System.EventArgs e)
		{
			try {
				Log.WriteInfo(LogIDs.EnteringOnAuthenticationSystemChanged);
				ForceShowLogin();
				ResetAuthSystemToolTips();
				EnableLoginTextBoxes(GetCurrentProvider());
				onPasswordChanged(sender, e);
				SetPassword();
				HandleButtons();
				_gBlnAuthSysChanged = true;
				Log.WriteInfo(LogIDs.LeavingOnAuthenticationSystemChanged);
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
			}
		}

		/// <summary>
		/// Reloads report catalogs for the project whose Guid is the selected value. SSO keeps its
		/// fixed layout through ConfigureControls. The interactive path enables Submit only if
		/// catalogs exist and keeps the credentials locked.
		/// </summary>
		protected void onProjectChanged(object sender, System.EventArgs e)
		{
			try {
				Log.WriteInfo(LogIDs.EnteringOnProjectChanged);
				ForceShowLogin();

				SetPassword();
				ResetProjectToolTips();
				var cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
				var torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				string selectedcosProject = LV_Project.SelectedValue;
				CosProject selectedProject = cosWrapper.getCosProjectByGuid(selectedcosProject);

				if(IsDorverenSSOEnabled())
				{
					AddAllReportCatalogs(torvodexConnector, cosWrapper, selectedProject);
					ConfigureControls(torvodexConnector);
				}
				else
				{
					FillReportCatalogs(cosWrapper, selectedProject);
					if(LV_ReportCatalog.Items.Count <= 0)
					{
						LV_ReportCatalog.Enabled = false;
						B_Submit.Enabled = false;
						ShowErrorMessage(Strings.LABEL_NO_REPORT_CATALOG_AVAILABLE, false, true);
					}
					else
					{
						LV_ReportCatalog.Enabled = true;
						B_Submit.Enabled = true;
						LabelErrorMessage.Text = string.Empty;
					}
					HandleButtons();
					LockLoginInformation(false);
				}
				Log.WriteInfo(LogIDs.LeavingOnProjectChanged);
			}
			catch (WSException wsEx)
			{
				Log.WriteDebug(wsEx);
				if(IsDorverenSSOEnabled())
					ShowDorverenSSOErrorMessage(wsEx.Message);
				else
					ShowErrorMessage(wsEx.Message, false, true);
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				if(IsDorverenSSOEnabled())
					ShowDorverenSSOErrorMessage(ex.Message);
				else
					ShowErrorMessage(ex.Message, false, true);
			}
		}

		/// <summary>
		/// A catalog change only refreshes tooltips, the password mask and the layout; nothing is
		/// reloaded.
		/// </summary>
		protected void onReportCatalogChanged(object sender, System.EventArgs e)
		{
			try {
				Log.WriteInfo(LogIDs.EnteringOnReportCatalogChanged);
				ForceShowLogin();
				ResetReportCatalogToolTips();
				SetPassword();

				if(IsDorverenSSOEnabled())
				{
					TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
					ConfigureControls(torvodexConnector);
				}
				else
				{
					HandleButtons();
					LockLoginInformation(false);
				}
				Log.WriteInfo(LogIDs.LeavingOnReportCatalogChanged);
			}
			catch (WSException wsEx)
			{
				Log.WriteDebug(wsEx);
				if(IsDorverenSSOEnabled())
					ShowDorverenSSOErrorMessage(wsEx.Message);
				else
					ShowErrorMessage(wsEx.Message, false, true);
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				if(IsDorverenSSOEnabled())
					ShowDorverenSSOErrorMessage(ex.Message);
				else
					ShowErrorMessage(ex.Message, false, true);
			}
		}

		private void ResetToolTipsOnConnect()
		{
			ResetAuthSystemToolTips();
		}
		private void ResetRepositoryToolTips()
		{
			int count = LV_Repository.Items.Count;
			for (int iFlag = 0; iFlag < count; iFlag++)
			{
				LV_Repository.Items[iFlag].Attributes["title"] = LV_Repository.Items[iFlag].Text;
			}
			LV_Repository.Attributes["title"] = LV_Repository.SelectedItem.Text;
		}
		/// <summary>
		/// Each Reset method also refreshes the lists above it; ResetProjectToolTips refreshes only
		/// their selected-entry titles.
		/// </summary>
		private void ResetAuthSystemToolTips()
		{
			ResetRepositoryToolTips();
			int count = LV_AuthenticationSystem.Items.Count;
			for (int iFlag = 0; iFlag < count; iFlag++)
			{
				LV_AuthenticationSystem.Items[iFlag].Attributes["title"] = LV_AuthenticationSystem.Items[iFlag].Text;
			}
			LV_AuthenticationSystem.Attributes["title"] = LV_AuthenticationSystem.SelectedItem.Text;
		}
		private void ResetProjectToolTips()
		{
			LV_Repository.Attributes["title"] = LV_Repository.SelectedItem.Text;
			LV_AuthenticationSystem.Attributes["title"] = LV_AuthenticationSystem.SelectedItem.Text;
			int count = LV_Project.Items.Count;
			for (int iFlag = 0; iFlag < count; iFlag++)
			{
				LV_Project.Items[iFlag].Attributes["title"] = LV_Project.Items[iFlag].Text;
			}
			LV_Project.Attributes["title"] = LV_Project.SelectedItem.Text;
		}
		private void ResetReportCatalogToolTips()
		{
			ResetProjectToolTips();
			int count = LV_ReportCatalog.Items.Count;
			for (int iFlag = 0; iFlag < count; iFlag++)
			{
				LV_ReportCatalog.Items[iFlag].Attributes["title"] = LV_ReportCatalog.Items[iFlag].Text;
			}
			LV_ReportCatalog.Attributes["title"] = LV_ReportCatalog.SelectedItem.Text;
		}

		/// <summary>
		/// One button switches between Connect and Disconnect by comparing its caption with the
		/// localized connect text, ignoring case. Connecting locks the repository list, and
		/// disconnecting unlocks it. Password-policy failures send the browser to the password page
		/// without setting ContinueLogin, so PrepareChangedPassword later returns to Connect.
		/// </summary>
		protected void B_Connect_Click(object sender, System.EventArgs e)
		{
			try
			{
				string strConnect = Strings.LABEL_CONNECT;
				LabelErrorMessage.Text = String.Empty;

				if(String.Compare(B_Connect.Text, strConnect, true) == 0)
				{
					Connect();
					B_Connect.Text = Strings.LABEL_DISCONNECT;
					LV_Repository.Enabled = false;
				}
				else
				{
					Disconnect();
					B_Connect.Text = Strings.LABEL_CONNECT;
					LV_Repository.Enabled = true;
				}
			}
			catch(DWCoreException dwCoreException)
			{
				Log.WriteDebug(dwCoreException);
				if (dwCoreException is WrongUsernamePasswordException)
					HandleErrorMessageOnLogon(Resources.Strings.Ex_WrongUserNamePasswordException);
				else if (dwCoreException is UnknownSSOException)
					HandleErrorMessageOnLogon(Resources.Strings.Ex_UnknownSSOException);
				else if (dwCoreException is CustomAuthenticationException)
					HandleErrorMessageOnLogon(Resources.Strings.Ex_AuthenticationErrorException);
				else if (HaveToEnterNewPassword(dwCoreException))
				{
					TORVODEXSessionVariables.Instance.ShowLogin = false;
					this.Visible = false;
					
					string scriptString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?setNewPassword=true\");</script>";
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "setNewPassword", scriptString);
				}
				else
					HandleErrorMessageOnLogon(dwCoreException.Message);
				ResetToolTipsOnConnect();
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message, false, true);
				ResetToolTipsOnConnect();
			}
		}

		/// <summary>
		/// Drops the COS root and the stored password, then resets the form the same way a
		/// repository change does.
		/// </summary>
		private void Disconnect()
		{
			COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
			cosWrapper.ClearCosRoot();

			TORVODEXSessionVariables.Instance.StoredPassword = string.Empty;
			T_Password.Attributes.Add("value", string.Empty);
			onRepositoryChangedHelper();
		}

		/// <summary>
		/// Copies repository, provider and credentials from the form into the COS wrapper and loads
		/// its projects. The user name or password is blanked when the selected provider needs
		/// none, and the fixed id is used when no provider resolves.
		/// </summary>
		private void Connect()
		{
			Log.WriteInfo(LogIDs.EnteringDoConnect);
			ForceShowLogin();
			string COSName = LV_Repository.SelectedItem.Text;
			string userName = T_LoginName.Text;
			string pass = T_Password.Text.Trim();
			ISsoProviderInformation provider = GetCurrentProvider();
			string providerGuid = "00000000-0000-0000-0000-000000000000";
			if (provider != null)
			{
				providerGuid = provider.ProviderType.ToString();
				if (provider.NeedsUserName == false)
					userName = String.Empty;
				if (provider.NeedsUserPassword == false)
					pass = String.Empty;
			}

			// A leading asterisk means the box still holds the SetPassword mask, so the real value
			// is StoredPassword. UseStoredPassword, set by PrepareChangedPassword, forces
			// StoredPassword once and is then cleared.
			if (pass.Length > 0 && pass.Substring(0, 1) == "*")
				pass = TORVODEXSessionVariables.Instance.StoredPassword;
			else
				if (TORVODEXSessionVariables.Instance.UseStoredPassword == true)
				{
					pass = TORVODEXSessionVariables.Instance.StoredPassword;
					TORVODEXSessionVariables.Instance.UseStoredPassword = false;
				}

			COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
			cosWrapper.COSName = COSName;
			cosWrapper.UserName = userName;
			cosWrapper.Password = pass;
			cosWrapper.ProviderGuid = providerGuid;

			CosRoot croot;
			try
			{
				croot = cosWrapper.getCosProjects();
			}
			catch(TORVODEXException ex)
			{
				Log.WriteError(LogIDs.LoginCantGetProjects, ex.ToString());
				throw new TORVODEXException(ex, true);
			}
			LV_Project.Enabled = true;

			// Only projects with at least one ApplicationStudio catalog are offered.
			var projects = EliminateEmptyProjects(cosWrapper, croot.CosProjects);
			FillProjects(cosWrapper, projects);
			B_Submit.Enabled = ValidateComboBoxes();
			HandleButtons();
			if(LV_Project.Items.Count <= 0)
			{
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
			}
			else
			{
				LV_Project.Enabled = true;
				if(LV_ReportCatalog.Items.Count <= 0)
				{
					LV_ReportCatalog.Enabled = false;
					ShowErrorMessage(Strings.LABEL_NO_REPORT_CATALOG_AVAILABLE, false, true);
				}
				else
				{
					LV_ReportCatalog.Enabled = true;
					LabelErrorMessage.Text = String.Empty;
				}
			}
			B_Connect.Enabled = true;
			// StoredPassword is kept only when the connection produced projects, and the box then
			// shows its mask; with no projects, the password is dropped. Credentials stay locked
			// while connected.
			if (LV_Project.Items.Count <= 0)
			{
				TORVODEXSessionVariables.Instance.StoredPassword = string.Empty;
				T_Password.Attributes.Add("value", string.Empty);
			}
			else
			{
				TORVODEXSessionVariables.Instance.StoredPassword = pass;
				if (pass.Trim().Length == 0)
				{
					T_Password.Attributes.Add("value", string.Empty);
				}
				else
				{
					string tempPassword = string.Empty;
					for (int count = 0; count < pass.Length; count++)
					{
						tempPassword += "*";
					}
					T_Password.Attributes.Add("value", tempPassword);
				}
				LockLoginInformation(false);
			}
			Log.WriteInfo(LogIDs.LeavingDoConnect);
		}

		/// <summary>
		/// Keeps a project when any of its catalogs has TypeEnum ApplicationStudio, and drops
		/// projects whose catalog query returns null. Order is preserved, and each project costs
		/// one catalog query.
		/// </summary>
		private List<CosProject> EliminateEmptyProjects(COSWrapper cosWrapper, List<CosProject> projects)
		{
		    List<CosProject> tempProjects = new List<CosProject>();

		    foreach (var project in projects)
		    {
		        var reportCatalogs =
		            cosWrapper.getCosReportCatalogsByProjectGuid(project.Name, project.Guid.ToString());

		        if (reportCatalogs == null)
		            continue;

		        bool contert = false;
		        foreach (CosReportCatalog element in reportCatalogs)
		        {
		            if (element.TypeEnum == EReportingType.ApplicationStudio)
		            {
		                contert = true;
		                break;
		            }
		        }
		        if (contert)
		        {
		            tempProjects.Add(project);
		        }
		    }
		    return tempProjects;
		}

		/// <summary>
		/// Lists the projects that pass InsertProject, selects the cookie's last project and loads
		/// catalogs for it. With one entry, the last inserted project is used directly; otherwise
		/// the selected list index picks from projects. An empty input clears and disables both
		/// lists.
		/// </summary>
		private void FillProjects(COSWrapper cosWrapper, List<CosProject> projects)
		{
			Log.WriteInfo(LogIDs.EnteringFillProjects);
			LV_Project.Items.Clear();

			if(projects.Count == 0)
			{
				LV_ReportCatalog.Items.Clear();
				LV_Project.Enabled = false;
				LV_ReportCatalog.Enabled = false;
				return;
			}

			CosProject cosProject = null;
			foreach(CosProject i in projects)
			{
				if (InsertProject(i.Name))
				{
					LV_Project.Items.Add(createListItem(i.Name, ((CosProject)i).Guid.ToString()));
					cosProject = i;
				}
			}
			SelectProject();
			if (LV_Project.Items.Count > 0)
			{
				if (LV_Project.Items.Count == 1)
					FillReportCatalogs(cosWrapper, cosProject);
				else
					FillReportCatalogs(cosWrapper, projects [LV_Project.SelectedIndex]);
			}
			else
				LV_ReportCatalog.Items.Clear();
			Log.WriteInfo(LogIDs.LeavingFillProjects);
		}
		/// <summary>
		/// Filters by the configured ProjectName, ignoring case, only when both ShowOnlyOneCOS and
		/// ShowOnlyOneProject are set; otherwise every project passes.
		/// </summary>
		private bool InsertProject(string ProjectName)
		{
			TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

			if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS && WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject)
			{
				string projectName = WebServicesEnvironment.Singleton.WSSettings.ProjectName;

				if(String.Compare(projectName, ProjectName, true) != 0)
					return false;
			}
			return true;
		}
		/// <summary>
		/// An empty list leaves no selection. Otherwise the cookie's lastProject is matched by text
		/// only when its lastRepository equals the selected repository, both ignoring case, and any
		/// miss selects index 0.
		/// </summary>
		private void SelectProject()
		{
			HttpCookie cookie = Request.Cookies.Get ("TORVODEX");
			int count = LV_Project.Items.Count;
			if(count == 0)
			{
				LV_Project.SelectedIndex = -1;
				LV_Project.Attributes["title"] = String.Empty;
				return;
			}
			else
			{
				if(cookie != null)
				{
					string repositoryValue = Server.UrlDecode(cookie.Values.Get("lastRepository"));

					if(String.Compare (repositoryValue, LV_Repository.SelectedItem.Text, true) == 0)
					{
						string projectValue = Server.UrlDecode(cookie.Values.Get("lastProject"));

						for (int iFlag = 0; iFlag < count; iFlag++)
						{
							if(String.Compare (projectValue, LV_Project.Items[iFlag].Text, true) == 0)
							{
								LV_Project.SelectedIndex = iFlag;
								LV_Project.Attributes["title"] = LV_Project.SelectedItem.Text;
								return;
							}
						}
						LV_Project.SelectedIndex = 0;
					}
					else
						LV_Project.SelectedIndex = 0;
				}
				else
					LV_Project.SelectedIndex = 0;
			}
			LV_Project.Attributes["title"] = LV_Project.SelectedItem.Text;
		}

		/// <summary>
		/// Interactive catalog loading: in the fully predefined configuration the selection follows
		/// the settings, otherwise the cookie. An empty result leaves no selection and shows the
		/// no-catalog message through ShowErrorMessage, which also re-lays out the buttons.
		/// </summary>
		private void FillReportCatalogs(COSWrapper cosWrapper, CosProject project)
		{
			Log.WriteInfo(LogIDs.EnteringFillReportCatalogs);
			LV_ReportCatalog.Items.Clear();
			var reportCatalogs = cosWrapper.getCosReportCatalogsByProjectGuid(project.Name, project.Guid.ToString());
			foreach(CosReportCatalog cosReportCatalog in reportCatalogs)
			{
				if (InsertProject (project.Name) && InsertReportCatalog(cosReportCatalog.Name))
				{
					LV_ReportCatalog.Items.Add(createListItem(cosReportCatalog.Name, cosReportCatalog.ID.ToString()));
				}
			}
			if(LV_ReportCatalog.Items.Count != 0)
			{
				if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS && WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject && WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog)
					SelectDefinedReportCatalog();
				else
					SelectReportCatalog();
				LabelErrorMessage.Text = String.Empty;
			}
			else
			{
				LV_ReportCatalog.SelectedIndex = -1;
				LV_ReportCatalog.Attributes["title"] = String.Empty;
				ShowErrorMessage(Strings.LABEL_NO_REPORT_CATALOG_AVAILABLE, false, true);
			}
			Log.WriteInfo(LogIDs.LeavingFillReportCatalogs);
		}
		/// <summary>
		/// Filters by the configured ReportCatalogName, ignoring case, whenever
		/// ShowOnlyOneReportCatalog is set, whatever the other two settings are.
		/// </summary>
		private bool InsertReportCatalog(string ReportCatalogName)
		{
			TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

			if(WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog)
			{
				string reportCatalogName = WebServicesEnvironment.Singleton.WSSettings.ReportCatalogName;

				if(String.Compare(reportCatalogName, ReportCatalogName, true) != 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The saved catalog is restored only when both the saved repository and the saved project
		/// match the current selections, ignoring case; otherwise index 0 is selected.
		/// </summary>
		private void SelectReportCatalog()
		{
			HttpCookie cookie = Request.Cookies.Get ("TORVODEX");
			if(cookie != null)
			{
				string repositoryValue = Server.UrlDecode(cookie.Values.Get("lastRepository"));

				if(String.Compare (repositoryValue, LV_Repository.SelectedItem.Text, true) == 0)
				{
					string projectValue = Server.UrlDecode(cookie.Values.Get("lastProject"));

					if(String.Compare (projectValue, LV_Project.SelectedItem.Text, true) == 0)
					{
						string reportCatalogValue = Server.UrlDecode(cookie.Values.Get("lastReportCatalog"));
						int count = LV_ReportCatalog.Items.Count;
						for (int iFlag = 0; iFlag < count; iFlag++)
						{
							if(String.Compare (reportCatalogValue, LV_ReportCatalog.Items[iFlag].Text, true) == 0)
							{
								LV_ReportCatalog.SelectedIndex = iFlag;
								LV_ReportCatalog.Attributes["title"] = LV_ReportCatalog.SelectedItem.Text;
								return;
							}
						}
						LV_ReportCatalog.SelectedIndex = 0;
					}
					else
						LV_ReportCatalog.SelectedIndex = 0;
				}
				else
					LV_ReportCatalog.SelectedIndex = 0;
			}
			else
				LV_ReportCatalog.SelectedIndex = 0;

			LV_ReportCatalog.Attributes["title"] = LV_ReportCatalog.SelectedItem.Text;
		}
		/// <summary>
		/// Same cascade as SelectReportCatalog, but it checks CommonObjectStoreName, ProjectName
		/// and ReportCatalogName from the settings instead of the cookie.
		/// </summary>
		private void SelectDefinedReportCatalog()
		{
			string repositoryValue = WebServicesEnvironment.Singleton.WSSettings.CommonObjectStoreName;

			if(String.Compare (repositoryValue, LV_Repository.SelectedItem.Text, true) == 0)
			{
				string projectValue = WebServicesEnvironment.Singleton.WSSettings.ProjectName;

				if(String.Compare (projectValue, LV_Project.SelectedItem.Text, true) == 0)
				{
					string reportCatalogValue = WebServicesEnvironment.Singleton.WSSettings.ReportCatalogName;
					int count = LV_ReportCatalog.Items.Count;
					for (int iFlag = 0; iFlag < count; iFlag++)
					{
						if(String.Compare (reportCatalogValue, LV_ReportCatalog.Items[iFlag].Text, true) == 0)
						{
							LV_ReportCatalog.SelectedIndex = iFlag;
							LV_ReportCatalog.Attributes["title"] = LV_ReportCatalog.SelectedItem.Text;
							return;
						}
					}
					LV_ReportCatalog.SelectedIndex = 0;
				}
				else
					LV_ReportCatalog.SelectedIndex = 0;
			}
			else
				LV_ReportCatalog.SelectedIndex = 0;

			LV_ReportCatalog.Attributes["title"] = LV_ReportCatalog.SelectedItem.Text;
		}

		private bool ValidateComboBoxes()
		{
			if(LV_Project.Items.Count > 0 && LV_ReportCatalog.Items.Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Every selection handler calls this first, so the control is visible and the session flag
		/// agrees with it.
		/// </summary>
		private void ForceShowLogin()
		{
			TORVODEXSessionVariables.Instance.ShowLogin = true;
			Visible = true;
		}

		/// <summary>
		/// True for the password-policy failures handled by the password-change page; both click
		/// handlers redirect there instead of showing a message.
		/// </summary>
		private bool HaveToEnterNewPassword(DWCoreException dwCoreException)
		{
			if(dwCoreException is ForceNewPasswordException)
				return true;
			if(dwCoreException is PasswordCaseSensitiveException)
				return true;
			if(dwCoreException is PasswordExpiredException)
				return true;
			if(dwCoreException is PasswordMaximumLenghtException)
				return true;
			if(dwCoreException is PasswordMinimumLenghtException)
				return true;
			if(dwCoreException is PasswordSameAsUserNameException)
				return true;
			if(dwCoreException is PasswordHistoryException)
				return true;
			if(dwCoreException is StrongPasswordLowercaseException)
				return true;
			if(dwCoreException is StrongPasswordNumericCharacterException)
				return true;
			if(dwCoreException is StrongPasswordSpecialCharacterException)
				return true;
			if(dwCoreException is StrongPasswordUppercaseException)
				return true;
			if(dwCoreException is TooManyRepeatedCharactersException)
				return true;
			return false;
		}

		/// <summary>
		/// Runs Login and turns each failure into either an inline message plus logout
		/// (HandleErrorMessageOnLogon) or a redirect of this frame to empty.aspx, with a query flag
		/// telling that page what to show. The specific exception types come before WSException and
		/// DWCoreException because C# rejects a catch placed after one for its base type.
		/// </summary>
		protected void B_Submit_Click(object sender, System.EventArgs e)
		{
			try
			{
				Login ();

			}
			catch(LoginCannotConnectToDBException mip_login_conndb)
			{
				Log.WriteDebug(mip_login_conndb);
				TORVODEXSessionVariables.Instance.ShowFailedConnections = true;
				TORVODEXSessionVariables.Instance.ShowLogin = false;
				Visible = false;

				string scriptString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?showFailedConnections=true\");</script>";
				Page.ClientScript.RegisterClientScriptBlock(GetType(), "showFailedConnections", scriptString);
			}
			catch(CannotLoadStartReportException wsEx)
			{
				Log.WriteDebug(wsEx);
				TORVODEXSessionVariables.Instance.ShowLogin = false;
				TORVODEXSessionVariables.Instance.GeneralErrorMessage = wsEx.Message;
				Visible = false;

				string scriptString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?showGeneralError=true\");</script>";
				Page.ClientScript.RegisterClientScriptBlock(GetType(), "showGeneralError", scriptString);
			}
			catch(GeneralExecuteCommandException wsEx)
			{
				Log.WriteDebug(wsEx);
				// ExecutingLogin is still true only when the command failed inside
				// connector.DoLogin, because Login clears it right after. Those failures are shown
				// on the form, and the rest go to the general error page.
				if(TORVODEXSessionVariables.Instance.ExecutingLogin)
				{
					TORVODEXSessionVariables.Instance.ExecutingLogin = false;
					HandleErrorMessageOnLogon(wsEx.Message);
				}
				else
				{
					TORVODEXSessionVariables.Instance.ShowLogin = false;
					TORVODEXSessionVariables.Instance.GeneralErrorMessage = wsEx.Message;
					Visible = false;
					
					string scriptString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?showGeneralError=true\");</script>";
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "showGeneralError", scriptString);
				}
			}
			catch(WSException wsEx)
			{
				Log.WriteDebug(wsEx);
				HandleErrorMessageOnLogon(wsEx.Message);
			}
			catch(DWCoreException dwCoreException)
			{
				Log.WriteDebug(dwCoreException);
				if(dwCoreException is WrongUsernamePasswordException)
					HandleErrorMessageOnLogon(Resources.Strings.Ex_WrongUserNamePasswordException);
				else if(HaveToEnterNewPassword(dwCoreException))
				{
					TORVODEXSessionVariables.Instance.ShowLogin = false;
					Visible = false;
					// ContinueLogin makes PrepareChangedPassword submit again once the new
					// password is set.
					TORVODEXSessionVariables.Instance.ContinueLogin = true;
					string scriptString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?setNewPassword=true\");</script>";
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "setNewPassword", scriptString);
				}
				else
					HandleErrorMessageOnLogon(dwCoreException.Message);
			}
			catch(Exception ex)
			{
				Log.WriteDebug(ex);
				
				// Some failures carry no message, so the connector's last error text is shown
				// instead.
				if(ex.Message.Length == 0)    
				{
					TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector; 
					HandleErrorMessageOnLogon(connector.LastErrorText);
				}
				else
					HandleErrorMessageOnLogon(ex.Message);
			}
		}

		/// <summary>
		/// Logs in with the current selections and does nothing when no repository is selected. A
		/// refused second login returns quietly. "no guid" placeholder entries trigger Connect
		/// first, so real project and catalog ids are sent. The cookie is written before the login
		/// call, so the selections are saved even if the login then fails.
		/// </summary>
		private void Login()
		{
			if(LV_Repository.SelectedIndex>-1)
			{
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				if(connector.isUserLogedIn && !HandleSecondLogin(connector))
					return;

				using (Log.WriteTimed(LogIDs.OVCommandExecutionTime, "Logging in."))
				{

					LabelErrorMessage.Text = String.Empty;
					if(IsMissingConnect())
						Connect();

					Log.WriteInfo(LogIDs.LoginStart);
					string username = string.Empty;
					// With Windows authentication, the cookie stores an empty user name.
					if(!connector.useNTAuthentication)
						username = T_LoginName.Text;

					System.Web.HttpCookie cookie = Cookie.CreateCookie(Server, username, LV_AuthenticationSystem.SelectedItem.Text, LV_Repository.SelectedItem.Text, LV_Project.SelectedItem.Text, LV_ReportCatalog.SelectedItem.Text);
					Cookie.SetCookie(Request, Response, cookie);

					string loginName = T_LoginName.Text;
					string timeoutMin = Application["LoginTimeout"].ToString();

					connector.MakeContextUrl (loginName, timeoutMin, DefaultInstanceId);

					string password = GetPassword();

					string repository = LV_Repository.SelectedItem.Text;
					string project = LV_Project.SelectedItem.Text;
					string reportCatalog = LV_ReportCatalog.SelectedItem.Text;

					string projectGuid = LV_Project.SelectedValue;
					string reportCatalogGuid = LV_ReportCatalog.SelectedValue;

					// Same provider rules as in Connect: the fixed id is used when nothing
					// resolves, and the user name or password is blanked when the provider does
					// not need it.
					var provider = GetCurrentProvider();
					string providerGuid = "00000000-0000-0000-0000-000000000000";
					if (provider != null)
					{
						providerGuid = provider.ProviderType.ToString();
						if (provider.NeedsUserName == false)
							loginName = String.Empty;
						if (provider.NeedsUserPassword == false)
							password = String.Empty;
					}

					// Under federation, the final credentials are also copied into the COS
					// wrapper, as Connect does on the interactive path.
					if (IsIFSEnabled())
					{
						var cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
						cosWrapper.COSName = repository;
						cosWrapper.UserName = loginName;
						cosWrapper.Password = password;
						cosWrapper.ProviderGuid = providerGuid;
					}
					connector.SetLoginSessionVariables(loginName, password, repository,
						provider == null ?  SsoDefinition.BasicSsoProviderType : provider.ProviderType, project, projectGuid, reportCatalog, reportCatalogGuid);

					#region Get regional settings
					//Check if culture exists, if not we have to use the language of the browser.
					CultureInfo culture = null;
					var requestHelper = ServiceLocator.Instance.GetService<IRequestHelper>();
					
					string number = requestHelper.GetHNumber(Request);
					string date = requestHelper.GetHDate(Request);
					string currency = requestHelper.GetHCurrency(Request);
					string arraySeparator = requestHelper.GetHArray(Request);
					string timeshift = requestHelper.GetHTimeshift(Request);
					string language = requestHelper.GetHCulture(Request);

					// When the request carries no culture value, the browser's first preferred
					// language is used.
					if(string.IsNullOrEmpty(language))
						language = Request.UserLanguages [0];
					
					culture = connector.setRegionalSettings(Session.LCID, language);
					#endregion

					connector.SetProperties(loginName, password, providerGuid, number, date, currency, arraySeparator, timeshift, culture);

					// The flag brackets DoLogin, so B_Submit_Click can tell failures during the
					// login command from later ones.
					TORVODEXSessionVariables.Instance.ExecutingLogin = true;
					connector.DoLogin (repository, project, projectGuid, reportCatalog, reportCatalogGuid, DefaultInstanceId, TORVODEXSessionVariables.Instance.CurrentCOSWrapper);
					TORVODEXSessionVariables.Instance.ExecutingLogin = false;
					// If the browser disconnected during the login, the new session is logged out
					// and the response ended.
					if(!Response.IsClientConnected){
						connector.LogOut(string.Empty);
						Response.End();
						return;
					}
					Log.WriteInfo(LogIDs.LoginSuccess);
					TORVODEXSessionVariables.Instance.ShowLogin = false;

					try
					{
						// Failures in applying the user's regional settings are ignored, so the
						// login still completes.
						connector.SetUserRegionalSettings(DefaultInstanceId);
					}
					catch(Exception) {}

					ArrayList validInstances = TORVODEXSessionVariables.Instance.validInstances;

					// bIDInstance stays true only when DefaultInstanceId is not yet in
					// validInstances; then the request's InstanceId, or the default, is added.
					// Example: an empty list and no InstanceId parameter give ["1"].
					bool bIDInstance = true;
					for (int iFlag = 0; iFlag < validInstances.Count; iFlag++)
					{ 
						if (validInstances[iFlag].Equals (DefaultInstanceId) == true)
						{
							bIDInstance = false;
						}
					}

					if (bIDInstance == true)
					{
						if (Request["InstanceId"] != null)
						{
							validInstances.Add (Request["InstanceId"].ToString());
						}
						else
						{
							validInstances.Add(DefaultInstanceId);
						}			
					}

					string strBegin = "<script language=\"javascript\">";
					string strEnd = "</script>";
					string strClientScript = string.Empty;

					// A direct link or an accepted Target ends the method here with a startup
					// script. Only the plain login enables the title bar, loads or hides the tree
					// frame, and opens the start report or the empty page.
					if ((Request.QueryString.Get("directLink") == "1") || (Request.QueryString.Get("directLink") == "true"))
					{
						string startString = "<script language=\"javascript\"> this.location.replace('./empty.aspx?" + Util.GetQueryString (Request) + "&redirect=" + connector.getTimeStamp() + "');</script>";
						Page.ClientScript.RegisterStartupScript(GetType(), "dodirectlink", startString);
						return;
					}
						
					else if (Request.QueryString.Get("Target") != null && IsLocalUrl(Request.QueryString.Get("Target")))
					{
						string target = Request.QueryString.Get("Target").ToString();
						string startString = "<script language=\"javascript\"> this.location.replace('" + HttpUtility.JavaScriptStringEncode(target) + "');</script>";
						Page.ClientScript.RegisterStartupScript(GetType(), "ScheduledTasks", startString);
						return;
					}

					else
					{
						string js = "<script language=\"javascript\">if (this.parent.topFrame != null)" +
							"	this.parent.topFrame.location.replace('./titlebar.aspx?enableButtons=true');</script>";
						Page.ClientScript.RegisterClientScriptBlock(GetType(), "enableTitleBar", js);
					}

					if(connector.showTree)
					{
						Log.WriteInfo(LogIDs.ShowTree);

						connector.LoadRepositoryTree(DefaultInstanceId);
						strClientScript += "if (this.parent.leftFrame != null){\tthis.parent.leftFrame.location.replace(\"./Forms/ReportPane.aspx?load\");}";
					}
					else
					{
						Log.WriteInfo(LogIDs.DontShowTree);

						strClientScript += "if (this.parent.leftFrame != null){\tif (this.parent.document.getElementById(\"bottomFrameset\") != null)" +
							"\t\tthis.parent.document.getElementById(\"bottomFrameset\").cols = \"0,*\"; }";
					}
					string html = strBegin + strClientScript + strEnd;
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "initTree", html);

					string startReportFileName = connector.loadStartReport (DefaultInstanceId);
					if(startReportFileName != null)
					{
						Log.WriteInfo(LogIDs.ShowStartReport, startReportFileName);

						TORVODEXSessionVariables.Instance.ShowStartReport = true;
						string startString = "<script language=\"javascript\">document.location.replace('./temp/" + startReportFileName + "?sessionID=" + Session.SessionID + "&POVWidth=" + connector.RepositorySettings.MinimumPOVWidth +"');</script>";
						Page.ClientScript.RegisterClientScriptBlock(GetType(), "loadStartReport", startString);
					}
					else
					{
						Log.WriteInfo(LogIDs.DontShowStartReport);
						TORVODEXSessionVariables.Instance.ShowStartReport = false;
						
						string startString = "<script language=\"javascript\">this.location.replace(\"empty.aspx?showEmpty\");</script>";
						Page.ClientScript.RegisterClientScriptBlock(GetType(), "loadEmpty", startString);
					}

				}
			}
		}

		/// <summary>
		/// An empty value, or one containing any control or white-space character, is rejected. An
		/// absolute URI must be http or https with the same authority (host and port) as the
		/// request. Values starting with //, /\ or \ are rejected, and so is anything with a colon
		/// before the first /, ? or #. Example: "Forms/Report.aspx?t=10:30" has the head "Forms",
		/// which has no colon, so it is accepted.
		/// </summary>
		private bool IsLocalUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
				return false;

			foreach (char c in url)
			{
				if (char.IsControl(c) || char.IsWhiteSpace(c))
					return false;
			}

			Uri absolute;
			if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
			{
				return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
					&& string.Equals(absolute.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
			}

			if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
				return false;

			int end = url.IndexOfAny(new char[] { '/', '?', '#' });
			string head = end < 0 ? url : url.Substring(0, end);
			return head.IndexOf(':') < 0;
		}

		/// <summary>
		/// Logs the session's connector out; any failure is only logged, so reporting the original
		/// error can continue.
		/// </summary>
		private void KillWebHostExe()
		{
			try
			{
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				connector.LogOut(string.Empty);
			}
			catch(Exception ex)
			{
				Log.WriteDebug(ex.ToString());
			}
		}

		/// <summary>
		/// Disables Submit, shows the message the way the active mode does, and logs the connector
		/// out.
		/// </summary>
		private void HandleErrorMessageOnLogon(string err_message)
		{
			B_Submit.Enabled = false;
			if (IsDorverenSSOEnabled())
				ShowDorverenSSOErrorMessage(err_message);
			else
				ShowErrorMessage(err_message, false, true);
			
			KillWebHostExe();
		}

		/// <summary>
		/// True when the project or catalog still carries the "no guid" placeholder from
		/// InitializePredefinedCOS (compared ignoring case).
		/// </summary>
		private bool IsMissingConnect()
		{
			int compareCogGuid = string.Compare(LV_Project.SelectedValue, "no guid", true);
			int compareReportCatalogGuid = string.Compare(LV_ReportCatalog.SelectedValue, "no guid", true);
			if(compareCogGuid == 0 || compareReportCatalogGuid == 0)
				return true;

			return false;
		}

		/// <summary>
		/// Login always sends StoredPassword, which onPasswordChanged and Connect keep current, and
		/// never the text of the password box.
		/// </summary>
		private string GetPassword()
		{
			string password = TORVODEXSessionVariables.Instance.StoredPassword;
			return password;
		}
	}
}
