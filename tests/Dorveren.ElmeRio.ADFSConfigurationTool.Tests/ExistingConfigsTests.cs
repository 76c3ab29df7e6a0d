/*
 * Exercises the window that lists the farm's trusted token issuers. The tests build issuers and
 * web applications in the local in-memory farm, show the window, and reach its private tree,
 * buttons and menu items by reflection. Each test gives its issuer and host a fresh GUID, so tests
 * sharing the farm never meet each other's data. Adding an end point opens a modal dialog: a
 * WinForms timer, enabled before the menu click, answers it from inside its message loop, and the
 * click returns only once the dialog closes. Results are then checked in the issuer's
 * ProviderRealms, keyed by the web application's URL, and in the tree.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorveren.CompanyOn.ADFSConfigurationTool;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;
using Xunit;

namespace Dorveren.ElmeRio.ADFSConfigurationTool.Tests
{
    /// <summary>Drives the existing-configuration window (under Xvfb) on the in-memory farm's token issuers.</summary>
    public class ExistingConfigsTests
    {
        /// <summary>
        /// Reads a private instance field declared on the owner's runtime type; a private field of
        /// a base class is not found this way. A missing name makes GetField return null, so the
        /// GetValue call throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Fills the realm of the end point dialog once it is open (and picks the web application, when one is
        /// given, from the dialog's list; the dialog is closed when that list lacks it) and presses its OK button.
        /// </summary>
        private static void AnswerEndPointDialog(string realm, string webApplication = null)
        {
            // Snapshot of the open end point dialogs. When none is open yet, the tick does nothing
            // and the next tick tries again.
            foreach (FrmNewEndPoint dialog in Application.OpenForms.OfType<FrmNewEndPoint>().ToList())
            {
                // Posted to the dialog so its controls are touched from its own message loop,
                // after this tick's handler has returned.
                dialog.BeginInvoke(new Action(() =>
                {
                    ComboBox webApplications = Field<ComboBox>(dialog, "cmbWebApplication");
                    if (webApplication != null)
                    {
                        if (!webApplications.Items.Contains(webApplication))
                        {
                            // Closing the dialog unanswered leaves the realm unset, so the
                            // caller's realm assertion is what then fails.
                            dialog.Close();
                            return;
                        }
                        webApplications.SelectedItem = webApplication;
                    }
                    Field<TextBox>(dialog, "txtRealm").Text = realm;
                    // Clicking OK hands the filled values to the dialog's own OK handling instead
                    // of writing the realm from the test.
                    Field<Button>(dialog, "btnOK").PerformClick();
                }));
            }
        }

        [Fact]
        public void ListsTheFarmsTokenIssuersAndAddsAnEndPointForAnOrphanApplication()
        {
            // A GUID makes the issuer name unique in the shared farm, so Single below finds
            // exactly this issuer.
            string issuerName = "ADFS-" + Guid.NewGuid().ToString("N");
            SPTrustedClaimTypeInformation email = new SPTrustedClaimTypeInformation("EmailAddress", "urn:email", "urn:email");
            SPSecurityTokenServiceManager.Local.TrustedLoginProviders.Add(issuerName, "test issuer", new Uri("https://adfs.example.com/adfs/ls/"),
                "urn:sharepoint:default", null, email, new[] { email });
            string host = "adfs" + Guid.NewGuid().ToString("N");
            // A claims web application with a secure binding in its default zone and no realm for
            // this issuer; the assertions below expect it listed as an orphan under the issuer.
            SPWebApplication webApp = new SPWebApplication("Claims - " + host, new Uri("https://" + host + "/")) { UseClaimsAuthentication = true };
            webApp.IisSettings[SPUrlZone.Default].SecureBindings.Add(new SPSecureBinding());

            Form window = new FrmADFSExistingConfigs("Advanced");
            window.Show();
            // As the assertions read it, the tree's first root holds one node per issuer. Under an
            // issuer, child 0 holds claim types, child 1 end points and child 2 orphan
            // applications.
            TreeView tree = Field<TreeView>(window, "trvADFSData");
            TreeNode issuer = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == issuerName);
            Assert.Equal("urn:email", issuer.Nodes[0].Nodes[0].Text);
            TreeNode orphan = issuer.Nodes[2].Nodes.Cast<TreeNode>().Single(n => n.Text == webApp.Url.AbsoluteUri);

            tree.SelectedNode = orphan;
            // Enabled in the initializer, so the timer runs before the click; the Tick handler is
            // attached next, before any tick can run on this thread.
            using (var timer = new System.Windows.Forms.Timer { Interval = 500, Enabled = true })
            {
                timer.Tick += (sender, e) => AnswerEndPointDialog("urn:sharepoint:" + host);
                // Blocks while the modal dialog is open; the timer is disposed only after this
                // returns.
                Field<ToolStripMenuItem>(window, "addToEndPoint").PerformClick();
            }

            Assert.Equal("urn:sharepoint:" + host, SPSecurityTokenServiceManager.Local.TrustedLoginProviders[issuerName].ProviderRealms[webApp.Url]);
            // The issuer node is looked up again rather than reused, so the checks see the tree as
            // it stands after the add.
            issuer = Field<TreeView>(window, "trvADFSData").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == issuerName);
            Assert.Equal("{[" + webApp.Url.AbsoluteUri + " , urn:sharepoint:" + host + "]}", issuer.Nodes[1].Nodes.Cast<TreeNode>().Single().Text);
            // Once it has a realm, the application is no longer among the issuer's orphans.
            Assert.Empty(issuer.Nodes[2].Nodes.Cast<TreeNode>().Where(n => n.Text == webApp.Url.AbsoluteUri));
            window.Dispose();
        }

        [Fact]
        public void ManualModeAddsTheEndPointForAnOrphanApplicationToItsIssuer()
        {
            string issuerName = "ADFS-" + Guid.NewGuid().ToString("N");
            SPTrustedClaimTypeInformation email = new SPTrustedClaimTypeInformation("EmailAddress", "urn:email", "urn:email");
            SPSecurityTokenServiceManager.Local.TrustedLoginProviders.Add(issuerName, "test issuer", new Uri("https://adfs.example.com/adfs/ls/"),
                "urn:sharepoint:default", null, email, new[] { email });
            string host = "adfs" + Guid.NewGuid().ToString("N");
            SPWebApplication webApp = new SPWebApplication("Claims - " + host, new Uri("https://" + host + "/")) { UseClaimsAuthentication = true };
            webApp.IisSettings[SPUrlZone.Default].SecureBindings.Add(new SPSecureBinding());

            // Manual mode opens the manual end point dialog, a subclass of the dialog the other
            // tests answer.
            Form window = new FrmADFSExistingConfigs(FrmADFSExistingConfigs.MANUAL_MODE);
            window.Show();
            TreeView tree = Field<TreeView>(window, "trvADFSData");
            TreeNode issuer = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == issuerName);
            tree.SelectedNode = issuer.Nodes[2].Nodes.Cast<TreeNode>().Single(n => n.Text == webApp.Url.AbsoluteUri);
            // Records which issuer the dialog was opened for. It stays null if no dialog ever
            // appeared, which the first assertion then catches.
            string target = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 500, Enabled = true })
            {
                timer.Tick += (sender, e) =>
                {
                    // Declared as the base dialog type, through which TokenIssuerName and the
                    // base-class control fields are reached.
                    FrmNewEndPoint dialog = Application.OpenForms.OfType<FrmNewEndPointManual>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    // A dialog on any other issuer is closed unanswered.
                    target = dialog.TokenIssuerName;
                    if (target != issuerName)
                    {
                        dialog.Close();
                        return;
                    }
                    // The dialog's controls are fields of its base class.
                    FieldInfo realm = typeof(FrmNewEndPoint).GetField("txtRealm", BindingFlags.NonPublic | BindingFlags.Instance);
                    FieldInfo ok = typeof(FrmNewEndPoint).GetField("btnOK", BindingFlags.NonPublic | BindingFlags.Instance);
                    dialog.BeginInvoke(new Action(() =>
                    {
                        ((TextBox)realm.GetValue(dialog)).Text = "urn:sharepoint:" + host;
                        ((Button)ok.GetValue(dialog)).PerformClick();
                    }));
                };
                Field<ToolStripMenuItem>(window, "addToEndPoint").PerformClick();
            }

            // Proves the dialog opened was for this test's issuer and not for another issuer in
            // the shared farm.
            Assert.Equal(issuerName, target);
            Assert.Equal("urn:sharepoint:" + host, SPSecurityTokenServiceManager.Local.TrustedLoginProviders[issuerName].ProviderRealms[webApp.Url]);
            window.Dispose();
        }

        [Fact]
        public void AddsAnEndPointForTheInstalledWorkspaceWebApplication()
        {
            // The farm as the installation leaves it, as the host the README starts the tool through provisions it.
            SPWebApplication webApp = global::CompanyOn.Host.Program.ProvisionFarm().WebApplication;
            string issuerName = "ADFS-" + Guid.NewGuid().ToString("N");
            SPTrustedClaimTypeInformation email = new SPTrustedClaimTypeInformation("EmailAddress", "urn:email", "urn:email");
            SPSecurityTokenServiceManager.Local.TrustedLoginProviders.Add(issuerName, "test issuer", new Uri("https://adfs.example.com/adfs/ls/"),
                "urn:sharepoint:default", null, email, new[] { email });

            Form window = new FrmADFSExistingConfigs("Advanced");
            window.Show();
            TreeView tree = Field<TreeView>(window, "trvADFSData");
            // Selects the issuer's end points node (child 1) rather than an orphan, so the web
            // application has to be picked inside the dialog.
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == issuerName).Nodes[1];
            using (var timer = new System.Windows.Forms.Timer { Interval = 500, Enabled = true })
            {
                // The provisioned application is picked by its absolute URI, the text the dialog's
                // list is expected to hold.
                timer.Tick += (sender, e) => AnswerEndPointDialog("urn:sharepoint:workspace", webApp.Url.AbsoluteUri);
                Field<ToolStripMenuItem>(window, "NewEndPointMenuItem").PerformClick();
            }

            Assert.Equal("urn:sharepoint:workspace", SPSecurityTokenServiceManager.Local.TrustedLoginProviders[issuerName].ProviderRealms[webApp.Url]);
            window.Dispose();
        }
    }
}
