/*
 * Makes the tree view build a CompanyOnCustomTreeNode, never marked as root, whenever it creates a
 * node itself, so nodes it rebuilds keep Tag and IsClosedWebPart.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.CompanyOn.Core
{
    [DefaultProperty("Text"),
     ToolboxData("<{0}:CompanyOnCustomTreeView runat=server></{0}:CompanyOnCustomTreeView>")]
    public class CompanyOnCustomTreeView: TreeView
    {
        protected override TreeNode CreateNode()
        {
            return new CompanyOnCustomTreeNode(this, false);
        }
    }
}
