/*
 * Serializable font description that maps to three XML elements: Name, Style and Size.
 */
using System.Drawing;
using System.Runtime.Serialization;
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Books
{
  [DataContract]
  public class Font
  {
    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public FontStyle Style { get; set; }

    [DataMember]
    public float Size { get; set; }

    internal void Load(XmlLoader loader)
    {
      loader.ReadElement<string>("Name", value =>
      {
        Name = value;
      });
      loader.ReadElement<FontStyle>("Style", value =>
      {
        Style = value;
      });
      loader.ReadElement<float>("Size", value =>
      {
        Size = value;
      });
    }

    /// <summary>
    /// Writes the three elements with no enclosing element, so the caller must open and close one
    /// around this call and around the matching Load.
    /// </summary>
    internal void Save(XmlBuilder builder)
    {
      builder.AddElement<string>("Name", Name);
      builder.AddElement<FontStyle>("Style", Style);
      builder.AddElement<float>("Size", Size);
    }
  }
}
