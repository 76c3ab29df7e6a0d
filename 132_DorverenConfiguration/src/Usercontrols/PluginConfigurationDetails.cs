/*
 * Builds a scrollable table of PluginConfiguration editors when the control loads, one row per
 * plugin feature that was newly checked. Callers must set the plugin list and site collection name
 * before Load fires, because loadControls reads them; each editor is filled from a property bag
 * entry keyed by its feature id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorveren.Configuration.classes;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.Configuration.Usercontrols
{
public partial class PluginConfigurationDetails : UserControl
{
private List<DorverenFeature> _plugInList;
private string _siteCollectionName;
private Guid _sitecollectionguid;

public List<DorverenFeature> Dorveren10WorkspacePlugInList
{
get => _plugInList;set => _plugInList = value;
}

public string SiteCollectionName
{
get => _siteCollectionName;set => _siteCollectionName = value;
}

public Guid SiteCollectionGuid
{
get => _sitecollectionguid;set => _sitecollectionguid = value;
}

public PluginConfigurationDetails()
{
InitializeComponent();
}

private void PluginConfigurationDetails_Load(object sender, EventArgs e)
{
loadControls();
}

private void loadControls()
{
var i = 0; //for row 
// Clearing first makes a repeated call replace the old table rather than stack a second one.
this.Controls.Clear();

var table3 = new TableLayoutPanel();
table3.Dock = DockStyle.Fill;
table3.AutoScroll = true;
table3.Controls.Clear();

foreach (var dorverenFeature in Dorveren10WorkspacePlugInList)
{
// Only features whose checked state changed and are now checked get an editor, so i counts added
// rows only.
if (dorverenFeature.IsCheckedChanged)
{
if (dorverenFeature.IsChecked)
{
var featureId = new Guid(dorverenFeature.FeatureId);
PropertyBagConfigurations json =
Helper.GetPropertybagInformation("Dorveren_Plugin_" + featureId.ToString());
PluginConfiguration control;
control = new PluginConfiguration();
control.PluginFeatureId = new Guid(dorverenFeature.FeatureId);
control.PluginFeatureName = dorverenFeature.FeatureName;
control.Title = json.Title;
// The collection name and the default site are joined with no separator added.
control.SiteUrl = SiteCollectionName + json.DefaultSite;
control.LogicalId = json.Logicalid;
control.DefaultTenant = json.DefaultTenant;
control.Dock = DockStyle.Top;
control.Size = new Size(676, 251);

table3.Controls.Add(control, 0, i);
i++;
}
}
}

this.Controls.Add(table3);
}
}
}
