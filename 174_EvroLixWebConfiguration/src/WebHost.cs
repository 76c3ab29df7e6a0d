using System;
using AlnoLix.Tree;
using AlnoLix.Tools.Configuration;
using DWProject = AlnoLix.Tree.Project;
using System.Diagnostics;
using EvroLix.InteropWebHost;

namespace EvroLix.WebConfiguration
{
	/// <summary>
	/// This class encapsulates functionality regarding using the WebHost and retrieving cos infos
	/// </summary>
	public class WebHost
	{
		#region Privates and constants

		/// <summary>
		/// This is a copy of an actual XML command that is sent by the browser to onVision.WebHost
		/// It has to contain the PCOS path, a session key is created on the fly
		/// The other attributes, e.g. repository can be anything, we don't need them
		/// </summary>
		private const string Const_ContextDataCommandFormat = @"<ov_command id=""ContextData"" name=""ContextData""><session_key>{0}</session_key><repository>Still unknown</repository><user>xxx</user>" +
			@"<description>Send URL, path and browser information</description><parameters><webpath></webpath><realpath>{1}</realpath><browser_type>MSIE;6.0;</browser_type>" +
			@"<win_user>__empty</win_user><win_pass>__empty</win_pass></parameters></ov_command>";

		/// <summary>
		/// This is a copy of an actual XML command that is sent by the browse to onVision.WebHost
		/// It has to contain the cos name and the ticket as attributes
		/// A session key is created on the fly
		/// The other attributes, e.g. repository can be anything, we don't need them
		/// </summary>
		private const string Const_LoginCommandFormat = @"<ov_command id=""Login"" name=""Login""><session_key>{0}</session_key><repository>{1}</repository><user></user>" +
			@"<description>Login to an onVision repository</description><parameters><LoginImpersonate>0</LoginImpersonate><password></password>" +
			@"<ProjectGUID>{2}</ProjectGUID><ReportCatalogGUID>{3}</ReportCatalogGUID><AuthSysGuid></AuthSysGuid><domain /><Ticket>{4}</Ticket>" +
			@"<!-- COS Ticket, if used then user, password and AuthSystem are ignored --></parameters></ov_command>";

		/// <summary>
		/// A copy of an actual XML command that is sent by the browse to onVision.WebHost
		/// It has to contain a session key
		/// The other attributes, e.g. repository can be anything, we don't need them
		/// </summary>
		private const string Const_LogoutCommandFormat = @"<ov_command id=""LogOut"" name=""LogOut""><session_key>{0}</session_key><repository></repository><user></user><description></description><parameters></parameters></ov_command>";

		#endregion

		#region Helpers

		/// <summary>
		/// This function logs in to a cos, gathers information about it and then logs out
		/// </summary>
		/// <param name="cosName">The cos name (of the COS data base)</param>
		/// <param name="userName">User name of login user</param>
		/// <param name="password">Password of login user</param>
		/// <param name="connectionString">Connection string</param>
		/// <param name="databaseType">Type of data base</param>
		/// <returns>A new instance of CosInfo containing information about the cos</returns>
		public static CosInfo GetCosInfo(string cosName, string userName, string password, string connectionString, DatabaseProviderType databaseType)
		{
			// The result is filled in step by step and returned only after logout. Any exception
			// on the way leaves the caller with nothing.
			CosInfo cosInfo = new CosInfo();

			Root root = new Root(connectionString, databaseType);
			// Login has to come before reading Ticket and Projects, since both are taken from the
			// logged-in root.
			root.Login(cosName, userName, password);

			// The ticket is copied before Logout, so it stays available to pass on to
			// StartWebHost.
			cosInfo.Ticket = root.Ticket;

			// Iterate all projects and create project entries in cosInfo
			CosProject cosProject = null;
            foreach (DWProject project in root.Projects)
			{
				// This is reset on every iteration so a project that fails the check never reuses
				// the previous project's entry.
				cosProject = null; // Invalid

				// Projects with no DWClassic catalog are skipped entirely, so every project in the
				// result has at least one report catalog.
				if (IsValidProject(project)) // Valid project
				{
					cosProject = new CosProject(project.Name, project.ID);

					// Now iterate the report catalogs
					foreach (Reporting report in project.Reportings)
					{
						// Only DWClassic reportings count as report catalogs. Other reporting
						// types are left out, in line with IsValidProject.
						if (report.TypeEnum == EReportingType.DWClassic) // Report catalog
						{
							cosProject.ReportCatalogs.Add(new CosReportCatalog(report.Name, report.ID));
						}
					}

					cosInfo.Projects.Add(cosProject);
				}
			}

			// Logout only runs once every project has been read. An exception thrown earlier
			// leaves this point unreached.
			root.Logout();

			return cosInfo;
		}

		/// <summary>
		/// This function returns true if the project is valid, i.e. has at least one contained report catalog
		/// </summary>
		/// <param name="project"></param>
		/// <returns></returns>
		private static bool IsValidProject(DWProject project)
		{
			// This stops at the first DWClassic reporting. A project with no reportings returns
			// false.
			foreach (Reporting reporting in project.Reportings)
			{
				if (reporting.TypeEnum == EReportingType.DWClassic)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// This function starts a web host taking all required data from the cosInfo object and the iisApplication instance
		/// </summary>
		/// <param name="cosName">Name of the cos for which a WebHost shall be started</param>
		/// <param name="cosTicket">The ticket of the cos for the given user</param>
		/// <param name="projectGuid">GUID of project for which a WebHost shall be started</param>
		/// <param name="reportCatalogGuid">GUID of report catalog for which a WebHost shall be started</param>
		/// <param name="iisApplication">IIS application representing to web host for which a WebHost shall be started</param>
		public static void StartWebHost(string cosName, string cosTicket, Guid projectGuid, Guid reportCatalogGuid, IISApplication iisApplication)
		{
			// Get the directory that needs to be passed as context data
			string directory = iisApplication.VirtualDirectoryLocalPath;

			// Create DocumentClass
			DocumentClass webHostDocument;
			try
			{
				// Creating the COM object is wrapped so that any creation failure comes out as
				// DocumentClassCreationFailedException. The original message is only written to
				// Trace.
				webHostDocument = new EvroLix.InteropWebHost.DocumentClass();
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Creation of DocumentClass failed! : " + ex.Message);
				throw new DocumentClassCreationFailedException();
			}

			// Execute commands
			string strCmdResult = string.Empty;
			// The out parameters are reset before each command, so a check never sees the previous
			// command's result.
			string strLogMsg = string.Empty;
			object objValue = null;

			// 1. ContextData command
			webHostDocument.Execute(string.Format(Const_ContextDataCommandFormat, "ExpertSession", directory),
				out strCmdResult, out strLogMsg, out objValue);

			// Check for error
			if (strCmdResult.Contains("<type>Error</type>"))
			{
				webHostDocument = null;
				throw new ContextDataCommandFailedException();
			}

			// 2. Login command
			strCmdResult = string.Empty;
			strLogMsg = string.Empty;
			objValue = null;

			// All three commands use the same session key "ExpertSession", so Login and Logout act
			// on the session that ContextData set up. The ContextData step, which passes the
			// directory as realpath, has to run first. Guid.ToString gives the hyphenated form,
			// e.g. 8-4-4-4-12 hex digits.
			webHostDocument.Execute(string.Format(Const_LoginCommandFormat, "ExpertSession", cosName, projectGuid.ToString(), reportCatalogGuid.ToString(), cosTicket),
				out strCmdResult, out strLogMsg, out objValue);

			// Check for error
			if (strCmdResult.Contains("<type>Error</type>"))
			{
				webHostDocument = null;
				throw new LoginCommandFailedException();
			}

			// 3. Logout command
			strCmdResult = string.Empty;
			strLogMsg = string.Empty;
			objValue = null;

			// Logout closes the session opened by Login. Failure is reported separately, so a
			// caller can tell that the web host was started but the logout did not succeed.
			webHostDocument.Execute(string.Format(Const_LogoutCommandFormat, "ExpertSession"),
				out strCmdResult, out strLogMsg, out objValue);

			// Check for error
			if (strCmdResult.Contains("<type>Error</type>"))
			{
				webHostDocument = null;
				throw new LogoutCommandFailedException();
			}

			// This only drops the managed reference. The COM object is released when the runtime
			// collects its wrapper.
			webHostDocument = null;
		}

		#endregion
	}

	/// <summary>
	/// Exception thrown if DocumentClass creation failed
	/// </summary>
	public class DocumentClassCreationFailedException : System.Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentClassCreationFailedException"/> class.
		/// </summary>
		public DocumentClassCreationFailedException()
		{
		}
	}

	/// <summary>
	/// Exception thrown if ContextData command execution failed
	/// </summary>
	public class ContextDataCommandFailedException : System.Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContextDataCommandFailedException"/> class.
		/// </summary>
		public ContextDataCommandFailedException()
		{
		}
	}

	/// <summary>
	/// Exception thrown if Login command execution failed
	/// </summary>
	public class LoginCommandFailedException : System.Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LoginCommandFailedException"/> class.
		/// </summary>
		public LoginCommandFailedException()
		{
		}
	}

	/// <summary>
	/// Exception thrown if Logout command execution failed
	/// </summary>
	public class LogoutCommandFailedException : System.Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LogoutCommandFailedException"/> class.
		/// </summary>
		public LogoutCommandFailedException()
		{
		}
	}
}
