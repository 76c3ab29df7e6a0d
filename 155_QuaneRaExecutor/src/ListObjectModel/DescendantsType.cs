/*
 * Forms of descendants selection; XML text equals each name, and Descendants is zero, the default.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    public enum DescendantsType
    {
        [global::System.Xml.Serialization.XmlEnumAttribute("Descendants")]
        Descendants,
        [global::System.Xml.Serialization.XmlEnumAttribute("Below")]
        Below,
        [global::System.Xml.Serialization.XmlEnumAttribute("BelowOnLevel")]
        BelowOnLevel
    }
}
