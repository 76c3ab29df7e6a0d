/*
 * Set operators Union, Intersect and Except, plus None, which is zero; XML text equals names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum SetOperator
    {
        [XmlEnum("None")]
        None,
        [XmlEnum("Union")]
        Union,
        [XmlEnum("Intersect")]
        Intersect,
        [XmlEnum("Except")]
        Except
    }
}
