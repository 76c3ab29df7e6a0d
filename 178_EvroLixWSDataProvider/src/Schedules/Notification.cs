/*
 * Holds the email settings for a schedule notification and reads and writes them inside a
 * Notification element, with the NotificationMode flags nested first.
 */
using QuateTo.Tools.Xml;
using System.Runtime.Serialization;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

namespace EvroLix.WSDataProvider.Schedules
{
  [DataContract]
  public class Notification
  {
    public Notification()
    {
      Mode = new NotificationMode();
    }

    [DataMember]
    public NotificationMode Mode { get; set; }

    [DataMember]
    public string EmailTo { get; set; }

    [DataMember]
    public string EmailCc { get; set; }

    [DataMember]
    public string EmailBcc { get; set; }

    [DataMember]
    public string Subject { get; set; }

    [DataMember]
    public string Message { get; set; }

    internal void Load(XmlLoader loader)
    {
      if (loader.SelectElement("Notification"))
      {
        // Mode is read before the email fields because it decides whether they are read at all.
        Mode.Load(loader);

        // When Never is true the email fields are not read and keep their current values.
        if (Mode != null && !Mode.Never)
        {
          loader.ReadElement<string>("ToEmail", value => EmailTo = value);
          loader.ReadElement<string>("CcEmail", value => EmailCc = value);
          loader.ReadElement<string>("BccEmail", value => EmailBcc = value);
          loader.ReadElement<string>("Subject", value => Subject = value);
          loader.ReadElement<string>("Message", value => Message = value);
        }
        
        loader.UnselectElement();
      }
    }

    internal void Save(XmlBuilder builder)
    {
      builder.BeginElement("Notification");

      if (Mode != null)
        Mode.Save(builder);

      // With Never true only the Mode element is written, so email settings are dropped on a save
      // and reload; CcEmail, BccEmail and Message are left out when empty, while ToEmail and
      // Subject are always written.
      if (Mode != null && !Mode.Never)
      {
        builder.AddElement("ToEmail", EmailTo);
        if (!string.IsNullOrEmpty(EmailCc))
          builder.AddElement("CcEmail", EmailCc);
        if (!string.IsNullOrEmpty(EmailBcc))
          builder.AddElement("BccEmail", EmailBcc);
        builder.AddElement("Subject", Subject);
        if (!string.IsNullOrEmpty(Message))
          builder.AddElement("Message", Message);
      }

      builder.EndElement();
    }
  }
}
