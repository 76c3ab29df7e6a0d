using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ZalneZa.Repository.SqlScripts
{
    /// <summary>
    /// Provides SQL for creating / updating SQL Server storage.
    /// </summary>
    public static class ScriptLoader
    {
        private const string UpdateStepExtension = ".sql";
        private const string UpdateScriptInit = "ZalneZa.Repository.SqlScripts.BSA Update SqlServer Init.sql";
        private const string UpdateScriptFinal = "ZalneZa.Repository.SqlScripts.BSA Update SqlServer Final.sql";
        private const string UpdateScriptVersions = "ZalneZa.Repository.SqlScripts.BSA Update SqlServer Versions.txt";
        private static readonly Dictionary<Version, string> _updateSteps;
        private static readonly Dictionary<string, Version> _ifaceVersions;
        private const string InitialScript = "ZalneZa.Repository.SqlScripts.BSA Initial SqlServer.sql";

        static ScriptLoader()
        {
            _updateSteps = new Dictionary<Version, string>();
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resourceNames = assembly.GetManifestResourceNames();

            foreach (string resourceName in resourceNames.Where(s => s.Contains("UpdateSteps")))
            {
                // The version begins at the first digit anywhere in the resource name, so the
                // namespace and folder part must hold no digits before the step's own version.
                char c = resourceName.FirstOrDefault(Char.IsDigit);
                if (c == default(char))
                {
                    throw new InvalidOperationException(string.Format("{0} is not valid update step file.", resourceName));
                }
                string stepVersion = resourceName.Substring(resourceName.IndexOf(c));
                // Only the extension is stripped; the rest must parse as a Version, e.g. "2.3.sql"
                // gives 2.3. A duplicate version makes Add throw, failing the type initializer.
                Version version = new Version(stepVersion.Replace(UpdateStepExtension, string.Empty));
                _updateSteps.Add(version, resourceName);
            }

            _ifaceVersions = new Dictionary<string, Version>();
            string[] components;
            // Each non-empty line reads "major.minor#version". A trailing carriage return stays in
            // the version part, and a line without '#' makes components[1] throw.
            foreach (string componentVersion in LoadStringFromResource(UpdateScriptVersions).Split('\n'))
            {
                if (!string.IsNullOrEmpty(componentVersion))
                {
                    components = componentVersion.Split('#');
                    _ifaceVersions.Add(components[0], new Version(components[1  ]));
                }
            }
        }

        /// <summary>
        /// Returns SQL needed to upgrade SQL Server provider to current version. See BSA Update SqlServer*.sql.
        /// </summary>
        /// <param name="currentVersion">Current version of SQL Server storage.</param>
        public static string GetUpdateScript(string currentVersion)
        {
            return LoadUpdateScript(currentVersion);
        }

        /// <summary>
        /// Returns SQL needed to initialize SQL Server storage. See BSA Initial SqlServer.sql.
        /// </summary>
        public static string GetInitialScript()
        {
            return LoadStringFromResource(InitialScript);
        }

        private static string LoadStringFromResource(string path)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream(path);
            if (stream == null)
            {
                throw new InvalidOperationException(string.Format("{0} stream not found.", path));
            }
            using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        private static string LoadUpdateScript(string currentVersion)
        {
            StringBuilder sb = new StringBuilder();
            // Order matters: the init script, then the steps, then the final script.
            sb.Append(LoadStringFromResource(UpdateScriptInit));
            sb.Append(LoadUpdateSteps(currentVersion));
            sb.Append(LoadStringFromResource(UpdateScriptFinal));
            return sb.ToString();
        }

        private static string LoadUpdateSteps(string currentVersion)
        {
            Version current = new Version(currentVersion);
            Version current2 = new Version(current.ToString(2));
            Version curentIface = _ifaceVersions[current2.ToString(2)];
            StringBuilder sb = new StringBuilder();
            // The step for the current major.minor runs only when the store is behind that line's
            // last revision; an equal store just skips it.
            if (curentIface!= current) //there is no updatescript for last revision --> SP just need to be updated
            {
                // A step file must exist for every major.minor listed in the versions file that a
                // store can be behind, otherwise this lookup throws.
                sb.Append(LoadStringFromResource(_updateSteps[current2]));
            }
            // Later steps run in ascending version order, so each one may assume the schema left
            // by the ones before it.
            foreach (var step in _updateSteps.OrderBy(step => step.Key).Where(step => step.Key > current2))
            {
                sb.Append(LoadStringFromResource(step.Value));
            }
            // When nothing was chosen, the newest step is run again, so that step has to be safe
            // to repeat on an up-to-date store.
            if (sb.Length == 0) //there is no update step for current revision --> get the last one (which is here for minor refactoring)
            {
                // Last() throws when no UpdateSteps resources are embedded.
                sb.Append(LoadStringFromResource(_updateSteps.OrderBy(step => step.Key).Last().Value));
            }
            return sb.ToString();
        }
    }
}
