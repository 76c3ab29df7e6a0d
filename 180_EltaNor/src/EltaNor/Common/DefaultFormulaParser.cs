/*
 * A pass-through IFormulaParser: formulas come back unchanged as both unique names and captions,
 * the context is ignored, and parsing yields no formula.
 */
using System.Collections.Generic;


namespace EltaNor.Common
{
	internal class DefaultFormulaParser : IFormulaParser
	{
		#region " Construction and Destruction "

		public DefaultFormulaParser()
		{
		}

		#endregion

		#region " IFormulaParser Implementation Members "

		public string ToUniqueName(string formula, IContextObject context)
		{
			return formula;
		} // ToUniqueName

		public string ToCaption(string formula, IContextObject context)
		{
			return formula;
		} // ToCaption

		public List<string> ToUniqueName(List<string> formulas, IContextObject context)
		{
			// Returns the same list instance, so changes to the result also change the caller's
			// list.
			return formulas;
		} // ToUniqueName

		public List<string> ToCaption(List<string> formulas, IContextObject context)
		{
			return formulas;
		} // ToCaption

		/// <summary>
		/// Does nothing: neither delegate is called, so existing captions stay as they are.
		/// </summary>
		public void ToCaption<T>(IEnumerable<T> elements, IContextObject context, GetFormula<T> getFormulaMethod, SetCaption<T> setCaptionMethod)
		{
		}

		public IFormula ParseCaption(string formula, IContextObject context)
		{
			// Callers must handle null, since no formula object is ever produced.
			return null;
		} // ParseCaption

		public IFormula ParseUniqueName(string formula, IContextObject context)
		{
			return null;
		} // ParseUniqueName

		#endregion

	} // DefaultFormulaParser
} // EltaNor.Common
