using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;
using System.Collections.Generic;

namespace EvroLix.SpreadsheetDialogs
{
    /// <summary>
    /// Implementation of the IFormulaParser for SpreadsheetParser
    /// </summary>
    internal class SpreadsheetParser : IFormulaParser
    {
        /// <summary>
        /// The cell position is fixed at construction and passed to every formula check, so one
        /// parser instance validates formulas only as if they stood in that one cell.
        /// </summary>
        readonly int _row;
        readonly int _column;
        IEngineContext _engine;

        /// <summary>
        /// Initializes the parser with the engine context and the position of the cell.
        /// </summary>
        /// <param name="engine">The engine context.</param>
        /// <param name="cellRow">The row of the cell.</param>
        /// <param name="cellColumn">The column of the cell.</param>
        internal SpreadsheetParser(IEngineContext engine, int cellRow, int cellColumn)
        {
            _row = cellRow;
            _column = cellColumn;
            _engine = engine;
        }

        #region private functions

        /// <summary>
        /// Checks the validity of a single formula
        /// </summary>
        /// <param name="formula">Single formula</param>
        /// <returns>returns if the formula is valid or inavlid</returns>
        private bool IsFormulaValid(string formula)
        {
			// Check if name or string passed to the formula validator is a string or a formula
			if (string.IsNullOrEmpty(formula))
			{
 				// Null and empty input are rejected here before indexing the first character,
 				// which would otherwise throw.
 				return false;
			}
			// Only text starting with '=' is treated as a formula; plain names or literal strings
			// are reported as invalid rather than passed to the engine.
			if (formula[0] != '=')
			{
				return false;
			}
			// A lone "=" has no expression body, so it is rejected without asking the engine.
			if (formula.Length == 1)
			{
				return false;
			}
			// validate the string as a formula and return
			if (!_engine.Callback.CheckFormula(formula, _column, _row, false))
			{
				return false;
			}
			return true;
        }
        #endregion //private functions

        #region IFormulaParser methods

        #region ToUniqueName

        /// <summary>
        /// Returns the formula if it is valid, otherwise null.
        /// </summary>
        /// <param name="formula">Single formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public string ToUniqueName(string formula, IContextObject context)
        {
            // Validity is the only transformation here: a valid formula comes back unchanged, an
            // invalid one becomes null, so callers must treat null as a rejection.
            if (!IsFormulaValid(formula))
            {
                return null;
            }
            return formula;
        }

        /// <summary>
        /// Simply returns the formulas given instead of returning the unique names.
        /// </summary>
        /// <param name="formulas">List of formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public List<string> ToUniqueName(List<string> formulas, IContextObject context)
        {
            // simply return the formula itself
            return formulas;
        }

        /// <summary>
        /// Simply returns the formula as MDX.
        /// </summary>
        /// <param name="formula">Single formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public string ToUniqueNameMDX(string formula, IContextObject context)
        {
            // simply return the formula itself
            return formula;
        }

        #endregion //ToUniqueName

        #region ToCaption

        /// <summary>
        /// Returns the formula if it is valid, otherwise null.
        /// </summary>
        /// <param name="formula">Single formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public string ToCaption(string formula, IContextObject context)
        {
            // Same rule as ToUniqueName: spreadsheet formulas have no separate caption form, so
            // the text itself is returned when valid.
            if (!IsFormulaValid(formula))
            {
                return null;
            }
            return formula;
        }

        /// <summary>
        /// Simply returns the formulas given instead of returning the captions.
        /// </summary>
        /// <param name="formulas">List of formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public List<string> ToCaption(List<string> formulas, IContextObject context)
        {
            // simply return the formula itself
            return formulas;
        }

        /// <summary>
        /// Simply returns the formula as MDX.
        /// </summary>
        /// <param name="formula">Single formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public string ToCaptionMDX(string formula, IContextObject context)
        {
            // simply return the formula itself
            return formula;
        }

        #endregion //ToCaption

        /// <summary>
        /// Does nothing for spreadsheet formulas.
        /// </summary>
        /// <typeparam name="T">The generic type</typeparam>
        /// <param name="elements">The formula elements</param>
        /// <param name="context">The report definition context</param>
        /// <param name="getFormulaMethod">Callback for retrieving the formula.</param>
        /// <param name="setCaptionMethod">Callback for setting the caption.</param>
        public void ToCaption<T>(IEnumerable<T> elements, IContextObject context, GetFormula<T> getFormulaMethod, SetCaption<T> setCaptionMethod)
        {
			// do nothing here..
        }

        /// <summary>
        /// Call Parser to Parse a single string. using the CAPTIONS
        /// </summary>
        /// <param name="formula">Single formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public IFormula ParseCaption(string formula, IContextObject context)
        {
            //  not needed.. return null
            return null;
        }

        /// <summary>
        /// Call Parser to Parse a single string. using the UNIQUENAMES
        /// </summary>
        /// <param name="formula">Single formula</param>
        /// <param name="context">IContextObject</param>
        /// <returns></returns>
        public IFormula ParseUniqueName(string formula, IContextObject context)
        {
            // not needed return null
            return null;
        }

        #endregion //IFormulaParser methods
    }
}
