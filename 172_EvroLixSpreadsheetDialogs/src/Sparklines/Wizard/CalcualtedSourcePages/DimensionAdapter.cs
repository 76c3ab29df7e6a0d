/*
 * Adapts a sparkline dataspace hierarchy to the Dimension type of the list object model, exposing
 * dimension and hierarchy unique names and a member list. Assigning Hierarchy clears the old names
 * and members and rebuilds them, with the hierarchy's current element first and its other
 * preselected elements after it. Setting HierarchyUName swaps the backing hierarchy between an
 * imaginary one and a real one built from the names, removes the old hierarchy from its dimension,
 * and adds the new dimension to the shared DataspaceFillInfo. While the hierarchy is imaginary,
 * both unique-name getters return null.
 */
using QuaneRa.Executor.ListObjectModel;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using DataspaceFillInfo = EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    public class DimensionAdapter : Dimension
    {
        private readonly DataspaceAdapter _dataspaceAdapter;
        private DataspaceFillInfo.Hierarchy _hierarchy;
        private TypedString _dimensionUName;
		private TypedString _hierarchyUName;

		internal DataspaceFillInfo.Hierarchy Hierarchy
        {
            get { return _hierarchy; }
            set
            {
                // The same instance is ignored; otherwise the old state is cleared before
                // rebuilding, and a null value leaves the names null and the members emptied.
                if (ReferenceEquals(_hierarchy, value)) return;
                Clear();
                _hierarchy = value;
                InitializeFromHierarchy(_hierarchy);
            }
        }

		/// <summary>
		/// Throws when no hierarchy is set, since it reads through _hierarchy.
		/// </summary>
		internal DataspaceFillInfo.Dimension Dimension => _hierarchy.Dimension;

		internal DimensionAdapter(DataspaceAdapter dataspaceAdapter)
            : this(dataspaceAdapter, null)
        {
        }

        internal DimensionAdapter(DataspaceAdapter dataspaceAdapter, DataspaceFillInfo.Hierarchy hierarchy)
        {
            // EntryType and Members are set before Hierarchy, so Members is a non-null empty list
            // even when the hierarchy is null.
            EntryType = new TypedDimensionEntryType(DimensionEntryType.Element);
            Members = new GenericList<TypedString>();
            _dataspaceAdapter = dataspaceAdapter;
            Hierarchy = hierarchy;
        }

        private void InitializeFromHierarchy(DataspaceFillInfo.Hierarchy hierarchy)
        {
            if (hierarchy == null) return;
            DataspaceFillInfo.Dimension dim = hierarchy.Dimension;
            _dimensionUName = new TypedString();
            _dimensionUName.Caption = dim.Caption;
            _dimensionUName.Value = dim.UniqueName;
            _hierarchyUName = new TypedString();
            _hierarchyUName.Caption = hierarchy.Caption;
            // The hierarchy unique name is passed through the element definition evaluator, while
            // the dimension unique name is stored as given.
            _hierarchyUName.Value = _dataspaceAdapter.ElementDefinitionEvaluator.Evaluate(hierarchy.UniqueName);
            GenericList<TypedString> members = new GenericList<TypedString>();
            // The current element is always the first member.
            members.Add(_dataspaceAdapter.FillTypedString(hierarchy.CurrentElement));
            foreach (DataspaceFillInfo.ElementsDefinition.ElementDefinition e in hierarchy.PreselectedElementsWithoutCurrent)
                members.Add(_dataspaceAdapter.FillTypedString(e));
            Members = members;
        }

        private void Clear()
        {
            // Does nothing without a hierarchy, so names set directly on such an adapter are kept;
            // otherwise Members is emptied in place.
            if (_hierarchy == null) return;
            _dimensionUName = null;
            _hierarchyUName = null;
            Members.Clear();
        }

        public override TypedString DimensionUName
        {
            // An imaginary hierarchy hides the stored name and reports null.
            get { return _hierarchy is DataspaceFillInfo.ImaginaryHierarchy ? null : _dimensionUName; }
            set { _dimensionUName = value; }
        }

        public override TypedString HierarchyUName
        {
            get { return _hierarchy is DataspaceFillInfo.ImaginaryHierarchy ? null : _hierarchyUName; }
            set
            {
                DataspaceFillInfo.DataspaceFillInfo dfi = _dataspaceAdapter.DataspaceFillInfoHelper.DataspaceFillInfo;
                // The change kind comes from a reference comparison of the old and new names;
                // Unchanged falls through and does nothing.
                switch (GetChangeOperation(_hierarchyUName, value))
                {
                    // Both old and new names are null: an existing hierarchy is kept, otherwise an
                    // imaginary one with no source is created and its dimension added.
                    case ChangeOperation.Null:
                        if (_hierarchy == null)
                        {
                            _hierarchy = CreateImaginaryHierarchyFrom(null);
                            dfi.AddDimension(_hierarchy.Dimension);
                        }
                        return;
                    // Name removed: the current hierarchy is copied into an imaginary one before
                    // it is detached from its dimension.
                    case ChangeOperation.ToElement:
                        _hierarchyUName = value;
                        DataspaceFillInfo.Hierarchy imaginaryH = CreateImaginaryHierarchyFrom(_hierarchy);
                        RemoveHierarchy(_hierarchy);
                        _hierarchy = imaginaryH;
                        dfi.AddDimension(_hierarchy.Dimension);
                        return;
                    case ChangeOperation.HierarchySwitched:
                    case ChangeOperation.ToHierarchy:
                        // The name is stored first because CreateRealHierarchy reads
                        // _hierarchyUName; when no real hierarchy can be built, for lack of a
                        // dimension name, the old hierarchy stays while the stored name has
                        // already changed.
                        _hierarchyUName = value;
                        DataspaceFillInfo.Hierarchy realH = CreateRealHierarchy(_dimensionUName, _hierarchyUName);
                        if (realH == null) return;
                        RemoveHierarchy(_hierarchy);
                        _hierarchy = realH;
                        dfi.AddDimension(_hierarchy.Dimension);
                        break;
                }
            }
        }

        private ChangeOperation GetChangeOperation(TypedString oldValue, TypedString newValue)
        {
            // Compares references, not content: a new TypedString with the same caption and value
            // counts as HierarchySwitched.
            if (ReferenceEquals(oldValue, null) && ReferenceEquals(newValue, null)) return ChangeOperation.Null;
            if (!ReferenceEquals(oldValue, null) && ReferenceEquals(newValue, null)) return ChangeOperation.ToElement;
            if (ReferenceEquals(oldValue, null) && !ReferenceEquals(newValue, null)) return ChangeOperation.ToHierarchy;
            if (!ReferenceEquals(oldValue, newValue)) return ChangeOperation.HierarchySwitched;
            return ChangeOperation.Unchanged;
        }

        private DataspaceFillInfo.Hierarchy CreateImaginaryHierarchyFrom(DataspaceFillInfo.Hierarchy srcHierarcy)
        {
            // The source may be null; the imaginary dimension's first hierarchy is returned.
            DataspaceFillInfo.Dimension dim = DataspaceFillInfo.ImaginaryDimension.FromHierarchy(srcHierarcy);
            return dim.Hierarchies[0];
        }

        private void RemoveHierarchy(DataspaceFillInfo.Hierarchy originalHierarcy)
        {
            if (originalHierarcy == null) return;
            DataspaceFillInfo.Dimension dim = originalHierarcy.Dimension;
            dim.RemoveHierarchy(originalHierarcy);
        }

        private DataspaceFillInfo.Hierarchy CreateRealHierarchy(TypedString dimensionUName, TypedString hierarchyUName)
        {
            // Either name missing gives null. Otherwise builds a new Dimension from the dimension
            // unique name with one hierarchy element, evaluates that hierarchy's unique name, and
            // looks the hierarchy up to copy its display name as the caption; if the lookup finds
            // nothing the caption is not set.
            if (ReferenceEquals(dimensionUName, null) || ReferenceEquals(hierarchyUName, null)) return null;
            DataspaceFillInfo.Dimension dim = new DataspaceFillInfo.Dimension(dimensionUName.Value);
            DataspaceFillInfo.Hierarchy h = dim.AddHierarchyElement(new DataspaceFillInfo.ElementsDefinition.ElementDefinitionName(_hierarchyUName.Value),
                                                                    DataspaceFillInfo.ElementsDefinition.ElementDefinitionName.CreateEmpty);
            string hierarchyEvaluatedUName = _dataspaceAdapter.DataspaceFillInfoHelper.Evaluate(h.UniqueName);
            Torvodex.Olap.ObjectModel.IHierarchy oh = _dataspaceAdapter.DataspaceFillInfoHelper.GetIHierarchy(dim.UniqueName, hierarchyEvaluatedUName);
            if (oh != null) h.Caption = oh.DisplayName;
            return h;
        }

        private enum ChangeOperation
        {
            Null,
            ToHierarchy,
            ToElement,
            HierarchySwitched,
            Unchanged
        }
    }
}
