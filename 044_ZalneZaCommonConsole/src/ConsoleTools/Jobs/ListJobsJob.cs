/*
 * Writes help for every job known to the executor, choosing the writer and the format from
 * optional arguments. AdjustArguments drops the output-file argument from the mandatory list
 * unless the writer is File, so validation demands a file only when one will be written. DoExecute
 * then builds the writer and formatter and hands them Executor.Jobs and the registry arguments.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Writers;
using ZalneZa.Common.Console.Help.Formatters;
using ZalneZa.Common.Console.ConsoleTools.Arguments;

namespace ZalneZa.Common.Console.ConsoleTools.Jobs
{
	internal class ListJobsJob : Job
	{
		public static readonly JobId ID = JobId.Create("list-jobs");

		/// <inheritdoc/>
		protected override IEnumerable<ArgId> MandatoryArgs
		{
			get { return new ArgId[] { HelpOutputFileArg.ID }; }
		}

		/// <inheritdoc/>
		protected override IEnumerable<ArgId> OptionalArgs
		{
			get { return new ArgId[] { HelpFormatArg.ID, HelpWriterArg.ID }; }
		}

		/// <inheritdoc/>
		public override string HelpDescription
		{
			get { return "Lists help for all jobs in specified format using specified writer."; }
		}

		/// <inheritdoc/>
		public override GroupId Group
		{
			get { return GroupId.Create("Help"); }
		}

		/// <inheritdoc/>
		protected override void DoExecute()
		{
			// The using block disposes the writer even if the formatter throws. Success is
			// recorded only when Jobs returns normally; otherwise Execute records a failure.
			using (IWriter writer = GetWriter())
			{
				IFormatter builder = GetBuilder();

				builder.Jobs(writer, Executor.Jobs, RegistryArguments);
			}

			Result = new SuccessResult("Jobs were successfully listed.");
		}

		private IWriter GetWriter()
		{
			HelpWriter helpWriter;

			if (this.IsPresent(HelpWriterArg.ID))
			{
				helpWriter = GetArgument<HelpWriterArg>().FirstItem;
			}
			else
			{
				// Console is the default, matching AdjustArguments, which drops the file
				// requirement when no writer is given.
				helpWriter = HelpWriter.Console;
			}

			IWriter writer;

			switch (helpWriter)
			{
				case HelpWriter.Console:
					writer = KnownWriters.CreateConsoleWriter();
					break;
				case HelpWriter.File:
					// Validation requires this path only here, because AdjustArguments keeps
					// HelpOutputFileArg mandatory just for File.
					string outFile = GetValue(HelpOutputFileArg.ID);
					writer = KnownWriters.CreateFileWriter(outFile);
					break;
				default:
					throw new CommonConsoleException(GetType(), "Unsupported {0} value '{1}'", typeof(HelpWriter).Name, helpWriter);
			}

			return writer;
		}

		private IFormatter GetBuilder()
		{
			HelpFormat helpFormat;

			if (this.IsPresent(HelpFormatArg.ID))
			{
				helpFormat = GetArgument<HelpFormatArg>().FirstItem;
			}
			else
			{
				helpFormat = HelpFormat.PlainText;
			}

			IFormatter formatter;

			switch (helpFormat)
			{
				case HelpFormat.Html:
					formatter = KnownFormatters.CreateHtmlFormatter(false, 3);
					break;
				case HelpFormat.DorverenWiki:
					formatter = KnownFormatters.CreateDorverenWikiFormatter(false, 3);
					break;
				case HelpFormat.PlainText:
					formatter = KnownFormatters.CreateConsoleFormatter();
					break;
				default:
					throw new CommonConsoleException(GetType(), "Unsupported {0} value '{1}'", typeof(HelpFormat).Name, helpFormat);
			}

			return formatter;
		}

		/// <inheritdoc/>
		protected override void DoBuildHelp(IJobDocument jobdoc)
		{
			base.DoBuildHelp(jobdoc);

			IArgumentDocument argDoc;

			if (jobdoc.Arguments.TryGet(HelpOutputFileArg.ID, out argDoc))
			{
				// Builds the text "<writer arg>=File" for a note telling readers the output file
				// applies only with that writer.
				string writerParam = string.Format("{0}={1}", HelpWriterArg.ID.AsString, HelpWriter.File);

				argDoc.Notes.Add(new TextUnit[] { new TextUnit("for "), new ZalneZa.Common.Console.Help.TextUnits.ArgUnit(writerParam), new TextUnit(" only") });
			}
		}

		/// <inheritdoc/>
		protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);

			// This runs before validation, while the job still reads the full command line. So
			// IsPresent sees what was typed even though HelpWriterArg is optional.
			if (this.IsPresent(HelpWriterArg.ID))
			{
				HelpWriter helpWriter = GetArgument<HelpWriterArg>().FirstItem;

				if (helpWriter != HelpWriter.File)
				{
					mandatoryArgs.Remove(HelpOutputFileArg.ID);
				}
			}
			else
			{
				mandatoryArgs.Remove(HelpOutputFileArg.ID);
			}
		}
	}
}
