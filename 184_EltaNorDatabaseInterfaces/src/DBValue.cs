using System;
using System.Globalization;

namespace EltaNor.DatabaseInterfaces
{
    /// <summary>
    /// This class represents the basic DB types. This class is used on interface methods of the
    /// <see cref="IInterfaceType"/>s and <see cref="IInterfaceProvider"/>s to keep them independent
    /// of the actual DB implementation.
    /// </summary>
    public class DBValue
    {
        /// <summary>
        /// Empty and Null are shared single instances. All values are immutable, so sharing them is
        /// harmless.
        /// </summary>
        private static readonly DBValue _empty = new DBValue(null, DBValueType.Empty);
        private static readonly DBValue _null = new DBValue(null, DBValueType.Null);
        private readonly object _value;
        private readonly DBValueType _type;
        private static readonly NumberFormatInfo _invariantNumberFormat
            = CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// All instances come from the factory methods. This keeps the stored object's runtime type
        /// matching _type, which the casts in the Get methods and Equals rely on.
        /// </summary>
        private DBValue(object value, DBValueType type)
        {
            _value = value;
            _type = type;
        }

        /// <summary>
        /// Represents an empty <see cref="DBValue"/>.
        /// </summary>
        public static DBValue Empty { get { return _empty; } }

        /// <summary>
        /// Represents a null <see cref="DBValue"/>.
        /// </summary>
        public static DBValue Null { get { return _null; } }

        /// <summary>
        ///  Create a <see cref="DBValue"/> from a string.
        /// </summary>
        /// <param name="text">The string.</param>
        /// <returns>The <see cref="DBValue"/> created.</returns>
        public static DBValue FromString(string text)
        {
            return new DBValue(text, DBValueType.String);
        }

        /// <summary>
        ///  Create a <see cref="DBValue"/> from a number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>The <see cref="DBValue"/> created.</returns>
        public static DBValue FromNumber(double number)
        {
            return new DBValue(number, DBValueType.Number);
        }

        /// <summary>
        ///  Create a <see cref="DBValue"/> from a currency quantity.
        /// </summary>
        /// <param name="currency">The quantity.</param>
        /// <returns>The <see cref="DBValue"/> created.</returns>
        public static DBValue FromCurrency(double currency)
        {
            return new DBValue(currency, DBValueType.Currency);
        }

        /// <summary>
        ///  Create a <see cref="DBValue"/> from a <see cref="DateTime"/>.
        /// </summary>
        /// <param name="date">The DateTime.</param>
        /// <returns>The <see cref="DBValue"/> created.</returns>
        public static DBValue FromDate(DateTime date)
        {
            return new DBValue(date, DBValueType.Date);
        }

        /// <summary>
        ///  Create a <see cref="DBValue"/> from a boolean. 
        /// </summary>
        /// <param name="booleanValue">The boolean.</param>
        /// <returns>The <see cref="DBValue"/> created.</returns>
        public static DBValue FromBoolean(bool booleanValue)
        {
            return new DBValue(booleanValue, DBValueType.Boolean);
        }

        /// <summary>
        ///  Create a <see cref="DBValue"/> from a simple CLR type.
        /// </summary>
        /// <param name="sourceValue">The source object with a simple CLR type.</param>
        /// <returns>The <see cref="DBValue"/> created.</returns>
        public static DBValue FromObject(object sourceValue)
        {
            // A null reference becomes Empty, while DBNull becomes Null. Callers can use this to
            // tell "no value given" from "database null".
            if (sourceValue == null) return Empty;

            Type type = sourceValue.GetType();
            TypeCode typeCode = System.Type.GetTypeCode(type);

            switch (typeCode)
            {
                case TypeCode.DBNull:
                    return Null;

                case TypeCode.Boolean:
                    return FromBoolean((bool)sourceValue);

                case TypeCode.DateTime:
                    return FromDate((DateTime)sourceValue);

                case TypeCode.Char:
                    // A single char becomes a one-character String value.
                    char ch = (char)sourceValue;
                    String s = String.Empty;
                    s += ch;
                    return FromString(s);

                case TypeCode.String:
                    return FromString((string)sourceValue);

                case TypeCode.Empty:
                    return Empty;

                case TypeCode.Byte:
                    return FromNumber((byte)sourceValue);

                case TypeCode.SByte:
                    return FromNumber((sbyte)sourceValue);

                // Any type whose TypeCode is Object, such as Guid or byte[], becomes Empty rather
                // than its ToString text.
                case TypeCode.Object:
                    return Empty;

                case TypeCode.Single:
                    return FromNumber((float)sourceValue);

                case TypeCode.Double:
                    return FromNumber((double)sourceValue);

                case TypeCode.Int16:
                    return FromNumber((short)sourceValue);

                case TypeCode.Int32:
                    return FromNumber((int)sourceValue);

                case TypeCode.Int64:
                    return FromNumber((long)sourceValue);

                case TypeCode.UInt16:
                    return FromNumber((ushort)sourceValue);

                case TypeCode.UInt32:
                    return FromNumber((uint)sourceValue);

                case TypeCode.UInt64:
                    // Large UInt64 and Int64 values lose precision in the conversion to double.
                    // For example, 2^53 + 1 comes out as 2^53.
                    return FromNumber((ulong)sourceValue);

                case TypeCode.Decimal:
                    return FromNumber(Decimal.ToDouble((decimal)sourceValue));

                default:
                    // Only TypeCodes not listed above get here. For those, the value's ToString
                    // text is used.
                    return FromString(sourceValue.ToString());
            }
        }

        /// <summary>
        /// Create a <see cref="DBValue"/> from a string and a type of Xml Schema.
        /// </summary>
        /// <param name="xsdType">The type of value in Xml DSchema.</param>
        /// <param name="value">The string value.</param>
        /// <returns>The <see cref="DBValue"/> created.</returns>
        public static DBValue FromXML(string xsdType, string value)
        {
            switch (xsdType)
            {
                case "xsd:boolean":
                    // bool.Parse accepts only "True" or "False", in any case and with surrounding
                    // whitespace. The XML forms "1" and "0" are mapped before it, and a null
                    // value throws ArgumentNullException.
                    string trimmedBoolean = (value == null) ? null : value.Trim();
                    return FromBoolean(trimmedBoolean == "1" || (trimmedBoolean != "0" && bool.Parse(value)));
                case "xsd:time":
                case "xsd:date":
                case "xsd:dateTime":
                    // Dates are parsed with the invariant provider, so the result does not depend
                    // on the current culture.
                    return FromDate(DateTime.Parse(value, CultureInfo.InvariantCulture));
                case "xsd:decimal":
                    // A decimal goes through System.Decimal first, so text in a form that
                    // decimal.Parse rejects throws here. The result then loses precision beyond
                    // what a double holds. For example, 0.1000000000000000055 comes out as 0.1.
                    return FromNumber(Convert.ToDouble(decimal.Parse(value, _invariantNumberFormat)));
                case "xsd:float":
                case "xsd:double":
                    return FromNumber(double.Parse(value, _invariantNumberFormat));
                case "xsd:byte":
                    // xsd:byte is signed in XML Schema, so it maps to sbyte and unsignedByte maps
                    // to byte. Text outside -128..127 throws OverflowException.
                    return FromNumber(Convert.ToDouble(sbyte.Parse(value, _invariantNumberFormat)));
                case "xsd:unsignedByte":
                    return FromNumber(Convert.ToDouble(byte.Parse(value, _invariantNumberFormat)));
                case "xsd:short":
                    return FromNumber(Convert.ToDouble(short.Parse(value, _invariantNumberFormat)));
                case "xsd:int":
                case "xsd:integer":
                    // xsd:integer is parsed as a 32-bit int, so any value outside Int32 range
                    // throws OverflowException rather than widening.
                    return FromNumber(Convert.ToDouble(int.Parse(value, _invariantNumberFormat)));
                case "xsd:long":
                    return FromNumber(Convert.ToDouble(long.Parse(value, _invariantNumberFormat)));
                case "xsd:unsignedShort":
                    return FromNumber(Convert.ToDouble(ushort.Parse(value, _invariantNumberFormat)));
                case "xsd:unsignedInt":
                    return FromNumber(Convert.ToDouble(uint.Parse(value, _invariantNumberFormat)));
                case "xsd:unsignedLong":
                    return FromNumber(Convert.ToDouble(ulong.Parse(value, _invariantNumberFormat)));
                case "xsd:string":
                    return FromString(value);
                case "uuid":
                    return FromString(value);
                default:
                    // Unknown schema types, including a null xsdType, fall back to a String value.
                    // The text is kept unchanged.
                    return FromString(value);
            }
        }


        /// <summary>
        ///  Gets the type of the <see cref="DBValue"/>.
        /// </summary>
        public DBValueType Type { get { return _type; } }

        /// <summary>
        ///  Gets the number of this <see cref="DBValue"/>.
        /// </summary>
        /// <returns>The number representation.</returns>
        public double GetNumber()
        {
            switch (_type)
            {
                case DBValueType.Date:
                    // Dates become OLE Automation dates, counted in days since 30 December 1899.
                    // For example, noon on 1 January 1900 gives 2.5.
                    return ((DateTime)_value).ToOADate();

                case DBValueType.Number:
                    return (double)_value;

                case DBValueType.Currency:
                    return (double)_value;

                case DBValueType.Boolean:
                    return ((bool)_value ? 1 : 0);

                // Text is never parsed, so a String such as "12" still gives 0. Only the types in
                // HasNumericRepresentation give a meaningful number.
                case DBValueType.String:
                    return 0;

                case DBValueType.Null:
                    return 0;

                case DBValueType.Empty:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        ///  Gets the string of this <see cref="DBValue"/>.
        /// </summary>
        /// <returns>The string.</returns>
        public string GetString()
        {
            switch (_type)
            {
                case DBValueType.Date:
                    // Dates, numbers and currency are formatted with the current culture, unlike
                    // the invariant parsing in FromXML. The text therefore changes with the thread
                    // culture.
                    return ((DateTime)_value).ToString();
                case DBValueType.Number:
                    double numberValue = (double)_value;
                    return numberValue.ToString();
                case DBValueType.Currency:
                    // The "C" format applies the current culture's currency symbol and rounding.
                    // In en-US, 1234.5 gives "$1,234.50".
                    return ((double)_value).ToString("C");
                case DBValueType.Boolean:
                    // TrueString and FalseString are "True" and "False". bool.Parse accepts these
                    // back.
                    return ((bool)_value ? bool.TrueString : bool.FalseString);
                case DBValueType.String:
                    // A String built from a null reference returns null here, not String.Empty.
                    return ((string)_value);
                case DBValueType.Null:
                    return String.Empty;
                case DBValueType.Empty:
                    return String.Empty;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        ///  Gets the boolean of this <see cref="DBValue"/>.
        /// </summary>
        /// <returns>The boolean.</returns>
        public bool GetBoolean()
        {
            switch (_type)
            {
                // Only a Boolean value can yield true. Numbers such as 1 still give false.
                case DBValueType.Boolean:
                    return (bool)_value;
                case DBValueType.Null:
                    return false;
                case DBValueType.Date:
                    return false;
                case DBValueType.Number:
                    return false;
                case DBValueType.Currency:
                    return false;
                case DBValueType.String:
                    return false;
                case DBValueType.Empty:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> is empty.
        /// </summary>
        /// <returns>True if it is empty.</returns>
        public bool IsEmpty()
        {
            // Only the Empty type is ever built with a null value, so this amounts to a type
            // check.
            return (_type == DBValueType.Empty && _value == null);
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> is null.
        /// </summary>
        /// <returns>True if it is null.</returns>
        public bool IsNull()
        {
            return (_type == DBValueType.Null);
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> is a string.
        /// </summary>
        /// <returns>True if it is a string.</returns>
        public bool IsString()
        {
            return (_type == DBValueType.String);
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> is a number.
        /// </summary>
        /// <returns>True if it is a number.</returns>
        public bool IsNumber()
        {
            return (_type == DBValueType.Number);
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> is a date.
        /// </summary>
        /// <returns>True if it is a date.</returns>
        public bool IsDate()
        {
            return (_type == DBValueType.Date);
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> is a currency quantity.
        /// </summary>
        /// <returns>True if it is a currency quantity.</returns>
        public bool IsCurrency()
        {
            return (_type == DBValueType.Currency);
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> is a boolean.
        /// </summary>
        /// <returns>True if it is a boolean.</returns>
        public bool IsBoolean()
        {
            return (_type == DBValueType.Boolean);
        }

        /// <summary>
        ///  Indicates if this <see cref="DBValue"/> has a number representation.
        /// </summary>
        /// <returns>True is it has a number representation.</returns>
        public bool HasNumericRepresentation()
        {
            // Null, Empty and String have no numeric representation, and GetNumber returns 0 for
            // them.
            switch (_type)
            {
                case DBValueType.Date:
                case DBValueType.Number:
                case DBValueType.Boolean:
                case DBValueType.Currency:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// <see cref="Object.Equals(object, object)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as DBValue);
        }

        /// <summary>
        /// Determines whether the specified <see cref="DBValue"/> is equal to the current one.
        /// </summary>
        /// <param name="dbValue">The <see cref="DBValue"/> to compare.</param>
        /// <returns>Whether the specified <see cref="DBValue"/> is equal to the current one.</returns>
        public bool Equals(DBValue dbValue)
        {
            // The cast to object forces a reference check. Otherwise this comparison would call
            // the overloaded == operator, which calls Object.Equals and comes back here without
            // end.
            if ((object)dbValue == null) return false;
            // Values of different types are never equal, even when their numbers match. A Number 5
            // and a Currency 5 differ, and so do Empty and Null.
            if (_type != dbValue._type) return false;

            switch (_type)
            {
                case DBValueType.Empty:
                case DBValueType.Null:
                    return true;
                case DBValueType.String:
                    return (string)_value == (string)dbValue._value;
                case DBValueType.Boolean:
                    return (bool)_value == (bool)dbValue._value;
                case DBValueType.Date:
                    return (DateTime)_value == (DateTime)dbValue._value;
                case DBValueType.Number:
                case DBValueType.Currency:
                    // This is plain double equality, so a NaN value is not equal even to a DBValue
                    // holding the same NaN.
                    return (double)_value == (double)dbValue._value;
                default:
                    return false;
            }
        }

        /// <summary>
        ///  Two <see cref="DBValue"/>s are equal if they are of the same type and if
        ///  their values, independently of their type, are equal.
        /// </summary>
        /// <returns>True if they are equal.</returns>
        public static bool operator ==(DBValue left, DBValue right)
        {
            // Object.Equals handles reference equality and null first, so two null references
            // compare equal and a null never reaches Equals(DBValue). It then calls the virtual
            // Equals(object), which routes to the typed overload.
            return Object.Equals(left, right);
        }

        /// <summary>
        ///  Two <see cref="DBValue"/>s are not equal if they are not of the same type or if
        ///  their values are not equal.
        /// </summary>
        /// <returns>True if they are not equal.</returns>
        public static bool operator !=(DBValue left, DBValue right)
        {
            return !Object.Equals(left, right);
        }

        /// <summary>
        /// <see cref="Object.GetHashCode()"/>
        /// </summary>
        public override int GetHashCode()
        {
            // Empty and Null hold a null value and hash to their type's hash alone. Values that
            // are equal under Equals share a type and an equal value, so they always get the same
            // hash.
            int valueHash = (_value == null) ? 0 : _value.GetHashCode();
            return _type.GetHashCode() ^ valueHash;
        }

    }
}
