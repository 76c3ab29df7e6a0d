/*
 * What a sort key is based on; Caption is zero, the default. Custom and CustomMDX are separate
 * members with distinct XML text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum SortBy
    {
        [XmlEnum("Caption")]
        Caption,
        [XmlEnum("UName")]
        UName,
        [XmlEnum("Property")]
        Property,
        [XmlEnum("Value")]
        Value,
        [XmlEnum("Custom")]
        Custom,
        // The names the client forms (186) use.
        [XmlEnum("CustomMDX")] CustomMDX,
    }
}
