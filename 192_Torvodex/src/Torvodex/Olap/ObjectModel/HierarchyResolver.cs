/*
 * Resolves the alias, cube, dimension and hierarchy names of a list model into plain strings, each
 * on first read and then cached. Each property picks the typed name from the concrete list model
 * type and hands it to EvaluateName. EvaluateName returns literal values unchanged and runs
 * formulas through the formula evaluator only when variable fixing is on.
 */
using System;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace Torvodex.Olap.ObjectModel
{
	class HierarchyResolver
	{
		private ListModel _listModel;
		private IContextObject _contextObject;
		private IFormulaEvaluator _formulaEvaluator;
		/// <summary>
		/// When false, formula-typed names resolve to an empty string instead of being calculated.
		/// </summary>
		private bool _fixVariables;

		private string _aliasName;
		private string _cubeName;
		private string _dimensionName;
		private string _hierarchyName;

		internal HierarchyResolver(ListModel listModel, IContextObject contextObject, IFormulaEvaluator formulaEvaluator, bool fixVariables)
        {
			if (listModel == null || contextObject == null || formulaEvaluator == null)
            {
            	throw new ArgumentNullException("ListModel, IContextObject and IFormulaEvaluator have to be set!");
            }

            _listModel = listModel;
			_contextObject = contextObject;
			_formulaEvaluator = formulaEvaluator;
			_fixVariables = fixVariables;

			// Null marks a name as not yet resolved; each getter replaces it with a string, which
			// is empty when the model has no name of that kind.
			_aliasName = null;
			_cubeName = null;
			_dimensionName = null;
			_hierarchyName = null;
        }

		internal string AliasName
		{
			get
			{
				if (_aliasName == null)
				{
					TypedString typedName = null;
					// A StringListModel, or any other model type, carries no alias here, so
					// typedName stays null and the cached alias becomes empty.
					if (_listModel is ClientListModel)
					{
						typedName = (_listModel as ClientListModel).Alias;
					}
					else if (_listModel is ServerListModel)
					{
						typedName = (_listModel as ServerListModel).Alias;
					}
					else if (_listModel is StringListModel)
					{
						typedName = null;
					}

					if (typedName != null)
					{
						_aliasName = EvaluateName(typedName);
					}
					else
					{
						_aliasName = string.Empty;
					}

				}

				return _aliasName;
			}
		}

		internal string CubeName
		{
			get
			{
				if (_cubeName == null)
				{
					TypedString typedName = null;
					if (_listModel is ClientListModel)
					{
						typedName = (_listModel as ClientListModel).CubeUName;
					}
					else if (_listModel is ServerListModel)
					{
						typedName = (_listModel as ServerListModel).CubeUName;
					}
					else if (_listModel is StringListModel)
					{
						typedName = null;
					}

					if (typedName != null)
					{
						_cubeName = EvaluateName(typedName);
					}
					else
					{
						_cubeName = string.Empty;
					}

				}

				return _cubeName;
			}
		}

		internal string DimensionName
		{
			get
			{
				if (_dimensionName == null)
				{
					TypedString typedName = null;
					// Unlike the other getters, this one has no StringListModel branch, so such a
					// model keeps a null name and yields an empty dimension.
					if (_listModel is ClientListModel)
					{
						typedName = (_listModel as ClientListModel).DimensionUName;
					}
					else if (_listModel is ServerListModel)
					{
						typedName = (_listModel as ServerListModel).DimensionUName;
					}

					if (typedName != null)
					{
						_dimensionName = EvaluateName(typedName);
					}
					else
					{
						_dimensionName = string.Empty;
					}

				}

				return _dimensionName;
			}
		}

		internal string HierarchyName
		{
			get
			{
				if (_hierarchyName == null)
				{
					TypedString typedName = null;
					// Hierarchy is the only name read from all three model types, including
					// StringListModel.
					if (_listModel is ClientListModel)
					{
						typedName = (_listModel as ClientListModel).HierarchyUName;
					}
					else if (_listModel is ServerListModel)
					{
						typedName = (_listModel as ServerListModel).HierarchyUName;
					}
					else if (_listModel is StringListModel)
					{
						typedName = (_listModel as StringListModel).HierarchyUName;
					}

					if (typedName != null)
					{
						_hierarchyName = EvaluateName(typedName);
					}
					else
					{
						_hierarchyName = string.Empty;
					}
				}

				return _hierarchyName;
			}
		}

		private string EvaluateName(TypedString typedName)
		{
			// For example, a Value-typed name returns its text unchanged, while a Formula-typed
			// name with _fixVariables false returns empty rather than being evaluated against
			// _contextObject.
			switch (typedName.Type)
			{
				case ValueType.Value:
					return typedName.Value;
				case ValueType.Formula:
					if (_fixVariables)
						return _formulaEvaluator.Calculate(typedName.Value, _contextObject);
					else
						return string.Empty;
				// Any other value type resolves to an empty string.
				default:
					return string.Empty;
			}
		}
	}
}
