/*
 * Job that updates the XML configuration of an existing content connection in a project. It
 * requires a project and a connection name; URL, repository, project and catalog names are
 * optional. DoExecute checks in turn that the project and then the connection exist, and records
 * the outcome in Result as a success or a failure message. It never lets an exception escape from
 * the update step.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Help;
using System;
using System.Collections.Generic;
using Repo = SolviTix.Repository.AdminTools.Arguments.Repository;
using ContentConnection = SolviTix.Repository.AdminTools.Arguments.ContentConnection;

namespace SolviTix.Repository.AdminTools.Jobs
{
	/// <summary>
	/// Configures content connection in WebFramework's XML configurations.
	/// </summary>
	class ContentConnectionConfigJob : ContentConnectionJob
	{
		public static readonly JobId ID = JobId.Create("config-content-connection");

		private static readonly string[] AltNames = new[]{"ConfigContentConnection"};

		#region Protected Job Overrides

		protected override IEnumerable<ArgId> MandatorySpecificArgs
		{
			get
			{
				return new[]{Repo.ProjectArg.ID, ContentConnection.ContentConnectionNameArg.ID };
			}
		}

		protected override IEnumerable<ArgId> OptionalSpecificArgs
		{
			get
			{
				return new[]
						{
							ContentConnection.ContentConnectionUrlArg.ID,
							ContentConnection.ContentConnectionRepositoryNameArg.ID,
							ContentConnection.ContentConnectionProjectNameArg.ID,
							ContentConnection.ContentConnectionCatalogNameArg.ID,
						};
			}
		}

		protected override IEnumerable<string> AlternateNames
		{
			get { return AltNames; }
		}

		public override string HelpDescription
		{
			get
			{
				return string.Format("Configures Content-Connection in WebFramework project.");
			}
		}

		public override GroupId Group
		{
			get { return KnownGroups.Content; }
		}
		#endregion

		/// <summary>
		/// Only these outcomes are possible: a missing project, a missing connection, an update
		/// failure with the exception attached, or success.
		/// </summary>
		protected override void DoExecute()
		{
			if (Project != null)
			{
				AlnoLix.Tree.ProjectContentConnection contentConnection;
				if (TryGetContentConnection(out contentConnection))
				{
					try
					{
						UpdateXmlConfiguration(contentConnection);
						// The reported name is the connection's name string in its creator
						// language.
						Result = new SuccessResult("Content connection '{0}' was successfully updated", contentConnection.NameProjectSharedString.GetStringValue(contentConnection.NameProjectSharedString.CreatorLanguageID));
					}
					catch (Exception ex)
					{
						Result = new FailureResult(ex, "Failed to change content-connection '{0}'", contentConnection.NameProjectSharedString.GetStringValue(contentConnection.NameProjectSharedString.CreatorLanguageID));
					}
				}
				else
				{
					// With no connection object to read, the message falls back to the raw
					// command-line value.
					Result = new FailureResult("Content connection '{0}' hasn't been found.", GetValue(ContentConnection.ContentConnectionNameArg.ID));
				}
			}
			else
			{
				// If no repository name was given, "<unknown>" is shown in its place.
				Result = new FailureResult("Project '{0}' hasn't been found. (repository:{1})", GetValue(Repo.ProjectArg.ID), GetValue(Repo.RepositoryNameArg.ID, "<unknown>"));
			}
		}
	}
}
