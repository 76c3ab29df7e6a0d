/*
 * Extends TreeNode with two object slots, Tag and IsClosedWebPart, which survive postbacks by
 * being packed into the node's view state next to the base state.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn.Core
{
    [DefaultProperty("Text"),
        ToolboxData("<{0}:CompanyOnCustomTreeNode runat=server></{0}:CompanyOnCustomTreeNode>")]
    public class CompanyOnCustomTreeNode: TreeNode
    {
        /// <summary>
        /// Any value stored here must be one that view state can serialize, since SaveViewState
        /// writes it as is.
        /// </summary>
        public object Tag { get; set; }

        public object IsClosedWebPart { get; set; }

        public CompanyOnCustomTreeNode()
            : base()
        {

        }
        public CompanyOnCustomTreeNode(TreeView owner, bool isRoot)
            : base(owner, isRoot)
        {
        }

        protected override void LoadViewState(object state)
        {
            // Expects the three-slot array from SaveViewState: index 0 holds Tag, 1 the base
            // state, and 2 IsClosedWebPart. These indices must stay in step with SaveViewState.
            object[] appState = state as object[];
            Tag = appState[0];
            IsClosedWebPart = appState[2];
            base.LoadViewState(appState[1]);
        }

        protected override object SaveViewState()
        {
            object[] appState = new object[3];
            // be careful not to call any viewstate properties in here
            appState[1] = base.SaveViewState();
            appState[0] = Tag;
            appState[2] = IsClosedWebPart;
            return appState;
        }
    }
}
