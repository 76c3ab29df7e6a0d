/*
 * Holds a formula for an action parameter, kept in the spreadsheet's current notation. It is
 * converted to R1C1 form relative to the actions list's cell when written to XML, and converted
 * back when read. Validation, error reporting and equality all go through the owning action's
 * IsFormulaValid, so each of them needs the owning action.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using EltaNor.ObjectModel.bridaLor;

using QuateTo.Tools.Xml;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor.Engine;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Base class for parameters holding a formula.
    /// The formula is validated by the owning action.
    /// </summary>
    public abstract class FormulaParameterBase : ActionParameter, IFormulaParameter
    {
        #region Private fields
        /// <summary>
        /// Formula text in current notation; starts as the always-true formula.
        /// </summary>
        private string _formula;
        #endregion

        #region Constructor
        public FormulaParameterBase(IAction action)
            : base(action)
        {
            _formula = AlwaysFormulaCondition;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the value of the parameter
        /// </summary>
        public override string Value
        {
            get
            {
                return _formula;
            }
        }
        /// <summary>
        /// Reads/writes the formula of the parameter.
        /// </summary>
        public string Formula
        {
            get
            {
                return _formula;
            }
            set
            {
                // Only a real change marks the parameter modified; assigning the same text leaves
                // IsModified as it is.
                if (_formula != value)
                {
                    _formula = value;
                    IsModified = true;
                }
            }
        }
        /// <summary>
        /// Reads/writes the formula of the parameter in R1C1 notation,
        /// relative to the cell of the owning actions list.
        /// </summary>

        public string FormulaRC
        {
            get
            {
                // Null or empty formulas are returned unconverted; others go through the action's
                // conversion callback, with the actions list's column and row as the base cell.
                if  (string.IsNullOrEmpty(_formula))
                {
                    return _formula;
                }

                return FormulaToRC(_formula, this.Action as Action);
            }
            set
            {
                // The incoming R1C1 text is converted first and then compared with the stored
                // current-notation formula, so only a change of the converted text marks the
                // parameter modified.
                string formula = FormulaFromRC(value, this.Action as Action);
                if (!_formula.Equals(formula))
                {
                    _formula = formula;
                    IsModified = true;
                }
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Converts through the engine callback from current notation to R1C1, relative to the
        /// actions list's cell. When the callback reports failure, the input is returned unchanged,
        /// so the result may still be in current notation.
        /// </summary>
        public static string FormulaToRC(string formula, Action action)
        {
            IEngineContext context = action.EngineContext;
            string convertedFormula;
            if (context.Callback.ConvertFormula(formula, action.ActionsList.CellColumn, action.ActionsList.CellRow, SpreadsheetFormulaConversion.CurrentToRc, out convertedFormula))
            {
                return convertedFormula;
            }
            return formula;
        }

        /// <summary>
        /// Inverse of FormulaToRC, with the same base cell and the same fallback of returning the
        /// input when conversion fails.
        /// </summary>
        public static string FormulaFromRC(string formulaRC, Action action)
        {                       
            IEngineContext context = action.EngineContext;

            string convertedFormula;
            if (context.Callback.ConvertFormula(formulaRC, action.ActionsList.CellColumn, action.ActionsList.CellRow, SpreadsheetFormulaConversion.RcToCurrent, out convertedFormula))
            {
                return convertedFormula;
            }

            return formulaRC;
        }
        /// <summary>
        /// Creates the list when it is null, then adds a single Value error carrying the action's
        /// message for the returned error code; a valid formula adds nothing.
        /// </summary>
        public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
        {
            if (errors == null)
            {
                errors = new List<ErrorInfo>();
            }
            FormulaValidErrors error = this.Action.IsFormulaValid(_formula, false);
            if (error != FormulaValidErrors.NoError)
            {
                string errorMessage = EvroLix.SpreadsheetDialogs.Actions.Action.GetFormulaErrorString(error);
                errors.Add(new ErrorInfo(ValueErrorFlags.Value, errorMessage));
            }
        }
        public override void WriteXml(XmlBuilder builder, bool fromInputs)
        {
            WriteXml(builder, fromInputs, false);
        }

        /// <summary>
        /// Writes a FormulaParameter element when uniqueElement is set and a Parameter element
        /// otherwise, with the type as an attribute and the R1C1 formula as the Value child. A
        /// formula that is not valid is still written, and the problem goes onto the action's error
        /// stack.
        /// </summary>
        public void WriteXml(XmlBuilder builder, bool fromInputs, bool uniqueElement)
        {
            builder.BeginElement<ParameterTypes>(uniqueElement ? ActionParameter.XmlText.FormulaParameter : ActionParameter.XmlText.This, ActionParameter.XmlText.ParmType, this.Type);
            builder.AddElement<string>(ActionParameter.XmlText.Value, this.FormulaRC);
            if (FormulaValidErrors.NoError != this.Action.IsFormulaValid(_formula, true))
            {
                this.Action.AddStackError(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_PARAMETER_FORMULA_NOTVALID);
            }
            builder.EndElement();
        }

        /// <summary>
        /// Assigning through FormulaRC converts the text back to current notation and marks the
        /// parameter modified if it differs from the current formula. Validation failures go onto
        /// the action's error stack rather than being thrown.
        /// </summary>
        public override void ReadXml(XmlLoader loader, bool fromInputs)
        {
            string buffer;            
            loader.ReadElement<string>(ActionParameter.XmlText.Value, out buffer);
            this.FormulaRC = buffer;
            if (FormulaValidErrors.NoError != this.Action.IsFormulaValid(_formula, true))
            {
                this.Action.AddStackError(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_PARAMETER_FORMULA_NOTVALID);
            }
        }

        #endregion

        #region Object members

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {

            // base.Equals already rejects null and other runtime types.
            if (!base.Equals(obj))
            {
                return false;
            }
            if (obj == null)
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            FormulaParameterBase other = (FormulaParameterBase)obj;

            // Same-type parameters differ only when their R1C1 texts differ case-sensitively and
            // this formula is valid; while this formula is not valid, any same-type parameter
            // compares equal.
            if (string.Compare(this.FormulaRC, other.FormulaRC, false) != 0
                && FormulaValidErrors.NoError == this.Action.IsFormulaValid(_formula, false))
            {
                return false;
            }

            return true;
        }

        public static bool Equals(FormulaParameterBase left, FormulaParameterBase right)
        {
            if (left == null)
            {
                return right == null;
            }
            return left.Equals(right);
        }
        #endregion

    }
}
