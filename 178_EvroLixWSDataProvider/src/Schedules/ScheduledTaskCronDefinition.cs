/*
 * Holds a cron-like schedule in three parts, the months, the days and the time of day, and
 * converts it to and from XML as Months, Days and Time elements that each carry a Mode attribute.
 * Save always writes all three parts in that order, storing the mode enums as ints. Load reads
 * them in the same order and stops at the first part whose element is missing.
 */
using System;
using QuateTo.Tools.Xml;
using System.Runtime.Serialization;

namespace EvroLix.WSDataProvider.Schedules
{
  [DataContract]
  public sealed class ScheduledTaskCronDefinition
  {
    #region Column

    [DataMember]
    public MonthsMode MonthsMode { get; set; }

    [DataMember]
    public string Months { get; set; }

    [DataMember]
    public DaysMode DaysMode { get; set; }

    [DataMember]
    public string DaysOfMonth { get; set; }

    [DataMember]
    public int DaysEvery { get; set; }

    [DataMember]
    public int DaysEveryWhat { get; set; }

    [DataMember]
    public string DaysOfWeek { get; set; }

    #endregion

    #region Time

    [DataMember]
    public TimeMode TimeMode { get; set; }

    [DataMember]
    public DateTime OncePerDay { get; set; }

    [DataMember]
    public int RepeatEvery { get; set; }

    [DataMember]
    public RepeatEveryMode RepeatEveryWhat { get; set; }

    [DataMember]
    public DateTime TimeFrom { get; set; }

    [DataMember]
    public DateTime TimeTo { get; set; }

    #endregion

    internal void Load(XmlLoader loader)
    {
      #region Monatsspeicifikation

      // Returning here skips the Days and Time parts too, so a missing Months element leaves every
      // property unchanged; likewise a missing Days element stops Time from being read.
      if (!loader.SelectElement("Months"))
        return;

      // Months is the content of the selected Months element itself, and MonthsMode is its Mode
      // attribute, matching the single AddElement call in Save.
      loader.ReadElement<string>(value => Months = value);
      loader.ReadAttribute<MonthsMode>("Mode", value => MonthsMode = value);
      loader.UnselectElement();

      #endregion

      #region Tagesspezifikation

      if (!loader.SelectElement("Days"))
        return;

      loader.ReadAttribute<DaysMode>("Mode", value => DaysMode = value);
      loader.ReadElement<string>("DaysOfMonth", value => DaysOfMonth = value);
      loader.ReadElement<int>("DaysEvery", value => DaysEvery = value);
      loader.ReadElement<int>("DaysEveryWhat", value => DaysEveryWhat = value);
      loader.ReadElement<string>("DaysOfWeek", value => DaysOfWeek = value);
      loader.UnselectElement();

      #endregion

      #region Zeitliche Spezifikation

      if (!loader.SelectElement("Time"))
        return;

      loader.ReadAttribute<TimeMode>("Mode", value => TimeMode = value);
      loader.ReadElement<DateTime>("OncePerDay", value => OncePerDay = value);
      loader.ReadElement<int>("RepeatEvery", value => RepeatEvery = value);
      loader.ReadElement<RepeatEveryMode>("RepeatEveryWhat", value => RepeatEveryWhat = value);
      loader.ReadElement<DateTime>("TimeFrom", value => TimeFrom = value);
      loader.ReadElement<DateTime>("TimeTo", value => TimeTo = value);

      loader.UnselectElement();

      #endregion
    }

    internal void Save(XmlBuilder builder)
    {
      #region Monatsspeicifikation

      // Writes one Months element holding the Months string, with MonthsMode as its Mode
      // attribute.
      builder.AddElement("Months", "Mode", Months, (int)MonthsMode);

      #endregion

      #region Tagesspezifikation

      // The Mode attribute goes on the opening Days element, and the four day fields follow as its
      // children.
      builder.BeginElement("Days", "Mode", (int)DaysMode);
      builder.AddElement("DaysOfMonth", DaysOfMonth);
      builder.AddElement("DaysEvery", DaysEvery);
      builder.AddElement("DaysEveryWhat", DaysEveryWhat);
      builder.AddElement("DaysOfWeek", DaysOfWeek);
      builder.EndElement();
      
      #endregion

      #region Zeitliche Spezifikation

      builder.BeginElement("Time", "Mode", (int)TimeMode);
      builder.AddElement("OncePerDay", OncePerDay);
      builder.AddElement("RepeatEvery", RepeatEvery);
      // RepeatEveryWhat is written as an int and read back in Load as RepeatEveryMode.
      builder.AddElement("RepeatEveryWhat", (int)RepeatEveryWhat);
      builder.AddElement("TimeFrom", TimeFrom);
      builder.AddElement("TimeTo", TimeTo);
      builder.EndElement();

      #endregion
    }
  }
}
