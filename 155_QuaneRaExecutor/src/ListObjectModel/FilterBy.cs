/*
 * Criteria for Filter.FilterBy; ComplexFilter.ContainsValueFilter treats only Value and
 * HasCellNote as value filters, and Caption is zero, the default.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace QuaneRa.Executor.ListObjectModel
{
    public enum FilterBy
    {
        [XmlEnum("Caption")]
        Caption,
        [XmlEnum("UName")]
        UName,
        [XmlEnum("Property")]
        Property,
        [XmlEnum("Value")]
        Value,
        [XmlEnum("MDX")]
        MDX,
        [XmlEnum("HasCellNote")]
        HasCellNote,
        [XmlEnum("AggregationLevel")]
        AggregationLevel,
        // The names the client forms (186) use.
        [XmlEnum("ByLevel")] ByLevel,
    }

}
