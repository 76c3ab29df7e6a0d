/*
 * Runs the solution installer against the local farm from a freshly built install folder whose
 * config names one feature and its package file. NewInstallFolder writes the package and the
 * config and makes the folder the process's current directory, so it must run before
 * InstallOrUninstallSolution. The tests then check the farm's solutions and property bag, the
 * install.txt log written into the folder, and the solution list recorded in a shared XML file
 * under common application data.
 */
using System;
using System.IO;
using System.Linq;
using Dorveren.ElmeRio.ISA;
using Dorveren.ElmeRio.SharePoint.Utilities;
using Microsoft.SharePoint.Administration;
using Xunit;

namespace Dorveren.ElmeRio.SharePoint.Utilities.Tests
{
    public class SharePointUtilityTests
    {
        /// <summary>
        /// Shared by every run on the machine; the install test deletes it first, so the list is
        /// read back from what this install writes.
        /// </summary>
        private static readonly string IsaFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DorverenElmeRio", "workspace-isa.xml");

        /// <summary>An install folder with the installer config (the working directory) and one feature folder holding the given WSP.</summary>
        private static string NewInstallFolder(string wspName)
        {
            // Ends with a directory separator, because tests build file paths by plain
            // concatenation, such as folder + "install.txt".
            string folder = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string wsps = Path.Combine(folder, "Workspace") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(wsps);
            File.WriteAllText(Path.Combine(wsps, wspName), "package");
            // The feature's InstallPath points at the Workspace subfolder holding the package, and
            // the solution Id repeats the package's file name.
            File.WriteAllText(Path.Combine(folder, "Dorveren10WorkspaceInstallerConfig.xml"),
                "<Dorveren10WorkspaceInstaller>" +
                "<Dorveren10WorkspaceFeature UniqueName=\"Workspace\" InstallPath=\"" + wsps + "\" GUID=\"5f1d0c4e-0000-4000-8000-000000000001\"" +
                " PropertyBagKey=\"Dorveren.Plugin.\" Name=\"Workspace\" Category=\"Main\" />" +
                "<Dorveren10WorkspaceSolution Id=\"" + wspName + "\" Name=\"Dorveren Workspace\" />" +
                "</Dorveren10WorkspaceInstaller>");
            // Changes the working directory for the whole process, so a later test in the same run
            // starts from the folder this call made.
            Environment.CurrentDirectory = folder;
            return folder;
        }

        [Fact]
        public void InstallAddsAndDeploysTheFeaturesSolutionAndRecordsIt()
        {
            // A GUID in the package name keeps it distinct from solutions that earlier runs left
            // in the farm.
            string wsp = "dorveren.workspace." + Guid.NewGuid().ToString("N") + ".wsp";
            string folder = NewInstallFolder(wsp);
            File.Delete(IsaFile);

            int result = SharePointUtility.InstallOrUninstallSolution("install", folder, new[] { "Workspace" });

            // 1 is what the installer returns here after a successful install, and also for the
            // unknown feature in the next test.
            Assert.Equal(1, result);
            SPSolution solution = SPFarm.Local.Solutions.Single(s => s.Name == wsp);
            Assert.Equal(SPSolutionDeploymentState.GloballyDeployed, solution.DeploymentState);
            // The farm property key is the config's PropertyBagKey prefix followed by the feature
            // GUID. Its value starts with that GUID and the two names, each followed by '|'.
            Assert.StartsWith("5f1d0c4e-0000-4000-8000-000000000001|Workspace|Workspace|",
                (string)SPFarm.Local.Properties["Dorveren.Plugin.5f1d0c4e-0000-4000-8000-000000000001"]);
            Assert.Contains("successfully added", File.ReadAllText(folder + "install.txt"));
            Assert.False(File.Exists(folder + "DeploymentSummary.txt"));
            SolutionTypeSolution recorded = WorkSpaceApplicationType.LoadFromFile(IsaFile).Solutions.Single(s => s.SolutionName == wsp);
            // "B" formats the farm's solution id in braces, the form the record is compared in.
            Assert.Equal(solution.SolutionId.ToString("B"), recorded.SolutionGUID);
        }

        [Fact]
        public void AFeatureTheConfigDoesNotNameInstallsNothing()
        {
            string folder = NewInstallFolder("dorveren.other.wsp");
            // Counted before the call, so an unchanged count shows that nothing was added.
            int solutions = SPFarm.Local.Solutions.Count;

            int result = SharePointUtility.InstallOrUninstallSolution("install", folder, new[] { "Unknown" });

            Assert.Equal(1, result);
            Assert.Equal(solutions, SPFarm.Local.Solutions.Count);
            string log = File.ReadAllText(folder + "install.txt");
            // The empty key and value in the log show that the lookup for a feature missing from
            // the config found nothing.
            Assert.Contains("GetPropertyBagKeyValue for  - Key= Value=", log);
            Assert.Contains("Ended Install Feature : Unknown", log);
        }
    }
}
