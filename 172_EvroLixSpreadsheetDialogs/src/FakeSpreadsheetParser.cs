/*
 * An IFormulaParser that does no conversion: the ToUniqueName and ToCaption overloads return their
 * input unchanged, the generic ToCaption does nothing, and both parse methods return null.
 */
using System.Collections.Generic;
using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs
{
    class FakeSpreadsheetParser : IFormulaParser
    {
        public string ToUniqueName(string formula, IContextObject context)
        {
            return formula;
        }

        public List<string> ToUniqueName(List<string> formulas, IContextObject context)
        {
            return formulas;
        }

        public string ToCaption(string formula, IContextObject context)
        {
            return formula;
        }

        public List<string> ToCaption(List<string> formulas, IContextObject context)
        {
            return formulas;
        }

        /// <summary>
        /// Neither delegate is invoked, so the elements keep whatever captions they already have.
        /// </summary>
        public void ToCaption<T>(IEnumerable<T> elements, IContextObject context, GetFormula<T> getFormulaMethod, SetCaption<T> setCaptionMethod)
        {
        }

        /// <summary>
        /// Every input gives null here, so callers must cope with having no IFormula.
        /// </summary>
        public IFormula ParseCaption(string formula, IContextObject context)
        {
            return null;
        }

        public IFormula ParseUniqueName(string formula, IContextObject context)
        {
            return null;
        }
    }

}
