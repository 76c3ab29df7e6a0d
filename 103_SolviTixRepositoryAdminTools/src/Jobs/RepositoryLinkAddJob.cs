/*
 * Implements the "add-link" job. It takes a directory holding an enterprise configuration and adds
 * it to the machine configuration's links. ExecuteJob loads the configuration from that directory
 * and registers it as an enterprise configuration when no registered one has the same source. It
 * then adds a link and saves the machine configuration unless a link with that source already
 * exists. Any exception becomes a FailureResult that carries its message.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using SolviTix.Repository.AdminTools.Arguments.Repository;
	using SolviTix.Repository.AdminTools.Help;

	using ZalneZa.Common.Console;
	using ZalneZa.Common.Console.Arguments;
	using ZalneZa.Common.Console.Help.TextUnits;
	using ZalneZa.Repository.OldClient;
	using ZalneZa.Repository.OldClient.Configuration;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;
	using SuccessResult = ZalneZa.Common.Console.ConsoleTools.SuccessResult;
	using FailureResult = ZalneZa.Common.Console.ConsoleTools.FailureResult;
	using ZalneZa.Common.Console.ConsoleTools;
	using ZalneZa.Common.Console.ConsoleTools.Help;

	internal class RepositoryLinkAddJob : AdminToolsBaseJob
	{
		public static readonly JobId ID = JobId.Create("add-link");

		protected override IEnumerable<ArgId> MandatoryArgs
		{
			get
			{
				return new ArgId[]
					       {
						       LinkSourceArg.ID,
					       };
			}
		}

		public override string HelpDescription
		{
			get
			{
				return "Adds dependency on enterprise configuration file, using linkname if name is not defined in existing file";
			}
		}

		public override ZalneZa.Common.Console.ConsoleTools.Help.GroupId Group
		{
			get
			{
				return KnownGroups.Link;
			}
		}

		protected override void Configure()
		{
			// The link source must name an existing directory; the validator rejects the argument
			// otherwise.
			SetArgValidator(LinkSourceArg.ID, ArgumentValueValidator.IsDirExist);
		}

		protected override void ExecuteJob()
		{
			var source = GetValue(LinkSourceArg.ID);

			try
			{
				var enterpriseConfiguration = new ClientConfiguration().LoadConfiguration(
					ConfigurationScope.Enterprise,
					source);

				if (enterpriseConfiguration != null)
				{
					var current = new ClientConfiguration();

					// Both checks run before anything changes and compare sources
					// case-insensitively, so C:\Cfg and c:\cfg count as the same source.
					var enterpriseExists = current.EnterpriseConfigurations.Any(c => string.Compare(c.Source, source, ignoreCase: true) == 0);
					var machine = current.MachineConfiguration;
					var existingLinks = machine.Links;
					var linkExists = existingLinks.Any(link => string.Compare(link.Configuration.Source, source, ignoreCase: true) == 0);

					if (!enterpriseExists)
					{
						// Replaces the loaded object with the newly registered one, so the new
						// link refers to the registered configuration.
						enterpriseConfiguration = current.AddConfiguration(
							ConfigurationScope.Enterprise,
							enterpriseConfiguration.Name,
							enterpriseConfiguration.Description,
							enterpriseConfiguration.Source);
					}

					if (!linkExists)
					{
						var lnk = new Link(source, string.Empty, enterpriseConfiguration);
						existingLinks.Add(lnk);
						// Saving the machine configuration persists the added link; a failure here
						// is reported by the catch below.
						machine.Save();

						Result = new SuccessResult("Link with source '{0}' successfully created", source);
					}
					else
					{
						Result = new SuccessResult("Error: link with source '{0}' already used", source);
					}
				}
			}
			catch (Exception ex)
			{
				// Catches every exception, including load and save failures, and reports it as a
				// failure with the exception message.
				Result = new FailureResult("Error:" + ex.Message);
			}
		}
	}
}
