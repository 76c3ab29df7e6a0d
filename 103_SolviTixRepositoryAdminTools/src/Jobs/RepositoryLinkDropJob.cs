/*
 * Implements the "drop-link" job. It finds the machine link whose configuration source matches the
 * argument, ignoring case. It removes that link's enterprise configuration and then refreshes the
 * machine configuration. If the link is still present after the refresh, it removes the link and
 * saves the machine configuration. In every other case the job reports that no such link exists.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System.Collections.Generic;
	using System.Linq;

	using SolviTix.Repository.AdminTools.Arguments.Repository;
	using SolviTix.Repository.AdminTools.Help;

	using ZalneZa.Common.Console;
	using ZalneZa.Repository.OldClient;
	using ZalneZa.Repository.OldClient.Configuration;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;
	using SuccessResult = ZalneZa.Common.Console.ConsoleTools.SuccessResult;
	using ZalneZa.Common.Console.ConsoleTools;

	internal class RepositoryLinkDropJob : AdminToolsBaseJob
	{
		public static readonly JobId ID = JobId.Create("drop-link");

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
				return "Drops existing named dependency";
			}
		}

		public override ZalneZa.Common.Console.ConsoleTools.Help.GroupId Group
		{
			get
			{
				return KnownGroups.Link;
			}
		}

		protected override void ExecuteJob()
		{
			var source = this.GetValue(LinkSourceArg.ID);
			var configuration = new ClientConfiguration();
			var machine = configuration.MachineConfiguration;
			var link = machine.Links.FirstOrDefault(lnk => string.Compare(lnk.Configuration.Source, source, true) == 0);

			if (link != null)
			{
				if (link.Configuration != null)
				{
					// Removes the enterprise configuration registered for the link's source before
					// the link itself is touched.
					configuration.RemoveConfiguration(ConfigurationScope.Enterprise, link.Configuration.Source, false);
				}

				// Reloads the machine configuration so the second search sees its state after the
				// removal.
				machine.Refresh();

				// Searched again because the refresh reloads the link list.
				link = machine.Links.FirstOrDefault(lnk => string.Compare(lnk.Configuration.Source, source, true) == 0);
				if (link != null)
				{
					machine.Links.Remove(link);
					machine.Save();

					Result = new SuccessResult("Link specified by source '{0}' has been dropped", source);
				}
			}

			// Result is still null here when no link was found at first or when it had disappeared
			// after the refresh; both cases get the same message.
			if (Result == null)
			{
				Result = new SuccessResult("Link specified by source '{0}' does NOT exist", source);
			}
		}
	}
}
