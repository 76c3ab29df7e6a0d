/*
 * Assembles spreadsheet formula text from a dataspace description. The outer CellPropertyGetMulti
 * call asks for "Value", passes alias and cube, nests a MemberGetMulti call for the current
 * hierarchy and member, and ends with one argument per slicer. Subclasses supply only the property
 * arguments of the inner call. Names and members are quoted, while other definitions go in as raw
 * expressions without a leading "=".
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages.FormlaGenerators
{
	internal abstract class FormulaGeneratorBase
	{
		protected static readonly string fsCellPropertyGetMulti = "CellPropertyGetMulti";
		protected static readonly string fsMemberGetMulti = "MemberGetMulti";
		protected static readonly string fsValue = "Value";
		protected static readonly string fsStringElementQuote = "\"";

		/// <summary>
		/// Culture list separator, or ";" when the culture gives none.
		/// </summary>
		protected string _listSeparator;
		protected IElementDefinitionEvaluator evaluator;
		protected abstract void AppendMemberGetMultiProperties(Hierarchy hierrarchy, PropertyInfo property);

		/// <summary>
		/// Reused buffer; GenerateFormula empties it first, so each call returns only its own
		/// formula.
		/// </summary>
		protected StringBuilder _formula = new StringBuilder(256);

		public FormulaGeneratorBase()
		{
			_listSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			if (string.IsNullOrEmpty(_listSeparator))
				_listSeparator = ";";
		}

		public string GenerateFormula(DataspaceFillInfo dataspaceFillInfo, IElementDefinitionEvaluator evaluator)
		{
			// Kept in a field so GenerateCellPropertyGetMulti can pass it to GetAllSlicers.
			this.evaluator = evaluator;
			_formula.Length = 0;
			GenerateCellPropertyGetMulti(dataspaceFillInfo);
			return _formula.ToString();
		}

		void GenerateCellPropertyGetMulti(DataspaceFillInfo dataspaceFillInfo)
		{
			// Example with ";" as separator, name-type alias "A", cube "C", hierarchy "H", member
			// "M", no slicers and the Children generator:
			// =CellPropertyGetMulti("Value";"A";"C";MemberGetMulti("A";"C";"H";"M";"Children")).
			_formula.Append("=");
			_formula.Append(fsCellPropertyGetMulti);
			_formula.Append("(");
			AppendStringElement(fsValue);
			_formula.Append(_listSeparator);

			// AppendAliasAndCube ends with a separator, so MemberGetMulti follows directly.
			AppendAliasAndCube(dataspaceFillInfo.Alias, dataspaceFillInfo.Cube);

			GenerateMemberGetMultiPart(dataspaceFillInfo);
			GenerateSlicers(dataspaceFillInfo.GetAllSlicers(evaluator));

			_formula.Append(")");
		}

		void GenerateSlicers(IList<Hierarchy> slisers)
		{
			// Each slicer is prefixed by a separator, so an empty slicer list adds nothing after
			// the MemberGetMulti call.
			IEnumerator<Hierarchy> e = slisers.GetEnumerator();
			if (e.MoveNext())
			{
				_formula.Append(_listSeparator);
				AppendElementDefinition(e.Current.CurrentElement);
				while (e.MoveNext())
				{
					_formula.Append(_listSeparator);
					AppendElementDefinition(e.Current.CurrentElement);
				}
			}
		}

		void AppendElementDefinition(ElementDefinition element)
		{
			// Names and members become quoted strings; anything else, such as a custom formula
			// "=A1", is inserted as A1 so it evaluates inside the outer formula.
			if (element is ElementDefinitionMember || element is ElementDefinitionName)
				AppendStringElement(element.Definition);
			else
				_formula.Append(RemoveFormulaSign(element.Definition));
		}

		/// <summary>
		/// MemberGetMulti(aliasName; cubeName; hierarchyName; memberName; property; property; property)
		/// </summary>
		void GenerateMemberGetMultiPart(DataspaceFillInfo dataspaceFillInfo)
		{
			_formula.Append(fsMemberGetMulti);
			_formula.Append("(");
			AppendAliasAndCube(dataspaceFillInfo.Alias, dataspaceFillInfo.Cube);
			Hierarchy hierarchy = dataspaceFillInfo.CurrentHierarchy;
			// Without a current hierarchy the inner call holds only alias and cube, ending as
			// MemberGetMulti("A";"C";).
			if (hierarchy != null)
			{
				//Hierarchy Name
				AppendElementDefinition(hierarchy.UniqueName);
				_formula.Append(_listSeparator);
				//Member name
				AppendElementDefinition(hierarchy.CurrentElement);
				_formula.Append(_listSeparator);
				//Properties
				AppendMemberGetMultiProperties(hierarchy, dataspaceFillInfo.Property);
			}
			_formula.Append(")");
		}

		protected void AppendAliasAndCube(ElementDefinition aliasName, ElementDefinition cubeName)
		{
			AppendElementDefinition(aliasName);
			_formula.Append(_listSeparator);
			AppendElementDefinition(cubeName);
			_formula.Append(_listSeparator);
		}

		protected void AppendStringElement(string element)
		{
			// The text is wrapped in double quotes as it stands.
			_formula.Append(fsStringElementQuote);
			_formula.Append(element);
			_formula.Append(fsStringElementQuote);
		}

		protected string RemoveFormulaSign(string formula)
		{
			// Text without a leading "=" is returned as is; only one "=" is ever removed.
			if (!formula.StartsWith("="))
				return formula;

			return formula.Substring(1);
		}

	}
}
