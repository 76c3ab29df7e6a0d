/*
 * Drives the property-bag editor through private controls reached by reflection. It adds, edits,
 * searches for and deletes a key at farm, web application and site collection level. Each step
 * raises a button or grid event, then pumps the message queue so posted work runs before the
 * assertion reads that level's property bag. A timer answers every message box with Yes for the
 * whole loop. xUnit builds a new class instance per test, so the form field is fresh for each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Xunit;

namespace Dorveren.PropertyBagConfiguration.Tool.Tests
{
    /// <summary>Drives the property-bag editor (under Xvfb) through its own buttons, grid and message boxes.</summary>
    public class PropertyBagFormTests
    {
        private readonly Form form = new Dorveren10PropertyBagConfiguration();

        private T Control<T>(string name) where T : Control
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void Click(string button)
        {
            // Raises Click through the protected OnClick rather than PerformClick, so the handlers
            // run whatever the button's selectable state. DoEvents then runs the messages posted
            // meanwhile.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Control<Button>(button), new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        private List<string> GridKeys()
        {
            // Reads the Name column of every row; a row whose Name value is null would throw here.
            return Control<DataGridView>("gridView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value.ToString()).ToList();
        }

        /// <summary>Double-clicks the grid row of the key, which opens it for editing.</summary>
        private void OpenRow(string key)
        {
            DataGridView grid = Control<DataGridView>("gridView");
            // Cleared first, so the double click acts on this row alone.
            grid.ClearSelection();
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Name"].Value.ToString() == key);
            row.Selected = true;
            // Column 0 and the row's index form the event arguments the form's double-click
            // handler receives.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row.Index) });
        }

        /// <summary>Answers each message box the form shows with Yes.</summary>
        private static void AnswerYes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is Dorveren10PropertyBagConfiguration)).ToList())
            {
                // Setting DialogResult on a modal box closes it with that result; it is posted so
                // it runs on the box's own loop.
                box.BeginInvoke(new Action(() => box.DialogResult = DialogResult.Yes));
            }
        }

        [Fact]
        public void AddsEditsFindsAndDeletesAKeyAtEachLevel()
        {
            SPWebApplication webApp = new SPWebApplication("PropertyBag - " + Guid.NewGuid().ToString("N"), new Uri("http://pb" + Guid.NewGuid().ToString("N") + "/"));
            SPSite site = webApp.Sites.Add("/", "owner", "owner@example.com");
            form.Show();
            ComboBox webApps = Control<ComboBox>("cmbWebApplication");
            // Picks the web application created above by matching its Id among the combo's items.
            // DoEvents lets the selection handlers run before the loop starts.
            webApps.SelectedItem = webApps.Items.Cast<DorverenWebApplicationItem>().Single(i => i.WebApplicationGuid == webApp.Id);
            Application.DoEvents();

            // One entry per level: the button that starts a new property, a fetch button whose
            // name only makes the key unique, and a reader of that level's stored properties.
            var levels = new[]
            {
                Tuple.Create("btnNewPropertyFarm", "btnFetchFarm", (Func<Hashtable>)(() => SPFarm.Local.Properties)),
                Tuple.Create("btnNewPropertywebApplication", "btnFetchWebApplication", (Func<Hashtable>)(() => webApp.Properties)),
                Tuple.Create("btnNewPropertySiteCollection", "btnFetchSiteCollection", (Func<Hashtable>)(() => new SPSite(site.ID).RootWeb.AllProperties)),
            };
            using (var timer = new System.Windows.Forms.Timer { Interval = 300, Enabled = true })
            {
                timer.Tick += (sender, e) => AnswerYes();
                foreach (var level in levels)
                {
                    // The key ends with the fetch button's name, for example
                    // "...TestKeybtnFetchFarm" at farm level, so each level uses its own key.
                    string key = "DorverenTestKey" + level.Item2;
                    Click(level.Item1);
                    Control<TextBox>("txtPropertyName").Text = key;
                    Control<TextBox>("txtPropertyValue").Text = "first";
                    Click("btnSubmit");
                    // The value is read back from the level's own property bag, not from the grid.
                    Assert.Equal("first", level.Item3()[key]);
                    Assert.Contains(key, GridKeys());

                    OpenRow(key);
                    Control<TextBox>("txtPropertyValue").Text = "second";
                    Click("btnSubmit");
                    Assert.Equal("second", level.Item3()[key]);

                    // The filter is the key without its leading prefix, upper-cased and padded
                    // with spaces, such as " TESTKEYBTNFETCHFARM ". A single match then shows that
                    // the search trims, ignores case and matches part of a name.
                    Control<TextBox>("txtFilter").Text = " " + key.Substring("Dorveren".Length).ToUpper() + " ";
                    Click("btnSearch");
                    Assert.Equal(new[] { key }, GridKeys());

                    OpenRow(key);
                    Click("btnDelete");
                    // The key is passed as the failure message, naming the level that kept it.
                    Assert.False(level.Item3().ContainsKey(key), key);
                    Assert.DoesNotContain(key, GridKeys());
                }
            }
            form.Close();
        }
    }
}
