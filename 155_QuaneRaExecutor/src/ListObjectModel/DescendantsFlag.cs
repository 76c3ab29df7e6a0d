/*
 * Which levels relative to a target a descendants selection covers. The XML text is the MDX
 * DESCENDANTS flag keyword, for example SelfAndBefore is written SELF_AND_BEFORE and
 * SelfBeforeAfter SELF_BEFORE_AFTER; Self is zero, the default.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    public enum DescendantsFlag
    {
        [global::System.Xml.Serialization.XmlEnumAttribute("SELF")]
        Self,
        [global::System.Xml.Serialization.XmlEnumAttribute("AFTER")]
        After,
        [global::System.Xml.Serialization.XmlEnumAttribute("BEFORE")]
        Before,
        [global::System.Xml.Serialization.XmlEnumAttribute("LEAVES")]
        Leaves,
        [global::System.Xml.Serialization.XmlEnumAttribute("BEFORE_AND_AFTER")]
        BeforeAndAfter,
        [global::System.Xml.Serialization.XmlEnumAttribute("SELF_AND_BEFORE")]
        SelfAndBefore,
        [global::System.Xml.Serialization.XmlEnumAttribute("SELF_AND_AFTER")]
        SelfAndAfter,
        [global::System.Xml.Serialization.XmlEnumAttribute("SELF_BEFORE_AFTER")]
        SelfBeforeAfter
    }
}
