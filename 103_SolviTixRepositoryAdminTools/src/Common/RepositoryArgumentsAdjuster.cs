using System.Collections.Generic;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Common;
using SolviTix.Repository.AdminTools.Arguments.Repository;

namespace SolviTix.Repository.AdminTools.Common
{
	/// <summary>
	/// Adjusts arguments that affect Repository
	/// </summary>
	public sealed class RepositoryArgumentsAdjuster : ArgumentAdjuster
	{
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="jobArguments"> Interested in these </param>
		/// <param name="fixtures"> Fixtures passed to the base adjuster. May be null </param>
		public RepositoryArgumentsAdjuster(IArgumentProvider jobArguments, IEnumerable<ArgumentFixture> fixtures = null)
		  : base(jobArguments, fixtures)
		{
		}

		/// <summary>
		/// Adds repository name, user and password as mandatory arguments
		/// </summary>
		protected override void DoFillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
         // Every job using this adjuster must supply repository name, user and password.
         mandatoryArgs.AddRange(new[] { RepositoryNameArg.ID, RepositoryUserArg.ID, RepositoryPasswordArg.ID });
		}

		/// <summary>
		/// Nothing to adjust: the repository arguments stay mandatory whatever the other arguments
		/// are.
		/// </summary>
		protected override void DoAdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
		}
	}
}
