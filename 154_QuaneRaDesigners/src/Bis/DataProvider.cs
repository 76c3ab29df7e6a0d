/*
 * Gives designer code one access point to a BIS list model and the application connection it runs
 * under. It resolves the model's database alias, finds export services in that alias's nested
 * group tree, and converts user text to and from typed formula or value strings.
 * ApplicationConnection must be assigned before most members are used, because they read through
 * it. Assigning ListModel rebuilds the column, parameter and sorting wrappers. ContextObject
 * should be set before names that are formulas get evaluated.
 */
using EltaNor.Common;
using QuaneRa.Designers.Helpers;
using QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Designers.Bis
{
	using Bis = Torvodex.Olap.ObjectModel;

	public class DataProvider
	{

		QuaneRa.Executor.ListObjectModel.BISListModel _model;
		EltaNor.Common.IApplicationConnection _connection;

		ListModelColumnsWrapper _listModelColumns;
		ListModelParametersWrapper _listModelParameters;
		ListModelSortingWrapper _listModelSorting;

		#region shortcuts

		public EltaNor.Common.ApplicationType ApplicationType
		{
			get { return _connection.Parent.ApplicationInfo.Type; }
		}
		// Bis - списки могут быть только в stand-alone приложениях
		public bool AllowFormulas
		{
			get { return _connection.Parent.ApplicationInfo.Type == EltaNor.Common.ApplicationType.BIStankin; }
		}

		public IFormulaParser FormulaParser
		{
			get { return _connection.Parent.FormulaParser; }
		}

		public IContextObject ContextObject { get; set; }

		public IFormulaEvaluator FormulaEvaluator
		{
			get { return _connection.Parent.FormulaEvaluator; }
		}

		public BISListModel ListModel
		{
			get { return _model; }
			// Each assignment builds fresh wrappers over the new model, so any wrapper assigned
			// earlier through the ListModelColumns, ListModelParameters or ListModelSorting
			// setters is replaced.
			set
			{
				_listModelColumns = new ListModelColumnsWrapper(value);
				_listModelParameters = new ListModelParametersWrapper(value);
				_listModelSorting = new ListModelSortingWrapper(value);
				_model = value;
			}
		}

		public Bis.IExportService ExportService
		{
			get
			{
				// The model's export service text goes through GetTypedString, so a variable
				// caption becomes a formula that is evaluated before matching by unique name. The
				// result is null when no usable alias or no matching service exists.
				return GetExportService(ComparedObject.UniqueName, _model.ExportService);
			}
		}

		public Bis.IBISDatabaseAlias Alias
		{
			get
			{
				// The alias name may itself be a formula, evaluated against ContextObject. The
				// alias is returned only if it exists, is connected and is of BIS type; otherwise
				// the result is null.
				var alias = _connection.OlapSubSystem
									   .DatabaseAliases[GetTypedStringValue(_model.Alias)] as Bis.IBISDatabaseAlias;

				if (alias == null
					|| !alias.Connected
					|| alias.Type != Torvodex.Olap.ObjectModel.DatabaseAliasType.BIS)
				{
					return null;
				}
				return alias;
			}
		}

		public Bis.IExportServiceParameters ExportServiceParameters
		{
			get { return ExportService.Parameters; }
		}

		public EltaNor.Common.IApplicationConnection ApplicationConnection
		{
			get { return _connection; }
			set { _connection = value; }
		}
		#endregion

		#region helpful wrappers above source objects

		public ListModelColumnsWrapper ListModelColumns
		{
			get { return _listModelColumns; }
			set { _listModelColumns = value; }
		}

		public ListModelParametersWrapper ListModelParameters
		{
			get { return _listModelParameters; }
			set { _listModelParameters = value; }
		}

		public ListModelSortingWrapper ListModelSorting
		{
			get { return _listModelSorting; }
			set { _listModelSorting = value; }
		}

		public bool IsValidVariableUniqueName(string text)
		{
			// Converts the text to a caption and returns true only if formulas are allowed, the
			// parser produced a non-empty caption, and that caption differs from the text ignoring
			// case. If the text already equals its caption, it was not a unique name.
			string commonText = FormulaParser.ToCaption(text, ContextObject);
			if (AllowFormulas && !string.IsNullOrEmpty(commonText)	// allowFormulas: BISList не может сослаться на переменные
																	// commonText: if commonText == null -> это не формула -> текст форумулы не валиден
				&& string.Compare(text, commonText, true) != 0)
			{
				return true;										// if text differs from commonText -> все ок (text valid)
			}

			return false;											// if text equals commonText -> это не имя переменной
		}

		public bool IsValidVariableCaption(string text)
		{
			// Mirrors IsValidVariableUniqueName in the other direction: the text counts as a
			// caption only if converting it yields a non-empty unique name that differs from it
			// ignoring case.
			string commonText = FormulaParser.ToUniqueName(text, ContextObject);
			if (AllowFormulas && !string.IsNullOrEmpty(commonText)	// allowFormulas: BISList не может сослаться на переменные
																	// commonText: if commonText == null -> это не формула -> текст форумулы не валиден
				&& string.Compare(text, commonText, true) != 0)
			{
				return true;										// if text differs from commonText -> все ок (text valid)
			}

			return false;											// if text equals commonText -> это не имя переменной
		}

		public TypedString GetTypedString(string text)
		{
			// When the parser maps the text to a variable's unique name, Value holds that unique
			// name and Caption keeps the typed text. In any application type other than BIStankin,
			// the text always stays a plain value, whatever the parser returns.
			string commonText = FormulaParser.ToUniqueName(text, ContextObject);	
			var result = new TypedString();

			if (AllowFormulas && !string.IsNullOrEmpty(commonText))
			{
				result.Type = ValueType.Formula;
				result.Value = commonText;
				result.Caption = text;
			}
			else
			{
				result.Type = ValueType.Value;
				result.Value = text;
			}
			return result;
		}

		public string GetTypedStringValue(TypedString typedString)
		{
			// Formula values are recalculated against ContextObject on every call, so the result
			// follows the current context.
			if (typedString.Type == ValueType.Formula)
			{
				return FormulaEvaluator.Calculate(typedString.Value, ContextObject);
			}
			else
			{
				return typedString.Value;
			}
		}

		public Bis.IExportService GetExportService(ComparedObject comparedObject, string value)
		{
			return GetExportService(comparedObject, GetTypedString(value));
		}

		public Bis.IExportService GetExportService(ComparedObject comparedObject, TypedString value)
		{
			var alias = Alias;
			if (alias == null)
			{
				return null;
			}
			return FindService(alias.Groups, comparedObject, GetTypedStringValue(value));
		}

		/// <summary>
		/// Searches depth-first: a group's subgroups are searched before its own services, and the
		/// first match is returned. Matching is case-sensitive. An unsupported comparedObject
		/// throws only when a service is actually checked.
		/// </summary>
		static Bis.IExportService FindService(System.Collections.Generic.IEnumerable<Bis.IExportServiceGroup> groups, ComparedObject comparedObject, string value)
		{
			Bis.IExportService result = null;
			foreach (var group in groups)
			{
				if (group.Groups != null)
				{
					result = FindService(group.Groups, comparedObject, value);
				}
				if (result == null && group.Services != null)
				{
					foreach (var service in group.Services)
					{
						switch (comparedObject)
						{
							case ComparedObject.UniqueName:
								if (string.Compare(service.UniqueName, value, false) == 0)
								{
									return service;
								}
								break;
							case ComparedObject.DisplayName:
								if (string.Compare(service.DisplayName, value, false) == 0)
								{
									return service;
								}
								break;
							default: throw new System.ArgumentOutOfRangeException("comparedObject");
						}
					}
				}
				if (result != null)
				{
					return result;
				}
			}
			return null;
		}
		#endregion

		public bool GetCustomValue(string currentValue, out string result)
		{
			return GetCustomValue(currentValue, out result, false);
		}

		public bool GetCustomValue(string currentValue, out string result, bool resultMustBeFormula)
		{
			// The dialog shows variables, is seeded with the current value, and is disposed on
			// exit. Confirming returns true with the chosen value's caption, or an empty string
			// when nothing was chosen. Cancelling returns false with result left null.
			result = null;
			using (CustomDataDialogWrapper dialog = new CustomDataDialogWrapper(_connection))
			{
				dialog.DisplayEditor = true;
				dialog.DisplayedItems = QuaneRa.Designers.Helpers.DisplayedItems.Variables;
				dialog.AddInputValue(currentValue);
				dialog.ContextObject = ContextObject;
				dialog.ResultMustBeFormula = resultMustBeFormula;

				if (dialog.ShowDialog())
				{
					if (dialog.ResultValue != null)
					{
						result = dialog.ResultValue.Caption;
					}
					else 
					{
						result = string.Empty;
					}
					return true;
				}
			}
			return false;
		}
	}
}
