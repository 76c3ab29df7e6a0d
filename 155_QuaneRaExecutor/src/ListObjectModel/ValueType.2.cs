using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.Xml.Schema;


namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// States whether a typed value is a literal, a formula or a parameter.
    /// </summary>
    public enum ValueType
    {
        [XmlEnum("Value")]
        Value,
        [XmlEnum("Formula")]
        Formula,
        [XmlEnum("Parameter")]
        Parameter
    }

}
