using System;
using System.Xml;
using System.Globalization;

namespace EvroLix.WebServices.Application.Classes.Document
{
    /// <summary>
    /// Holds one typed value read from an XML element; only the field matching _type carries data,
    /// and the getters enforce that.
    /// </summary>
    internal class ElementValue
    {
        private ElementValueType _type;
        private bool _boolVal;
        private int _intVal;
        private long _longVal;
        private double _doubleVal;
        private string _stringVal = String.Empty;
        /// <summary>
        /// True only for the shared _empty instance, because createFromXml builds every other
        /// instance with false.
        /// </summary>
        private bool _isEmpty;
        
        internal static ElementValue Empty { get { return _empty; } }
        internal bool IsEmpty { get { return _isEmpty; } }

        /// <summary>
        /// Shared sentinel that createFromXml returns on every failure, so callers test IsEmpty
        /// instead of null.
        /// </summary>
        static ElementValue _empty = new ElementValue(true);
        static string ATT_TYPE = "type";

        private ElementValue(bool isEmpty)
        {
            _isEmpty = isEmpty;
        }

        /// <summary>
        /// loadType must run before loadValue, since loadValue switches on the _type it sets. A
        /// null element, a bad type attribute or unparsable text all give Empty. Example: &lt;v
        /// type="2"&gt;42&lt;/v&gt; yields Int 42, while type="2" with text "4.2" yields Empty.
        /// </summary>
        internal static ElementValue createFromXml(XmlElement element)
        {
            if (element == null)
            {
                return _empty;
            }
            ElementValue res = new ElementValue(false);
            if (!res.loadType(element))
            {
                return _empty;
            }
            if (!res.loadValue(element))
            {
                return _empty;
            }
            return res;
        }

        /// <summary>
        /// Each getter throws unless the stored type is accepted, so a Null-typed value makes every
        /// getter throw.
        /// </summary>
        internal bool GetBoolean()
        {
            if (_type != ElementValueType.Boolean)
            {
                throw new Exception(String.Format("Type '{0}' isn't boolean type", _type));
            }
            return _boolVal;
        }

        internal int GetInt()
        {
            if (_type != ElementValueType.Int)
            {
                throw new Exception(String.Format("Type '{0}' isn't int type", _type));
            }
            return _intVal;
        }

        /// <summary>
        /// Widens an Int value to long; a Double value is refused rather than truncated.
        /// </summary>
        internal long GetLong()
        {
            switch (_type)
            {
                case ElementValueType.Int:
                    return _intVal;
                case ElementValueType.Long:
                    return _longVal;
                default:
                    throw new Exception(String.Format("Type '{0}' isn't long type", _type));
            }
        }

        /// <summary>
        /// Accepts the three numeric types, e.g. Int 7 returns 7.0; a Long above 2^53 can lose
        /// precision when converted to double.
        /// </summary>
        internal double GetDouble()
        {
            switch (_type)
            {
                case ElementValueType.Int:
                    return _intVal;
                case ElementValueType.Long:
                    return _longVal;
                case ElementValueType.Double:
                    return _doubleVal;
                default:
                    throw new Exception(String.Format("Type '{0}' isn't double type", _type));
            }
        }

        internal string GetString()
        {
            if (_type != ElementValueType.String)
            {
                throw new Exception(String.Format("Type '{0}' isn't string type", _type));
            }
            return _stringVal;
        }

        private bool loadType(XmlElement element)
        {
            // GetAttribute returns an empty string when the attribute is absent, so the missing
            // case is caught by the next check.
            string typeVal = element.GetAttribute(ATT_TYPE);
            if (String.IsNullOrEmpty(typeVal))
            {
                return false;
            }
            int type;
            if (!Int32.TryParse(typeVal, out type))
            {
                return false;
            }
            // Only codes 0 to 5 are recognised; "6" or "-1" parse as integers but still fail here.
            switch (type)
            {
                case 0:
                    _type = ElementValueType.Null;
                    break;
                case 1:
                    _type = ElementValueType.Boolean;
                    break;
                case 2:
                    _type = ElementValueType.Int;
                    break;
                case 3:
                    _type = ElementValueType.Long;
                    break;
                case 4:
                    _type = ElementValueType.Double;
                    break;
                case 5:
                    _type = ElementValueType.String;
                    break;
                default:
                    return false;
            }
            return true;
        }

        private bool loadValue(XmlElement element)
        {
            string value = element.InnerText;
            // The Parse calls throw on malformed or overflowing text, e.g. "3000000000" for Int;
            // the catch turns that into false so createFromXml returns Empty.
            try
            {
                switch (_type)
                {
                    // A Null type ignores the inner text and sets no value field.
                    case ElementValueType.Null:
                        break;
                    case ElementValueType.Boolean:
                        // Boolean.Parse accepts "true" or "False" in any case but rejects "1" or
                        // "yes".
                        _boolVal = Boolean.Parse(value);
                        break;
                    case ElementValueType.Int:
                        _intVal = Int32.Parse(value);
                        break;
                    case ElementValueType.Long:
                        _longVal = Int64.Parse(value);
                        break;
                    case ElementValueType.Double:
                        // Parsed with the invariant culture, so "1.5" reads the same under a
                        // culture whose decimal separator is a comma.
                        _doubleVal = Double.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case ElementValueType.String:
                        // InnerText is kept unchanged, so an element with no text gives an empty
                        // string.
                        _stringVal = value;
                        break;
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
