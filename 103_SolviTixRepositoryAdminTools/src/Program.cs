/*
 * Runs the job executor and returns its error level as the process exit code. When the running
 * assembly has the merged name, the merged flag is stored in the application domain and a resolver
 * is set up for the listed assemblies under a resources namespace, printing each resolution to the
 * console. Otherwise a do-nothing resolver is used, so the final Detach call works on both paths.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZalneZa.Common;
using ZalneZa.Common.Console.ConsoleTools;

namespace SolviTix.Repository.AdminTools
{
    internal static class Program
    {
        private const string JobConfigBaseFolder = @"d:\projects\repository\trunk\Sources\FrontTier\SolviTix.Repository.AdminTools\Examples\";

        /// <summary>
        /// Assembly names handed to the resolver in the merged case.
        /// </summary>
        private static readonly IEnumerable<string> MergedAssemblies = new[]
        {
            "ZalneZa.Common",
            "ZalneZa.Common.Application",
            "ZalneZa.Common.Console",
            "ZalneZa.Database.Oracle",
            "ZalneZa.Database.SqlServer",
            "ZalneZa.Log",
            "ZalneZa.Repository.Common",
            "ZalneZa.Repository.Connector",
            "ZalneZa.Repository.Contracts",
            "ZalneZa.Repository.Core",
            "ZalneZa.Repository.Metadata",
            "ZalneZa.Repository.OldClient",
            "ZalneZa.Repository.Replication",
            "ZalneZa.Repository.Resources",
            "ZalneZa.Repository.SsoApi",
            "ZalneZa.Repository.SqlScripts",
            "ZalneZa.Repository.OracleScripts",
            "ZalneZa.Repository.Oracle",
            "ZalneZa.Repository.SqlServer",
            "AlnoLix.LogAPI",
            "ICSharpCode.SharpZipLib",
            "PostSharp"
        };

        private const string MergedAssemblyName = "Dorveren.RepositoryAdminTools";

        internal static int StartApplication(string[] args)
        {
            // Compares the simple name only, so version and culture play no part.
            bool isMerged = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name == MergedAssemblyName;
            // Stored as a boxed bool under this key in the current application domain, where other
            // code can read it through AppDomain.GetData.
            AppDomain.CurrentDomain.SetData("IlMergedAssembly", isMerged);

            var resolver = AppDomainAssemblyResolver.Empty;

            if (isMerged)
            {
                // Resources are looked up under "SolviTix.Repository.AdminTools.Resources".
                var resourcesNamespace = typeof(Program).Namespace + ".Resources";
                resolver = new AppDomainAssemblyResolver(true, MergedAssemblies, resourcesNamespace);
                resolver.ResolveResult += (sender, eventArgs) =>
                {
                    // Dark red marks a result with no resolver name and dark green one that names
                    // it; the name is padded to eight characters so the assembly names line up.
                    Console.ForegroundColor = (String.IsNullOrEmpty(eventArgs.Resolver)) ? ConsoleColor.DarkRed : ConsoleColor.DarkGreen;
                    Console.WriteLine("[Info ] AppDomainAssemblyResolver: {0}: {1}", (eventArgs.Resolver ?? string.Empty).PadRight(8), eventArgs.AssemblyName);
                    Console.ResetColor();
                };
            }

            var dialogDisabler = new AssertDialogDisabler();

            var executor = new JobExecutor(args, Assembly.GetExecutingAssembly());

            var result = executor.Execute();
            var mergedExitCode = result.ErrorLevel;

            // Reached only when Execute returns; an exception leaves the resolver attached and
            // propagates to the caller.
            resolver.Detach();
            return mergedExitCode;
        }

        private static string GetConfigurationFile()
        {
            string config = string.Empty;

            return config;
        }
    }
}
