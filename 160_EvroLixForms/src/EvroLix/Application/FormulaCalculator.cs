/*
 * Converts formulas between their persistent (unique-name) text and their localized caption text
 * through a Parser built on the current connection, and hands calculation, selection preparation
 * and list-variable fixing to the application's calculation callbacks. SetConnection must run with
 * a non-null connection before any ToCaption, ToUniqueName or Parse call, because those all use
 * the parser field. The batch methods reuse one Formula per call and give null for each entry that
 * fails to parse.
 */
using System.Collections.Generic;
using EltaNor.Common;

namespace EvroLix.Application
{
	internal class FormulaCalculator: IFormulaParser, IFormulaEvaluator
	{
		private OVApplication application;
		private IApplicationConnection connection;
		private Parser parser;
		public FormulaCalculator(OVApplication _application)
		{
			this.application = _application;
		}
		/// <summary>
		/// Builds a new parser for each connection; a null connection clears the parser, so
		/// conversion calls fail until a connection is set again.
		/// </summary>
		public void SetConnection(IApplicationConnection _connection)
		{
			this.connection = _connection;
			if (this.connection == null)
			{
				this.parser = null;
				return;
			}
			this.parser = new Parser(this.connection);
		}
		public List<string> ToCaption(List<string> formulas, IContextObject context)
		{
			List<string> list = new List<string>();
			Formula formula = new Formula(context);
			foreach (string current in formulas)
			{
				// The same Formula is reused across the loop, so its records are cleared first to
				// keep the previous formula's records out of this result.
				formula.Records.Clear();
				bool value = this.parser.ParsePersistentFormula(current, formula);
				// A failed parse adds null, so the output keeps the input's length and order.
				list.Add(value ? formula.LocalizedDefinition : null);
			}
			return list;
		}
		public void ToCaption<T>(IEnumerable<T> elements, IContextObject context, GetFormula<T> getFormulaMethod, SetCaption<T> setCaptionMethod)
		{
			Formula formula = new Formula(context);
			foreach (T current in elements)
			{
				string persistentFormula = getFormulaMethod(current);
				formula.Records.Clear();
				bool value = this.parser.ParsePersistentFormula(persistentFormula, formula);
				// As with the list overload, a failed parse hands null to the caption setter.
				setCaptionMethod(current, value ? formula.LocalizedDefinition : null);
			}
		}
		public string ToCaption(string formula, IContextObject context)
		{
			Formula formula2 = new Formula(context);
			bool flag = this.parser.ParsePersistentFormula(formula, formula2);
			if (!flag)
			{
				return null;
			}
			return formula2.LocalizedDefinition;
		}
		public List<string> ToUniqueName(List<string> formulas, IContextObject context)
		{
			List<string> list = new List<string>();
			Formula formula = new Formula(context);
			foreach (string current in formulas)
			{
				formula.Records.Clear();
				bool value = this.parser.ParseLocalizedFormula(current, formula);
				list.Add(value ? formula.PersistentDefinition : null);
			}
			return list;
		}
		public string ToUniqueName(string formula, IContextObject context)
		{
			Formula formula2 = new Formula(context);
			bool flag = this.parser.ParseLocalizedFormula(formula, formula2);
			if (!flag)
			{
				return null;
			}
			return formula2.PersistentDefinition;
		}
		public IFormula ParseCaption(string formula, IContextObject context)
		{
			Formula formula2 = new Formula(context);
			// The parse result is ignored, so the Formula is returned whether or not parsing
			// succeeded, unlike ToUniqueName, which returns null on failure.
			this.parser.ParseLocalizedFormula(formula, formula2);
			return formula2;
		}
		public IFormula ParseUniqueName(string formula, IContextObject context)
		{
			Formula formula2 = new Formula(context);
			this.parser.ParsePersistentFormula(formula, formula2);
			return formula2;
		}
		public List<string> Calculate(List<string> formulas, IContextObject context)
		{
			List<string> list = new List<string>();
			foreach (string current in formulas)
			{
				list.Add(this.application.Callbacks.Calculations.CalculateFormula(current, context));
			}
			return list;
		}
		public string Calculate(string formula, IContextObject context)
		{
			return this.application.Callbacks.Calculations.CalculateFormula(formula, context);
		}
		public void PrepareSelections(IContextObject context, Dictionary<string, string> objectSelections)
		{
			this.application.Callbacks.Calculations.PrepareSelections(context, objectSelections);
		}
		public object FixVariablesInList(object list, IContextObject context)
		{
			// An argument that is not a ListModel reaches the callback as null through the as
			// cast.
			return this.application.Callbacks.Calculations.FixVariablesInList(list as QuaneRa.Executor.ListObjectModel.ListModel, context);
		}
	}
}
