/*
 * Adds one shared custom-data entry to a tree root and otherwise does nothing: no node is reported
 * as custom, and entering a branch has no effect.
 */
using System.Windows.Forms;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Controls;
using QuaneRaControls;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    class CustomNodesSupportHelper : ICustomNodesSupport
    {
        /// <summary>
        /// The field is built lazily by the getter, which assigns the caption when it creates the entry.
        /// </summary>
        static private TypedString _editFormulaText = null;

        protected static TypedString EditFormulaText
        {
            get
            {
                // Created on first read and then reused by every instance, so each root receives
                // the same TypedString object, with its caption set from the same resource string.
                if (_editFormulaText == null)
                {
                    _editFormulaText = new TypedString(StringResources.Browsers_Item_CustomData);
                    _editFormulaText.Caption = StringResources.Browsers_Item_CustomData;
                }
                return _editFormulaText;
            }
        }

        #region ICustomNodesSupport Members

        public virtual void CustomReload(ITreeNode rootNode)
        {
            // A null root is ignored, and nothing is added.
            if (rootNode == null)
                return;
            rootNode.AddChild(EditFormulaText, false, 0);
        }

        public virtual bool IsCustomNode(ITreeNode node)
        {
            return false;
        }

        public virtual void CustomEnterBranch(ITreeNode node)
        {
        }

        #endregion
    }
}
