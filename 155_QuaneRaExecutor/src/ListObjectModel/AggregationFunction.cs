/*
 * Lists six aggregation functions; each XmlEnum text equals its member name, and Sum, being zero,
 * is the default value.
 */
using System.Collections.Generic;

using System.Xml.Serialization;
using System.Xml.Schema;


namespace QuaneRa.Executor.ListObjectModel
{
    public enum AggregationFunction
    {
        [XmlEnum("Sum")]
        Sum,
        [XmlEnum("Min")]
        Min,
        [XmlEnum("Max")]
        Max,
        [XmlEnum("Avg")]
        Avg,
        [XmlEnum("Any")]
        Any,
        [XmlEnum("All")]
        All
    }

}
