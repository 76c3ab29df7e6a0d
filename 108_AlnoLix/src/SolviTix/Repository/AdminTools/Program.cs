/*
 * Entry point: sets up console logging and a user context, then hands the command-line arguments
 * and this assembly to JobExecutor. The returned result value becomes the process exit code.
 */
namespace SolviTix.Repository.AdminTools
{
	#region Using Directives

	using System;
	using System.Reflection;
	using ZalneZa.Common;
	using ZalneZa.Common.CommandLine;
	using ZalneZa.Common.ConsoleTools;
	using ZalneZa.Common.CommandLine.Logging;
	using ZalneZa.Common.Services;
	using AlnoLix.Tree;
    using SolviTix.Repository.AdminTools.Jobs;
	using Logger = ZalneZa.Common.Services.Logger;
	#endregion Using Directives

	internal static class Program
	{
		private static int Main(string[] args)
		{
			var context = new ApplicationContext(LogMode.Console);
			new UserContext();

			var executor = new JobExecutor(args, Assembly.GetExecutingAssembly());
			var execResult = executor.Execute();
			return execResult.Value;
		}
	}
}
