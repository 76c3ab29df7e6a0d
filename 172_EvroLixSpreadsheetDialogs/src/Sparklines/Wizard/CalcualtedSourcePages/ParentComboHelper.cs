using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using QuaneRaControls;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Common;
using DataspaceFillInfo = EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    class ParentComboHelper: CustomNodesSupportHelper
    {
        #region Fields
        private readonly DataspaceFillInfo.Hierarchy _hierarchy;
        #endregion Fields

        #region Constructors
        internal ParentComboHelper(DataspaceFillInfo.Hierarchy hierarchy)
        {
            _hierarchy = hierarchy;
        }
        #endregion Constructors

        #region CustomNodesSupportHelper Members
        /// <summary>
        /// Performs intialization of root tree node
        /// </summary>
        /// <param name="rootNode"></param>
        public override void CustomReload(ITreeNode rootNode)
        {
            //If root node has not been created (i.e. data source is empty)
            if (rootNode == null)
                return;

            //If there is no hierarchy, then we can't doo anything also
            if (_hierarchy == null)
                return;

            rootNode.AddChild(CustomNodesSupportHelper.EditFormulaText, false, 0);

            AddElement(rootNode, _hierarchy.CurrentElement);

            //Add other elements
            foreach (DataspaceFillInfo.ElementsDefinition.ElementDefinition element in _hierarchy.PreselectedElementsWithoutCurrent)
            {
                AddElement(rootNode, element);
            }
        }

        /// <summary>
        /// Helper - adds element definitions to the nodes
        /// </summary>        
        private void AddElement(ITreeNode rootNode, DataspaceFillInfo.ElementsDefinition.ElementDefinition element)
        {
            if (rootNode == null || element == null)
                return;

            // Member elements are skipped and get no node.
            if (element is DataspaceFillInfo.ElementsDefinition.ElementDefinitionMember)
                return;

            ITreeNode node = rootNode.AddChild(element.DisplayString, false, 0);
            // The element is kept on the node so a selection can be mapped back to its definition.
            node.UserData = element;
        }

        public override bool IsCustomNode (ITreeNode node)
        {
            if (node == null)
                return false;

            // Only nodes carrying a Hierarchy count as custom; nodes added by AddElement carry
            // element definitions.
            return (node.UserData is DataspaceFillInfo.Hierarchy);
        }

        #endregion
    }
}
