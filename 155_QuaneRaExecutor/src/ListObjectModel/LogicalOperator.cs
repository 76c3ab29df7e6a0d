/*
 * Operators for ComplexFilter.Function; None is its fallback when unset, and XmlFunction leaves a
 * literal None out.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum LogicalOperator
    {
        [XmlEnum("None")]
        None,
        [XmlEnum("And")]
        And,
        [XmlEnum("Or")]
        Or,
        [XmlEnum("Not")]
        Not,
        [XmlEnum("Xor")]
        Xor
    }
}
