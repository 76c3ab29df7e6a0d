/*
 * Object kinds from dimensions and cubes to users and levels, each serialized under identical XML
 * text. Dimensions is zero, so an unassigned value reads as Dimensions, not Undefined; Undefined
 * has to be set explicitly.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    public enum ListObjType
    {
        [global::System.Xml.Serialization.XmlEnumAttribute("Dimensions")]
        Dimensions,
        [global::System.Xml.Serialization.XmlEnumAttribute("Cubes")]
        Cubes,
        [global::System.Xml.Serialization.XmlEnumAttribute("Elements")]
        Elements,
        [global::System.Xml.Serialization.XmlEnumAttribute("Groups")]
        Groups,
        [global::System.Xml.Serialization.XmlEnumAttribute("Users")]
        Users,
        [global::System.Xml.Serialization.XmlEnumAttribute("Hierarchies")]
        Hierarchies,
        [global::System.Xml.Serialization.XmlEnumAttribute("Levels")]
        Levels,
        [global::System.Xml.Serialization.XmlEnumAttribute("Undefined")]
        Undefined
    }
}
