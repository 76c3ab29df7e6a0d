/*
 * Presents a DataspaceFillInfo as a list object model Dataspace, wrapping each slicer hierarchy in
 * a DimensionAdapter. Assigning a different fill info clears the old dimensions and builds
 * adapters from GetAllSlicers, and the constructor does this with the helper's current fill info.
 * AddDimension and RemoveDimension ignore anything that is not a DimensionAdapter, and removal
 * also takes the wrapped dimension out of the fill info. FillTypedString updates formula element
 * values by parsing their captions.
 */
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;
using Dimension = QuaneRa.Executor.ListObjectModel.Dimension;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    public class DataspaceAdapter : Dataspace
    {
        private readonly DataspaceFillInfoHelper _dataspaceFillInfoHelper;
        private DataspaceFillInfo _dataspaceFillInfo;

        internal DataspaceFillInfo DataspaceFillInfo
        {
            get
            {
                return _dataspaceFillInfo;
            }
            set
            {
                // Assigning the same reference again does nothing, so adapters are not rebuilt.
                if(_dataspaceFillInfo == value)
                    return; 
                // Clear runs while the old fill info is still set. If that was null, Clear returns
                // early and Dimensions is left untouched.
                Clear();
                _dataspaceFillInfo = value;
                GenerateDimensionAdapters(_dataspaceFillInfo);
            }
        }

        internal DataspaceAdapter(DataspaceFillInfoHelper dataspaceFillInfoHelper)
        {
            _dataspaceFillInfoHelper = dataspaceFillInfoHelper;
            // Goes through the setter so that adapters get built. If the helper's fill info is
            // null, it equals the initial null and nothing happens.
            DataspaceFillInfo = dataspaceFillInfoHelper.DataspaceFillInfo;
        }

        private void GenerateDimensionAdapters(DataspaceFillInfo dataspaceFillInfo)
        {
            if (dataspaceFillInfo == null)
                return;
            // Builds a fresh collection with one adapter per slicer, for example three slicers
            // giving three adapters, and assigns it in one step.
            GenericList<Dimension> dimensions = new GenericList<Dimension>();
            IList<Hierarchy> hierarchies = dataspaceFillInfo.GetAllSlicers(_dataspaceFillInfoHelper);

            foreach(Hierarchy hierarchy in hierarchies)
            {
                 dimensions.Add(new DimensionAdapter(this, hierarchy));
            }
            Dimensions = dimensions;
        }

        public override void AddDimension(Dimension dimension)
        {
            DimensionAdapter adapter = dimension as DimensionAdapter;
            // Anything that is not an adapter is dropped silently.
            if (adapter == null)
                return;

            base.AddDimension(dimension);
        }

        public override void RemoveDimension(Dimension dimension)
        {
            DimensionAdapter adapter = dimension as DimensionAdapter;
            if (adapter == null)
                return;

            // The fill info loses the wrapped dimension first, then this dataspace loses the
            // adapter.
            _dataspaceFillInfo.RemoveDimension(adapter.Dimension);
            base.RemoveDimension(dimension);
        }
        #region Internal memebers

        internal IElementDefinitionEvaluator ElementDefinitionEvaluator { get { return DataspaceFillInfoHelper; }}

        internal DataspaceFillInfoHelper DataspaceFillInfoHelper { get { return _dataspaceFillInfoHelper; } }
        /// <summary>
        /// For formula and custom formula elements, parses the caption in the report context and
        /// stores the formula's persistent definition as Value. A null parse result leaves Value
        /// unchanged. The same TypedDefinition object is returned, changed in place.
        /// </summary>
        internal TypedString FillTypedString(ElementDefinition element)
        {
            if(element is ElementDefinitionFormula || element is ElementDefinitionCustomFormula)
            {
                EltaNor.Common.IFormula formula =
                    DataspaceFillInfoHelper.ListFormulaLikeParser.ParseCaption(element.TypedDefinition.Caption, DataspaceFillInfoHelper.ReportContext);
                if (formula != null)
                    element.TypedDefinition.Value = formula.PersistentDefinition;
            }
            return element.TypedDefinition;
        }
        #endregion

        #region Private memebers

        private void Clear()
        {
            // Acts only while a fill info is set: it drops the reference, then empties Dimensions.
            if (_dataspaceFillInfo == null)
                return;

            _dataspaceFillInfo = null;
            Dimensions.Clear();
        }

        #endregion
    }
}
