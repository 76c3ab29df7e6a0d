/*
 * Holds a boolean that is either a literal or a formula string, with Type saying which. Setting
 * Value switches to Value mode. Setting StringValue moves Value mode to Formula. XmlValue is the
 * serialized text, "true"/"false" in Value mode and the formula string otherwise. Reading it back
 * parses according to the current Type, so Type must already be set when the text is assigned.
 * Equality compares the mode first, then the text for formulas or the boolean for literals.
 * Caption falls back to StringValue when none is set.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace QuaneRa.Executor.ListObjectModel
{
    [TypeConverter(typeof(TypedBoolConverter))]
    public class TypedBool : TypedBase
    {
        [XmlIgnore()]
        public bool Value
        {
            get
            {
                return boolVal;
            }
            set
            {
                boolVal = value;
                // Assigning a literal leaves any old formula text in stringVal, but it is no
                // longer reported.
                if (type != ValueType.Value)
                    type = ValueType.Value;
            }
        }
        [XmlIgnore()]
        public string StringValue
        {
            get
            {
                if (type == ValueType.Value)
                    return boolVal.ToString();
                else
                    return stringVal;
            }
            set
            {
                stringVal = value;
                // Only Value mode is moved to Formula. Any other mode is kept while the text is
                // replaced.
                if (type == ValueType.Value)
                    type = ValueType.Formula;
            }
        }

        bool boolVal;
        string stringVal;
        ValueType type;

        [DefaultValue(ValueType.Value)]
        [XmlAttribute("Type")]
        public override ValueType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        [XmlText()]
        public string XmlValue
        {
            get
            {
                if (type == ValueType.Value)
                {
                    if (boolVal == false)
                        return "false";
                    else
                        return "true";
                }
                else
                    return stringVal;
            }
            set 
            {
                if (type == ValueType.Value)
                {
                    // "0" and "1" are accepted as well as case-insensitive "true". Any other text,
                    // including null, gives false.
                    if (value == "0")
                        boolVal = false;
                    else if (value == "1")
                        boolVal = true;
                    else
                        boolVal = String.Compare(value, "true", true) == 0;
                }
                else
                {
                    // Text not starting with '=' also sets the boolean, so "True" in Formula mode
                    // stores the text and sets boolVal to true. Text like "=x" leaves boolVal
                    // unchanged.
                    if (value != null && value.Length > 0 && value[0] != '=')
                        boolVal = String.Compare(value, "true", true) == 0;
                    stringVal = value;
                }
            }
        }

        [XmlIgnore()]
        public override string Caption
        {
            get
            {
                // An explicit caption wins, otherwise the current string form is shown.
                if (this.capt != null)
                    return this.capt;
                else
                    return StringValue;
            }
            set
            {
                this.capt = value;
            }
        }

        [XmlIgnore()]
        public override string FormulaUName
        {
            get
            {
                if (type != ValueType.Formula)
                    return string.Empty;
                else
                    return this.stringVal;
            }
        }

       

        public static TypedBool Empty
        {
            get
            {
                // Empty means Formula mode with empty text. IsEmpty tests exactly this, so a null
                // formula string does not count as empty.
                return new TypedBool() { type = ValueType.Formula, stringVal = String.Empty};
            }
        }

        public bool IsEmpty
        {
            get
            {
                return type == ValueType.Formula && stringVal != null && stringVal.Length == 0;
            }
        }

        public TypedBool() { }

        public TypedBool(bool value)
        {
            this.boolVal = value;
            this.type = ValueType.Value;
        }

        public TypedBool(string value, ValueType type)
        {
            this.stringVal = value;
            // Set through the Type property, so any override of Type applies.
            this.Type = type;
        }

        public static implicit operator TypedBool(bool value)
        {
            return new TypedBool(value);
        }

        public static implicit operator TypedBool(string value)
        {
            // Every string converts to Formula mode, even "true".
            return new TypedBool(value, ValueType.Formula);
        }

        public static implicit operator bool(TypedBool value)
        {
            // Returns boolVal even in Formula mode. A null TypedBool throws NullReferenceException
            // here.
            return value.Value;
        }

        public static bool operator ==(TypedBool b1, object b2)
        {
            // Object.Equals gives true for two nulls and false if only b1 is null. Otherwise it
            // calls b1.Equals(b2), so comparing with a bool boxes it and Equals wraps it.
            return Object.Equals(b1, b2);
        }

        public static bool operator !=(TypedBool b1, object b2)
        {
            return !Object.Equals(b1, b2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            TypedBool typedBool;
            if (this.GetType() == obj.GetType())
                typedBool = (TypedBool)obj;
            else if (obj.GetType() == typeof(bool))
                typedBool = new TypedBool((bool)obj);
            else
                return false;

            // Differing modes never compare equal. For example, literal true and formula "True"
            // are unequal.
            if (this.Type == typedBool.Type)
            {
                if (this.Type == ValueType.Formula)
                    return this.StringValue == typedBool.StringValue;
                else
                    return this.Value == typedBool.Value;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
