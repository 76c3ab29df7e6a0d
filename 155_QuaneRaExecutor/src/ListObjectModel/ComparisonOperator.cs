/*
 * Operators a Filter compares with. None is zero and is what Filter.Operator1 and Operator2 create
 * when unset, and Filter.XmlOperator1 returns null for a literal None, so that case is not written
 * to XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum ComparisonOperator
    {
        [XmlEnum("None")]
        None,
        [XmlEnum("Equals")]
        Equals,
        [XmlEnum("NotEquals")]
        NotEquals,
        [XmlEnum("LessThan")]
        LessThan,
        [XmlEnum("GreaterThan")]
        GreaterThan,
        [XmlEnum("LessOrEqual")]
        LessOrEqual,
        [XmlEnum("GreaterOrEqual")]
        GreaterOrEqual,
        [XmlEnum("Between")]
        Between,
        [XmlEnum("NotBetween")]
        NotBetween,
        [XmlEnum("Contains")]
        Contains,
        [XmlEnum("ContainsNot")]
        ContainsNot,
        // The names the client forms (186) use.
        [XmlEnum("Wildcard")] Wildcard,
    }
}
