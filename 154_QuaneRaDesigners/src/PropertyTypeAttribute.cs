using System;

namespace QuaneRa.Designers
{
    /// <summary>
    /// A custom attribute that distinguishes our on GUI properties (part of SelectionParameter) 
    /// from not acctual GUI properties (SelectionFormula, SelectionFormulaCaption).
    /// </summary>
    /// <remarks>
    /// All on GUI property names have a type name Formula/Member.. in the ended, for example: MemberUNIQUE_NAME, MemberCAPTION, FormulaUNIQUE_NAME, FormulaCAPTION and so on
    /// </remarks>
    internal class PropertyTypeAttribute : Attribute
    {
        /// <summary>
        /// Set only through the public constructor; the private one keeps the attribute from being
        /// applied without a property type.
        /// </summary>
        private PropertyTypes _propertyType;

        private PropertyTypeAttribute() { }

        /// <summary>
        /// Marks a designer property as Formula or Member so on GUI properties can be told apart
        /// from the rest.
        /// </summary>
        public PropertyTypeAttribute(PropertyTypes somePropertyType)
        {
            _propertyType = somePropertyType;
        }

        /// <summary>
        /// A type of the proiperty: Formula or Member
        /// </summary>
        /// <value>Formula or Member</value>
        public PropertyTypes PropertyType
        {
            get { return _propertyType; }
        }
    }
}
