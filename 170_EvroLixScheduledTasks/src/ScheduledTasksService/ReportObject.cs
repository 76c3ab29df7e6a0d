#pragma warning disable 1591

namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportObject", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.BookFolder))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ReportBook))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTaskDefinition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.Book))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.BookReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTask))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReportObject : EvroLix.ScheduledTasks.ScheduledTasksService.XmlObject {

        private System.Collections.Generic.Dictionary<string, string> DescriptionsField;

        private System.Guid IDField;

        private System.Collections.Generic.Dictionary<string, string> LocalizedNamesField;

        private string UniqueNameField;

        private EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext _context;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Descriptions {
            get {
                return this.DescriptionsField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionsField, value) != true)) {
                    this.DescriptionsField = value;
                    this.RaisePropertyChanged("Descriptions");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> LocalizedNames {
            get {
                return this.LocalizedNamesField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalizedNamesField, value) != true)) {
                    this.LocalizedNamesField = value;
                    this.RaisePropertyChanged("LocalizedNames");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName {
            get {
                return this.UniqueNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UniqueNameField, value) != true)) {
                    this.UniqueNameField = value;
                    this.RaisePropertyChanged("UniqueName");
                }
            }
        }
        
        public ReportObject() : 
                this(null) {
        }
        
        public ReportObject(EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext context) {
            _context = context;
            this.IDField = System.Guid.NewGuid();
            this.LocalizedNamesField = (_context != null) ? CreateLocalizedValuesDictionary(((EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext)(_context)).Languages, null) : null;
            this.UniqueNameField = string.Empty;
            this.DescriptionsField = (_context != null) ? CreateLocalizedValuesDictionary(((EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext)(_context)).Languages, null) : null;
        }
        
        public override bool Equals(object obj) {
            ReportObject other = obj as ReportObject;
            if ((other == null))
            {
                return false;
            }
            if (((other.ID == System.Guid.Empty) 
                        || (ID == System.Guid.Empty)))
            {
                return base.Equals(obj);
            }
            bool result = ID.Equals(other.ID);
            return result;
        }
        
        public override int GetHashCode() {
            if ((ID == System.Guid.Empty))
            {
                return base.GetHashCode();
            }
            return ID.GetHashCode();
        }
        
        public static System.Collections.Generic.Dictionary<string, string> CreateLocalizedValuesDictionary(System.Collections.Generic.IEnumerable<EvroLix.ScheduledTasks.ScheduledTasksService.CosProjectLanguage> languages, string defaultValue) {
            
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            if ((languages != null))
            {
                foreach (CosProjectLanguage language in languages)
                {
                    result.Add(language.Culture, defaultValue);
                }
            }
            return result;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="1#")]
        public static string GetLocalizedName(ReportObject ro, System.Globalization.CultureInfo culture) {
            return GetLocalizedValue(ro.LocalizedNamesField, culture);
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="1#")]
        public static string GetLocalizedDescription(ReportObject ro, System.Globalization.CultureInfo culture) {
            return GetLocalizedValue(ro.DescriptionsField, culture);
        }
        
        public static string GetLocalizedValue(System.Collections.Generic.Dictionary<string, string> values, System.Globalization.CultureInfo culture) {
            
            if ((values == null))
            {
                return string.Empty;
            }
            if (!values.HasValue())
            {
                return string.Empty;
            }
            
            if ((values.Count <= 1))
            {
                if ((values.Count == 0))
                {
                    return string.Empty;
                }
                System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator = values.GetEnumerator();
                enumerator.MoveNext();
                return enumerator.Current.Value;
            }
            if ((culture == null))
            {
                culture = System.Globalization.CultureInfo.CurrentUICulture;
            }
            string culturename = culture.Name;
            if (values.ContainsKey(culturename))
            {
                string str = values[culturename];
                if (!string.IsNullOrWhiteSpace(str))
                {
                    return str;
                }
            }
            culturename = culture.TwoLetterISOLanguageName;
            if (values.ContainsKey(culturename))
            {
                string str = values[culturename];
                if (!string.IsNullOrWhiteSpace(str))
                {
                    return str;
                }
            }
            foreach (string keyname in values.Keys)
            {
                if (keyname.StartsWith(culturename, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    string value = values[keyname];
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        return value;
                    }
                }
            }
            if ((string.Compare(culturename, "en", System.StringComparison.CurrentCultureIgnoreCase) != 0))
            {
                culturename = "en";
                if (values.ContainsKey(culturename))
                {
                    string str = values[culturename];
                    if (!string.IsNullOrWhiteSpace(str))
                    {
                        return str;
                    }
                }
            }
            if ((values.Count > 0))
            {
                System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator = values.GetEnumerator();
                enumerator.MoveNext();
                return enumerator.Current.Value;
            }
            return string.Empty;
        }
        
        public static string GetValue(System.Collections.Generic.Dictionary<string, string> values, System.Globalization.CultureInfo culture) {
            if ((values == null))
            {
                return string.Empty;
            }
            if (!values.HasValue())
            {
                return string.Empty;
            }
            if ((values.Count <= 1))
            {
                if ((values.Count == 0))
                {
                    return string.Empty;
                }
                System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator = values.GetEnumerator();
                enumerator.MoveNext();
                return enumerator.Current.Value;
            }
            if ((culture == null))
            {
                culture = System.Globalization.CultureInfo.CurrentUICulture;
            }
            string culturename = culture.Name;
            if (values.ContainsKey(culturename))
            {
                string str = values[culturename];
                if (!string.IsNullOrWhiteSpace(str))
                {
                    return str;
                }
            }
            return string.Empty;
        }

        private static void AddMissingLanguages(EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext ctx, System.Collections.Generic.Dictionary<string, string> values)
        {
            System.Globalization.CultureInfo culture;
            foreach (var l in ctx.Languages)
            {
                culture = new System.Globalization.CultureInfo(l.Culture);
                if (!values.ContainsKey(culture.Name))
                    values.Add(culture.Name, string.Empty);
            }
        }

        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="2#")]
        public static void SetLocalizedName(ReportObject ro, System.Globalization.CultureInfo culture, string value) {
            if ((ro.LocalizedNamesField == null))
            {
                ro.LocalizedNamesField = new System.Collections.Generic.Dictionary<string, string>();
            }
            SetLocalizedValue(ro, ro.LocalizedNamesField, culture, value);
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="2#")]
        public static void SetLocalizedDescription(ReportObject ro, System.Globalization.CultureInfo culture, string value) {
            SetLocalizedValue(ro, ro.DescriptionsField, culture, value);
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="2#")]
        public static void SetLocalizedValue(ReportObject ro, System.Collections.Generic.Dictionary<string, string> values, System.Globalization.CultureInfo culture, string value) {
            
            if ((ro == null))
            {
                return;
            }
            if ((culture == null))
            {
                culture = System.Globalization.CultureInfo.CurrentUICulture;
            }
            System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext ctx = ro.GetContext();
            AddMissingLanguages(ctx, values);
            bool allExist = true;
            System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator = values.GetEnumerator();
            string previousValue = null;
            if (enumerator.MoveNext())
            {
                previousValue = enumerator.Current.Value;
            }
            while (enumerator.MoveNext())
            {
                if ((string.Compare(enumerator.Current.Value, previousValue, System.StringComparison.CurrentCultureIgnoreCase) != 0))
                {
                    allExist = false;
                    break;
                }
            }
            if (allExist)
            {
                foreach (CosProjectLanguage l in ctx.Languages)
                {
                    values[l.Culture] = value;
                }
                return;
            }
            
            foreach (EvroLix.ScheduledTasks.ScheduledTasksService.CosProjectLanguage l in ctx.Languages)
            {
                if ((string.Compare(l.Culture, culture.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0))
                {
                    values[culture.Name] = value;
                    return;
                }
            }
            if ((culture.Parent == invariantCulture))
            {
                foreach (EvroLix.ScheduledTasks.ScheduledTasksService.CosProjectLanguage l in ctx.Languages)
                {
                    System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(l.Culture);
                    if ((ci.Parent.Name == culture.Name))
                    {
                        values[l.Culture] = value;
                        return;
                    }
                }
            }
            else
            {
                foreach (EvroLix.ScheduledTasks.ScheduledTasksService.CosProjectLanguage l in ctx.Languages)
                {
                    if ((string.Compare(l.Culture, culture.TwoLetterISOLanguageName, System.StringComparison.CurrentCultureIgnoreCase) == 0))
                    {
                        values[l.Culture] = value;
                        return;
                    }
                }
            }
            foreach (EvroLix.ScheduledTasks.ScheduledTasksService.CosProjectLanguage l in ctx.Languages)
            {
                if ((string.Compare(l.Culture, "en-US", System.StringComparison.CurrentCultureIgnoreCase) == 0))
                {
                    values[l.Culture] = value;
                    return;
                }
            }
            foreach (EvroLix.ScheduledTasks.ScheduledTasksService.CosProjectLanguage l in ctx.Languages)
            {
                if ((string.Compare(l.Culture, "en", System.StringComparison.CurrentCultureIgnoreCase) == 0))
                {
                    values[l.Culture] = value;
                    return;
                }
            }
            values[ctx.Languages[0].Culture] = value;
        }
        
        public EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext GetContext() {
            if ((this._context == null))
            {
                //Web context is null in the client. Therefore, we use the settings defined in the application resources.
                Microsoft.Practices.Unity.IUnityContainer container = (Microsoft.Practices.Unity.IUnityContainer)(System.Windows.Application.Current.Resources["UnityContainer"]);
                EvroLix.ScheduledTasks.ViewModels.ScheduledTasksViewModel vm = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<EvroLix.ScheduledTasks.ViewModels.ScheduledTasksViewModel>(container);
                this._context = vm.TasksContext;
            }
            return this._context;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public System.Globalization.CultureInfo GetCurrentCulture() {
            try
            {
                EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext ctx = this.GetContext();
                return ((System.Globalization.CultureInfo)((ctx != null) ? ctx.GetCulture() : null));
            }
            catch (System.Exception )
            {
                return null;
            }
        }
        
        public virtual string LocalizedName {
            get {
                System.Globalization.CultureInfo culture = this.GetCurrentCulture();
                string value = GetLocalizedName(this, culture);
                return value;
            }
            set {
                System.Globalization.CultureInfo culture = this.GetCurrentCulture();
                SetLocalizedName(this, culture, value);
                this.RaisePropertyChanged("LocalizedName");
                this.RaisePropertyChanged("LocalizedNamesProxy");
            }
        }
        
        public virtual string LocalizedDescription {
            get {
                System.Globalization.CultureInfo culture = this.GetCurrentCulture();
                string value = GetLocalizedDescription(this, culture);
                return value;
            }
            set {
                System.Globalization.CultureInfo culture = this.GetCurrentCulture();
                SetLocalizedDescription(this, culture, value);
                this.RaisePropertyChanged("LocalizedDescription");
                this.RaisePropertyChanged("LocalizedDescriptionsProxy");
            }
        }
        
        public virtual string GetLocalizedName(System.Globalization.CultureInfo ci) {
            return this.LocalizedNamesField[ci.Name];
        }
        
        public virtual void SetLocalizedName(System.Globalization.CultureInfo ci, string value) {
            this.LocalizedNamesField[ci.Name] = value;
            this.RaisePropertyChanged("LocalizedName");
        }
        
        public System.Collections.ObjectModel.ObservableCollection<LocalizedValueInfo> GetLocalizedValuesProxy(System.Collections.Generic.Dictionary<string, string> values, string valuesPropertyName) {
            
            System.Collections.ObjectModel.ObservableCollection<LocalizedValueInfo> result = new System.Collections.ObjectModel.ObservableCollection<LocalizedValueInfo>();
            ReportObject.AddMissingLanguages(this.GetContext(), values);
            System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator = values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(enumerator.Current.Key);
                LocalizedValueInfo item = new LocalizedValueInfo(this, ci, valuesPropertyName);
                result.Add(item);
            }
            return result;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<LocalizedValueInfo> LocalizedNamesProxy {
            get {
                return GetLocalizedValuesProxy(LocalizedNamesField, "LocalizedNames");
            }
        }
        
        public System.Collections.ObjectModel.ObservableCollection<LocalizedValueInfo> LocalizedDescriptionsProxy {
            get {
                return GetLocalizedValuesProxy(DescriptionsField, "Descriptions");
            }
        }
        
        public class LocalizedValueInfo {
            
            private ReportObject _host;

            private string _valuesPropertyName;

            public LocalizedValueInfo(ReportObject ro, System.Globalization.CultureInfo ci, string valuesPropertyName) {
                this.Culture = ci;
                this._host = ro;
                this._valuesPropertyName = valuesPropertyName;
            }

            public System.Globalization.CultureInfo Culture { get; set; }

            private System.Collections.Generic.Dictionary<string, string> Values {
                [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
                get {
                    try
                    {
                        System.Reflection.PropertyInfo p = _host.GetType().GetProperty(this._valuesPropertyName, (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public));
                        if ((p == null)) {
                            return null;
                        }
                        System.Collections.Generic.Dictionary<string, string> result = (p.GetValue(_host, null) as System.Collections.Generic.Dictionary<string, string>);
                        return result;
                    }
                    catch (System.Exception )
                    {
                    }
                    return null;
                }
            }

            public string Value {
                get {
                    return ReportObject.GetValue(this.Values, this.Culture);
                }
                set {
                    ReportObject.SetLocalizedValue(this._host, this.Values, this.Culture, value);
                }
            }

            public bool IsDefaultLanguage {
                get {
                    if ((this.Culture.Name.CompareTo(_host.GetContext().Culture) == 0))
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
    }
}

#pragma warning restore 1591
