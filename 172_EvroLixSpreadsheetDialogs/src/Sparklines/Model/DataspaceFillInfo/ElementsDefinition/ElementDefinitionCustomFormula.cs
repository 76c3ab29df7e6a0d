/*
 * Holds a free-text formula as an element definition. The same string serves as Definition,
 * DisplayString and ToString, and TypedDefinition wraps it lazily as an Expression-typed value.
 * Changing the formula through the property drops the cached typed value so it is rebuilt on the
 * next read. Equality ignores letter case.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using QuaneRa.Executor.ListObjectModel;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition
{
	/// <summary>
	///  Represents a custom formula definition of an element
	/// </summary>
	public class ElementDefinitionCustomFormula : ElementDefinition
	{
		/// <summary>
		/// Seed mixed into GetHashCode by XOR with the formula's own string hash.
		/// </summary>
		static readonly int _initialHashCde = 1879048192;

		public ElementDefinitionCustomFormula() : this(string.Empty)
		{
		}

		string _customFormulaDefinition = string.Empty;

		public ElementDefinitionCustomFormula(string customFormulaDefinition)
		{
			_customFormulaDefinition = customFormulaDefinition;
		}

		[XmlAttribute("customFormulaDefinition")]
		public string CustomFormulaDefinition
		{
			get { return _customFormulaDefinition; }
			set 
			{
				_customFormulaDefinition = value;
				// Clearing the cache here forces TypedDefinition to rebuild from the new text;
				// without it the typed value would keep the old formula.
				typedString = null;
			}
		}

		[XmlIgnore]
		public override string Definition
		{
			get { return _customFormulaDefinition; }
		}

		[XmlIgnore]
		public override string DisplayString
		{
			get { return _customFormulaDefinition; }
		}

		[XmlIgnore]
		public override TypedString TypedDefinition
		{
			get
			{
				// Built only on the first read after construction or a formula change; a value
				// assigned through the setter is returned as is until the formula changes.
				if (typedString == null)
				{
					typedString = new TypedString();
					typedString.Value = _customFormulaDefinition;
					typedString.Caption = _customFormulaDefinition;
					typedString.Type = ValueType.Expression;
				}
				return typedString; ;
			}
			set
			{
				typedString = value;
			}
		}

		public override string ToString()
		{
			return _customFormulaDefinition;
		}

		internal override ElementDefinition Clone()
		{
				// Only the formula text is copied, so a typed value set through TypedDefinition is
				// not carried over and the clone builds its own.
				return new ElementDefinitionCustomFormula(_customFormulaDefinition);
		}

		public override bool Equals(object obj)
		{
			ElementDefinitionCustomFormula elemDefMember = obj as ElementDefinitionCustomFormula;
			// An object of any other type becomes null here and so compares unequal.
			return Equals(elemDefMember);
		}

		public bool Equals(ElementDefinitionCustomFormula customFormulaDefinition)
		{
			if (object.ReferenceEquals(this, customFormulaDefinition))
				return true;

			if (customFormulaDefinition == null)
				return false;

			// Case-insensitive compare, so "=sum(a)" equals "=SUM(A)".
			return string.Compare(_customFormulaDefinition, customFormulaDefinition._customFormulaDefinition, true) == 0;
		}

		public override int GetHashCode()
		{
			return _initialHashCde ^ _customFormulaDefinition.GetHashCode();
		}
	}
}
