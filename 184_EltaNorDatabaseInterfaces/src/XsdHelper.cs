/*
 * Converts text values from XML responses into .NET objects, either by a target Type or by an XSD
 * type name, and maps XSD type names to .NET types. Parsing uses the invariant culture, and
 * booleans also accept 1 and 0. Type names that are not recognised fall back to string in both the
 * conversion and the mapping.
 */
using System;
using System.Globalization;
using System.Linq;

namespace EltaNor.DatabaseInterfaces {
  public class XsdHelper {
    #region statics
    private static readonly string Zero = "0";
    private static readonly string One = "1";
    private static readonly string _xsdString = "xsd:string";
    private const string PositiveInf = "INF";
    private const string NegativeInf = "-INF";

    public static readonly NumberFormatInfo InvariantNumberFormat = CultureInfo.InvariantCulture.NumberFormat;
    #endregion
    
    public static string XsdString { get { return _xsdString; } }

    /// <summary>
    /// Converts a string from the XML responce into a typed object
    /// </summary>
    /// <param name="type">type of the object to be converted to (normaly comes from OLE DB server)</param>
    /// <param name="value">xml value as string</param>
    /// <returns></returns>
    public static object ObjectFromXML(Type type, string value) {
      // Only the exact strings "1" and "0" are caught here. Other text such as "true" goes on to
      // Convert.ChangeType, which parses it with Boolean rules.
      if (type == typeof(bool)) {
        if (value == One) return true;
        if (value == Zero) return false;
      }
      // Throws when the text cannot be converted; for example, "abc" to int gives a
      // FormatException.
      return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    public static object ObjectFromXML(string xsdType, string value) {
      switch (xsdType) {
        case "xsd:boolean":
          if (value == One) return true;
          if (value == Zero) return false;
          return Boolean.Parse(value);
        case "xsd:time":
        case "xsd:date":
        case "xsd:dateTime":
          // A time-only value gets the current date from DateTime.Parse.
          return DateTime.Parse(value, CultureInfo.InvariantCulture);
        case "xsd:decimal":
          return Decimal.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:float":
        case "xsd:double":
          // The XSD spellings INF and -INF are matched before parsing. Values typed as float are
          // returned as double here as well.
          if (value == PositiveInf) return Double.PositiveInfinity;
          if (value == NegativeInf) return Double.NegativeInfinity;
          return Double.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:byte":
          return SByte.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:unsignedByte":
          return Byte.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:short":
          return Int16.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:int":
        case "xsd:integer":
          // Values outside the Int32 range are parsed again as Int64, so 5 returns an int and
          // 3000000000 returns a long. Anything beyond the Int64 range still throws.
          try {
            return Int32.Parse(value, XsdHelper.InvariantNumberFormat);
          } catch(OverflowException) {
            return Int64.Parse(value, XsdHelper.InvariantNumberFormat);
          }
        case "xsd:long":
          return Int64.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:unsignedShort":
          return UInt16.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:unsignedInt":
          return UInt32.Parse(value, XsdHelper.InvariantNumberFormat);
        case "xsd:unsignedLong":
          return UInt64.Parse(value, XsdHelper.InvariantNumberFormat);
        // String, uuid and any unrecognised type name return the text unchanged.
        case "xsd:string":
          return value;
        case "uuid":
          return value;
        default:
          return value;
      }
    }

    /// <summary>
    /// xsd:timestamp maps to DateTime here, but ObjectFromXML has no case for it, so there its
    /// value stays a string.
    /// </summary>
    public static Type ConvertFromXsdType(string type) {
      switch (type) {
        case "xsd:boolean":
          return typeof(bool);
        case "xsd:byte":
          return typeof(sbyte);
        case "xsd:unsignedByte":
          return typeof(byte);
        case "xsd:float":
          return typeof(float);
        case "xsd:decimal":
          return typeof(decimal);
        case "xsd:double":
          return typeof(double);
        case "xsd:short":
          return typeof(short);
        case "xsd:int":
        // Both map to Int32, even though ObjectFromXML can return a long for large values of these
        // types.
        case "xsd:integer":
          return typeof(Int32);
        case "xsd:long":
          return typeof(Int64);
        case "xsd:unsignedShort":
          return typeof(UInt16);
        case "xsd:unsignedInt":
          return typeof(UInt32);
        case "xsd:unsignedLong":
          return typeof(UInt64);
        case "xsd:time":
        case "xsd:date":
        case "xsd:dateTime":
        case "xsd:timestamp":
          return typeof(DateTime);
        case "xsd:string":
          return typeof(string);
        case "uuid":
          return typeof(string);
        default:
          return typeof(string);	// i.e. one we don't know.
      }
    }
    
  }
}
