/*
 * Cut-off kinds: top or bottom by count, percent or sum, plus Count; None is zero and therefore
 * the default.
 */
using System.Xml.Serialization;


namespace QuaneRa.Executor.ListObjectModel
{
    public enum CutOffType
    {
        [XmlEnum("None")]
        None,
        [XmlEnum("TopCount")]
        TopCount,
        [XmlEnum("BottomCount")]
        BottomCount,
        [XmlEnum("TopPercent")]
        TopPercent,
        [XmlEnum("BottomPercent")]
        BottomPercent,
        [XmlEnum("TopSum")]
        TopSum,
        [XmlEnum("BottomSum")]
        BottomSum,
        [XmlEnum("Count")]
        Count
    }
}
