/*
 * Implements an action parameter whose mode, set through OptInput, picks which of its state
 * counts. In Value mode a context object and a formula, each held in an inner parameter, supply
 * the name, value, errors, XML and equality. In Refresh mode only a RefreshType and an optional
 * range string are used. A new instance starts in None mode, which writes no XML, reads none and
 * reports no errors. ReadXml decides what to read from the current mode, so the mode must be set
 * before loading. Refresh ranges are written to XML in RC form and turned back on reading, and the
 * refresh types are also offered as a combo-box list that ComboSelection indexes into.
 */
using System.Collections.Generic;

using EltaNor.Common;
using EltaNor.Controls;
using EvroLix.SpreadsheetDialogs.Resources;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
	public class OptionalParameter : ActionParameter, 
		IContextObjectParameter, IFormulaParameter, IComboBoxParameter
	{
		/// <summary>
		/// Inner parameters that carry the Value-mode state; Init creates both for every
		/// constructor, bound to this parameter's Action.
		/// </summary>
		private ContextObjectParameter _contextObj;
		private FormulaParameter _formula;
		private ContextBrowserExternalDocument _browser;
		private OptionalInput _optInput;
		/// <summary>
		/// Used only in Refresh mode; Equals compares the range text only when the type is Range.
		/// </summary>
		private RefreshType _refreshType;
		private string _refreshRange;
		/// <summary>
		/// Static, so every instance shares it; ComboValues replaces it on each call, and it holds
		/// whichever list was built last.
		/// </summary>
		private static List<ComboBoxData> _comboExportTypes;

		#region .ctor

		public OptionalParameter(IAction action) : base(action)
		{
			Init();
		}

		public OptionalParameter(IAction action, string formula) : 
			base(action)
		{
			Init();
			_formula.Formula = formula;
		}

		public OptionalParameter(IAction action, IContextObject target) : 
			base(action)
		{
			Init();
			// Presets the formula from AlwaysFormulaCondition; the mode stays None, as Init left
			// it, until the caller sets OptInput.
			_formula.Formula = AlwaysFormulaCondition;
            _contextObj.ContextObj = target;
		}
		#endregion

		#region Name & Value

		/// <inheritdoc />
		public override string Name
		{
			get 
			{
				// Value and None modes both show the context object's value, and Refresh shows a
				// fixed localized label.
				if (_optInput == OptionalInput.Value)
					return _contextObj.Value;
				else if (_optInput == OptionalInput.Refresh)
					return Strings.ACTIONS_CONTEXTBROWSER_REFRESH;
				else
				{
					return _contextObj.Value;
				}
			}
		}

		/// <inheritdoc />
		public override string Value
		{
			get 
			{
				return _formula.Value;	  
			}
		}

		/// <inheritdoc />
		public override ParameterTypes Type
		{
			get { return ParameterTypes.Optional; }
		}
		#endregion

		#region Formula

		/// <inheritdoc />
		public string Formula
		{
			get 
			{ 
				// A refresh parameter exposes no formula, even though _formula still holds
				// whatever was set before.
				if (_optInput == OptionalInput.Refresh)
					return null;
				return _formula.Formula;
			}
			set
			{
				// Returns early on an unchanged value so that IsModified is raised only by a real
				// change.
				if (_formula.Formula == value)
					return;

				_formula.Formula = value;
				IsModified = true;					
			}
		}
		#endregion

		#region Interface

		public OptionalInput OptInput
		{
			get { return _optInput; }
			set
			{
				_optInput = value;
				// Switching to Refresh clears the context object, so going back to Value starts
				// without a target; the formula is kept.
				if (_optInput == OptionalInput.Refresh)
				{
					ContextObj = null;
				}
			}
		}

		public RefreshType RefreshType
		{
			get { return _refreshType; }
			set
			{
				_refreshType = value;
			}
		}

		public string RefreshRange
		{
			get { return _refreshRange; }
			set
			{
				_refreshRange = value;
			}
		}
		#endregion 

		#region public methods

		public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
		{
			// Callers may pass null and get a new list back through the ref parameter.
			if (errors == null)
				errors = new List<ErrorInfo>();

			if (_optInput == OptionalInput.Value)
			{
				// A browser with no local context and no structure mode yields one name error and
				// stops, skipping the inner parameters' own checks.
				if (Browser != null && Browser.LocalContext == null
					&& Browser.StructureMode == ContextStructureMode.None)
				{
					errors.Add(new ErrorInfo(
						ValueErrorFlags.Name,
						Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
					return;
				}

				_contextObj.GetErrorInfo(ref errors, fromInputs);
				_formula.GetErrorInfo(ref errors, fromInputs);
			}

			// In None mode neither branch runs, so no error is added.
			if (_optInput == OptionalInput.Refresh)
			{
				if (!CanContainsRefresh)
					errors.Add(new ErrorInfo(
						ValueErrorFlags.Name,
						Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
			}
		}

		
		/// <summary>
		/// checks if this optional parameter can contain refresh
		/// </summary>
		public bool CanContainsRefresh
		{
			get
			{
				// Refresh is allowed only for SetParameters, SelectMember and OpenDialog actions
				// that are neither in Drag nor Drop mode nor held by a list view; for example a
				// SelectMember action in Drop mode gives false.
				if (Action.Type == ActionTypes.SetParameters || 
					Action.Type == ActionTypes.SelectMember ||
					Action.Type == ActionTypes.OpenDialog)
				{
					if (Action.Mode != ActionModes.Drag &&
						Action.Mode != ActionModes.Drop &&
						Action.Holder != ActionHolders.Listview)
					{
						return true;
					}
				}
				return false;
			}
		}

		#endregion

		#region Xml

		/// <inheritdoc />
		public override void WriteXml(XmlBuilder builder, bool fromInputs)
		{ 
			// Value mode writes an element tagged Optional that holds both inner parameters; None
			// mode writes nothing at all.
			if (OptInput == OptionalInput.Value)
			{
				builder.BeginElement<ParameterTypes>(XmlText.This,
						XmlText.ParmType, Type);

				_contextObj.WriteXml(builder, fromInputs, true);
				_formula.WriteXml(builder, fromInputs, true);

				builder.EndElement();
			}
			else if (OptInput == OptionalInput.Refresh)
			{
				// The refresh element is tagged with RefreshType instead of Optional, and holds a
				// Value child and a Range child.
				builder.BeginElement<ParameterTypes>(XmlText.This,
				  XmlText.ParmType, ParameterTypes.RefreshType);

				builder.BeginElement<RefreshType>(XmlText.Value, _refreshType);
				builder.EndElement();

				string rangeRC = RangeToRC(_refreshRange);
				builder.BeginElement<string>(XmlText.Range, rangeRC);					
				builder.EndElement();

				builder.EndElement();
			}
		}
			
		/// <inheritdoc />
		public override void ReadXml(XmlLoader loader, bool fromInputs)
		{
			// Each child element is optional and is read only if it can be selected; the selection
			// is released after each so the next lookup starts from the parameter element.
			if (OptInput == OptionalInput.Value)
			{
				if (loader.SelectElement(XmlText.FormulaParameter))
				{
					_formula.ReadXml(loader, fromInputs);
					loader.UnselectElement();
				}
				if (loader.SelectElement(XmlText.ContextObjParameter))
				{
					_contextObj.ReadXml(loader, fromInputs);
					loader.UnselectElement();
				}
			}
			else if (OptInput == OptionalInput.Refresh)
			{
				loader.ReadElement<RefreshType>
					   (XmlText.Value, out _refreshType);
				string rangeRC;
				loader.ReadElement<string>(XmlText.Range, out rangeRC);
				// Turns the stored RC text back into the range form used at run time, the reverse
				// of RangeToRC.
				_refreshRange = RangeFromRC(rangeRC);				
			}
		}

		/// <summary>
		/// Wraps the range in a SUM formula so it can go through the formula converter, then strips
		/// the five characters of "=SUM(" and the closing parenthesis. If the converter returns
		/// "=SUM(X)", length 7, Substring(5, 1) gives "X"; a result of six characters or fewer,
		/// such as "=SUM()", gives an empty string. Null or empty input is returned unchanged.
		/// </summary>
		private string RangeToRC(string range)
		{
			if (string.IsNullOrEmpty(range))
				return range;

			string fm = FormulaParameterBase.FormulaToRC("=SUM(" + range + ")", 
				Action as Action);

			if (fm.Length > 6)
				fm = fm.Substring(5, fm.Length - 6);
			else
				return string.Empty;

			return fm;
		}

		/// <summary>
		/// Mirror of RangeToRC using FormulaFromRC, with the same wrapping, stripping and
		/// empty-input rules.
		/// </summary>
		private string RangeFromRC(string rangeRC)
		{
			if (string.IsNullOrEmpty(rangeRC))
				return rangeRC;

			string fm = FormulaParameterBase.FormulaFromRC("=SUM(" + rangeRC + ")",
								Action as Action);

			if (fm.Length > 6)
				fm = fm.Substring(5, fm.Length - 6);
			else
				return string.Empty;

			return fm;
		}
		#endregion

        #region Equality Operations

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes only the base state; the mode and refresh fields compared in Equals do not
            // affect it.
            return base.GetHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Equal only if the base state matches, the runtime types match and the modes match;
            // after that each mode compares only its own fields, so two None-mode parameters need
            // nothing further.
            if ((obj == null) || (!base.Equals(obj)))
            {
                return false;
            }

            if (GetType() != obj.GetType()) return false;

            OptionalParameter opt = (OptionalParameter)obj;

            if (!_optInput.Equals(opt._optInput))
            {
                return false;
            }
            else
            {
                if (_optInput == OptionalInput.Value)
                {
                    if (!_formula.Equals(opt._formula))
                    {
                        return false;
                    }

                    if (!_contextObj.Equals(opt._contextObj))
                    {
                        return false;
                    }
                }
                else if (_optInput == OptionalInput.Refresh)
                {
                    if (!_refreshType.Equals(opt._refreshType))
                    {
                        return false;
                    }
                    if (_refreshType == RefreshType.Range && 
						!string.Equals(_refreshRange, opt._refreshRange))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public static bool Equals(OptionalParameter left, OptionalParameter right)
        {
            // Two nulls count as equal, and a null left with a non-null right does not.
            if (left == null)
                return right == null;

            return left.Equals(right);
        }
        #endregion

        /// <summary>
		/// Initializes the locals
		/// </summary>
		private void Init()
		{
			// Fresh inner parameters, None mode and WholeReport refresh type; the context object
			// is limited to the seven report, page, group, repeater and section types listed
			// below.
			_contextObj = new ContextObjectParameter(Action);
			_formula = new FormulaParameter(Action);
			_optInput = OptionalInput.None;
			_refreshType = RefreshType.WholeReport;

			var listType = new List<ContextObjectType>(10);
			listType.Add(ContextObjectType.ReportHeader);
			listType.Add(ContextObjectType.ReportFooter);
			listType.Add(ContextObjectType.PageHeader);
			listType.Add(ContextObjectType.PageFooter);
			listType.Add(ContextObjectType.Group);
			listType.Add(ContextObjectType.Repeater);
			listType.Add(ContextObjectType.Section);

			_contextObj.SetAllowedTypes(listType);
		}

        #region IContextObjectParameter Members

        /// <inheritdoc />
        public IContextObject ContextObj
        {
            get { return _contextObj.ContextObj; }
            set { _contextObj.ContextObj = value; }
        }

        /// <inheritdoc />
        public ContextObjectType ContextObjType
        {
            get
            {
                // Gives None rather than throwing if the inner parameter is missing; the Backup
                // setters below return quietly in the same case.
                if (_contextObj == null)
                    return ContextObjectType.None;
                return _contextObj.ContextObjType;
            }
        }

        /// <inheritdoc />
        public void SetContextObjTypeBackup(ContextObjectType ctxObjtype)
        {
            if (_contextObj == null)
                return;

            // Writes straight to the inner parameter without touching IsModified.
            _contextObj.ContextObjType = ctxObjtype;
        }

        /// <inheritdoc />
        public string ContextObjGuid
        {
            get
            {
                if (_contextObj == null)
                    return string.Empty;
                return _contextObj.ContextObjGuid;
            }
        }

        /// <inheritdoc />
        public void SetContextObjGuidBackup(string ctxObjGuid)
        {
            if (_contextObj == null)
                return;

            _contextObj.ContextObjGuid = ctxObjGuid;
        }

        /// <inheritdoc />
        public List<ContextObjectType> AllowedTypes
        {
            get { return _contextObj.AllowedTypes; }
        }

        /// <inheritdoc />
        public ContextStructureMode StructureMode
        {
            // Fixed no matter the mode or the browser's state.
            get { return ContextStructureMode.DefaultSectionAndRoot; }
        }

        /// <inheritdoc />
        public LVColumns ContextObjColumn
        {
            get { return LVColumns.Name; }
        }

        /// <inheritdoc />
        public ContextBrowserExternalDocument Browser
        {
            get { return _browser; }
            set { _browser = value; }
        }
        #endregion

        #region IFormulaParameter Members

        string IFormulaParameter.Formula
        {
            get
            {
                // Same read rule as the public Formula, but the setter below has no equality check
                // and never sets IsModified.
                if (_optInput == OptionalInput.Refresh)
                    return null;
                return _formula.Formula;
            }
            set { _formula.Formula = value; }
        }
        #endregion

        #region IComboBoxParameter Members

        /// <inheritdoc />
        public List<ComboBoxData> ComboValues()
        {
            // Order is WholeReport, SingleCell only when the action is held by a cell, then Range
            // and None; so a non-cell holder gets three entries and a cell holder four.
            _comboExportTypes = new List<ComboBoxData>(4);
            _comboExportTypes.Add(new ComboBoxData(
                Strings.ACTIONS_REFRESHTYPE_WHOLEREPORT,
                        (int)RefreshType.WholeReport));
            if (Action.Holder == ActionHolders.Cell)
            {
                _comboExportTypes.Add(new ComboBoxData(
                    Strings.ACTIONS_REFRESHTYPE_SINGLECELL,
                            (int)RefreshType.SingleCell));
            }
            _comboExportTypes.Add(new ComboBoxData(
                Strings.ACTIONS_REFRESHTYPE_RANGE, 
                        (int)RefreshType.Range));
            _comboExportTypes.Add(new ComboBoxData(
                Strings.ACTIONS_REFRESHTYPE_NONE, 
                        (int)RefreshType.None));
            return _comboExportTypes;
        }

        /// <inheritdoc />
        public int ComboSelection
        {
            get
            {
                // Uses the RefreshType number as the list index, and outside cell holders shifts
                // every value above 0 down by one to make up for the missing SingleCell entry; for
                // example 2 becomes index 1.
                int currIndex = (int)RefreshType;
                if (Action.Holder != ActionHolders.Cell && currIndex > 0)
                    currIndex -= 1;
                return currIndex;
            }
            set { RefreshType = (RefreshType)value; }
        }
        #endregion
    }
}
