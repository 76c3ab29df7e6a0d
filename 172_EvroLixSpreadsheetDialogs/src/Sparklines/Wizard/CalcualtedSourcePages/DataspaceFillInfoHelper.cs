/*
 * Keeps the sparkline wizard's fill info for a calculated source and rebuilds it through a
 * DataspaceFillInfoFiller whenever the alias, cube or hierarchy changes. Assigning
 * DataspaceFillInfo creates a new dataspace factory bound to this helper and drops the cached
 * slicer lists, which are rebuilt lazily on next read. Evaluate turns formula-based element
 * definitions into text at the cell that holds the active sparkline, and is used both to detect
 * real changes and as the helper's IElementDefinitionEvaluator. When a refill changes the alias or
 * cube, the helper looks for fill info stored in the spreadsheet for that cell and merges it in.
 * DataspaceFillInfo must be set before calling the setters, hierarchy and slicer members or
 * GetDataspaceForDataspaceControl, since they read the stored fill info or factory directly.
 */
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;
using DataspaceFillInfo = EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.DataspaceFillInfo;
using ElementDefinition = EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinition;
using ElementDefinitionCustomFormula = EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinitionCustomFormula;
using ElementDefinitionFormula = EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinitionFormula;
using ElementDefinitionMember = EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition.ElementDefinitionMember;
using Dimension = QuaneRa.Executor.ListObjectModel.Dimension;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    internal class DataspaceFillInfoHelper : IElementDefinitionEvaluator
    {
        private readonly DataspaceFillInfoFiller _dsFillInfoFiller;
        private readonly SparklineWizard _wizard;
        private readonly IFormulaParser _listFormulaLikeParser;
        private readonly IContextObject _reportContext;
        private readonly IApplicationConnection _applicationConnection;
        private DataspaceFillInfo _dataspaceFillInfo;
        private readonly IEngineContext _engineContext;
        private SparklineDataspaceFactory _dataspaceFactory;
        private IList<Hierarchy> _allSlicers;
        private IList<Hierarchy> _realSlicers;

        /// <summary>
        /// Resolves the engine context, formula parser and report context from the wizard's
        /// connection once, and passes this helper to the filler as its second argument.
        /// </summary>
        internal DataspaceFillInfoHelper(SparklineWizard wizard)
        {
            _wizard = wizard;
            _applicationConnection = wizard.Connection;
            _engineContext = _applicationConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(wizard.EngineContextId.Engine);
            _listFormulaLikeParser = _applicationConnection.OlapSubSystem.Parent.Parent.Parent.Parent.FormulaParser;
            _reportContext = _applicationConnection.ReportCatalog.RealReporting.Engines.FindReportContext(_wizard.EngineContextId).ContextObject;
            _dsFillInfoFiller = new DataspaceFillInfoFiller(_applicationConnection.OlapSubSystem, this);
        }

        internal DataspaceFillInfo DataspaceFillInfo
        {
            get
            {
                return _dataspaceFillInfo;
            }
            // Each assignment builds a new factory, and so a new DataspaceAdapter, so
            // GetDataspaceForDataspaceControl returns a different object after every set.
            set
            {
                _dataspaceFillInfo = value;
                _dataspaceFactory = new SparklineDataspaceFactory(this);
                ClearSlicers();
            }
        }

        /// <summary>
        /// If fill info already exists, the incoming info is merged into it first, and the merged
        /// result is used as the template for the filler.
        /// </summary>
        internal void MergeAndRefilCurrentDSFI(DataspaceFillInfo dataspaceFillInfo)
        {
            DataspaceFillInfo currentDsFillInfo = _dataspaceFillInfo;

            if (currentDsFillInfo != null)
                dataspaceFillInfo = currentDsFillInfo.GetMergedWith(dataspaceFillInfo);
            currentDsFillInfo = _dsFillInfoFiller.CreateByTemplate(dataspaceFillInfo);
            // The filled result's alias and cube are compared with the template's using !=; only
            // when they differ is the spreadsheet consulted.
            if (dataspaceFillInfo.Alias != currentDsFillInfo.Alias ||
                dataspaceFillInfo.Cube!=currentDsFillInfo.Cube)
            {
                //this indicates that current data are not valid for this model(
                currentDsFillInfo = TryToRegetInfoFromSpreadsheet(currentDsFillInfo);
            }
            DataspaceFillInfo = currentDsFillInfo;
            ClearSlicers();
        }
        
        /// <summary>
        /// Refills from the current template and always consults the spreadsheet, unlike the merge
        /// path which does so only on an alias or cube change.
        /// </summary>
        internal void RefreshDSFI()
        {
            DataspaceFillInfo currentDsFillInfo = _dsFillInfoFiller.CreateByTemplate(_dataspaceFillInfo);
            currentDsFillInfo = TryToRegetInfoFromSpreadsheet(currentDsFillInfo);
            DataspaceFillInfo = currentDsFillInfo;
        }

        internal void Clear()
        {
            // Bypasses the property setter, so the old factory stays in place while the fill info
            // is null until the next assignment.
            _dataspaceFillInfo = null;
            _dsFillInfoFiller.Clear();
            ClearSlicers();
        }

        internal IDatabaseAlias Alias
        {
            get
            {
                return _dsFillInfoFiller.Alias;
            }
        }

        /// <summary>
        /// A null alias is ignored. The old alias is evaluated before it is overwritten, because
        /// afterwards it is lost. For example, old "Sales" and new "SALES" compare equal, so the
        /// alias is stored but no refresh happens.
        /// </summary>
        internal void SetAlias(ElementDefinition alias)
        {
            if (alias == null)
                return;
            bool shouldBeRefreshed = ShouldBeRefreshed(_dataspaceFillInfo.Alias, alias);
            _dataspaceFillInfo.Alias = alias;
            if (shouldBeRefreshed)
                RefreshDSFI();
        }

        internal ICube Cube
        {
            get
            {
                return _dsFillInfoFiller.Cube;
            }
        }

        internal void SetCube(ElementDefinition cube)
        {
            if (cube == null)
                return;
            bool shouldBeRefreshed = ShouldBeRefreshed(_dataspaceFillInfo.Cube, cube);
            _dataspaceFillInfo.Cube = cube;
            if (shouldBeRefreshed)
                RefreshDSFI();
        }

        /// <summary>
        /// Compares the evaluated strings, ignoring case. Both definitions must be non-null, since
        /// Evaluate reads Definition.
        /// </summary>
        private bool ShouldBeRefreshed(ElementDefinition oldElement, ElementDefinition newElement)
        {
            string oldValue = Evaluate(oldElement);
            string newValue = Evaluate(newElement);
            return string.Compare(oldValue, newValue, true) != 0;
        }   

        /// <summary>
        /// Evaluates the definition before looking it up, so a formula name resolves to its value
        /// at the sparkline's cell.
        /// </summary>
        internal IHierarchy GetIHierarchy(ElementDefinition uniqueName)
        {
            return _dsFillInfoFiller.GetHierarchy(Evaluate(uniqueName));
        }

        /// <summary>
        /// Goes straight to the filler's dimension and hierarchy cache with the given names,
        /// without evaluating them.
        /// </summary>
        internal IHierarchy GetIHierarchy(string dimensionUniqename, string hierarchyUniqeName)
        {
            return _dsFillInfoFiller.OlapDimHierCache.GetHierarchy(dimensionUniqename, hierarchyUniqeName);
        }

        internal virtual Hierarchy CurrentHierarchy
        {
            get
            {
                return _dataspaceFillInfo.CurrentHierarchy;
            }
            set
            {
                // An ImaginaryHierarchy goes into VariableHierarchy and leaves CurrentHierarchy
                // unchanged, so reading CurrentHierarchy back does not return the value just set.
                if (value is ImaginaryHierarchy)
                    _dataspaceFillInfo.VariableHierarchy = value;
                else
                    _dataspaceFillInfo.CurrentHierarchy = value;
                // Reassigning through the property rebuilds the factory after the hierarchy
                // change.
                DataspaceFillInfo = _dataspaceFillInfo;
                ClearSlicers();
            }

        }

        internal IList<Hierarchy> AllSlicers
        {
            get
            {
                // Cached until the next ClearSlicers, which runs on every fill info or hierarchy
                // change, so callers should read the list again rather than keep it.
                if (_allSlicers == null)
                    _allSlicers = _dataspaceFillInfo.GetAllSlicers(this);
                return _allSlicers;
            }
        }

        internal IList<Hierarchy> RealSlicers
        {
            get
            {
                if (_realSlicers == null)
                    _realSlicers = _dataspaceFillInfo.GetRealSlicers();
                return _realSlicers;
            }
        }

        internal IDataspaceFactory DataspaceFactory
        {
            get { return _dataspaceFactory; }
        }

        internal IFormulaParser ListFormulaLikeParser
        {
            get { return _listFormulaLikeParser; }
        }

        internal IContextObject ReportContext
        {
            get { return _reportContext; }
        }

        private void ClearSlicers()
        {
            _allSlicers = null;
            _realSlicers = null;
        }

        internal virtual Dataspace GetDataspaceForDataspaceControl()
        {
            // Throws if DataspaceFillInfo was never assigned, because the factory is created only
            // in its setter.
            return _dataspaceFactory.DataspaceAdapter;
        }

        /// <summary>
        /// Looks up fill info stored for the active sparkline's cell under the evaluated alias and
        /// cube. An empty result keeps the original; otherwise it is merged into the original, then
        /// filled again.
        /// </summary>
        private DataspaceFillInfo TryToRegetInfoFromSpreadsheet(DataspaceFillInfo originalDataspaceFillInfo)
        {
            // Alias and cube are evaluated so that the spreadsheet lookup receives plain text
            // rather than formulas.
            string alias = Evaluate(originalDataspaceFillInfo.Alias);
            string cube = Evaluate(originalDataspaceFillInfo.Cube);
            CellReference activeSparkView = _wizard.Model.ActiveSparkline.ContainingCell;
            DataspaceFillInfo restartedDataspaceFillInfo = _wizard.SparklineWizardCallbacks.GetDataspaceFillInfo(activeSparkView, alias, cube);
            // No dimensions means nothing is stored for this cell, so the original is returned
            // without another fill.
            if (restartedDataspaceFillInfo.Dimensions.Count == 0 )
                return originalDataspaceFillInfo;
            // The original is the receiver of the merge, and the stored info is passed as its
            // argument.
            restartedDataspaceFillInfo = originalDataspaceFillInfo.GetMergedWith(restartedDataspaceFillInfo);
            restartedDataspaceFillInfo = _dsFillInfoFiller.CreateByTemplate(restartedDataspaceFillInfo);
            return restartedDataspaceFillInfo;
        }

        /// <summary>
        /// Copies the dataspace control's choices back into the hierarchies. Only DimensionAdapter
        /// entries with both a hierarchy and members are used; other dimensions are skipped.
        /// </summary>
        internal void UpdateDataspaceFillInfoFromDataspace(Dataspace dataspace)
        {
            ClearSlicers();
            foreach (Dimension dim in dataspace.Dimensions)
            {
                DimensionAdapter dimAdapter = dim as DimensionAdapter;
                if (dimAdapter != null)
                {
                    Hierarchy hierarchy = dimAdapter.Hierarchy;
                    if (hierarchy != null)
                    {
                        if (dimAdapter.Members != null)
                        {
                            // Only the first member is used, so Members must be non-empty. Its
                            // type must be Expression or Value, because any other type yields null
                            // here.
                            ElementDefinition newCurrentElemDef = CreateCorespondingElementDefinition(dimAdapter.Members[0]);
                            bool foundPreselected = false;
                            // The loop does not stop at a match, so when several preselected
                            // elements share the display string, ignoring case, the last one
                            // becomes current.
                            foreach (ElementDefinition elemDef in hierarchy.PreselectedElements)
                            {
                                if (string.Compare(elemDef.DisplayString, newCurrentElemDef.DisplayString, true) == 0)
                                {
                                    hierarchy.CurrentElement = elemDef;
                                    foundPreselected = true;
                                }
                            }
                            // Without a matching preselected element, the newly built definition
                            // becomes current, so the hierarchy's selection follows the control.
                            if (!foundPreselected)
                                hierarchy.CurrentElement = newCurrentElemDef;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An Expression becomes a custom formula built from the caption, and a Value becomes a
        /// member built from the value with the caption attached. Both keep the typed value; every
        /// other type gives null.
        /// </summary>
        private ElementDefinition CreateCorespondingElementDefinition(TypedString typedValue)
        {
            switch (typedValue.Type)
            {
                case ValueType.Expression:
                    ElementDefinition eld = new ElementDefinitionCustomFormula(typedValue.Caption);
                    eld.TypedDefinition = typedValue;
                    return eld;
                case ValueType.Value:
                    return new ElementDefinitionMember(typedValue.Value)
                    {
                        Caption = typedValue.Caption,
                        TypedDefinition = typedValue
                    };
                default:
                    return null;
            }
        }

        public string Evaluate(ElementDefinition elemDef)
        {
            // Non-formula definitions are returned unchanged.
            string res = elemDef.Definition;
            if (elemDef is ElementDefinitionFormula ||
                elemDef is ElementDefinitionCustomFormula)
            {
                // Formulas are evaluated at the column and row of the cell holding the active
                // sparkline. If there is no model or the evaluation fails, the raw formula text is
                // returned, so ShouldBeRefreshed then compares formula texts.
                if (_wizard.Model != null)
                {
                    string evaluatedFormulaN;
                    CellReference cell = _wizard.Model.ActiveSparkline.ContainingCell;
                    if (_engineContext.Callback.TryEvaluateFormula(elemDef.Definition, cell.Column, cell.Row, false, out evaluatedFormulaN)) 
                    {
                        res = evaluatedFormulaN;
                    }
                }
            }
            return res;
        }     
    }
}
