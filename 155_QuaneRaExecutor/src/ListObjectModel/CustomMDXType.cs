/*
 * Custom MDX modes, including set operations and empty-value handling. The XML text is fixed by
 * each attribute, not by the member name, so renaming a member keeps serialized lists readable,
 * while changing an attribute string stops XML written with the old string from being read.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    public enum CustomMDXType
    {
        [global::System.Xml.Serialization.XmlEnumAttribute("UseMDX")]
        UseMDX,
        [global::System.Xml.Serialization.XmlEnumAttribute("UseListDefinition")]
        UseListDefinition,
        [global::System.Xml.Serialization.XmlEnumAttribute("UNION")]
        UNION,
        [global::System.Xml.Serialization.XmlEnumAttribute("INTERSECT")]
        INTERSECT,
        [global::System.Xml.Serialization.XmlEnumAttribute("EXCEPT")]
        EXCEPT,
        // The names the list designers (154) use.
        [global::System.Xml.Serialization.XmlEnumAttribute("IgnoreEmptyValues")] IgnoreEmptyValues,
        [global::System.Xml.Serialization.XmlEnumAttribute("IgnoreEmptyAndZeroValues")] IgnoreEmptyAndZeroValues,
        [global::System.Xml.Serialization.XmlEnumAttribute("AdditionalMDX")] AdditionalMDX,
    }
}
