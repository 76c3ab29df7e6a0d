// Stand-in host: plays SharePoint's part for the CompanyOn workspace. It installs the CompanyOn site
// feature in the in-memory farm, creates a site collection, activates the feature there (SharePoint
// provisions the feature's Elements.xml and runs DorverenCompanyOnReceiver), prints the lists and rows
// that the receiver made, then adds an item that DorverenListsEventReceiver refuses and prints the refusal.
// Each further argument names a product feature (its assembly, e.g. Dorveren.XM, or XM): the host installs it,
// activates it after CompanyOn's and prints the rows its receiver added.
// "farm <program.exe> [arguments]" leaves the farm as the installation does (ProvisionFarm), then runs the named
// tool (the configuration wizard, the ADFS tool) in this process, on that farm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Dorveren.CompanyOn;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Constants = Dorveren.CompanyOn.Core.Constants;

namespace CompanyOn.Host
{
    public static class Program
    {
        private static readonly Uri WebApplicationUrl = new Uri("http://localhost/");

        public static int Main(string[] args)
        {
            if (args.Length > 0 && (args[0] == "webpart" || args[0] == "page"))
            {
                return WebPartHost.Run(args);
            }
            if (args.Length > 1 && args[0] == "farm")
            {
                return RunOnFarm(args[1], args.Skip(2).ToArray());
            }
            SPSite site = CreateWorkspace(args.FirstOrDefault(a => a.StartsWith("/", StringComparison.Ordinal)) ?? "/sites/workspace");
            Console.WriteLine("Site collection " + site.Url + ": feature " + SPFarm.Local.FeatureDefinitions[new Guid(Constants.CompanyOnFeatureId)].DisplayName + " activated.");
            PrintRows(site, new Dictionary<Guid, HashSet<int>>());
            foreach (string product in args.Where(a => !a.StartsWith("/", StringComparison.Ordinal)))
            {
                Guid featureId = InstallProductFeature(product);
                Dictionary<Guid, HashSet<int>> before = site.RootWeb.Lists.Cast<SPList>().ToDictionary(l => l.ID, l => new HashSet<int>(l.Items.Cast<SPListItem>().Select(i => i.ID)));
                site.Features.Add(featureId);
                Console.WriteLine();
                Console.WriteLine("Site collection " + site.Url + ": feature " + SPFarm.Local.FeatureDefinitions[featureId].DisplayName + " activated.");
                PrintRows(site, before);
            }
            Console.WriteLine();
            Console.WriteLine("Farm properties:");
            foreach (string key in SPFarm.Local.Properties.Keys.Cast<string>().Where(k => k.StartsWith("Dorveren", StringComparison.Ordinal)).OrderBy(k => k))
            {
                Console.WriteLine("  " + key + "=" + SPFarm.Local.Properties[key]);
            }

            Console.WriteLine();
            SPList views = site.RootWeb.Lists[Constants.ApplicationViewsListName];
            SPListItem refused = views.Items.Add();
            refused["Title"] = "Example view";
            refused["LogicalID_x0020_Prefix"] = "dorveren.example";
            refused["ERP_x0020_Version"] = "1.0";
            try
            {
                refused.Update();
                Console.WriteLine("The view row with logical id prefix 'dorveren.example' was added.");
                return 1;
            }
            catch (SPException refusal)
            {
                Console.WriteLine("Refused: a view row with logical id prefix 'dorveren.example' in " + views.Title + ": " + refusal.Message);
            }
            return 0;
        }

        /// <summary>
        /// Prints the rows of the workspace lists that are not among the rows before (by list id and item id).
        /// </summary>
        private static void PrintRows(SPSite site, Dictionary<Guid, HashSet<int>> before)
        {
            foreach (SPList list in site.RootWeb.Lists.Cast<SPList>().Where(l => l.Title.StartsWith("Dorveren", StringComparison.Ordinal)))
            {
                SPListItem[] rows = list.Items.Cast<SPListItem>().Where(i => !before.ContainsKey(list.ID) || !before[list.ID].Contains(i.ID)).ToArray();
                if (before.Count > 0 && rows.Length == 0)
                {
                    continue;
                }
                Console.WriteLine();
                Console.WriteLine(list.Title + " (" + rows.Length + " rows)");
                SPField[] columns = list.Fields.Cast<SPField>().Where(f => !f.Hidden).ToArray();
                foreach (SPListItem item in rows.Take(12))
                {
                    Console.WriteLine("  " + string.Join("; ", columns.Where(f => item[f.InternalName] != null).Select(f => f.Title + "=" + item[f.InternalName])));
                }
                if (rows.Length > 12)
                {
                    Console.WriteLine("  ... " + (rows.Length - 12) + " more");
                }
            }
        }

        /// <summary>
        /// Installs a product's site collection feature (its receiver: the assembly's CompanionFeatureReceiver or
        /// CompanyOnFeatureReceiver, the feature id its Guid) and the web feature that receiver activates on the
        /// product's sub-site (with the assembly's web feature receiver, where one is built). The product is named
        /// by its assembly (Dorveren.XM) or by the name after "Dorveren." (XM). Returns the site feature id.
        /// </summary>
        public static Guid InstallProductFeature(string product)
        {
            Assembly assembly = Assembly.Load(product.Contains(".") ? product : "Dorveren." + product);
            Type[] types = assembly.GetTypes().Where(t => !t.IsAbstract).ToArray();
            Type receiverType = types.Single(t => typeof(CompanionFeatureReceiver).IsAssignableFrom(t) || typeof(CompanyOnFeatureReceiver).IsAssignableFrom(t));
            Type webReceiverType = types.FirstOrDefault(t => typeof(CompanionWebFeatureReceiver).IsAssignableFrom(t) || typeof(CompanyOnWebFeatureReceiver).IsAssignableFrom(t));
            object receiver = Activator.CreateInstance(receiverType);
            Guid webFeatureId = receiver is CompanionFeatureReceiver companion ? companion.WebFeatureId : ((CompanyOnFeatureReceiver)receiver).webFeatureId;
            string name = assembly.GetName().Name;
            // The receiver's [Guid], else one made from its name (Mono gives no Guid to a class without the attribute).
            Guid featureId = receiverType.GUID != Guid.Empty ? receiverType.GUID
                : new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(receiverType.FullName)));
            SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(webFeatureId, name + " (web)", SPFeatureScope.Web, name, webReceiverType?.FullName));
            SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(featureId, name, SPFeatureScope.Site, name, receiverType.FullName));
            return featureId;
        }

        /// <summary>
        /// Leaves the farm as the installation does, then runs the program at the path (a tool that works on the
        /// farm) in this process with the arguments, and returns its exit code.
        /// </summary>
        public static int RunOnFarm(string program, string[] args)
        {
            ProvisionFarm();
            MethodInfo main = Assembly.LoadFrom(program).EntryPoint;
            object exitCode = main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args });
            return exitCode is int ? (int)exitCode : Environment.ExitCode;
        }

        /// <summary>
        /// The farm as the installation leaves it: the workspace's web application (claims-based, as SharePoint
        /// makes them) with its site collection /sites/workspace and the CompanyOn feature activated, and the
        /// workspace solution added and deployed by the installer's library (078) from an install folder laid out
        /// as the installer's (Dorveren10WorkspaceInstallerConfig.xml and the feature's folder with its .wsp).
        /// </summary>
        public static SPSite ProvisionFarm()
        {
            SPSite site = CreateWorkspace("/sites/workspace");
            site.WebApplication.UseClaimsAuthentication = true;
            string folder = Path.Combine(Path.GetTempPath(), "CompanyOn.Host.install." + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string packages = Path.Combine(folder, "Workspace") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(packages);
            // The package itself is not in the sources; the farm keeps only its name.
            File.WriteAllText(packages + "dorveren.companyon.wsp", "The CompanyOn workspace solution package.");
            File.WriteAllText(folder + "Dorveren10WorkspaceInstallerConfig.xml",
                "<Dorveren10WorkspaceInstaller>" +
                "<Dorveren10WorkspaceFeature UniqueName=\"Workspace\" InstallPath=\"" + packages + "\" GUID=\"" + Constants.CompanyOnFeatureId + "\"" +
                " PropertyBagKey=\"Dorveren_Workspace_Feature_\" Name=\"Dorveren Workspace\" Description=\"The CompanyOn workspace\" Category=\"MainCategory\" URLPath=\"/\" />" +
                "<Dorveren10WorkspaceSolution Id=\"dorveren.companyon.wsp\" Name=\"Dorveren Workspace\" />" +
                "</Dorveren10WorkspaceInstaller>");
            // The installer reads its configuration from the working folder.
            string workingFolder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                Dorveren.ElmeRio.SharePoint.Utilities.SharePointUtility.InstallOrUninstallSolution("install", folder, new[] { "Workspace" });
            }
            finally
            {
                Environment.CurrentDirectory = workingFolder;
            }
            return site;
        }

        /// <summary>
        /// Installs the CompanyOn feature in the farm, creates a site collection at the server-relative
        /// URL and activates the feature there.
        /// </summary>
        public static SPSite CreateWorkspace(string siteUrl)
        {
            var featureId = new Guid(Constants.CompanyOnFeatureId);
            if (SPFarm.Local.FeatureDefinitions[featureId] == null)
            {
                SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(featureId, "Dorveren CompanyOn", SPFeatureScope.Site,
                                                                            typeof(DorverenCompanyOnReceiver).Assembly.GetName().Name, typeof(DorverenCompanyOnReceiver).FullName)
                {
                    ElementManifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Features", "CompanyOn", "Elements.xml")
                });
            }
            SPWebApplication webApplication = SPFarm.Local.WebApplications.FirstOrDefault(w => w.Url == WebApplicationUrl)
                                              ?? new SPWebApplication("SharePoint - 80", WebApplicationUrl);
            SPSite site = webApplication.Sites.Add(siteUrl, @"WORKSPACE\administrator", "administrator@workspace.example");
            site.Features.Add(featureId);
            return site;
        }
    }
}
