/*
 * Data manager for string list models. Assigning a different CustomListModel runs Initialize,
 * which finds the model's string hierarchy in the OLAP subsystem, sets captions, recomputes
 * capabilities and raises ListSet or ListSetFailed. UpdateHierarchy repeats the hierarchy lookup
 * on later changes and, on success, raises HierarchyChanged and then ListSet. GetSorting,
 * GetStructure and GetFilter return the model's objects, creating them on request and filling
 * missing parts with defaults, so callers edit the model in place.
 */
using System;
using System.Collections.Generic;
using QuaneRa.Designers.Resources;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls.DesignerCommon;
using ValueType=QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers
{
	/// <summary>
	/// String list data manager.
	/// </summary>
	internal class StringDataManager : DataManagerBase
	{
		private StringListModel _customListModel;

		private IStringHierarchy _stringHierarchy;

		public StringDataManager(IApplicationConnection connection) : base(connection)
		{
			_customListModel = null;
			_stringHierarchy = null;
		}

		public StringListModel CustomListModel
		{
			get { return _customListModel; }
			set
			{
				// Compares references, so assigning the same model does nothing. Assigning null
				// still runs Initialize, which clears the hierarchy, sets Capabilities to None and
				// raises ListSet.
				if (_customListModel != value)
				{
					_customListModel = value;
					Initialize();
				}
			}
		}

		public IStringHierarchy StringHierarchy
		{
			get { return _stringHierarchy; }
		}

		public override IHierarchyBase BaseHierarchy
		{
			get { return StringHierarchy; }
		}

		public override bool FilterIsEmpty
		{
			get
			{
				// The filter's Enable flag is not considered; only a missing model, filter or
				// list, or an empty list, counts as empty.
				return _customListModel == null ||
				       _customListModel.ComplexFilter == null ||
				       _customListModel.ComplexFilter.Filters == null ||
				       _customListModel.ComplexFilter.Filters.Count <= 0;
			}
		}

		public override void UpdateHierarchy(ChangedData changedData)
		{
			// Capabilities are recomputed after HierarchyChanged and before ListSet. Exceptions go
			// to the application's error messages rather than to ListSetFailed, unlike in
			// Initialize.
			if (!AllowChangeHierarchy)
				return;

			try
			{
				string error = InitializeHierarchy(changedData);
				if (error != null)
				{
					ListSetFailedFire(this, new ErrorEventArgs(error));
					return;
				}

				HierarchyChangedFire(this, EventArgs.Empty);
				UpdateListCapabilities();
				ListSetFire(this, EventArgs.Empty);
			}
			catch (Exception e)
			{
				ApplicationConnection.Parent.Messages.Error(Strings.ERROR_LIST_INITIALIZATION_FAILED, e);
			}
		}

		public override Sorting GetSorting(bool create)
		{
			if (_customListModel == null)
				return null;

			// With create false a missing Sorting returns null and the model is untouched. An
			// existing Sorting is completed even then, so a read can change the model: Enable
			// true, empty criteria, BreakHierarchy false.
			if (_customListModel.Sorting == null)
			{
				if (create)
				{
					_customListModel.Sorting = new Sorting();
				}
				else
				{
					return null;
				}
			}

			Sorting outSorting = _customListModel.Sorting;
			if (outSorting.Enable == null) outSorting.Enable = new TypedBool(true);
			if (outSorting.Criterias == null) outSorting.Criterias = new GenericList<Criteria>();
			if (outSorting.BreakHierarchy == null) outSorting.BreakHierarchy = new TypedBool(false);

			return outSorting;
		}

		public StructureSelection GetStructure(bool create)
		{
			if (_customListModel == null)
				return null;

			if (_customListModel.StructureSelection == null)
			{
				if (create)
				{
					_customListModel.StructureSelection = new StructureSelection();
				}
				else
				{
					return null;
				}
			}

			StructureSelection outStructureSelection = _customListModel.StructureSelection;

			if (outStructureSelection.Enable == null)
				outStructureSelection.Enable = new TypedBool(true);

			return outStructureSelection;
		}

		/// <summary>
		/// After this, GetStructure(false) returns null until a structure is created again.
		/// </summary>
		public void ClearStructure()
		{
			if (_customListModel != null)
				_customListModel.StructureSelection = null;
		}

		public override ComplexFilter GetFilter(bool create)
		{
			if (_customListModel == null)
				return null;

			if (_customListModel.ComplexFilter == null)
			{
				if (create)
				{
					_customListModel.ComplexFilter = new ComplexFilter();
				}
				else
				{
					return null;
				}
			}

			ComplexFilter outComplexFilter = _customListModel.ComplexFilter;

			if (outComplexFilter.Enable == null)
				outComplexFilter.Enable = new TypedBool(true);

			if (outComplexFilter.Filters == null)
				outComplexFilter.Filters = new GenericList<FilterBase>();

			// A missing function, or a stored None, becomes Or.
			if (outComplexFilter.Function == null || Equals(outComplexFilter.Function.Value, LogicalOperator.None))
				outComplexFilter.Function = new TypedLogicalOperator(LogicalOperator.Or);

			return outComplexFilter;
		}

		public override void SetFilter(ComplexFilter complexFilter)
		{
			// Requires a model. The filter is stored as given; passing null makes FilterIsEmpty
			// true.
			_customListModel.ComplexFilter = complexFilter;
		}

		public override bool IsListCapableTo(ListCapabilities someListCapability)
		{
			// Every requested bit must be set: CanSortByCaption | CanFilterByCaption is true only
			// if both are present, and None is always true.
			return (Capabilities & someListCapability) == someListCapability;
		}

		protected override void UpdateListCapabilities()
		{
			// Without a model, Capabilities is reset to None.
			if (IsListModel() == false)
			{
				Capabilities = ListCapabilities.None;
				return;
			}

			// The flags are ORed into the current value, so bits set earlier are kept.
			Capabilities |= ListCapabilities.CanSortByUniqueName;
			Capabilities |= ListCapabilities.CanSortByCaption;
			Capabilities |= ListCapabilities.CanFilterByUniqueName;
			Capabilities |= ListCapabilities.CanFilterByCaption;
			Capabilities |= ListCapabilities.CanFilterByString;
			Capabilities |= ListCapabilities.CanFilterByWildcard;
			Capabilities |= ListCapabilities.CanFilterByRegularExpression;
			Capabilities |= ListCapabilities.CanFilterWithFilterType;
		}

		protected override void Initialize()
		{
			try
			{
				// Cleared first so that a failed lookup leaves no hierarchy from an earlier model.
				_stringHierarchy = null;

				// Without a model or an OLAP subsystem, the lookup and captions are skipped and
				// the method goes straight to capabilities and ListSet.
				if (IsListModel() &&
				    ApplicationConnection.OlapSubSystem != null)
				{
					string error = InitializeHierarchy(ChangedData.Init);
					if (error != null)
					{
						// Initialize captions only for *virtual* members (parsed from string list model).
						InitializeCaptions(_customListModel, null, null, null, true);

						ListSetFailedFire(this, new ErrorEventArgs(error));
						return;
					}

					// No hierarchy, alias or cube is passed, so member captions are skipped; only
					// formulas and properties are captioned.
					InitializeCaptions(_customListModel, null, null, null, false);
				}

				UpdateListCapabilities();

				ListSetFire(this, EventArgs.Empty);
			}
			catch (Exception e)
			{
				// Initialize captions only for *virtual* members (parsed from string list model).
				InitializeCaptions(_customListModel, null, null, null, true);

				// If InitializeCaptions throws in this handler, that exception leaves the method
				// and ListSetFailed is not raised.
				ListSetFailedFire(this, new ErrorEventArgs(e));
			}
		}


		public override bool IsListModel()
		{
			return _customListModel != null;
		}


		private string InitializeHierarchy(ChangedData changedData)
		{
			// A null return means success. Only Init and Hierarchy do any work; every other
			// ChangedData value returns null at once.
			IOlapSubSystem oss = ApplicationConnection.OlapSubSystem;

			if (changedData == ChangedData.Init || changedData == ChangedData.Hierarchy)
			{
				// Calculate currents hierarchy parent for formulas
				if (oss.StringHierarchies.Count == 0)
				{
					return Strings.ERROR_NOHIERARCHY;
				}

				string hierarchyUName;
				// A literal name is used directly; otherwise it is calculated by the formula
				// evaluator in ListContext.
				if (_customListModel.HierarchyUName.Type == ValueType.Value)
				{
					hierarchyUName = _customListModel.HierarchyUName;
				}
				else
				{
					hierarchyUName = ApplicationConnection.Parent.FormulaEvaluator.Calculate(
						_customListModel.HierarchyUName, ListContext);
				}

				// If the name is not found, a Hierarchy change falls back to the first string
				// hierarchy and writes its name back to the model; during Init it returns an error
				// naming the missing hierarchy instead.
				_stringHierarchy = oss.StringHierarchies[hierarchyUName];
				if (_stringHierarchy == null && changedData == ChangedData.Hierarchy)
				{
					_stringHierarchy = oss.StringHierarchies[0];
					_customListModel.HierarchyUName = _stringHierarchy.UniqueName;
				}
				else if (_stringHierarchy == null)
				{
					return string.Format(Strings.ERROR_HIERARCHY_NOT_EXIST_NAME, hierarchyUName);
				}
			}

			return null;
		}
	}
}
