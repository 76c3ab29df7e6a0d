/*
 * A string that holds either literal text or formula text, depending on Type. Value and XmlValue
 * read and write the same field. The XML serializer uses XmlValue as the element text and Type as
 * an attribute. Caption falls back to the text, and FormulaUName gives the text only for formulas.
 * Implicit conversions let a TypedString be used like a plain string.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// A string that holds a literal or a formula, chosen by Type, and serializes as XML text with
    /// a Type attribute.
    /// </summary>
    public class TypedString : TypedBase, IDeepCopyObject<TypedString>
    {
        string stringVal;
        ValueType type;

        /// <summary>
        /// XmlIgnore here and XmlText on XmlValue keep the text from being written twice by the XML
        /// serializer.
        /// </summary>
        [XmlIgnore()]
        public string Value
        {
            get { return stringVal; }
            set { stringVal = value; }
        }

        /// <summary>
        /// The XML serializer leaves out the Type attribute when it equals the DefaultValue.
        /// </summary>
        [DefaultValue(ValueType.Value)]
        [XmlAttribute("Type")]
        public override ValueType Type
        {
            get { return type; }
            set { type = value; }
        }

        [XmlText()]
        public string XmlValue
        {
            get { return stringVal; }
            set { stringVal = value; }
        }

        [XmlIgnore()]
        public override string Caption
        {
            // Until a caption is set, the caption is the text itself.
            get { return this.capt != null ? this.capt : stringVal; }
            set { this.capt = value; }
        }

        [XmlIgnore()]
        public override string FormulaUName
        {
            // A literal gives an empty name. A formula gives its own text.
            get { return type == ValueType.Formula ? stringVal : string.Empty; }
        }

        public static TypedString Empty
        {
            // Each call returns a new instance, so a caller changing it cannot alter later
            // results. It is a Formula, not a literal.
            get { return new TypedString(String.Empty, ValueType.Formula); }
        }

        public bool IsEmpty
        {
            // True for both null and "".
            get { return String.IsNullOrEmpty(stringVal); }
        }

        public TypedString() { }

        public TypedString(string value)
        {
            this.stringVal = value;
        }

        public TypedString(string value, ValueType type)
        {
            this.stringVal = value;
            this.type = type;
        }

        public TypedString DeepCopy()
        {
            // The caption is copied too, so a copy keeps its own caption and does not fall back to
            // the text.
            return new TypedString(stringVal, type) { capt = this.capt };
        }

        public static implicit operator TypedString(string value)
        {
            // The type is not given here, so it stays at the default of the type field.
            return new TypedString(value);
        }

        public static implicit operator string(TypedString value)
        {
            // A null TypedString converts to a null string, not to an empty one.
            return value == null ? null : value.Value;
        }
    }
}
