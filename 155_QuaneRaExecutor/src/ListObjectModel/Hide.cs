/*
 * Which member kind to hide; None is zero and thus the default.
 */
using System.Xml.Serialization;


namespace QuaneRa.Executor.ListObjectModel
{
    public enum Hide
    {
        [XmlEnum("None")]
        None,
        [XmlEnum("AggregatedMembers")]
        AggregatedMembers,
        [XmlEnum("BaseMembers")]
        BaseMembers
    }
}
