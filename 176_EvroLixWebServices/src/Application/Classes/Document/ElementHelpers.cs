/*
 * Turns the numeric "type" attribute of an XML element into an ElementValueType. The attribute
 * text is parsed as an integer and cast to the enum. Known values are returned and any other
 * number is rejected.
 */
using System;
using System.Xml;


namespace EvroLix.WebServices.Application.Classes.Document
{
    internal class ElementHelpers
    {
        internal static ElementValueType GetValueType(XmlElement xmlElement)
        {
            string strType = xmlElement.GetAttribute("type");
            // A missing or non-numeric type attribute makes Int32.Parse throw here, before the
            // switch is reached.
            int intType = Int32.Parse(strType);
            // A cast to an enum accepts any integer, so the switch is what limits the result to
            // the defined members; an out-of-range number ends in the default branch and a
            // DocumentException.
            ElementValueType evt = (ElementValueType)intType;
            switch (evt)
            {
                case ElementValueType.Null: 
                    return ElementValueType.Null;
                case ElementValueType.Boolean:
                    return ElementValueType.Boolean;
                case ElementValueType.Int:
                    return ElementValueType.Int;
                case ElementValueType.Long:
                    return ElementValueType.Long;
                case ElementValueType.Double:
                    return ElementValueType.Double;
                case ElementValueType.String:
                    return ElementValueType.String;
                case ElementValueType.Element:
                    return ElementValueType.Element;
                case ElementValueType.Array:
                    return ElementValueType.Array;
                default:
                    throw new DocumentException("Unknown element type");
            }
        }
    }
}
