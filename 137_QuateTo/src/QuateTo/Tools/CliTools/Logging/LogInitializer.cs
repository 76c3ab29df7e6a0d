/*
 * Applies logging options to the worker's Settings using the logging arguments registered in
 * ArgRegistry. Values come either from a key=value file or from already parsed raw arguments. Each
 * matching, valid argument calls Setup on the shared Settings object.
 */
using System.Collections.Generic;
using System.IO;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Arguments.Logging;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools.Logging
{
	internal class LogInitializer
	{
		private readonly Dictionary<ArgId, ILogArgument> _logArgs;
		private readonly Settings _settings;

		public LogInitializer(ILogWorker worker)
		{
			_settings = worker.Settings;
			_logArgs = new Dictionary<ArgId, ILogArgument>();
			Add(ArgRegistry.Instance.LoggingArgs);
		}

		private void Add(IEnumerable<ILogArgument> args)
		{
			foreach (ILogArgument arg in args)
			{
				// Dictionary.Add throws on a duplicate id, so two logging arguments with the same
				// Id stop construction.
				_logArgs.Add(arg.Id, arg);
			}
		}

		public void Initialize(string filename)
		{
			using (FileStream fs = File.OpenRead(filename))
			{
				StreamReader reader = new StreamReader(fs);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;

					// Splits at the first '=' only, so "a=b=c" gives key "a" and value "b=c".
					// Lines without '=' are skipped.
					string[] kv = line.Split(new[] {'='}, 2);
					if (kv.Length != 2) continue;

					RawArgument rawArg = RawArgument.Create(kv[0], true, kv[1]);
					foreach (Argument arg in _logArgs.Values)
					{
						if (arg.IsMatch(rawArg))
						{
							arg.RawArg = rawArg;
							// Only the first matching argument is tried for each line, and an
							// invalid value skips that line. A later line for the same argument
							// calls Setup again with its value.
							if (!arg.IsValid) break;

							((ILogArgument)arg).Setup(_settings);
							break;
						}
					}
				}
			}

		}

		public void Initialize(RawArguments rawArgs)
		{
			foreach (Argument arg in _logArgs.Values)
			{
				RawArgument rawArg = rawArgs[arg.Id];
				if (rawArg != null)
				{
					arg.RawArg = rawArg;
					if (arg.IsValid)
					{
						((ILogArgument)arg).Setup(_settings);
					}
				}
			}
		}
	}
}
