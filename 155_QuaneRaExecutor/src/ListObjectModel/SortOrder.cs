/*
 * Sort directions serialized as ASC, DESC, BASC and BDESC; ASC is zero, hence default.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum SortOrder
    {
        [XmlEnum("ASC")]
        ASC,
        [XmlEnum("DESC")]
        DESC,
        [XmlEnum("BASC")]
        BASC,
        [XmlEnum("BDESC")]
        BDESC
    }
}
