/*
 * Represents an element definition given as formula text, serialized as the formulaDefinition XML
 * attribute; Definition, DisplayString and ToString all return that same string. TypedDefinition
 * builds a TypedString of type Formula on first request and caches it in the inherited typedString
 * field. Setting FormulaDefinition clears that cache, so the next read rebuilds it from the new
 * text. Two instances are equal when their formula text matches ignoring case.
 */
using System.Xml.Serialization;
using QuaneRa.Executor.ListObjectModel;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition
{
    public class ElementDefinitionFormula : ElementDefinition
    {
        #region fields
        private string _formulaDefinition;
        #endregion
        
        #region constructors
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; the object starts with an empty
        /// formula, and deserialization then assigns FormulaDefinition from the attribute.
        /// </summary>
        public ElementDefinitionFormula()
            : this(string.Empty)
        {
        }
        public ElementDefinitionFormula(string formulaDefinition)
        {
            _formulaDefinition = formulaDefinition;
        }

        #endregion

        #region properties
        [XmlAttributeAttribute("formulaDefinition")]
        public string FormulaDefinition
        {
            get { return _formulaDefinition; }
            set
            {
                _formulaDefinition = value;
                // Drops the cached TypedString so TypedDefinition stops returning a value built
                // from the old formula.
                typedString = null;
            }
        }

        [XmlIgnore]
        public override string Definition
        {
            get { return _formulaDefinition; }
        }

        [XmlIgnore]
        public override string DisplayString
        {
            get { return _formulaDefinition; }
        }

        [XmlIgnore]
        public override TypedString TypedDefinition
        {
            get
            {
                // Built lazily, with Value and Caption both set to the raw formula text.
                if (typedString == null)
                {
                    typedString = new TypedString();
                    typedString.Value = _formulaDefinition;
                    typedString.Caption = _formulaDefinition;
                    typedString.Type = ValueType.Formula;
                }
                return typedString;
            }
            // An assigned value is returned as it is until FormulaDefinition changes; assigning
            // null makes the next get build the default again.
            set { typedString =  value; }
        }
        
        #endregion

        #region overrides
        public override string ToString()
        {
            return _formulaDefinition;
        }
        /// <summary>
        /// The copy gets the same formula text but not the cached or assigned TypedString; it
        /// builds its own when first asked.
        /// </summary>
        internal override ElementDefinition Clone()
        {
            return new ElementDefinitionFormula(_formulaDefinition);
        }
        #region IEquatable

        /// <summary>
        /// A null or non-formula argument becomes null through as, and the typed overload then
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ElementDefinitionFormula formulaDefinition = obj as ElementDefinitionFormula;
            return Equals(formulaDefinition);
        }

        public bool Equals(ElementDefinitionFormula formulaDefinition)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(this, formulaDefinition))
            {
                return true;
            }

            // If formulaDefinition is null, return false since this is not null.
            if (formulaDefinition == null)
            {
                return false;
            }

            // Case-insensitive comparison, so SUM(A1) equals sum(a1).
            return string.Compare(_formulaDefinition, formulaDefinition._formulaDefinition, true) == 0;
        }

        private static readonly int _initialHashCde = 0x7000000;
        public override int GetHashCode()
        {
            return _initialHashCde ^ _formulaDefinition.GetHashCode();
        }
        #endregion
        #endregion
    }
}
