// Stand-in host: plays SharePoint's part for the CompanyOn workspace. It installs the CompanyOn site
// feature in the in-memory farm, creates a site collection, activates the feature there (SharePoint
// provisions the feature's Elements.xml and runs DorverenCompanyOnReceiver), prints the lists and rows
// that the receiver made, then adds an item that DorverenListsEventReceiver refuses and prints the refusal.
using System;
using System.IO;
using System.Linq;
using Dorveren.CompanyOn;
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
            SPSite site = CreateWorkspace(args.Length > 0 ? args[0] : "/sites/workspace");
            Console.WriteLine("Site collection " + site.Url + ": feature " + SPFarm.Local.FeatureDefinitions[new Guid(Constants.CompanyOnFeatureId)].DisplayName + " activated.");
            foreach (SPList list in site.RootWeb.Lists.Cast<SPList>().Where(l => l.Title.StartsWith("Dorveren", StringComparison.Ordinal)))
            {
                Console.WriteLine();
                Console.WriteLine(list.Title + " (" + list.ItemCount + " rows)");
                SPField[] columns = list.Fields.Cast<SPField>().Where(f => !f.Hidden).ToArray();
                foreach (SPListItem item in list.Items.Cast<SPListItem>().Take(12))
                {
                    Console.WriteLine("  " + string.Join("; ", columns.Where(f => item[f.InternalName] != null).Select(f => f.Title + "=" + item[f.InternalName])));
                }
                if (list.ItemCount > 12)
                {
                    Console.WriteLine("  ... " + (list.ItemCount - 12) + " more");
                }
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
