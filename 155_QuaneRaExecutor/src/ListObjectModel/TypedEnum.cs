using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// An enum value that holds either a literal or a formula string, chosen by Type, and
    /// serializes as XML text with a Type attribute. Derived classes set enumType after the base
    /// constructor, so text read in Value mode is parsed on first read of Value.
    /// </summary>
    public class TypedEnum : TypedBase
    {
        protected Type enumType;
        protected string stringVal;
        protected Enum enumVal;
        ValueType type;

        [XmlIgnore()]
        public Enum Value
        {
            get
            {
                if (enumVal == null && type == ValueType.Value && !String.IsNullOrEmpty(stringVal) && enumType != null)
                    enumVal = (Enum)Enum.Parse(enumType, stringVal, true);
                return enumVal;
            }
            set
            {
                enumVal = value;
                stringVal = null;
                type = ValueType.Value;
            }
        }

        [XmlIgnore()]
        public string StringValue
        {
            get
            {
                if (type == ValueType.Value)
                    return Value == null ? stringVal : Value.ToString();
                return stringVal;
            }
            set
            {
                stringVal = value;
                if (type == ValueType.Value)
                    type = ValueType.Formula;
            }
        }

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
            get { return StringValue; }
            set
            {
                // The Type attribute is read before the text, so Value mode keeps the text for
                // parsing against enumType.
                stringVal = value;
                enumVal = null;
            }
        }

        [XmlIgnore()]
        public override string Caption
        {
            get { return this.capt != null ? this.capt : StringValue; }
            set { this.capt = value; }
        }

        [XmlIgnore()]
        public override string FormulaUName
        {
            get { return type == ValueType.Formula ? stringVal : string.Empty; }
        }

        public TypedEnum() { }

        public TypedEnum(Enum value)
        {
            this.enumVal = value;
        }

        public TypedEnum(string value, ValueType type)
        {
            this.stringVal = value;
            this.type = type;
        }

        public static implicit operator TypedEnum(Enum value)
        {
            return new TypedEnum(value);
        }

        public static bool operator ==(TypedEnum e1, TypedEnum e2)
        {
            return Object.Equals(e1, e2);
        }

        public static bool operator !=(TypedEnum e1, TypedEnum e2)
        {
            return !Object.Equals(e1, e2);
        }

        /// <summary>
        /// Equality needs the same Type: formulas compare their strings and literals their enum
        /// values.
        /// </summary>
        public override bool Equals(object obj)
        {
            TypedEnum other = obj as TypedEnum;
            if (other == (object)null || this.Type != other.Type)
                return false;
            if (this.Type == ValueType.Value)
                return Object.Equals(this.Value, other.Value);
            return this.StringValue == other.StringValue;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
