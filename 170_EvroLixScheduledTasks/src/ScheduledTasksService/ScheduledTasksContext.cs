/*
 * Carries the service's scheduled tasks context: the culture name, current user, printers and
 * their paper sources, default paper source, languages, SsoProviders, time zones and scheduler
 * root folder display name. Every property setter stores the value and raises PropertyChanged only
 * when it receives a different reference. GetCulture and GetTimeZone derive a CultureInfo and a
 * TimeZone from that data on their first call and cache them, so later changes to Culture or
 * TimeZones do not affect what they return.
 */
namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    using System.Runtime.Serialization;
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ScheduledTasksContext", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Application.Class" +
        "es.ScheduledTasksObjectModel")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ScheduledTasksContext : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string CultureField;
        
        private string CurrentUserField;
        
        private PaperSource DefaultPaperSourceField;
        
        private System.Collections.ObjectModel.ObservableCollection<CosProjectLanguage> LanguagesField;
        
        private System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<PaperSource>> PrinterPaperSourcesField;
        
        private System.Collections.ObjectModel.ObservableCollection<string> PrintersField;
        
        private string SchedulerRootFolderDisplayNameField;
        
        private System.Collections.ObjectModel.ObservableCollection<SsoProvider> SsoProvidersField;
        
        private System.Collections.ObjectModel.ObservableCollection<TimeZone> TimeZonesField;

        [DataMemberAttribute()]
        public string Culture {
            get {
                return this.CultureField;
            }
            set {
                // Reference comparison means that assigning the same string instance raises
                // nothing, while an equal string held in a different instance is stored and raises
                // PropertyChanged again.
                if ((object.ReferenceEquals(this.CultureField, value) != true)) {
                    this.CultureField = value;
                    this.RaisePropertyChanged("Culture");
                }
            }
        }

        [DataMemberAttribute()]
        public string CurrentUser {
            get {
                return this.CurrentUserField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentUserField, value) != true)) {
                    this.CurrentUserField = value;
                    this.RaisePropertyChanged("CurrentUser");
                }
            }
        }

        [DataMemberAttribute()]
        public PaperSource DefaultPaperSource {
            get {
                return this.DefaultPaperSourceField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultPaperSourceField, value) != true)) {
                    this.DefaultPaperSourceField = value;
                    this.RaisePropertyChanged("DefaultPaperSource");
                }
            }
        }

        [DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<CosProjectLanguage> Languages {
            get {
                return this.LanguagesField;
            }
            set {
                if ((object.ReferenceEquals(this.LanguagesField, value) != true)) {
                    this.LanguagesField = value;
                    this.RaisePropertyChanged("Languages");
                }
            }
        }

        /// <summary>
        /// Replacing the dictionary raises PropertyChanged, but adding or removing entries does
        /// not, since Dictionary has no change notification.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<PaperSource>> PrinterPaperSources {
            get {
                return this.PrinterPaperSourcesField;
            }
            set {
                if ((object.ReferenceEquals(this.PrinterPaperSourcesField, value) != true)) {
                    this.PrinterPaperSourcesField = value;
                    this.RaisePropertyChanged("PrinterPaperSources");
                }
            }
        }

        /// <summary>
        /// An ObservableCollection raises its own events for item changes; PropertyChanged here
        /// fires only when the whole collection is replaced.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<string> Printers {
            get {
                return this.PrintersField;
            }
            set {
                if ((object.ReferenceEquals(this.PrintersField, value) != true)) {
                    this.PrintersField = value;
                    this.RaisePropertyChanged("Printers");
                }
            }
        }

        [DataMemberAttribute()]
        public string SchedulerRootFolderDisplayName {
            get {
                return this.SchedulerRootFolderDisplayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SchedulerRootFolderDisplayNameField, value) != true)) {
                    this.SchedulerRootFolderDisplayNameField = value;
                    this.RaisePropertyChanged("SchedulerRootFolderDisplayName");
                }
            }
        }

        [DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<SsoProvider> SsoProviders {
            get {
                return this.SsoProvidersField;
            }
            set {
                if ((object.ReferenceEquals(this.SsoProvidersField, value) != true)) {
                    this.SsoProvidersField = value;
                    this.RaisePropertyChanged("SsoProviders");
                }
            }
        }

        [DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TimeZone> TimeZones {
            get {
                return this.TimeZonesField;
            }
            set {
                if ((object.ReferenceEquals(this.TimeZonesField, value) != true)) {
                    this.TimeZonesField = value;
                    this.RaisePropertyChanged("TimeZones");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local avoids invoking null if the last handler is removed
            // between the check and the call.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Cache for GetCulture; it stays null until the first call and is never cleared
        /// afterwards.
        /// </summary>
        private System.Globalization.CultureInfo _cultureInfo;
        public System.Globalization.CultureInfo GetCulture()
        {
            if (_cultureInfo == null)
            {
                try
                {
                    // A null or empty Culture falls back to the current UI culture; an unknown
                    // culture name makes the constructor throw CultureNotFoundException, which is
                    // an ArgumentException and lands in the catch below.
                    if (!string.IsNullOrEmpty(this.Culture))
                    {
                        _cultureInfo = new System.Globalization.CultureInfo(this.Culture);
                    }
                    else
                    {
                        _cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;
                    }
                }
                catch (ArgumentException)
                {
                    _cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;
                }
            }
            return _cultureInfo;
        }

        /// <summary>
        /// TimeZone here is this namespace's service type, not System.TimeZone: it is constructed
        /// directly and has settable Identifier and Name properties.
        /// </summary>
        private TimeZone _timeZone;
        public TimeZone GetTimeZone()
        {
            if (_timeZone == null)
            {
                // A null or empty TimeZones list skips both searches and goes straight to the
                // constructed UTC fallback below.
                if (this.TimeZones != null && this.TimeZones.Count > 0)
                {
                    // Each Identifier is compared with the machine's local standard name, ignoring
                    // case, and the first match wins; for example, a local name of Pacific
                    // Standard Time matches an entry with that Identifier written in any letter
                    // case.
                    String local = System.TimeZoneInfo.Local.StandardName;

                    // Find the time zone where it matches
                    foreach(TimeZone time in this.TimeZones)
                    {
                        if (String.Compare(time.Identifier, local, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            _timeZone = time;
                            break;
                        }
                    }

                    // If we didn't find it, we will set it to UTC
                    if (_timeZone == null)
                    {
                        local = System.TimeZoneInfo.Utc.StandardName;
                        foreach(TimeZone time in this.TimeZones)
                        {
                            if (String.Compare(time.Identifier, local, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                _timeZone = time;
                                break;
                            }
                        }
                    }
                }

                // If we still didn't find it, we really shouldn't have gotten here, but just incase we wide set it to something valid, UTC
                if (_timeZone == null)
                {
                    // This fallback object is not added to TimeZones, and because it is cached,
                    // every later call returns this same instance.
                    _timeZone = new TimeZone();
                    _timeZone.Identifier = System.TimeZoneInfo.Utc.StandardName;
                    _timeZone.Name = System.TimeZoneInfo.Utc.DisplayName;
                }
            }

            return _timeZone;
        }

    }
}
