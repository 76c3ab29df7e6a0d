using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

using EvroLix.WebServices.Application.Classes;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Schedules;

namespace EvroLix.WebServices.Application.Classes.ScheduledTasksObjectModel
{
  /// <summary>
  /// Context data used by scheduled tasks.
  /// </summary>
  [DataContract]
  public class ScheduledTasksContext
  {
    /// <summary>
    /// Custom context for Scheduled Publications - sso providers
    /// </summary>
    [DataMember]
    public List<EvroLix.WSDataProvider.Schedules.SsoProvider> SsoProviders { get; set; }

    /// <summary>
    /// Custom context for Scheduled Publications - current CMS user.
    /// </summary>
    [DataMember]
    public string CurrentUser { get; set; }

    /// <summary>
    /// Custom context for Scheduled Publications - culture
    /// </summary>
    [DataMember]
    public string Culture { get; set; }

    /// <summary>
    /// Custom cotext for Scheduled Publications - languages
    /// </summary>
    [DataMember]
    public List<CosProjectLanguage> Languages { get; set; }

    /// <summary>
    /// Custom context for Scheduled Publications - list of printers
    /// </summary>
    [DataMember]
    public List<string> Printers { get; set; }

    /// <summary>
    /// Custom context for Scheduled Publications - list of printers and their compatible paper sources (trays)
    /// </summary>
    [DataMember]
    public Dictionary<string, List<PaperSource>> PrinterPaperSources { get; set; }

    /// <summary>
    /// Custom context for Scheduled Publications - default paper source (tray)
    /// </summary>
    [DataMember]
    public PaperSource DefaultPaperSource { get; set; }

    /// <summary>
    /// Custom context for Scheduled Publications - list of time zones
    /// </summary>
    [DataMember]
    public List<EvroLix.WSDataProvider.Schedules.TimeZone> TimeZones { get; set; }

    /// <summary>
    /// Custom context for Scheduled Publications - root folder display name for the calendar scheduler control
    /// </summary>
    [DataMember]
    public string SchedulerRootFolderDisplayName { get; set; }
  }
}
