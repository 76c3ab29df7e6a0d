/*
 * Builds a plain-text support report by going through InfoModes in the order the caller added them
 * and appending one section for each entry. The sections read the process environment, the
 * assemblies loaded in the current application domain, or descriptive properties the caller set
 * beforehand. Nothing is cached, so each read of SupportInfo rebuilds the text from the current
 * state. A mode listed twice gives its section twice, and an empty list gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuateTo.Tools
{
    /// <summary>
    /// Builds the support text of the about box from the sections named in InfoModes, in their
    /// order: the environment of the process and the modules loaded into it. The other modes name
    /// sources this builder is not given and add nothing.
    /// </summary>
    public class SupportInfoBuilder
    {
        /// <summary>
        /// Filled by the caller; the order of the list decides the order of the sections.
        /// </summary>
        private readonly List<SupportInfoMode> _infoModes = new List<SupportInfoMode>();

        public List<SupportInfoMode> InfoModes
        {
            get { return _infoModes; }
        }

        /// <summary>
        /// The application's own description, shown under ApplicationInfo.
        /// </summary>
        public string ApplicationName { get; set; }
        public string ApplicationDescription { get; set; }
        public string ApplicationFullVersion { get; set; }
        public string Copyright { get; set; }
        public string RepositorySchemaVersion { get; set; }
        public string ApplicationRootPath { get; set; }
        /// <summary>
        /// Printed only as the product path in the application section; it plays no part in
        /// classifying assemblies.
        /// </summary>
        public string DorverenRootPath { get; set; }
        /// <summary>
        /// CurrentAssemblies lists only the assemblies under the application's root path
        /// (OtherAssemblies lists the rest); with ReplaceGACModuleLocation a module of the global
        /// assembly cache is shown as "GAC" instead of its path.
        /// </summary>
        public bool ListOwnModulesOnly { get; set; }
        /// <summary>
        /// Applies to both assembly sections.
        /// </summary>
        public bool ReplaceGACModuleLocation { get; set; }

        public string SupportInfo
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (SupportInfoMode mode in _infoModes)
                {
                    switch (mode)
                    {
                        case SupportInfoMode.Environment:
                            text.AppendLine("Environment:");
                            text.AppendFormat("  Machine: {0}", Environment.MachineName).AppendLine();
                            text.AppendFormat("  User: {0}", Environment.UserName).AppendLine();
                            text.AppendFormat("  Operating system: {0}", Environment.OSVersion).AppendLine();
                            text.AppendFormat("  Runtime: {0}", Environment.Version).AppendLine();
                            break;
                        case SupportInfoMode.LoadedModules:
                            text.AppendLine("Loaded modules:");
                            // Sorted by simple name, so the list does not depend on the order in
                            // which assemblies were loaded.
                            foreach (var name in AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName()).OrderBy(n => n.Name))
                            {
                                text.AppendFormat("  {0} {1}", name.Name, name.Version).AppendLine();
                            }
                            break;
                        case SupportInfoMode.ApplicationInfo:
                            text.AppendLine("Application:");
                            // Properties that were never set print as empty text, because
                            // AppendFormat writes null as empty.
                            text.AppendFormat("  {0} {1}", ApplicationName, ApplicationFullVersion).AppendLine();
                            text.AppendFormat("  {0}", ApplicationDescription).AppendLine();
                            text.AppendFormat("  {0}", Copyright).AppendLine();
                            text.AppendFormat("  Repository schema: {0}", RepositorySchemaVersion).AppendLine();
                            text.AppendFormat("  Application path: {0}", ApplicationRootPath).AppendLine();
                            text.AppendFormat("  Product path: {0}", DorverenRootPath).AppendLine();
                            break;
                        case SupportInfoMode.CurrentAssemblies:
                        case SupportInfoMode.OtherAssemblies:
                            // Both modes share one loop; own says which side this pass is showing.
                            bool own = mode == SupportInfoMode.CurrentAssemblies;
                            text.AppendLine(own ? "Application assemblies:" : "Other assemblies:");
                            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name))
                            {
                                // Reading Location on a dynamic assembly throws, so dynamic ones
                                // get an empty location and never count as own.
                                string location = assembly.IsDynamic ? string.Empty : assembly.Location;
                                // Prefix match that ignores case: with the root C:\App,
                                // C:\App\x.dll counts as own; an empty root makes every assembly
                                // count as other.
                                bool isOwn = !string.IsNullOrEmpty(ApplicationRootPath) && location.StartsWith(ApplicationRootPath, StringComparison.OrdinalIgnoreCase);
                                // Without ListOwnModulesOnly both sections list every assembly;
                                // with it, each section keeps only its own side.
                                if (ListOwnModulesOnly && isOwn != own)
                                    continue;
                                if (ReplaceGACModuleLocation && assembly.GlobalAssemblyCache)
                                    location = "GAC";
                                text.AppendFormat("  {0} {1} {2}", assembly.GetName().Name, assembly.GetName().Version, location).AppendLine();
                            }
                            break;
                        case SupportInfoMode.DotNetInfo:
                            text.AppendFormat("Runtime: {0}", Environment.Version).AppendLine();
                            break;
                        case SupportInfoMode.SystemInfo:
                            // One line that combines the OS version, the machine name and the
                            // processor count.
                            text.AppendFormat("System: {0}, {1}, {2} processors", Environment.OSVersion, Environment.MachineName, Environment.ProcessorCount).AppendLine();
                            break;
                    }
                }
                return text.ToString();
            }
        }
    }
}
