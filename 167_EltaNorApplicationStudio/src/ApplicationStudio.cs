/*
 * Wraps one OVApplication, created as an SDK application, and tracks the single OVSession a login
 * returns. Every Connect overload rejects an empty repository name, closes any active session
 * first, logs in, and passes the result to Opened, which stores it and raises LoggedIn only on
 * success. Disconnect closes the session and raises LoggedOut only when Close succeeds, and
 * Dispose just calls it. GetService builds a new service object on this instance for each request,
 * and printing and report books demand an active session.
 */
using System;
using System.Globalization;
using System.Threading;

using AlnoLix.ObjectModel;
using EltaNor.Common;
using EvroLix.Application;
using EvroLix.Panes.ContentPane;

namespace EltaNor.ApplicationStudio
{
	using Services;

	/// <summary>
	/// The <see cref="IApplicationStudio"/> a host creates: one application and at most one session,
	/// opened by Connect and closed by Disconnect. LoggedIn and LoggedOut tell the report viewers.
	/// </summary>
	public sealed class ApplicationStudio : IApplicationStudio
	{
		/// <summary>
		/// The application is created once in the constructor and never replaced; every login goes
		/// through it.
		/// </summary>
		private OVApplication application;
		/// <summary>
		/// This is null when no login succeeded. Connected also checks IsActive, so a session that
		/// became inactive counts as disconnected yet stays stored until the next Connect.
		/// </summary>
		private OVSession session;
		/// <summary>
		/// This stays null unless the constructor was asked for scripting.
		/// </summary>
		private ScriptManager scriptManager;

		public event EventHandler LoggedIn;
		public event EventHandler LoggedOut;

		public ApplicationStudio() : this(false)
		{
		}

		/// <param name="withScripting">True when reports run in this instance need a script manager.</param>
		public ApplicationStudio(bool withScripting)
		{
			application = new OVApplication(ApplicationType.SDK, IntPtr.Zero);
			if (withScripting)
				scriptManager = new ScriptManager();
		}

		public OVApplication Application { get { return application; } }

		public OVSession Session { get { return session; } }

		public ScriptManager ScriptManager { get { return scriptManager; } }

		public bool Connected { get { return session != null && session.IsActive; } }

		public bool Connect(string cosName, string cosTicket, Guid project, Guid catalog)
		{
			// Both name and ticket are required; otherwise no login is tried and any current
			// session stays open.
			if (String.IsNullOrEmpty(cosName) || String.IsNullOrEmpty(cosTicket))
				return false;
			// The result of Disconnect is ignored, so even if Close fails, Opened replaces the old
			// session object.
			if (Connected)
				Disconnect();
			return Opened(application.Login(cosName, cosTicket, project, catalog));
		}

		public bool Connect(string cosName, Guid project, Guid catalog)
		{
			// Windows single sign-on needs no user or password, so both go as null.
			return Connect(cosName, SSOType.Windows, null, null, project, catalog);
		}

		public bool Connect(string cosName, string user, string password, Guid project, Guid catalog)
		{
			return Connect(cosName, SSOType.DecisionWare, user, password, project, catalog);
		}

		public bool Connect(string cosName, SSOType authentication, string user, string password, Guid project, Guid catalog)
		{
			if (String.IsNullOrEmpty(cosName))
				return false;
			if (Connected)
				Disconnect();
			// The repository is looked up by name in the application's context. An unknown name
			// returns false after any previous session has already been closed.
			ICommonObjectStore cos = application.Context.CommonObjectStores[cosName];
			if (cos == null)
				return false;
			// For example, SSOType.DecisionWare maps to SsoType.Basic, so the repository must
			// offer a Basic provider or no login is tried.
			ISsoProvider provider = cos.SsoProviders[GetProviderType(authentication)];
			if (provider == null)
				return false;
			return Opened(application.Login(cosName, user, password, provider, project, catalog));
		}

		private bool Opened(OVSession newSession)
		{
			// The field is assigned even when the login returned null, so a failed login leaves no
			// session behind.
			session = newSession;
			if (session == null)
				return false;
			if (LoggedIn != null)
				LoggedIn(this, EventArgs.Empty);
			return true;
		}

		public bool Disconnect()
		{
			if (!Connected)
				return true;
			// If Close fails, the session is kept and LoggedOut is not raised.
			if (!session.Close())
				return false;
			session = null;
			if (LoggedOut != null)
				LoggedOut(this, EventArgs.Empty);
			return true;
		}

		public bool SetResourceLanguage(int lcid)
		{
			try
			{
				// Only the calling thread's UI culture changes. An LCID the runtime doesn't know
				// throws CultureNotFoundException, which derives from ArgumentException, so the
				// method returns false.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(lcid);
				return true;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		/// <summary>
		/// The services this assembly implements; a type it has no service for gives null.
		/// </summary>
		public IApplicationStudioService GetService(ApplicationStudioServiceType type)
		{
			switch (type)
			{
				case ApplicationStudioServiceType.ReportWizard:
					// The report wizard is the one service available without a session.
					return new ReportWizardService(this);
				case ApplicationStudioServiceType.Printing:
					if (!Connected)
						throw new ReportViewer.NotLoggedInException();
					return new PrintService(this, session.Connection.Connection);
				case ApplicationStudioServiceType.ReportBook:
					if (!Connected)
						throw new ReportViewer.NotLoggedInException();
					return new ReportBookService(this);
				default:
					return null;
			}
		}

		/// <summary>
		/// The repository's SSO provider type for an <see cref="SSOType"/>.
		/// </summary>
		internal static SsoType GetProviderType(SSOType authentication)
		{
			switch (authentication)
			{
				case SSOType.DecisionWare: return SsoType.Basic;
				case SSOType.Windows: return SsoType.Windows;
				case SSOType.LDAP: return SsoType.Ldap;
				case SSOType.OAFramework: return SsoType.OaFramework;
				case SSOType.BPA: return SsoType.DorverenBpa;
				case SSOType.Dorveren: return SsoType.Dorveren;
				default: return SsoType.Unknown;
			}
		}

		public void Dispose()
		{
			Disconnect();
		}
	}
}
