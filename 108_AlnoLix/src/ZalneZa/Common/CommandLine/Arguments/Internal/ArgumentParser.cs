/*
 * Turns program arguments into a read-only map from ArgId to registered Argument objects. If
 * exactly one argument is given and it names an existing file, that file's lines replace the
 * arguments, and each RawArgument is then built with requireDefaultPrefix false. Each valid raw
 * argument is looked up in the registry. Accepted values are stored under their id, and values
 * that fail validation are logged and dropped. Names that match neither the registry nor any
 * ignored argument are kept for UnknownArguments.
 */
namespace ZalneZa.Common.Console.Arguments.Internal
{
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Common.Console.Registry;
	using ZalneZa.Common.Collections;

	/// <summary>
	/// Program argument parsing functionality.
	/// </summary>
	internal class ArgumentParser
	{
		private static readonly Log.ILogger _logger = Log.Logger.GetLogger(typeof(ArgumentParser));

		private readonly IRegistry _registry;
		/// <summary>
		/// Set at the end of each Parse call, so it holds only the last run's unknown names and
		/// stays null before the first call.
		/// </summary>
		private ReadonlyDictionary<string, RawArgument> _unknownArgs;

		internal ArgumentParser(IRegistry registry)
		{
			_registry = registry;
		}

		internal ReadonlyDictionary<string, RawArgument> UnknownArguments { get { return _unknownArgs; } }
		
		public ReadonlyDictionary<ArgId, Argument> Parse(string[] args, Argument[] ignoredArguments = null)
		{
			_logger.Debug("Parse begin: {0} argument{1} has been passed", args.Length, args.Length > 1 ? "s" : string.Empty);
			bool requireDefaultPrefix = true;

			// heuristic: "helper.exe '-first=1 -second=2'" --> is an file with arguments?
			if (args.Length == 1)
			{
				bool exists = false;

				try
				{
					exists = System.IO.File.Exists(args[0]);
				}
				catch { }

				if (exists)
				{
					requireDefaultPrefix = false;
					args = ReadArgsFromFile(args[0]);
				}
			}

			// A null ignore list becomes empty, so the Any check below needs no null test.
			ignoredArguments = ignoredArguments ?? new Argument[0];
			var unknownArgs = new Dictionary<string, RawArgument>();
			var validArgs = new Dictionary<ArgId, Argument>();

			foreach (string rawArgText in args)
			{
				var rawArg = new RawArgument(rawArgText, requireDefaultPrefix);

				if (rawArg.IsValid)
				{
					var registeredArg = _registry.GetArgument(rawArg);

					if (registeredArg != null)
					{
						if (registeredArg.ValidateValue(rawArg))
						{
							// A repeated argument is combined with its first occurrence (a list argument
							// collects both values); a repeated unknown name throws in Dictionary.Add.
							if (validArgs.ContainsKey(registeredArg.Id))
							{
								registeredArg.CombineValue(rawArg);
							}
							else
							{
								validArgs.Add(registeredArg.Id, registeredArg);
								// Only the first occurrence's raw text is attached here; later
								// occurrences are merged through CombineValue.
								registeredArg.RawArg = rawArg;
							}
						}
						else
						{
							_logger.Error("\t! {0}='{1}' (invalid value){2}", registeredArg.Id.AsString, rawArg.Value, System.Environment.NewLine);
						}
					}
					else if (!ignoredArguments.Any(ignoredArg => ignoredArg.IsMatch(rawArg)))
					{
						unknownArgs.Add(rawArg.Name, rawArg);
					}
				}
				else
				{
					_logger.Error("\tx {0}: invalid", rawArgText);
				}
			}

			_unknownArgs = new ReadonlyDictionary<string, RawArgument>(unknownArgs);
			var info = string.Empty;

			if (_unknownArgs.Count > 0)
				info = string.Format("{0} argument{1} remains unknown.", _unknownArgs.Count, _unknownArgs.Count > 1 ? "s" : string.Empty);

			_logger.Debug("Parse end  : {0} argument{1} has been validated using {2}. {3}",
				validArgs.Count, validArgs.Count != 1 ? "s" : string.Empty, _registry.GetType().Name, info);

			return new ReadonlyDictionary<ArgId, Argument>(validArgs);
		}

		/// <summary>
		/// Each trimmed line becomes one argument, and empty lines or lines starting with ';' or
		/// '#' are skipped; for example, the lines "-a=1", "" and "# x" give ["-a=1"]. A read
		/// failure is logged, and the lines gathered so far are returned.
		/// </summary>
		private static string[] ReadArgsFromFile(string filename)
		{
			var lines = new List<string>();

			try
			{
				using (var sr = System.IO.File.OpenText(filename))
				{
					string line;

					while ((line = sr.ReadLine()) != null)
					{
						line = line.Trim();

						if (line.Length > 0 && line[0] != ';' && line[0] != '#') // ignore empty or commented lines
						{
							lines.Add(line);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				_logger.Error(ex, "Failed to read arguments from file '{0}'", filename);
			}

			return lines.ToArray();
		}
	}
}
