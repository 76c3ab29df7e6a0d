/*
 * Abstract base shared by the repository import and export jobs; each subclass states its
 * direction through IsExport. FillArguments makes AreaArg and FilenameArg mandatory and
 * ReplaceDriverArg optional. It then lets every action area add its own arguments after marking
 * the area with this job's direction. AdjustArguments runs only when an area was given: every area
 * adjusts, then the selected area fills its arguments again. The help output adds usage notes to
 * the project argument.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System.Collections.Generic;

	using SolviTix.Repository.AdminTools.Arguments.ImportExport;
	using SolviTix.Repository.AdminTools.Arguments.Repository;
	using SolviTix.Repository.AdminTools.Jobs.ImportExport;

	using ZalneZa.Common.Console;
	using ZalneZa.Common.Console.Common.Database;
	using ZalneZa.Common.Console.Help;
	using ZalneZa.Common.Console.Help.TextUnits;
	using ZalneZa.Common.Database;
	using ZalneZa.Repository.Metadata;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;

	internal abstract class RepositoryImpExJob : RepositoryJob
	{
		protected abstract bool IsExport
		{
			get;
		}

		public override ZalneZa.Common.Console.ConsoleTools.Help.GroupId Group
		{
			get
			{
				return Help.KnownGroups.ImportExport;
			}
		}

		protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.FillArguments(mandatoryArgs, optionalArgs);

			mandatoryArgs.AddRange(
				AreaArg.ID,
				FilenameArg.ID);

			optionalArgs.Add(ReplaceDriverArg.ID);

			foreach (var action in ActionArea.All)
			{
				// Set before the call so each area fills its arguments with this job's direction
				// already known.
				action.IsExport = this.IsExport;
				action.FillArguments(mandatoryArgs, optionalArgs);
			}
		}

		protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);

			// Without an area argument the per-area adjustments are skipped entirely.
			if (IsPresent(AreaArg.ID))
			{
				var selectedAction = GetArgument<AreaArg>().FirstItem;

				foreach (var action in ActionArea.All)
				{
					action.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
				}

				// Runs after all areas have adjusted, so the selected area's arguments are added
				// to the final collections.
				selectedAction.FillArguments(mandatoryArgs, optionalArgs);
			}
		}

		protected override void DoBuildHelp(IJobDocument jobdoc)
		{
			base.DoBuildHelp(jobdoc);

			IArgumentDocument doc;
			// The note is added only when the project argument appears in this job's help.
			if (jobdoc.Arguments.TryGet(ProjectArg.ID, out doc))
			{
				doc.Notes.Add(
					new TextUnit("mandatory for "),
					new HighlightUnit(ActionArea.SharedMedia.Name),
					new TextUnit(", optional for "),
					new HighlightUnit(ActionArea.Project.Name),
					new TextUnit(". Ignored otherwise"));
			}
		}
	}
}
