/*
 * Job that connects to the repository with the mandatory repository user and password and prints
 * the connected root's database providers to the console as a fixed-width table. It then reports
 * success.
 */
using System;
using System.Collections.Generic;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Jobs;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.DBAConfig {
	internal class ListDBProvidersJob : RepositoryJob {
		public static readonly JobId ID = JobId.Create ("List-DB-Providers");
		/// <summary>
		/// An extra name that is also accepted for this job.
		/// </summary>
		private static readonly string[] altNames = new string[] {
			"ListDBProviders"
		};
		private IEnumerable<ArgId> _mandatoryArgs;

		public override JobId Id {
			get {
				return ID;
			}
		}

		protected override IEnumerable<string> AlternateNames {
			get {
				return altNames;
			}
		}

		protected override IEnumerable<ArgId> MandatoryArgs {
			get {
				// Built once and cached for later reads.
				if ( _mandatoryArgs == null ) {
					ArgId [] argids = new ArgId [] { RepositoryUserArg.ID, RepositoryPasswordArg.ID };
					_mandatoryArgs = new ArgumentsHelper (this).RepositoryMandatoryArgs (argids);
				}

				return _mandatoryArgs;
			}
		}

		protected override IEnumerable<ArgId> OptionalArgs {
			get {
				return EmptyArgList;
			}
		}

		public override string HelpDescription {
			get {
				return "Lists supported database providers.";
			}
		}

		protected override void ExecuteImpl () {
			Root root = Connect (this);
			ListProviders (root.DatabaseProviders);
			Result = new SuccessResult ();
		}

		private static void ListProviders (DatabaseProviders providers) {
			// Column widths match the header and row formats: the name cell is 1 plus 20, each
			// flag cell is 9, and the description cell is 1 plus 45. PadRight only pads, so a
			// longer value stretches its row.
			string ruler = string.Format ("+-{0}+{1}+{2}+{3}+{4}+{5}+{6}-+", new string ('-', 20), new string ('-', 9), new string ('-', 9), new string ('-', 9), new string ('-', 9), new string ('-', 9), new string ('-', 45));
			Console.WriteLine (ruler);
			Console.WriteLine ("| {0}|{1}|{2}|{3}|{4}|{5}| {6}|", " Name".PadRight (20), " IsOLAP".PadRight (9), " IsRDBMS".PadRight (9), " IsSAP".PadRight (9), " NTAuth".PadRight (9), " UseODBO".PadRight (9), " Description".PadRight (45));
			Console.WriteLine (ruler);
			foreach (DatabaseProvider dbp in providers) {
				// A null description becomes empty because PadRight cannot be called on null.
				string desc = dbp.Description ?? string.Empty;
				string line = string.Format ("| {0}|{1}|{2}|{3}|{4}|{5}| {6}|", dbp.Name.PadRight (20), X (dbp.IsOLAP), X (dbp.IsRDBMS), X (dbp.IsSAP), X (dbp.NTAuthPossible), X (dbp.UseODBO), desc.PadRight (45));
				Console.WriteLine (line);
			}
			Console.WriteLine (ruler);
		}

		/// <summary>
		/// Produces a 9-character cell, with a centred X for true and blanks for false, to fit the
		/// flag columns.
		/// </summary>
		private static string X (bool value) {
			if ( !value ) {
				return "         ";
			}

			return "    X    ";
		}
	}
}
