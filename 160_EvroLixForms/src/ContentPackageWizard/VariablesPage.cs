/*
 * Lets the user choose which non-system global variables, and which local variables text, go into
 * the content package; this is the wizard page that shows Finish. The constructor fills a checkbox
 * tree with one node per global variable and adds a toolbar whose two commands check or uncheck
 * every node. Deactivate always writes the checked variables and the text into the shared
 * WizardPagesData. Only when advancing does it validate through ErrorText and mark the data
 * complete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using QuateTo.Controls;
using EvroLix.ObjectModel;
using QuateTo.Tools;
using EvroLix.Forms.Resources;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace EvroLix.Forms.ContentPackageWizard
{
    internal partial class VariablesPage : UserControl, IWizardPage
    {
        private WizardPagesData _pageData;
        private IApplicationConnection _connection;

        private enum CommandIds
        {
            SelectAll, DeSelectAll
        }

        /// <summary>
        /// Tree setup and filling happen only here, so the list reflects the connection's variables
        /// at the time the page is constructed.
        /// </summary>
        internal VariablesPage(ref WizardPagesData pageData, IApplicationConnection sourceConnection)
        {
            InitializeComponent();
            _pageData = pageData;
            _connection = sourceConnection;

            this.lvGlobalV.UsedDocument = ldGlobalV;
            this.lvGlobalV.IconImageList = ImageManager.Singleton.ImageList;
            this.lvGlobalV.CheckBoxes = true;
            this.lvGlobalV.TreeLinesForRootItem = false;

            FillGlobalVariables();
            tbLocalVariable.Text = string.Empty;

            var builder = new ToolbarBuilder();
            // ToolbarClick expects each clicked item's Tag to hold a CommandIds value. Separators
            // and items without a Tag are ignored there.
            _toolbar = builder.CreateToolbar(this, ImageManager.Singleton.ImageList, ToolbarClick);

            builder.AddButton(EvroLix.Forms.Resources.Strings
                           .ContentPackageWizard_SelectAll, CommandIds.SelectAll, 423,
                          EvroLix.Forms.Resources.Strings.ContentPackageWizard_SelectAll);

            builder.AddButton(EvroLix.Forms.Resources.Strings
                          .ContentPackageWizard_DeSelectAll, CommandIds.DeSelectAll, 300,
                         EvroLix.Forms.Resources.Strings.ContentPackageWizard_DeSelectAll);

            this.panelToolbar.Controls.Add(_toolbar);
        }

        #region Toolbar

        // Указывает, что обработчик вызывается как результат нажатия кнопки типового тулбара.
        private void ToolbarClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Updates of ldGlobalV are switched off while the check states change and switched
            // back on afterwards, around the whole command.
            if (e.ClickedItem is ToolStripSeparator || e.ClickedItem.Tag == null)
                return;
            this.ldGlobalV.Update = false;
            OnToolbarCommand((CommandIds)e.ClickedItem.Tag);
            this.ldGlobalV.Update = true;
        }

        private void OnToolbarCommand(CommandIds id)
        {
            switch (id)
            {
                case CommandIds.SelectAll:
                    SelectAll();
                    break;

                case CommandIds.DeSelectAll:
                    DeSelectAll();
                    break;
            }
        }
        #endregion

        private void SelectAll()
        {
            if (ldGlobalV.RootNode != null)
            {
                // Only the root's children as listed by GetChilds(false) are touched.
                // LoadGlobalVariables adds every variable node directly under the root.
                foreach (ITreeNodeExt2 node in ldGlobalV.RootNode.GetChilds(false))
                {
                    node.CheckState = CheckboxState.Checked;
                }
            }
        }

        private void DeSelectAll()
        {
            if (ldGlobalV.RootNode != null)
            {
                foreach (ITreeNodeExt2 node in ldGlobalV.RootNode.GetChilds(false))
                {
                    node.CheckState = CheckboxState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Формирует узлы тэга GlobalVariables
        /// </summary>
        private void LoadGlobalVariables()
        {
            // System variables are skipped. Each remaining variable becomes a checkable,
            // selectable child of the root, labelled with its unique name, with its description as
            // tooltip when one is set.
            foreach (IVariable var in _connection.CommonSubSystem.Variables)
            {
                // skip system variables
                if (var.IsSystemVariable)
                    continue;

                ITreeNode variableNode = ldGlobalV.RootNode.AddChild(var.UniqueName, false, 0, var);
                if (var.Description != null)
                    variableNode.ToolTip = var.Description;

                variableNode.OpenedIcon = variableNode.OpenedHighlightIcon = 244;
                variableNode.StandardIcon = variableNode.HighlightIcon = 244;
                variableNode.HasCheckBox = true;
                variableNode.IsSelectable = true;
            }
        }

        /// <summary>
        /// Формирует ListDoc: RootNode с под-узлами глобальных переменных
        /// </summary>
        private void FillGlobalVariables()
        {
            // Clearing first means the tree never holds a variable twice if this runs again.
            // Updates are off while the nodes are added.
            ldGlobalV.RemoveAll();
            ldGlobalV.Update = false;
            LoadGlobalVariables();
            ldGlobalV.Update = true;
        }

        #region IWizardPage Members

        /// <summary>
        /// Activates the page.
        /// </summary>
        /// <param name="firstTime">Shows that the page is shown first time.</param>
        /// <param name="previousPageData">Data extracted from previous page.</param>
        public void Activate(bool firstTime, object previousPageData)
        {

        }

        public string Caption
        {
            get { return EvroLix.Forms.Resources.Strings.ContentPackageWizard_Caption; }
        }

        /// <summary>
        /// Proceeds all data and validates it. All validated data gets into the output argument.
        /// </summary>
        /// <param name="advancing">Shows if user wants to advance or to leave the wizard.</param>
        /// <param name="nextPageData">Data to be send to the next page.</param>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            // The list may already hold variables from an earlier Deactivate, so it is updated in
            // place rather than replaced.
            if (_pageData.GlobalVariables == null)
            {
                _pageData.GlobalVariables = new List<IVariable>();
            }

            // Membership is matched by ID. A checked variable is added only if no entry with its
            // ID exists, and an unchecked one is removed only if one does, so leaving the page
            // repeatedly adds no duplicates. Nodes whose UserData is not an IVariable are ignored.
            foreach (ITreeNodeExt2 node in this.ldGlobalV.RootNode.GetChilds(false))
            {
                if (node.CheckState == CheckboxState.Checked)
                {
                    IVariable var = node.UserData as IVariable;
                    if (var != null && _pageData.GlobalVariables.Where(o => o.ID == var.ID).FirstOrDefault() == null)
                    {
                        _pageData.GlobalVariables.Add(var);
                    }
                }
                else
                {
                    IVariable var = node.UserData as IVariable;
                    if (var != null && _pageData.GlobalVariables.Where(o => o.ID == var.ID).FirstOrDefault() != null)
                    {
                        _pageData.GlobalVariables.Remove(var);
                    }
                }
            }

            // Like the selection above, the local variables text is stored even when leaving
            // backwards.
            _pageData.LocalVariables = this.tbLocalVariable.Text;

            nextPageData = null;
            // Validation applies only when moving forward, so going back always succeeds and keeps
            // the choices made so far.
            if (advancing)
            {
                if (ErrorText != string.Empty)
                    return false;
                _pageData.AllDataCompleted = true;
            }
            return true;
        }
        
        public string Description
        {
            get
            {
                return EvroLix.Forms.Resources.Strings.ContentPackageWizard_Variables_Desc;
            }
        }
        
        public bool ErrorInBox
        {
            get
            {
                return false;
            }
        }
        
        public string ErrorText
        {
            get
            {
                // The page data must hold at least one report, template or style node, or this
                // page refuses to finish.
                if ((_pageData.NodeReportsCollection.Count +
                    _pageData.NodeTemplatesCollection.Count +
                    _pageData.NodeStylesCollection.Count) <= 0)
                {
                    return EvroLix.Forms.Resources.Strings.ContentPackageWizard_NoExportReportOrFolder;
                }

                if ((_pageData.GlobalVariables.Count +
                    _pageData.SharedMedia.Count +
                    _pageData.NodeReportsCollection.Count +
                    _pageData.NodeTemplatesCollection.Count +
                    _pageData.NodeStylesCollection.Count +
                    _pageData.DatabaseAliases.Count) <= 0 &&
                    _pageData.LocalVariables == string.Empty)
                {
                    return EvroLix.Forms.Resources.Strings.ContentPackageWizard_NoExportDataSelected;
                }

                return string.Empty;
            }
        }
        
        public void ForEachAction(object parameter, bool isActive)
        {

        }
        
        public int NextPage
        {
            get
            {
                return -1;
            }
        }

        public void OnHelp()
        {
            _connection.Parent.ApplicationHelp.Open(HelpIDs.ID_DALB_Import_AXD_Wizard_3);
        }

        public int PreviousPage
        {
            get
            {
                return -1;
            }
        }
        
        public bool ShowFinishButton
        {
            get
            {
                // Unlike ContentPackagePage, this page shows the Finish button.
                return true;
            }
        }
        
        public bool ShowHelpButton
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
