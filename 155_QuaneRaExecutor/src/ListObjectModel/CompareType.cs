/*
 * Compare kinds used by Filter.Type, which falls back to String when unset; Filter.XmlType leaves
 * a literal String out of the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum CompareType
    {
        [XmlEnum("String")]
        String,
        [XmlEnum("Number")]
        Number,
        [XmlEnum("WildCard")]
        WildCard,
        [XmlEnum("RegularExpression")]
        RegularExpression,
        [XmlEnum("Date")]
        Date,
        // The names the client forms (186) use.
        [XmlEnum("Simple")] Simple,
    }
}
