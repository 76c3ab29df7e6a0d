/*
 * Turns command-line arguments into a RawArguments set and a Job, then hands the job to the
 * JobExecutor. With no arguments it substitutes a single job argument naming the help job. A
 * single argument that names an existing file is replaced by that file's lines. Arguments that
 * RawArguments.Add refuses are kept as dynamic arguments and passed to the job's
 * ProcessDynamicArgs. The job comes from an explicit name or from the job argument, and falls back
 * to HelpJob when that is missing or unknown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Jobs;
using QuateTo.Tools.CliTools.Logging;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools
{
	internal class ArgumentParser
	{
		public static void Parse(JobExecutor executor, string[] args)
		{
			if (args.Length == 0)
			{
				// Builds the long-name form of the first job-argument name with the help job's id
				// as its value, so an empty command line runs help.
				string longname = RawArgument.Create(JobArg.LongNamesList[0], true, HelpJob.ID.AsString).ToLongNameString();
				args = new[] {longname};
			}

			ArgumentParser parser = new ArgumentParser(executor, args);
			parser.Parse();
		}

		private readonly JobExecutor _executor;
		private readonly string[] _args;

		private readonly RawArguments _rawArgs;
		private List<RawArgument> _dynamicArgs;

		public ArgumentParser(JobExecutor executor, string[] args)
		{
			_executor = executor;

			_args = args;
			_rawArgs = new RawArguments();
		}

		/// <summary>
		/// ParseInternal has to run before AssignJob, because AssignJob attaches _rawArgs and
		/// _dynamicArgs to the job.
		/// </summary>
		public void Parse(string jobName)
		{
			ParseInternal();
			AssignJob(jobName);
		}

		public void Parse()
		{
			ParseInternal();
			AssignJob();
		}

		private void ParseInternal()
		{
			_rawArgs.Clear();
			Logger.Debug("ArgumentParser: {0} values has been passed", _args.Length);

			string[] args = _args;
			// For example, running the tool with args.txt, where that file exists, reads one
			// argument per line from it.
			if (_args.Length == 1 && File.Exists(_args[0]))
			{
				args = ReadArgsFromFile(_args[0]);
			}

			foreach (string arg in args)
			{
				RawArgument rawArg = new RawArgument(arg);
				if (rawArg.IsValid)
				{
					if (_rawArgs.Add(rawArg) == false)
					{
						if (_dynamicArgs == null) _dynamicArgs = new List<RawArgument>();
						_dynamicArgs.Add(rawArg);
					}
				}
				else
				{
					Logger.Error("\tx {0}: invalid", arg);
				}
			}

			Logger.Debug("ArgumentParser: {0} arguments has been recognized", _rawArgs.Count);
		}

		private void AssignJob(string jobName)
		{
			Job job = FindJobSafe(jobName);
			AssignJob(job);
		}

		private void AssignJob()
		{
			Job job = null;

			RawArgument rawJob = _rawArgs[JobArg.ID];
			if (rawJob != null && string.IsNullOrEmpty(rawJob.Value) == false)
			{
				job = FindJobSafe(rawJob.Value);
			}

			if (job == null) job = new HelpJob();

			Logger.Debug("ArgumentParser: Assigning job: {0}", job.Id.AsString);
			AssignJob(job);
		}

		private void AssignJob(Job job)
		{
			job.RawArgs = _rawArgs;
			job.ProcessDynamicArgs(_dynamicArgs ?? new List<RawArgument>());

			_executor.Job = job;
		}

		private static Job FindJobSafe(string jobName)
		{
			Job job = FindJob(jobName);
			if (job == null)
			{
				job = new HelpJob();
				Logger.Error("'{0}'??? I'm sure there is no such a job.", jobName);
			}

			return job;
		}

		public static Job FindJob(string jobName)
		{
			Job j = null;
			JobId id = JobId.Create(jobName);
			// Looks the job up in the registry by id first and, if that fails, by each job's own
			// name matching. When JobId.Create returns null, neither lookup runs and null is
			// returned.
			if ((id != null) && (JobRegistry.Instance.TryGet(id, out j) == false))
			{
				j = JobRegistry.Instance.FirstOrDefault(job => job.IsNameMatch(jobName));
			}
			return j;
		}

		private static string[] ReadArgsFromFile(string filename)
		{
			List<string> args = new List<string>();
			try
			{
				using (StreamReader reader = File.OpenText(filename))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						line = line.Trim();
						// Blank lines and lines starting with ';' or '#' are skipped. A read
						// failure is logged, and the lines read before it are still returned.
						if ((line.Length == 0) || ((line[0] == ';') || (line[0] == '#'))) continue;
						args.Add(line);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Failed to read arguments from file '{0}'", filename);
			}

			return args.ToArray();
		}
	}
}
