/*
 * Distinguishes base from aggregated members; BaseMembers is zero, hence the default.
 */
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum AggregationLevel
    {
        [XmlEnum("BaseMembers")]
        BaseMembers,
        [XmlEnum("AggregatedMembers")]
        AggregatedMembers
    }
}
