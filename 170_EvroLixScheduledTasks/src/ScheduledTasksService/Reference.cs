namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduledTask", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduledTaskDefinition))]
    public class ScheduledTask : ReportObject, System.ComponentModel.INotifyDataErrorInfo {
        
        private bool BookValidField;
        
        private bool EnabledField;
        
        private System.DateTime EndTimeField;
        
        private System.DateTime LastRunField;
        
        private double LastRunDurationField;
        
        private string LastRunMessageField;
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.ExecutionStatus LastRunStatusField;
        
        private System.DateTime NextRunField;
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.ScheduleOutputFormat OutputFormatField;
        
        private string OwnerField;
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.SsoProvider RunAsUserAuthenticationField;
        
        private string RunAsUserNameField;
        
        private string RunAsUserPasswordField;
        
        private System.DateTime StartTimeField;
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.TimeZone TimeZoneField;
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.ScheduleType TypeField;

        private DateTime _endTimeDatePart;
        private DateTime _endTimeTimePart;
        private Boolean _isEndTimeModeNever;
        
        protected EvroLix.ScheduledTasks.Validators.ScheduledTaskValidator _validator;
        
        private bool _isDirty;

        private Dictionary<String, List<EvroLix.ScheduledTasks.Validators.ValidationErrorInfo>> _validationErrors;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BookValid {
            get {
                return this.BookValidField;
            }
            set {
                if ((this.BookValidField.Equals(value) != true)) {
                    this.BookValidField = value;
                    this.RaisePropertyChanged("BookValid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndTime {
            get {
                return this.EndTimeField;
            }
            set {
                if ((this.EndTimeField.Equals(value) != true)) {
                    this.EndTimeField = value;
                    this.RaisePropertyChanged("EndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastRun {
            get {
                return this.LastRunField;
            }
            set {
                if ((this.LastRunField.Equals(value) != true)) {
                    this.LastRunField = value;
                    this.RaisePropertyChanged("LastRun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double LastRunDuration {
            get {
                return this.LastRunDurationField;
            }
            set {
                if ((this.LastRunDurationField.Equals(value) != true)) {
                    this.LastRunDurationField = value;
                    this.RaisePropertyChanged("LastRunDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastRunMessage {
            get {
                return this.LastRunMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.LastRunMessageField, value) != true)) {
                    this.LastRunMessageField = value;
                    this.RaisePropertyChanged("LastRunMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.ExecutionStatus LastRunStatus {
            get {
                return this.LastRunStatusField;
            }
            set {
                if ((this.LastRunStatusField.Equals(value) != true)) {
                    this.LastRunStatusField = value;
                    this.RaisePropertyChanged("LastRunStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime NextRun {
            get {
                return this.NextRunField;
            }
            set {
                if ((this.NextRunField.Equals(value) != true)) {
                    this.NextRunField = value;
                    this.RaisePropertyChanged("NextRun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.ScheduleOutputFormat OutputFormat {
            get {
                return this.OutputFormatField;
            }
            set {
                if ((this.OutputFormatField.Equals(value) != true)) {
                    this.OutputFormatField = value;
                    this.RaisePropertyChanged("OutputFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Owner {
            get {
                return this.OwnerField;
            }
            set {
                if ((object.ReferenceEquals(this.OwnerField, value) != true)) {
                    this.OwnerField = value;
                    this.RaisePropertyChanged("Owner");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.SsoProvider RunAsUserAuthentication {
            get {
                return this.RunAsUserAuthenticationField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAsUserAuthenticationField, value) != true)) {
                    this.RunAsUserAuthenticationField = value;
                    this.RaisePropertyChanged("RunAsUserAuthentication");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RunAsUserName {
            get {
                return this.RunAsUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAsUserNameField, value) != true)) {
                    this.RunAsUserNameField = value;
                    this.RaisePropertyChanged("RunAsUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RunAsUserPassword {
            get {
                return this.RunAsUserPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAsUserPasswordField, value) != true)) {
                    this.RunAsUserPasswordField = value;
                    this.RaisePropertyChanged("RunAsUserPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                if ((this.StartTimeField.Equals(value) != true)) {
                    this.StartTimeField = value;
                    this.RaisePropertyChanged("StartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.TimeZone TimeZone {
            get {
                return this.TimeZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.TimeZoneField, value) != true)) {
                    this.TimeZoneField = value;
                    this.RaisePropertyChanged("TimeZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.ScheduleType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }

        #region Custom Logic

        public ScheduledTask(ScheduledTasksContext context) : base(context) {
            this.Initialize();

            this.StartTime = DateTime.Now;
            this.EndTime = DateTime.MaxValue;

            this._isEndTimeModeNever = true;
            this._endTimeDatePart = DateTime.Now;
            this._endTimeTimePart = DateTime.Now;

            this.OutputFormat = ScheduleOutputFormat.Pdf;
            this.RunAsUserAuthentication = context.SsoProviders.Count > 0 ? context.SsoProviders[0] : null;

            this.IsDirty = true; // Must be called at end!
        }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext c) {
            this._isEndTimeModeNever = this.EndTime.Equals(DateTime.MaxValue);
            if (this.EndTime.Date.Equals(DateTime.MaxValue.Date)) {
                this._endTimeDatePart = DateTime.Now.Date;
            }
            else {
                this._endTimeDatePart = this.EndTime.Date;
            }
            if (this.EndTime.TimeOfDay.Equals(DateTime.MaxValue.TimeOfDay)) {
                this._endTimeTimePart = DateTime.Now;
            }
            else {
                this._endTimeTimePart = CombineDateAndTime(DateTime.Now, this.EndTime);
            }

            this.Initialize();
        }

        private void Initialize() {
            this._validator = new EvroLix.ScheduledTasks.Validators.ScheduledTaskValidator();
            this._validator.ErrorsChanged += (s, e) => {
                this.AddToGlobalErrorList(this, e);

                if (this.ErrorsChanged != null) {
                    this.ErrorsChanged(this, e);
                }
            };

            this.PropertyChanged += this.ScheduledTask_PropertyChanged;

            this._validationErrors = new Dictionary<String, List<EvroLix.ScheduledTasks.Validators.ValidationErrorInfo>>();
        }

        /// <summary>
        /// Handles the standard properties changed method to set to dirty.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void ScheduledTask_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (string.Compare(e.PropertyName, "IsDirty") != 0 && !this.IsDirty) {
                this.IsDirty = true;
            }
        }

        public virtual bool IsDirty {
            get { return this._isDirty; }
            protected set {
                this._isDirty = value;
                this.RaisePropertyChanged("IsDirty");
            }
        }

        public bool IsEndTimeModeNever {
            get {
                return this._isEndTimeModeNever;
            }
            set {
                DateTime? ed = null;

                if (value) {
                    ed = DateTime.MaxValue;
                }
                else {
                    ed = CombineDateAndTime(this._endTimeDatePart, this._endTimeTimePart);
                }
                
                // Validate Enddate & EndTime first
                if (!value) {
                    this.ValidateEndTime(ed.Value);
                    this.EndTime = ed.Value;
                }
                else {
                    this.ValidateEndTime(this.StartTime.AddMinutes(1));
                    this.EndTime = ed.Value;
                }

                this._isEndTimeModeNever = value;

                this.RaisePropertyChanged("IsEndTimeModeNever");
                this.RaisePropertyChanged("EndTimeDatePart");
                this.RaisePropertyChanged("EndTimeTimePart");
            }
        }

        public DateTime EndTimeDatePart {
            get {
                return this._endTimeDatePart;
            }
            set {
                DateTime d = CombineDateAndTime(value, this._endTimeTimePart);

                this.ValidateEndTime(d);

                this._endTimeDatePart = value;
                this.IsEndTimeModeNever = false;

                this.RaisePropertyChanged("EndTimeDatePart");
                this.RaisePropertyChanged("EndTimeTimePart");
            }
        }

        public DateTime EndTimeTimePart {
            get {
                return this._endTimeTimePart;
            }
            set {
                DateTime d = CombineDateAndTime(this._endTimeDatePart, value);

                this.ValidateEndTime(d);

                this._endTimeTimePart = d;
                this.IsEndTimeModeNever = false;

                this.RaisePropertyChanged("EndTimeDatePart");
                this.RaisePropertyChanged("EndTimeTimePart");
            }
        }

        public override string LocalizedName {
            get {
                return base.LocalizedName;
            }
            set {
                base.LocalizedName = value;
                this.ValidateLocalizedNames(value);
            }
        }

        public override void SetLocalizedName(System.Globalization.CultureInfo ci, String value) {
            base.SetLocalizedName(ci, value);
            this.ValidateLocalizedNames(value);
        }

        #region Proxy Properties (Validation-Only)

        public DateTime? StartTimeProxy {
            get {
                return new DateTime?(this.StartTime);
            }
            set {
                if (this.ValidateStartTimeProxy(value)) {
                    this.StartTime = Convert.ToDateTime(value);
                }
            }
        }

        public DateTime? StartTimeTimePart {
            get {
                return new DateTime?(this.StartTime);
            }
            set {
                if (this.ValidateStartTimeTimePartProxy(value)) {
                    this.StartTimeProxy = new DateTime?(CombineDateAndTime(this.StartTime, value.Value));
                }
            }
        }

        public ScheduleOutputFormat OutputFormatProxy {
            get {
                return this.OutputFormat;
            }
            set {
                if (this.ValidateOutputFormat(value)) {
                    this.OutputFormat = value;
                }
            }
        }

        public SsoProvider RunAsUserAuthenticationProxy {
            get {
                return this.RunAsUserAuthentication;
            }
            set {
                if (this.ValidateRunAsUserAuthenticationProxy(value)) {
                    this.RunAsUserAuthentication = value;
                }
            }
        }

        public String RunAsUserNameProxy {
            get {
                return this.RunAsUserName;
            }
            set {
                if (this.ValidateRunAsUserNameProxy(value)) {
                    this.RunAsUserName = value;
                }
            }
        }

        #endregion Proxy Properties

        /// <summary>
        /// Here we have the collection of all validation errors. Only read-only! 
        /// </summary>
        public List<EvroLix.ScheduledTasks.Validators.ValidationErrorInfo> ValidationErrors {
            get {
                var result = new List<EvroLix.ScheduledTasks.Validators.ValidationErrorInfo>();

                foreach (String prop in this._validationErrors.Keys) {
                    var errorList = this._validationErrors[prop];

                    if (errorList != null) {
                        result.AddRange(errorList);
                    }
                }

                return result;
            }
        }

        protected virtual void AddToGlobalErrorList(System.ComponentModel.INotifyDataErrorInfo info, DataErrorsChangedEventArgs e) {
            if (!this._validationErrors.ContainsKey(e.PropertyName)) {
                this._validationErrors.Add(e.PropertyName, new List<EvroLix.ScheduledTasks.Validators.ValidationErrorInfo>());
            }

            this._validationErrors[e.PropertyName] = (List<EvroLix.ScheduledTasks.Validators.ValidationErrorInfo>)info.GetErrors(e.PropertyName);     // cast to List
        }

        #region INotifyDataErrorInfo members

        protected virtual void OnErrorsChanged(object sender, DataErrorsChangedEventArgs e) {
            if (this.ErrorsChanged != null) {
                this.ErrorsChanged(sender, e);
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public System.Collections.IEnumerable GetErrors(String propertyName) {
            return this._validator.GetErrors(propertyName);
        }

        public bool HasErrors {
            get { return this._validator.HasErrors; }
        }

        #endregion // INotifyDataErrorInfo members

        #region Validation

        private bool ValidateLocalizedNames(String value) {
            bool result = true;

            result &= this.ValidateLocalizedNames("LocalizedName", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_NAME, value);

            return result;
        }

        protected bool ValidateLocalizedNames(String propertyName, String propertyDisplayName, String localizedName) {
            return this._validator.Required(propertyName, propertyDisplayName, localizedName);
        }

        private bool ValidateAuthenticationType(SsoProvider value) {
            return this._validator.AuthenticationTypeMustNotBeUnknown("RunAsUserAuthenticationProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_RUNASUSERAUTHENTICATION, value);
        }

        /// <summary>
        /// Validates the enddate.
        /// </summary>
        private bool ValidateEndTimeDatePart(DateTime value) {
            bool result = true;

            result &= this._validator.Required("EndTimeDatePart", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ENDTIME, new DateTime?(value));
            result &= this._validator.EndTimeMustBeLaterThanStartTime("EndTimeDatePart", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ENDTIME_LATER_STARTTIME, this.StartTime, value);

            return result;
        }

        /// <summary>
        /// Validates the endtime timepart.
        /// </summary>
        private bool ValidateEndTimeTimePart(DateTime value) {
            bool result = true;

            result &= this._validator.Required("EndTimeTimePart", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ENDTIMETIMEPART, new DateTime?(value));
            result &= this._validator.EndTimeMustBeLaterThanStartTime("EndTimeTimePart", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ENDTIME_LATER_STARTTIME, this.StartTime, value);

            return result;
        }

        /// <summary>
        /// Validates the endtime.
        /// </summary>
        private bool ValidateEndTime(DateTime value) {
            bool result = true;

            result &= this.ValidateEndTimeDatePart(value);
            result &= this.ValidateEndTimeTimePart(value);

            result &= this._validator.Required("EndTime", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ENDTIME, new DateTime?(value));
            result &= this._validator.EndTimeMustBeLaterThanStartTime("EndTime", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ENDTIME_LATER_STARTTIME, this.StartTime, value);

            return result;
        }

        /// <summary>
        /// Validates the starttime.
        /// </summary>
        private bool ValidateStartTimeProxy(DateTime? value) {
            bool result = this._validator.Required("StartTimeProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_STARTTIME, value);

            if (!this.IsEndTimeModeNever) {
                result = this._validator.EndTimeMustBeLaterThanStartTime("EndTimeDatePart", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ENDTIME_LATER_STARTTIME, value, this.EndTime);
            }

            return result;
        }

        /// <summary>
        /// Validates the starttime timepart.
        /// </summary>
        private bool ValidateStartTimeTimePartProxy(DateTime? value) {
            return this._validator.Required("StartTimeTimePartProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_STARTTIMETIMEPART, value);
        }

        private bool ValidateOutputFormat(ScheduleOutputFormat value) {
            return this._validator.OutputFormatMustNotBeUnknown("OutputFormatProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_OUTPUT, value);
        }

        private bool ValidateRunAsUserAuthenticationProxy(SsoProvider value) {
            return this._validator.AuthenticationTypeMustNotBeUnknown("RunAsUserAuthenticationProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_AUTHENTICATIONTYPE_WRONG, value);
        }

        private Boolean ValidateRunAsUserNameProxy(String value) {
            return this._validator.Required("RunAsUserNameProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_RUNASUSER, value);
        }

        #endregion Validation

        #region Public Methods

        /// <summary>
        /// Validates the whole schedule at the end, in order complete validation steps.
        /// </summary>
        public virtual bool Validate() {
            this._validator.Clear();

            bool result = this.ValidateAuthenticationType(this.RunAsUserAuthenticationProxy);
            if (!this.IsEndTimeModeNever) {
                result &= this.ValidateEndTime(this.EndTime);
            }

            if (this.Type == ScheduleType.Export) {
                result &= this.ValidateOutputFormat(this.OutputFormatProxy);
            }

            result &= this.ValidateRunAsUserAuthenticationProxy(this.RunAsUserAuthenticationProxy);
            result &= this.ValidateRunAsUserNameProxy(this.RunAsUserNameProxy);
            result &= this.ValidateStartTimeProxy(this.StartTimeProxy);
            result &= this.ValidateStartTimeTimePartProxy(this.StartTimeTimePart);
            result &= this.ValidateLocalizedNames(this.LocalizedName);

            return result;
        }

        private DateTime CombineDateAndTime(DateTime date, DateTime time) {
            var d = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
            return d;
        }

        #endregion Public Methods

        #endregion
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ParameterSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.MemberSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.DescendantsSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.ChildrenSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeOnLevelSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeOverLevelsSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.LevelSelection))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class ParameterSelection : EvroLix.ScheduledTasks.ScheduledTasksService.XmlObject {
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelectionType TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelectionType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MemberSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class MemberSelection : EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelection {
        
        private string CaptionField;
        
        private string UniqueNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption {
            get {
                return this.CaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CaptionField, value) != true)) {
                    this.CaptionField = value;
                    this.RaisePropertyChanged("Caption");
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
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="RangeSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeOnLevelSelection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.RangeOverLevelsSelection))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class RangeSelection : EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelection {
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.MemberSelection FromField;
        
        private EvroLix.ScheduledTasks.ScheduledTasksService.MemberSelection ToField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.MemberSelection From {
            get {
                return this.FromField;
            }
            set {
                if ((object.ReferenceEquals(this.FromField, value) != true)) {
                    this.FromField = value;
                    this.RaisePropertyChanged("From");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.MemberSelection To {
            get {
                return this.ToField;
            }
            set {
                if ((object.ReferenceEquals(this.ToField, value) != true)) {
                    this.ToField = value;
                    this.RaisePropertyChanged("To");
                }
            }
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="RangeOverLevelsSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class RangeOverLevelsSelection : EvroLix.ScheduledTasks.ScheduledTasksService.RangeSelection {
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="RangeOnLevelSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class RangeOnLevelSelection : EvroLix.ScheduledTasks.ScheduledTasksService.RangeSelection {
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DescendantsSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class DescendantsSelection : EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelection {
        
        private string CaptionField;
        
        private string UniqueNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption {
            get {
                return this.CaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CaptionField, value) != true)) {
                    this.CaptionField = value;
                    this.RaisePropertyChanged("Caption");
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
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="LevelSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class LevelSelection : EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelection {
        
        private string CaptionField;
        
        private string UniqueNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption {
            get {
                return this.CaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CaptionField, value) != true)) {
                    this.CaptionField = value;
                    this.RaisePropertyChanged("Caption");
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
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ChildrenSelection", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class ChildrenSelection : EvroLix.ScheduledTasks.ScheduledTasksService.ParameterSelection {
        
        private string CaptionField;
        
        private string UniqueNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption {
            get {
                return this.CaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CaptionField, value) != true)) {
                    this.CaptionField = value;
                    this.RaisePropertyChanged("Caption");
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
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="BookTree", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class BookTree : EvroLix.ScheduledTasks.ScheduledTasksService.XmlObject {
        
        private System.Collections.ObjectModel.ObservableCollection<EvroLix.ScheduledTasks.ScheduledTasksService.BookFolder> FoldersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<EvroLix.ScheduledTasks.ScheduledTasksService.BookFolder> Folders {
            get {
                return this.FoldersField;
            }
            set {
                if ((object.ReferenceEquals(this.FoldersField, value) != true)) {
                    this.FoldersField = value;
                    this.RaisePropertyChanged("Folders");
                }
            }
        }
    }
}
