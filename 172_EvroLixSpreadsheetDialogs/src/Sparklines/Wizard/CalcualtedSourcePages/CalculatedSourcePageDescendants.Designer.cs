namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    using System.ComponentModel;
    using System.Windows.Forms;


    /// <summary>
    /// Designer for calculated source page (descendants)
    /// </summary>
    internal class CalculatedSourcePageDescendants : CalculatedSourcePage
    {
        #region Designer

        /// <summary>
        /// label [Descendants] [on level]
        /// </summary>
        private Label _labelDescendantsOnLevel;

        /// <summary>
        /// Class of combo with list inside for level (descendants)
        /// </summary>
        private QuaneRaControls.ListViewCombo _comboBoxLevel;

        /// <summary>
        /// Icons for the levels of a hierarchy
        /// </summary>
        private static readonly int[][] _levelIcons;

        /// <summary>
        /// Initialize static class
        /// </summary>
        static CalculatedSourcePageDescendants()
        {
            int[] icons = new int[] {
                187,
                363,
                364,
                365,
                366,
                367,
                368
            };
            _levelIcons = new int[icons.Length][];
            for (int loop = 0; loop < icons.Length; loop++)
            {
                _levelIcons[loop] = new int[4];
                for (int i = 0; i < 4; i++)
                {
                    _levelIcons[loop][i] = icons[loop];
                }
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CalculatedSourcePageDescendants"/> class.
        /// </summary>
        /// <param name="wizard"></param>
        public CalculatedSourcePageDescendants(SparklineWizard wizard)
            : base(wizard)
        {
            this.formulaGenerator = new Sparklines.Wizard.CalcualtedSourcePages.FormlaGenerators.FormulaGeneratorDescendants();
        }

        /// <summary>
        /// Overwritten method to also validate DescendantsLevel in a specific way
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateControls()
        {
            bool isValid = base.ValidateControls();

            var descPropertyInfo = this.dataspaceFillInfoHelper.DataspaceFillInfo.Property as EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo.DescendantsOnNamedLevel;

            if (descPropertyInfo == null)
            {
                this.errorProviderRight.SetError(this._comboBoxLevel, Resources.Strings.ERROR_SELECT_LEVEL);
                this.errorProviderRight.SetIconAlignment(this._comboBoxLevel, ErrorIconAlignment.MiddleLeft);

                isValid = false;
            }
            else
            {
                if (string.IsNullOrEmpty(descPropertyInfo.NamedLevel.Definition))
                {
                    isValid = false;
                }
            }

            if (isValid)
            {
                this._elementsValid = null;
            }
            else
            {
                this._elementsValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Overwritten activate method to initialize the combo box for selecting the descendants level when activating the page
        /// </summary>
        /// <param name="firstTime"></param>
        /// <param name="previousPageData"></param>
        public override void Activate(bool firstTime, object previousPageData)
        {
            base.Activate(firstTime, previousPageData);

            this._elementsValid = null;

            if (firstTime)
            {
                this._comboBoxLevel.UsedDocument = new QuaneRaControls.ListDocBase();
                this._comboBoxLevel.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this._comboBoxLevel_SelectionChanged);
                this._comboBoxLevel.IconImageList = EltaNor.Controls.ImageManager.Singleton.ImageList;
                this._comboBoxLevel.TreeLinesForRootItem = false;

                this.SetLevelCombo(this.dataspaceFillInfoHelper);
            }
        }

        /// <summary>
        /// Handling the selection change for the descendants level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _comboBoxLevel_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }

            if (e.Node.UserData == null)
            {
                // -- define custom set
                EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinition elementDef = null;
                var descPropertyInfo = this.dataspaceFillInfoHelper.DataspaceFillInfo.Property as EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo.DescendantsOnNamedLevel;

                if (descPropertyInfo != null)
                {
                    elementDef = descPropertyInfo.NamedLevel;
                }
                else
                {
                    // -- create empty set definition
                    elementDef = Model.DataspaceFillInfo.ElementsDefinition.ElementDefinitionName.CreateEmpty;
                }

                EltaNor.Controls.ICustomData customData = this.ShowCustomDataDialog(elementDef);

                this.dataspaceFillInfoHelper.DataspaceFillInfo.Property = new Model.DataspaceFillInfo.PropertyInfo.DescendantsOnNamedLevel(this.CreateElementDefinitionFromCustomData(customData));

                this.SetLevelCombo(this.dataspaceFillInfoHelper);
                this.ReValidateErrorProviders();
            }
            else
            {
                var olapLevel = e.Node.UserData as Torvodex.Olap.ObjectModel.ILevel;
                this.dataspaceFillInfoHelper.DataspaceFillInfo.Property = new Model.DataspaceFillInfo.PropertyInfo.DescendantsOnNamedLevel(new Model.DataspaceFillInfo.ElementsDefinition.ElementDefinitionName(olapLevel.UniqueName));

                this.ReValidateErrorProviders();
            }
        }

        /// <summary>
        /// Overwritten deactivate to Build the Formula based an the selection of thhis particular page
        /// </summary>
        /// <param name="advancing"></param>
        /// <param name="nextPageData"></param>
        /// <returns></returns>
        public override bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;

            if (advancing)
            {
                if (this.ValidateControls() == false)
                {
                    return false;
                }

                Model.Sparkline sparkline = this.wizard.Model.ActiveSparkline;

                sparkline.DataspaceFillInfo = this.dataspaceFillInfoHelper.DataspaceFillInfo;
                sparkline.DataSource = this.formulaGenerator.GenerateFormula(this.dataspaceFillInfoHelper.DataspaceFillInfo, this.dataspaceFillInfoHelper);
            }

            return true;
        }

        /// <summary>
        /// Overwriting the caption. Last part of the header bar
        /// </summary>
        public override string Caption
        {
            get { return Resources.Strings.SparklineWizard_CalculatedData; }
        }

        /// <summary>
        /// Overwriting the description. Upper part of the intial header bar above the caption (see above)
        /// </summary>
        public override string Description
        {
            get { return Resources.Strings.SparklineWizard_CalculatedDataDescription; }
        }

        /// <summary>
        /// Overwrite the method to initialize the level combobox for descendants
        /// </summary>
        protected override void SetLevelCombo(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
            // - Check if there is a hierarchy set yet
            if (dataspaceFillInfoHelper.CurrentHierarchy == null)
            {
                return;
            }

            QuaneRaControls.IListBaseDocument document = this._comboBoxLevel.UsedDocument;
            if (document == null)
            {
                return;
            }
            document.RemoveAll();

            // -- first node = custom set
            document.RootNode.AddChild(EltaNor.Controls.StringResources.Browsers_Item_CustomData, false, 0);

            // - Get information to set selection
            Model.DataspaceFillInfo.ElementsDefinition.ElementDefinition levelElementDefinition = null;
            string descendatsOnLevelDefinition = string.Empty;
            var descPropertyInfo = dataspaceFillInfoHelper.DataspaceFillInfo.Property as EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo.DescendantsOnNamedLevel;
            if (descPropertyInfo != null)
            {
                levelElementDefinition = descPropertyInfo.NamedLevel;
                
                if (levelElementDefinition != null)
                {
                    descendatsOnLevelDefinition = levelElementDefinition.Definition;
                }
            }

            // - Get Maxpointer to level of hierarchy
            QuaneRaControls.ITreeNode treeNodeToSelect = null;
            Torvodex.Olap.ObjectModel.IHierarchy olapHierarchy = dataspaceFillInfoHelper.GetIHierarchy(dataspaceFillInfoHelper.CurrentHierarchy.UniqueName);            
            if (olapHierarchy != null && olapHierarchy.Levels != null && olapHierarchy.Levels.Count != 0)
            {
                treeNodeToSelect = this.FillLevels(document, olapHierarchy, levelElementDefinition, descendatsOnLevelDefinition);
            }
            
            // -- Set selection based on set defintion
            if (treeNodeToSelect != null)
            {
                document.SelectNode(treeNodeToSelect.ID, true, 0);
            }
            else
            {
                this._comboBoxLevel.Text = descendatsOnLevelDefinition;
            }
        }

        /// <summary>
        /// Fills the level combo with the given selectiondefintion and the levels of the hierarchy
        /// </summary>
        /// <returns>tree node to select.</returns>
        private QuaneRaControls.ITreeNode FillLevels(QuaneRaControls.IListBaseDocument document, Torvodex.Olap.ObjectModel.IHierarchy olapHierarchy, 
            Model.DataspaceFillInfo.ElementsDefinition.ElementDefinition levelUniqeName, string descendatsLevelUniqename)
        {
            QuaneRaControls.ITreeNode treeNodeToSelect = null;
            QuaneRaControls.ITreeNode levelNode;

            foreach (var level in olapHierarchy.Levels)
            {
                levelNode = document.RootNode.AddChild(level.DisplayName, GetLevelIcons(level), false);
                levelNode.UserData = level;

                // -- Level set (some or all levels of level				
                if ((levelUniqeName == null) || 
                    (levelUniqeName is EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinitionName))
                {
                    if (treeNodeToSelect == null)
                    {
                        treeNodeToSelect = levelNode;
                    }

                    if (level.UniqueName == descendatsLevelUniqename)
                    {
                        treeNodeToSelect = levelNode;
                    }
                }
            }

            return treeNodeToSelect;
        }

        /// <summary>
        /// Tries to get the Icons for the given level of the hierarchie. Trys to adjust even if level is more the any provided icon
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private static int[] GetLevelIcons(Torvodex.Olap.ObjectModel.ILevel level)
        {
            if (level == null)
            {
                return new int[] { 60, 60, 60, 60 };
            }
            else
            {
                if ((level.Number < 0) || (level.Number >= _levelIcons.Length))
                {
                    return _levelIcons[_levelIcons.Length - 1];
                }
                else
                {
                    return _levelIcons[level.Number];
                }
            }
        }

        /// <summary>
        /// Overwrites the method. Suspend layout of this control
        /// </summary>
        protected override void AllControlsSuspendLayout()
        {
            base.AllControlsSuspendLayout();

            this._comboBoxLevel.SuspendLayout();
        }

        /// <summary>
        /// Overwrites the method. Resume layout of this control
        /// </summary>
        protected override void AllControlsResumeLayout()
        {
            base.AllControlsResumeLayout();

            this._comboBoxLevel.ResumeLayout();
        }

        /// <summary>
        /// Initializes the designer component
        /// </summary>
        protected override void InitializeComponentInternal()
        {
            ((ISupportInitialize)(this.errorProviderLeft)).BeginInit();
            ((ISupportInitialize)(this.errorProviderRight)).BeginInit();

            this.SuspendLayout();

            this._comboBoxLevel = new QuaneRaControls.ListViewCombo();
            this._labelDescendantsOnLevel = new Label();

            // 
            // _comboBoxLevel
            // 
            this._comboBoxLevel.FirstVisibleNode = null;
            this._comboBoxLevel.Location = new System.Drawing.Point(328, 104);
            this._comboBoxLevel.Name = "_comboBoxLevel";
            this._comboBoxLevel.ShowNodeIconEdit = false;
            this._comboBoxLevel.Size = new System.Drawing.Size(278, 21);
            this._comboBoxLevel.TabIndex = 9;
            this._comboBoxLevel.UsedDocument = null;

            // 
            // _labelDescendantsOnLevel
            // 
            this._labelDescendantsOnLevel.AutoSize = true;
            this._labelDescendantsOnLevel.Location = new System.Drawing.Point(325, 87);
            this._labelDescendantsOnLevel.Name = "_labelDescendantsOnLevel";
            this._labelDescendantsOnLevel.Size = new System.Drawing.Size(88, 13);
            this._labelDescendantsOnLevel.TabIndex = 8;
            this._labelDescendantsOnLevel.Text = Resources.Strings.SparklineWizard_Children_on_level;

            // 
            // _dataspaceControl
            // 
            this.dataspaceControl.Location = new System.Drawing.Point(0, 139);
            this.dataspaceControl.Size = new System.Drawing.Size(606, 125);

            // 
            // CalculatedSourcePageDescendants
            // 
            this.Controls.Add(this._labelDescendantsOnLevel);
            this.Controls.Add(this._comboBoxLevel);

            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderRight)).EndInit();

            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
