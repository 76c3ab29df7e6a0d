/*
 * Runs the sparkline wizard page where the user builds a calculated data source by choosing an
 * alias, a cube, a hierarchy, a parent element and a dataspace. On the first Activate it creates
 * the controls, merges the stored and cell-derived fill info into the shared
 * dataspaceFillInfoHelper, and fills every control from it. Each selection handler writes the
 * user's choice into that helper and then refreshes the controls that depend on it, with events
 * unbound so that the refresh does not fire the handlers again. The custom-data dialog lets the
 * user type a formula in place of a list item, and the engine checks that formula. When advancing,
 * Deactivate validates the page and writes the fill info and the generated formula onto the active
 * sparkline.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;
using EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages.FormlaGenerators;
using EltaNor.FormulaEditor;
using EltaNor.Forms;
using QuaneRaControls;
using QuateTo.Tools;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    /// <summary>
    /// Derived pages can hook in through the virtual members InitializeComponentInternal,
    /// SetLevelCombo, ValidateControls and the layout pair.
    /// </summary>
    internal class CalculatedSourcePage : UserControl, IWizardPage
    {
        /// <summary>
        /// Null means errors are not tracked live, and false means the last ValidateControls
        /// failed. ReValidateErrorProviders re-runs validation only while this is non-null, so
        /// error icons update as the user edits only after a failed Next.
        /// </summary>
        protected Nullable<bool> _elementsValid = null;

        /// <summary>
        /// Caption of the first node in the hierarchy list, whose UserData is null. The hierarchy
        /// handler treats that node as the entry that opens the custom-data dialog.
        /// </summary>
        private static TypedString _editFormulaText = new TypedString(StringResources.Browsers_Item_CustomData);
        // image indexes in the combo-box used for hierarchies and slicers 
        private static readonly int[] _hierarchyIcons = new int[] { 175, 175, 175, 175 }; // the hierarchy icon

        private Label _labelAlias;
        private Label _labelCube;
        private Label _labelParent;
        private Label _labelHierarchy;
        private OlapBrowserComboBox _comboBoxAlias;
        private OlapBrowserComboBox _comboBoxCube;
        private MemberBrowserComboBox _comboBoxParent;
        private ListViewCombo _comboBoxHierarchy;
        /// <summary>
        /// Created once in the constructor and reused. SetHierarchyCombo clears it and rebuilds its
        /// nodes on every refresh.
        /// </summary>
        private ListDocBase _comboBoxHierarchyDocument;
        protected DataspaceControl dataspaceControl;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The left provider flags the alias and cube combos. The right provider flags the
        /// hierarchy and parent combos, with its icon placed at their left edge.
        /// </summary>
        protected ErrorProvider errorProviderLeft;
        protected ErrorProvider errorProviderRight;

        /// <summary>
        /// Built from the wizard and the helper, and handed to the dataspace control on the first
        /// Activate.
        /// </summary>
        private readonly DataspaceContext _dataspaceContext;
        /// <summary>
        /// Resolved once from the wizard's engine and used only by IsValidFormula to check custom
        /// formulas.
        /// </summary>
        private readonly IEngineCallback _engineCallback;
        protected readonly SparklineWizard wizard;
        /// <summary>
        /// The single state that every handler and Set* method shares: handlers write the user's
        /// choices into it, and FillUI and the Set* methods read it back to refresh the controls.
        /// </summary>
        protected DataspaceFillInfoHelper dataspaceFillInfoHelper;
        protected IApplicationConnection _connection;
        /// <summary>
        /// Turns the final fill info into the sparkline's DataSource in Deactivate.
        /// </summary>
        protected FormulaGeneratorBase formulaGenerator;

        /// <summary>
        /// Only the model objects are created here. The controls are created on the first Activate,
        /// so control fields are null until then.
        /// </summary>
        public CalculatedSourcePage(SparklineWizard wizard)
        {
            this.wizard                   = wizard;
            _connection = wizard.Connection;
            // Finds the engine context for the wizard's engine ID and keeps its callback.
            _engineCallback = _connection.ReportCatalog.RealReporting.Engines.FindEngineContext(wizard.EngineContextId.Engine).Callback;

            dataspaceFillInfoHelper       = new DataspaceFillInfoHelper(wizard);
            _dataspaceContext             = new DataspaceContext(wizard, dataspaceFillInfoHelper);
            formulaGenerator              = new FormulaGeneratorChildren();
            _comboBoxHierarchyDocument    = new ListDocBase();
        }

        public void OnHelp()
        {
            wizard.ApplicationHelp.Open((HelpIDs)35003);
        }

        #region Interface IWizardPage
        /// <summary>
        /// Clears _elementsValid on every activation, so no stale error icons are revalidated.
        /// Later activations return at once and keep the controls and the helper state as the user
        /// left them.
        /// </summary>
        public virtual void Activate(bool firstTime, object previousPageData)
        {
            _elementsValid = null;

            if (!firstTime)
                return;

            // The designer layout is built first, then the derived hook runs, and then the combos
            // get their connection settings, all before any data is loaded.
            InitializeComponent();
            InitializeComponentInternal();

            InitializeComboboxAlias(_connection);
            InitializeComboboxCube(_connection);
            InitializeParentCombo(_connection);
            InitializeDataspaceControl(_dataspaceContext);
            InitializeHierarchyCombo();

            // Fill info derived by the wizard callbacks from the cell that contains the active
            // sparkline.
            var dataspaceFillInfo = wizard.SparklineWizardCallbacks.GetDataspaceFillInfo(wizard.Model.ActiveSparkline.ContainingCell);

            // When the wizard was given a model, the sparkline's stored fill info is merged with
            // the cell-derived info before use.
            if (wizard.IsModelProvided)
            {
                dataspaceFillInfo = wizard.Model.ActiveSparkline.DataspaceFillInfo.GetMergedWith(dataspaceFillInfo);
            }
            


            // The helper takes the merged info before BindEvents and FillUI, so the controls are
            // filled from it without any handler running.
            dataspaceFillInfoHelper.MergeAndRefilCurrentDSFI(dataspaceFillInfo);
            BindEvents();
            FillUI(dataspaceFillInfoHelper);
        }

        /// <summary>
        /// Going back never blocks. Advancing blocks when ValidateControls fails; the errors stay
        /// shown and _elementsValid becomes false, so later edits revalidate live.
        /// </summary>
        public virtual bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;

            if (advancing)
            {
                if (!ValidateControls())
                {
                    return false;
                }

                Sparkline wizSparkline = wizard.Model.ActiveSparkline;
                // The helper's fill info is attached to the sparkline, its Property is replaced
                // with a new Children instance, and the formula is then generated from that same
                // info.
                wizSparkline.DataspaceFillInfo = this.dataspaceFillInfoHelper.DataspaceFillInfo;
                wizSparkline.DataspaceFillInfo.Property = new EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo.Children();
                wizSparkline.DataSource = this.formulaGenerator.GenerateFormula(dataspaceFillInfoHelper.DataspaceFillInfo, dataspaceFillInfoHelper);
            }

            return true;
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }

        public int PreviousPage
        {
            get { return 0; }
        }

        public int NextPage
        {
            get { return -2; }
        }

        public bool ShowHelpButton
        {
            get { return true; }
        }

        public bool ShowFinishButton
        {
            get { return true; }
        }

        public virtual string Caption
        {
            get { return Strings.SparklineWizard_CalculatedData;}
        }

        public virtual string Description
        {
            get 
            {
                return Strings.SparklineWizard_CalculatedDataDescription; 
            }
        }

        /// <summary>
        /// This page always returns no error text; errors are shown next to the controls through
        /// the two error providers.
        /// </summary>
        public string ErrorText
        {
            get { return String.Empty; }
        }

        public bool ErrorInBox
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Reloads the alias list, selects the helper's alias, and points the cube combo's
        /// structure context at that alias, so the cube list belongs to it. The combo text is then
        /// overwritten with the stored alias definition, so a custom-data alias still shows its
        /// text even when no list item matches.
        /// </summary>
        private void SetAlias(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {           
            _comboBoxAlias.Reload();
            var currentAlias = dataspaceFillInfoHelper.Alias;
            _comboBoxAlias.SelectItem(currentAlias);
            
            _comboBoxCube.Document.SetStructureContext(currentAlias);

            var datspaceFillInfo = dataspaceFillInfoHelper.DataspaceFillInfo;
            _comboBoxAlias.Text = datspaceFillInfo.Alias.Definition;

            _comboBoxCube.Document.StructureMode = OlapStructureMode.Cube;
            _comboBoxCube.Document.SelectionStructureMode = OlapStructureMode.Cube;
        }

        /// <summary>
        /// Without a resolved alias the cube combo is disabled but still shows the stored cube
        /// definition. Otherwise it is reloaded for the alias that SetAlias set, the helper's cube
        /// is selected, and the stored definition text is shown.
        /// </summary>
        private void SetCube(DataspaceFillInfoHelper dataspaceFillInfoHelpere)
        {
            var dataspaceFillInfo = dataspaceFillInfoHelper.DataspaceFillInfo;

            if (dataspaceFillInfoHelper.Alias == null)
            {
                _comboBoxCube.Enabled = false;
                _comboBoxCube.SelectedText = dataspaceFillInfo.Cube.Definition;
                return;
            }

            _comboBoxCube.Enabled = true;
            _comboBoxCube.Reload();
            _comboBoxCube.SelectItem(dataspaceFillInfoHelper.Cube);

            _comboBoxCube.SelectedText = dataspaceFillInfo.Cube.Definition;
        }

        /// <summary>
        /// Disabled, with its items left as they are, unless both the alias and the cube resolve.
        /// Otherwise the list is rebuilt as the custom-data node, then the current hierarchy when
        /// it is real, then each real slicer. Example: with no current hierarchy and slicers A and
        /// B, the nodes are custom, A and B, and A is selected. With no hierarchy and no slicers,
        /// nothing is selected.
        /// </summary>
        private void SetHierarchyCombo(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
            if (dataspaceFillInfoHelper.Alias == null
                || dataspaceFillInfoHelper.Cube == null)
            {
                _comboBoxHierarchy.Enabled = false;
                return;
            }

            _comboBoxHierarchyDocument.RemoveAll();
            _comboBoxHierarchy.UsedDocument = _comboBoxHierarchyDocument;

            ITreeNode customDataNode = _comboBoxHierarchyDocument.RootNode.AddChild((string)_editFormulaText, false, 0);
            customDataNode.UserData = null;

            ITreeNode selectedNode = null;
            bool defaultSelectionSet = false;
            Hierarchy currentHierarchy = dataspaceFillInfoHelper.CurrentHierarchy;
            if (currentHierarchy != null)
            {
                // An imaginary hierarchy comes from a custom formula, so it has no list node of
                // its own. The custom-data node is selected and the combo text shows the formula
                // caption.
                if (currentHierarchy is ImaginaryHierarchy)
                {
                    _comboBoxHierarchyDocument.SelectNode(customDataNode.ID);
                    _comboBoxHierarchy.Text = currentHierarchy.Caption;
                    defaultSelectionSet = true;
                }
                else
                {
                    selectedNode = _comboBoxHierarchyDocument.RootNode.AddChild(currentHierarchy.Caption, _hierarchyIcons, false);
                    selectedNode.UserData = currentHierarchy;
                    _comboBoxHierarchyDocument.SelectNode(selectedNode.ID);
                    defaultSelectionSet = true;
                }
            }

            IList<Hierarchy> realSlicers = dataspaceFillInfoHelper.RealSlicers;

            // The first slicer becomes the selection only when no current hierarchy has already
            // set one.
            foreach(Hierarchy slicer in realSlicers)
            {
                selectedNode = _comboBoxHierarchyDocument.RootNode.AddChild(slicer.Caption, _hierarchyIcons, false);
                selectedNode.UserData = slicer;
                if (!defaultSelectionSet)
                {
                    defaultSelectionSet = true;
                    _comboBoxHierarchyDocument.SelectNode(selectedNode.ID);
                }
            }           

            _comboBoxHierarchy.Enabled = true;
        }

        /// <summary>
        /// Disabled unless both the alias and the cube resolve. With no current hierarchy the combo
        /// is emptied and reloaded with a helper that wraps null. Otherwise a ParentComboHelper for
        /// the hierarchy supplies the custom nodes, which InitializeParentCombo puts at the end,
        /// and the browsed hierarchy is resolved from its unique name before the reload.
        /// </summary>
        private void SetParentCombo(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
            if (dataspaceFillInfoHelper.Alias == null
                || dataspaceFillInfoHelper.Cube == null)
            {
                _comboBoxParent.Enabled = false;
                return;
            }

            _comboBoxParent.Enabled = true;

            var hierarchy = dataspaceFillInfoHelper.CurrentHierarchy;
            if (hierarchy == null)
            {
                _comboBoxParent.Text = string.Empty;
                _comboBoxParent.CustomNodesSupport = new ParentComboHelper(null);
                _comboBoxParent.Hierarchy = null;
                _comboBoxParent.Reload();
                return;
            }

            var currentElement = hierarchy.CurrentElement;          
            _comboBoxParent.CustomNodesSupport = new ParentComboHelper(hierarchy);
            _comboBoxParent.Hierarchy = dataspaceFillInfoHelper.GetIHierarchy(hierarchy.UniqueName);
            _comboBoxParent.Reload();

            if (currentElement == null)
            {
                _comboBoxParent.Text = string.Empty;
                return;
            }

            // The text always shows the element's display string. A member element is then
            // selected by its definition, and any other element selects the root node at index 1.
            _comboBoxParent.Text = currentElement.DisplayString;

            if (currentElement is ElementDefinitionMember)
            {
                _comboBoxParent.SelectItems(new string[] {currentElement.Definition});
                return;
            }

            _comboBoxParent.Document.SelectNode(_comboBoxParent.Document.RootNodes[1], true);
            return;
        }
        #region dataspace

        /// <summary>
        /// Enabled only once both the alias and the cube resolve. It then switches to sparkline
        /// mode and takes the helper's factory and dataspace, which replace the default factory
        /// that the designer code set.
        /// </summary>
        private void SetDataspace(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
            if (dataspaceFillInfoHelper.Alias == null
                || dataspaceFillInfoHelper.Cube == null)
            {
                dataspaceControl.Enabled = false;
                return;
            }

            dataspaceControl.Enabled = true;
            dataspaceControl.CurrentMode = DataspaceControl.Mode.Sparklines;
            dataspaceControl.ShowExtraItems = true;

            dataspaceControl.DataspaceFactory = dataspaceFillInfoHelper.DataspaceFactory;
            dataspaceControl.Dataspace = dataspaceFillInfoHelper.GetDataspaceForDataspaceControl();
            dataspaceControl.ExtraItems = OlapBrowserExtraItems.None;
        }       
        #endregion dataspace

        /// <summary>
        /// Empty here. FillUI and the hierarchy handler call it, so a derived page with a level
        /// combo can refresh it from the helper.
        /// </summary>
        protected virtual void SetLevelCombo(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
        }

        /// <summary>
        /// Every programmatic refresh is wrapped in UnbindEvents and BindEvents, so that setting
        /// selections and text does not re-enter the handlers. Because the handlers are added with
        /// +=, these calls must stay balanced, or a handler would run twice per change.
        /// </summary>
        private void BindEvents()
        {           
            _comboBoxAlias.SelectionChanged += comboBoxAlias_SelectionChanged;
            _comboBoxCube.SelectionChanged += comboBoxCube_SelectionChanged;
            _comboBoxHierarchy.SelectionChanged += _comboBoxHierarchy_SelectionChanged;
            _comboBoxParent.SelectionChanged += comboBoxParent_SelectionChanged;
            dataspaceControl.ContentChanged += _dataspaceControl_ContentChanged;
        }


        private void UnbindEvents()
        {           
            _comboBoxAlias.SelectionChanged -= comboBoxAlias_SelectionChanged;
            _comboBoxCube.SelectionChanged -= comboBoxCube_SelectionChanged;
            _comboBoxHierarchy.SelectionChanged -= _comboBoxHierarchy_SelectionChanged;
            _comboBoxParent.SelectionChanged -= comboBoxParent_SelectionChanged;
            dataspaceControl.ContentChanged -= _dataspaceControl_ContentChanged;
        }

        /// <summary>
        /// A list alias is stored by its unique name. No active alias means the custom-data item
        /// was picked, so the dialog opens prefilled with the current alias definition, and a
        /// cancelled dialog passes null to SetAlias. The whole UI is refilled, because the cube,
        /// the hierarchy, the parent and the dataspace all depend on the alias.
        /// </summary>
        private void comboBoxAlias_SelectionChanged(object sender, EventArgs e)
        {
            if (_comboBoxAlias.ActiveDatabaseAlias != null)
            {
                dataspaceFillInfoHelper.SetAlias(new ElementDefinitionName(_comboBoxAlias.ActiveDatabaseAlias.UniqueName));
            }
            else
            {
                ICustomData customData = ShowCustomDataDialog(dataspaceFillInfoHelper.DataspaceFillInfo.Alias);
                dataspaceFillInfoHelper.SetAlias(CreateElementDefinitionFromCustomData(customData));
            }
            FillUI(dataspaceFillInfoHelper);
            ReValidateErrorProviders();
        }


        /// <summary>
        /// Same flow as the alias handler, applied to the cube. The whole UI is refilled, because
        /// the hierarchy, the parent and the dataspace depend on the cube.
        /// </summary>
        private void comboBoxCube_SelectionChanged(object sender, EventArgs e)
        {
            if (_comboBoxCube.ActiveCube != null)
            {
                dataspaceFillInfoHelper.SetCube(new ElementDefinitionName(_comboBoxCube.ActiveCube.UniqueName));
            }
            else
            {
                ICustomData customData = ShowCustomDataDialog(dataspaceFillInfoHelper.DataspaceFillInfo.Cube);
                dataspaceFillInfoHelper.SetCube(CreateElementDefinitionFromCustomData(customData));
            }
            FillUI(dataspaceFillInfoHelper);
            ReValidateErrorProviders();
        }

        /// <summary>
        /// A null node is ignored. The custom-data node opens the dialog prefilled with the current
        /// hierarchy's unique name, and a cancelled dialog leaves everything unchanged. A real node
        /// simply becomes the current hierarchy. Either way the parent, the dataspace and the level
        /// are then refreshed with events off.
        /// </summary>
        private void _comboBoxHierarchy_SelectionChanged(object sender, ListControlEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }

            if (e.Node.UserData == null)
            {
                // this is the custom data node
                ICustomData customData = ShowCustomDataDialog(dataspaceFillInfoHelper.CurrentHierarchy != null ? dataspaceFillInfoHelper.CurrentHierarchy.UniqueName : null);

                if (customData == null)
                {
                    return;
                }

                ElementDefinition elementDefinition = CreateElementDefinitionFromCustomData(customData);

                // A formula replaces the current hierarchy with an imaginary one captioned by the
                // formula text. The old parent element is cloned across only when both definitions
                // evaluate to the same string, ignoring case. Example: if the old one evaluates to
                // "[Time]" and the new one to "[time]", the element is kept; any other result
                // starts with no element.
                if (elementDefinition is ElementDefinitionCustomFormula)
                {
                    // this is a formula
                    ImaginaryHierarchy newImaginaryHierarchy = new ImaginaryHierarchy(elementDefinition);
                    newImaginaryHierarchy.Caption = elementDefinition.Definition;

                    string oldEvaluatedDefinition = dataspaceFillInfoHelper.CurrentHierarchy != null ? dataspaceFillInfoHelper.Evaluate(dataspaceFillInfoHelper.CurrentHierarchy.UniqueName) : null;
                    string newEvaluatedDefinition = dataspaceFillInfoHelper.Evaluate(elementDefinition);
                    if (dataspaceFillInfoHelper.CurrentHierarchy != null
                        && dataspaceFillInfoHelper.CurrentHierarchy.CurrentElement != null
                        && String.Compare(newEvaluatedDefinition, oldEvaluatedDefinition, true) == 0)
                    {
                        newImaginaryHierarchy.CurrentElement = (dataspaceFillInfoHelper.CurrentHierarchy.CurrentElement).Clone();
                    }
                    dataspaceFillInfoHelper.CurrentHierarchy = newImaginaryHierarchy;
                }
                else
                {
                    //not a fomula
                    if (dataspaceFillInfoHelper.CurrentHierarchy == null)
                    {
                        return;
                    }
                    // A non-formula result renames the existing hierarchy's unique name and
                    // caption in place. With no current hierarchy there is nothing to rename, so
                    // the handler returns.
                    dataspaceFillInfoHelper.CurrentHierarchy.UniqueName = elementDefinition;
                    dataspaceFillInfoHelper.CurrentHierarchy.Caption = dataspaceFillInfoHelper.CurrentHierarchy.UniqueName.Definition;
                }


                // The list is rebuilt so that it reflects the new or renamed hierarchy. Events are
                // off, so the rebuild does not re-enter this handler.
                UnbindEvents();

                _comboBoxHierarchy.Text = dataspaceFillInfoHelper.CurrentHierarchy.Caption;
                SetHierarchyCombo(dataspaceFillInfoHelper);
                BindEvents();
            }
            else
            {
                dataspaceFillInfoHelper.CurrentHierarchy = e.Node.UserData as Hierarchy;
            }

            UnbindEvents();

            SetParentCombo(dataspaceFillInfoHelper);
            SetDataspace(dataspaceFillInfoHelper);
            SetLevelCombo(dataspaceFillInfoHelper);

            BindEvents();

            ReValidateErrorProviders();

        }

        /// <summary>
        /// Ignored when there is no current hierarchy, or when the arguments or the node are not
        /// the expected types.
        /// </summary>
        private void comboBoxParent_SelectionChanged(object sender, EventArgs e)
        {
            if (dataspaceFillInfoHelper.CurrentHierarchy == null)
            {
                return;
            }


            ListControlEventArgs mbea = e as ListControlEventArgs;
            if (mbea == null)
            {
                return;
            }
            var memberNode = mbea.Node as ITreeNodeExt2;
            if (memberNode == null)
            {
                return;
            }

            // The custom-data node opens the dialog prefilled with the current element. Its result
            // becomes the current element, so a cancelled dialog yields null here, and the combo
            // is rebuilt with events off.
            if (memberNode.UserData == null)
            {
                // this is the custom data node
                ICustomData customData = ShowCustomDataDialog(dataspaceFillInfoHelper.CurrentHierarchy.CurrentElement);

                    dataspaceFillInfoHelper.CurrentHierarchy.CurrentElement = CreateElementDefinitionFromCustomData(customData);

                    UnbindEvents();
                    SetParentCombo(dataspaceFillInfoHelper);
                    BindEvents();
                    ReValidateErrorProviders();
                return;
            }

            // A node that already carries an ElementDefinition is assigned as it is, with no
            // revalidation.
            if (memberNode.UserData is ElementDefinition)
            {
                dataspaceFillInfoHelper.CurrentHierarchy.CurrentElement = memberNode.UserData as ElementDefinition;
                return ;
            }

            // A browsed member becomes a member element built from its unique name, with its name
            // as the caption.
            MemberBrowserDocumentBase.Member thisMember = memberNode.UserData as MemberBrowserDocumentBase.Member;
            if (thisMember != null)
            {
                ElementDefinitionMember newElementMember = new ElementDefinitionMember(thisMember.UniqueName);
                newElementMember.Caption = thisMember.Name;
                dataspaceFillInfoHelper.CurrentHierarchy.CurrentElement = newElementMember;

                ReValidateErrorProviders();

            }
        }

        /// <summary>
        /// Copies the edited dataspace back into the helper and then rebuilds the hierarchy list,
        /// since the slicers read by SetHierarchyCombo may have changed. Events are off, so the
        /// rebuild does not fire the hierarchy handler.
        /// </summary>
        private void _dataspaceControl_ContentChanged(object sender, EventArgs e)
        {
            UnbindEvents();

            dataspaceFillInfoHelper.UpdateDataspaceFillInfoFromDataspace(dataspaceControl.Dataspace);
            SetHierarchyCombo(dataspaceFillInfoHelper);

            ReValidateErrorProviders();
            BindEvents();
        }

        #region customdatadialog

        /// <summary>
        /// The dialog's content counts as valid only when its first item is a formula that the
        /// engine accepts. An empty collection, or a first item of any other type, is invalid.
        /// </summary>
        private void custDlg_OnValidateCustomData(object sender, CustomDataValidationEventArgs e)
        {
            if(e.CustomDataCollection == null || e.CustomDataCollection.Count == 0)
            {
                e.Valid = false;
            }
            else
            {
                e.Valid = e.CustomDataCollection[0].Type == CustomDataType.Formula &&
                          IsValidFormula(e.CustomDataCollection[0].Text);
            }

        }

        #endregion customdatadialog
        #region ui_init
        /// <summary>
        /// Lists aliases and repository items, with the custom-data extra item at the top and no
        /// free typing. Picking that item leaves no active alias, which the alias handler reads as
        /// a request for the dialog.
        /// </summary>
        private void InitializeComboboxAlias(IApplicationConnection connection)
        {
            _comboBoxAlias.ApplicationConnection = connection;
            _comboBoxAlias.Document.StructureMode = OlapStructureMode.Alias | OlapStructureMode.Repository;
            _comboBoxAlias.Document.SelectionStructureMode = OlapStructureMode.Alias | OlapStructureMode.Repository;
            _comboBoxAlias.Document.ExtraItems = OlapBrowserExtraItems.CustomData;
            _comboBoxAlias.Document.ShowExtraItems = true;
            _comboBoxAlias.Document.ExtraItemsDisplayedInTheEnd = false;

            _comboBoxAlias.AllowEdit = false;
            _comboBoxAlias.TreeLinesForRootItem = false;
        }

        /// <summary>
        /// Lists cubes only, with the custom-data item at the top. SetAlias later sets the alias
        /// whose cubes it lists.
        /// </summary>
        private void InitializeComboboxCube(IApplicationConnection connection)
        {
            _comboBoxCube.ApplicationConnection = connection;
            _comboBoxCube.Document.StructureMode = OlapStructureMode.Cube;
            _comboBoxCube.Document.SelectionStructureMode = OlapStructureMode.Cube;
            _comboBoxCube.Document.ExtraItems = OlapBrowserExtraItems.CustomData;
            _comboBoxCube.Document.ShowExtraItems = true;
            _comboBoxCube.Document.ExtraItemsDisplayedInTheEnd = false;

            _comboBoxCube.AllowEdit = false;
            _comboBoxCube.TreeLinesForRootItem = false;
        }

        /// <summary>
        /// Custom nodes go after the members, the application context comes from the connection's
        /// parent, and a custom-data item is offered.
        /// </summary>
        private void InitializeParentCombo(IApplicationConnection connection)
        {
            _comboBoxParent.CustomNodesPosition = CustomNodesPosition.End;
            _comboBoxParent.ApplicationContext = connection.Parent;
            _comboBoxParent.Document.ExtraItems = MemberBrowserExtraItems.CustomData;         
        }

        /// <summary>
        /// Extra items start off here, and SetDataspace turns them on once an alias and a cube are
        /// known.
        /// </summary>
        private void InitializeDataspaceControl(DataspaceContext dataspaceContext)
        {
            dataspaceControl.SetContext(dataspaceContext);
            dataspaceControl.HideHeader();
            dataspaceControl.ShowExtraItems = false;
            dataspaceControl.CurrentMode = DataspaceControl.Mode.Sparklines;
        }

        /// <summary>
        /// Icons come from the shared image manager list, so the indexes in _hierarchyIcons refer
        /// to that list.
        /// </summary>
        private void InitializeHierarchyCombo()
        {
            _comboBoxHierarchy.IconImageList = ImageManager.Singleton.ImageList;
            _comboBoxHierarchy.TreeLinesForRootItem = false;
        }
        #endregion ui_init

        #region component_designer

        protected virtual void InitializeComponentInternal()
        {
        }

        /// <summary>
        /// Runs only on the first Activate. Layout and text come from the resources for this type.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculatedSourcePage));
            QuaneRa.Executor.ListObjectModel.DefaultDataspaceFactory _dataspaceFactory = new QuaneRa.Executor.ListObjectModel.DefaultDataspaceFactory();
            this._labelAlias = new System.Windows.Forms.Label();
            this._comboBoxAlias = new EltaNor.Controls.OlapBrowserComboBox();
            this._labelCube = new System.Windows.Forms.Label();
            this._comboBoxCube = new EltaNor.Controls.OlapBrowserComboBox();
            this._comboBoxParent = new EltaNor.Controls.MemberBrowserComboBox();
            this._labelParent = new System.Windows.Forms.Label();
            this.dataspaceControl = new EltaNor.Controls.DesignerCommon.DataspaceControl();
            this._labelHierarchy = new System.Windows.Forms.Label();
            this._comboBoxHierarchy = new QuaneRaControls.ListViewCombo();
            this.errorProviderLeft = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderRight = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderRight)).BeginInit();
            this.SuspendLayout();
            // 
            // _labelAlias
            // 
            resources.ApplyResources(this._labelAlias, "_labelAlias");
            this._labelAlias.Name = "_labelAlias";
            // 
            // _comboBoxAlias
            // 
            this._comboBoxAlias.CheckboxSelectionMode = false;
            this._comboBoxAlias.CustomDataObject = null;
            resources.ApplyResources(this._comboBoxAlias, "_comboBoxAlias");
            this._comboBoxAlias.Name = "_comboBoxAlias";
            this._comboBoxAlias.SelectedText = "";
            // 
            // _labelCube
            // 
            resources.ApplyResources(this._labelCube, "_labelCube");
            this._labelCube.Name = "_labelCube";
            // 
            // _comboBoxCube
            // 
            this._comboBoxCube.CheckboxSelectionMode = false;
            this._comboBoxCube.CustomDataObject = null;
            resources.ApplyResources(this._comboBoxCube, "_comboBoxCube");
            this._comboBoxCube.Name = "_comboBoxCube";
            this._comboBoxCube.SelectedText = "";
            // 
            // _comboBoxParent
            // 
            this._comboBoxParent.ActiveMembers = new string[0];
            this._comboBoxParent.ApplicationContext = null;
            this._comboBoxParent.ChangedList = true;
            this._comboBoxParent.CheckboxSelectionMode = false;
            this._comboBoxParent.Cube = null;
            this._comboBoxParent.CustomNodesPosition = EltaNor.Controls.CustomNodesPosition.None;
            this._comboBoxParent.CustomNodesSupport = null;
            this._comboBoxParent.DiscardChanges = false;
            this._comboBoxParent.Hierarchy = null;
            this._comboBoxParent.ItemFilter = null;
            this._comboBoxParent.Level = null;
            this._comboBoxParent.List = null;
            resources.ApplyResources(this._comboBoxParent, "_comboBoxParent");
            this._comboBoxParent.MdxStatement = "";
            this._comboBoxParent.Name = "_comboBoxParent";
            // 
            // _labelParent
            // 
            resources.ApplyResources(this._labelParent, "_labelParent");
            this._labelParent.Name = "_labelParent";
            // 
            // dataspaceControl
            // 
            this.dataspaceControl.CurrentMode = EltaNor.Controls.DesignerCommon.DataspaceControl.Mode.Classic;
            this.dataspaceControl.DataspaceFactory = _dataspaceFactory;
            this.dataspaceControl.ExtraItems = EltaNor.Controls.OlapBrowserExtraItems.None;
            resources.ApplyResources(this.dataspaceControl, "dataspaceControl");
            this.dataspaceControl.Name = "dataspaceControl";
            this.dataspaceControl.ShowExtraItems = false;
            // 
            // _labelHierarchy
            // 
            resources.ApplyResources(this._labelHierarchy, "_labelHierarchy");
            this._labelHierarchy.Name = "_labelHierarchy";
            // 
            // _comboBoxHierarchy
            // 
            this._comboBoxHierarchy.DropDownSize = new System.Drawing.Size(278, 0);
            resources.ApplyResources(this._comboBoxHierarchy, "_comboBoxHierarchy");
            this._comboBoxHierarchy.Name = "_comboBoxHierarchy";
            // 
            // errorProviderLeft
            // 
            this.errorProviderLeft.ContainerControl = this;
            // 
            // errorProviderRight
            // 
            this.errorProviderRight.ContainerControl = this;
            // 
            // CalculatedSourcePage
            // 
            this.Controls.Add(this._comboBoxHierarchy);
            this.Controls.Add(this._labelHierarchy);
            this.Controls.Add(this.dataspaceControl);
            this.Controls.Add(this._labelParent);
            this.Controls.Add(this._comboBoxParent);
            this.Controls.Add(this._comboBoxCube);
            this.Controls.Add(this._labelCube);
            this.Controls.Add(this._comboBoxAlias);
            this.Controls.Add(this._labelAlias);
            this.Name = "CalculatedSourcePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Paired with AllControlsResumeLayout around FillUI, so each refilled control is not laid
        /// out repeatedly. Overrides can cover a derived page's extra controls.
        /// </summary>
        protected virtual void AllControlsSuspendLayout()
        {
            _comboBoxAlias.SuspendLayout();
            _comboBoxCube.SuspendLayout();
            _comboBoxHierarchy.SuspendLayout();
            _comboBoxParent.SuspendLayout();
            dataspaceControl.SuspendLayout();
        }

        protected virtual void AllControlsResumeLayout()
        {
            _comboBoxAlias.ResumeLayout();
            _comboBoxCube.ResumeLayout();
            _comboBoxHierarchy.ResumeLayout();
            _comboBoxParent.ResumeLayout();
            dataspaceControl.ResumeLayout();
        }

        #endregion component_designer

        #region wizard_page

        /// <summary>
        /// Clears all icons, then checks four rules independently, so every failing control is
        /// flagged at once. The alias and the cube each need non-empty stored text and a value the
        /// helper resolves. The hierarchy needs a non-empty unique name. The parent needs an
        /// element with a non-empty definition. Success sets _elementsValid back to null, which
        /// stops live revalidation; failure sets it to false, which starts it.
        /// </summary>
        protected virtual bool ValidateControls()
        {
            bool valid = true;
            errorProviderLeft.Clear();
            errorProviderRight.Clear();

            DataspaceFillInfo dataspaceFillInfo = dataspaceFillInfoHelper.DataspaceFillInfo; 

            if (string.IsNullOrEmpty(dataspaceFillInfo.Alias.Definition) 
                || dataspaceFillInfoHelper.Alias == null )
            {
                errorProviderLeft.SetError(_comboBoxAlias, Strings.ERROR_SELECT_ALIAS);
                valid = false;
            }
            if (string.IsNullOrEmpty(dataspaceFillInfo.Cube.Definition)
                || dataspaceFillInfoHelper.Cube == null )
            {
                errorProviderLeft.SetError(_comboBoxCube, Strings.ERROR_SELECT_CUBE);
                valid = false;
            }
            if (dataspaceFillInfo.CurrentHierarchy == null
                || string.IsNullOrEmpty(dataspaceFillInfo.CurrentHierarchy.UniqueName.Definition))
            {
                errorProviderRight.SetError(_comboBoxHierarchy, Strings.ERROR_SELECT_HIERARCHY);
                errorProviderRight.SetIconAlignment(_comboBoxHierarchy, ErrorIconAlignment.MiddleLeft);
                valid = false;
            }
            if (dataspaceFillInfo.CurrentHierarchy == null
                || dataspaceFillInfo.CurrentHierarchy.CurrentElement == null
                || string.IsNullOrEmpty(dataspaceFillInfo.CurrentHierarchy.CurrentElement.Definition))
            {
                errorProviderRight.SetError(_comboBoxParent, Strings.ERROR_SELECT_PARENT);
                errorProviderRight.SetIconAlignment(_comboBoxParent, ErrorIconAlignment.MiddleLeft);
                valid = false;
            }
            if (valid)
            {
                _elementsValid = null;
            }
            else
            {
                _elementsValid = false;
            }
            return valid;
        }

        /// <summary>
        /// The formula is trimmed and upper-cased, then checked by the engine at the column and row
        /// of the sparkline's containing cell.
        /// </summary>
        private bool IsValidFormula(string formula)
        {

            CellReference replacePoint = wizard.Model.ActiveSparkline.ContainingCell;

            // check formula for valid
            return _engineCallback.CheckFormula(formula.ToUpper().Trim(), replacePoint.Column, replacePoint.Row, false);
         
        }
        #endregion wizard_page

        /// <summary>
        /// The validation handler is attached only for the dialog's lifetime and removed before
        /// disposal. A result is returned only when the user confirms and exactly one item remains;
        /// otherwise the result is null, which callers treat as a cancel.
        /// </summary>
        protected ICustomData ShowCustomDataDialog(ElementDefinition elemntDef)
        {
            ICustomData customData = null;


            using (CustomDataDialog custDlg = CreateCustomDataDialog())
            {               
                custDlg.CustomDataCollection = CreateCustomDataCollection(elemntDef);
                custDlg.OnValidateCustomData += new EventHandler<CustomDataValidationEventArgs>(custDlg_OnValidateCustomData);
                if (custDlg.ShowDialog() == DialogResult.OK
                    && custDlg.CustomDataCollection.Count == 1)
                {
                    customData = custDlg.CustomDataCollection[0];
                }
                custDlg.OnValidateCustomData -= custDlg_OnValidateCustomData;
                

            }
            return customData;
        }

        /// <summary>
        /// A member becomes a Variable item and a formula of either kind becomes a Formula item,
        /// each with an empty ID. Any other type, or null, yields an empty collection, so the
        /// dialog opens blank.
        /// </summary>
        protected CustomDataCollection CreateCustomDataCollection(EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinition elemntDef)
        {

            CustomDataCollection customDataCollection = new CustomDataCollection();
            CustomData customData = null;
            if (elemntDef is ElementDefinitionMember)
            {
                customData = new CustomData { ID = string.Empty, Text = elemntDef.Definition, Type = CustomDataType.Variable };
            }
            else if (elemntDef is ElementDefinitionFormula ||
                elemntDef is ElementDefinitionCustomFormula)
            {
                customData = new CustomData { ID = string.Empty, Text = elemntDef.Definition, Type = CustomDataType.Formula };
            }
            if (customData != null)
            {
                customDataCollection.Add(customData);
            }
            return customDataCollection;
        }

        /// <summary>
        /// The parser is bound to the engine context and to the containing cell's column and row,
        /// so formulas are read relative to that cell. The MDX-function and members tabs are
        /// disabled, selection is single, and all variables are offered. The dialog browses the
        /// current hierarchy when there is one.
        /// </summary>
        private CustomDataDialog CreateCustomDataDialog()
        {
            EngineID engineId = wizard.EngineContextId.Engine;

            IApplicationConnection connectioin = wizard.Connection;

            var replacePoint = wizard.Model.ActiveSparkline.ContainingCell;

            IEngineContext ctx = connectioin.ReportCatalog.RealReporting.Engines.FindEngineContext(engineId);

            CustomDataDialog cd = new CustomDataDialog(connectioin, new SpreadsheetParser(ctx, replacePoint.Column, replacePoint.Row));

            cd.EnabledTabMDXFunction = false;
            cd.EnabledTabMembers = false;
            cd.MultipleSelection = false;
            cd.EnabledTabVariables = true;
            cd.ShowAllVariables = true;
            if (dataspaceFillInfoHelper.CurrentHierarchy != null)
            {
                cd.Hierarchy = dataspaceFillInfoHelper.GetIHierarchy(dataspaceFillInfoHelper.CurrentHierarchy.UniqueName);
            }

            cd.ShowListBox(false);

            cd.ShowEditor();
            cd.LocalContext = connectioin.ReportCatalog.RealReporting.Engines.FindReportContext(wizard.EngineContextId);

            return cd;
        }

        /// <summary>
        /// Null input gives null. Formula and MDX items both become a custom formula built from the
        /// trimmed text; for example, " =A1 " becomes "=A1". A Variable item becomes a member built
        /// from its ID and captioned with its trimmed text. Any other type gives null.
        /// </summary>
        protected ElementDefinition CreateElementDefinitionFromCustomData(ICustomData customData)
        {
            if (customData == null)
            {
                return null;
            }
            string textInCustomdata = customData.Text.Trim();

            ElementDefinition elementDefinition = null;
            switch (customData.Type)
            {
                case CustomDataType.Formula:
                case CustomDataType.MDX:
                    elementDefinition = new ElementDefinitionCustomFormula(textInCustomdata); break;

                case CustomDataType.Variable:
                    ElementDefinitionMember elmMem = new ElementDefinitionMember(customData.ID);
                    elmMem.Caption = textInCustomdata;
                    elementDefinition = elmMem;
                    break;
                default:
                    break;
            }
            return elementDefinition;
        }

        /// <summary>
        /// Refreshes every control from the helper with events off and layout suspended. The alias
        /// is set before the cube, because SetAlias sets the cube combo's structure context.
        /// </summary>
        private void FillUI(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
            UnbindEvents();

            AllControlsSuspendLayout();

            SetAlias(dataspaceFillInfoHelper);
            SetCube(dataspaceFillInfoHelper);
            SetHierarchyCombo(dataspaceFillInfoHelper);
            SetParentCombo(dataspaceFillInfoHelper);
            SetLevelCombo(dataspaceFillInfoHelper);
            SetDataspace(dataspaceFillInfoHelper);

            AllControlsResumeLayout();

            BindEvents();
        }

        /// <summary>
        /// Does nothing until a Next has failed. After that it re-runs ValidateControls on each
        /// edit, so the icons clear as the user fixes fields, and it stops once validation passes
        /// and resets the flag to null.
        /// </summary>
        protected void ReValidateErrorProviders()
        {
            if (_elementsValid != null)
            {
                _elementsValid = ValidateControls();
            }
        }
    }
}
