/*
 * Stores which schedule outcomes trigger a notification as three flags and reads or writes them as
 * child elements of a Mode element.
 */
using QuateTo.Tools.Xml;
using System.Runtime.Serialization;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

namespace EvroLix.WSDataProvider.Schedules
{
  [DataContract]
  public class NotificationMode
  {
    [DataMember]
    public bool Success { get; set; }

    [DataMember]
    public bool FirstFailure { get; set; }

    [DataMember]
    public bool EveryFailure { get; set; }

    public NotificationMode()
    {
      Success = false;
      FirstFailure = false;
      EveryFailure = false;
    }

    /// <summary>
    /// Derived from the three flags and excluded from data contract serialization. Setting it to
    /// true clears all three flags. Setting it to false sets all three to true, so after Never =
    /// false, Success, FirstFailure and EveryFailure all read true.
    /// </summary>
    [IgnoreDataMember]
    public bool Never 
    {
      get 
      {
        return !Success && !FirstFailure && !EveryFailure;
      }
      set
      {
        Success = !value;
        FirstFailure = !value;
        EveryFailure = !value;
      }
    }

    internal void Load(XmlLoader loader)
    {
      // A missing Mode element leaves the flags unchanged.
      if (loader.SelectElement("Mode"))
      {
        loader.ReadElement<bool>("Success", value => Success = value);
        loader.ReadElement<bool>("FirstFailure", value => FirstFailure = value);
        loader.ReadElement<bool>("EveryFailure", value => EveryFailure = value);
        loader.UnselectElement();
      }
    }

    internal void Save(XmlBuilder builder)
    {
      builder.BeginElement("Mode");
      builder.AddElement("Success", Success);
      builder.AddElement("FirstFailure", FirstFailure);
      builder.AddElement("EveryFailure", EveryFailure);
      builder.EndElement();
    }
  }
}
