using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduledTaskPrint", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Sche" +
        "dules")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class ScheduledTaskPrint : EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTaskDelivery, System.ComponentModel.INotifyDataErrorInfo {
        
        private EvroLix.ScheduledTasks.Validators.ScheduledTaskPrintValidator _validator;

        private System.Collections.ObjectModel.ObservableCollection<EvroLix.ScheduledTasks.ScheduledTasksService.PaperSource> _paperSources;

        private System.Collections.ObjectModel.ObservableCollection<string> _printers;

        private bool _isDirty;
        
        private System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChangedEvent;

        private bool CollateField;

        private EvroLix.ScheduledTasks.ScheduledTasksService.Duplex DuplexModeField;

        private int FromPageField;

        private int NumberOfCopiesField;

        private EvroLix.ScheduledTasks.ScheduledTasksService.PageMode PageModeField;

        private EvroLix.ScheduledTasks.ScheduledTasksService.PrintPagesMode PagesModeField;

        private EvroLix.ScheduledTasks.ScheduledTasksService.PaperSize PaperSizeField;

        private EvroLix.ScheduledTasks.ScheduledTasksService.PaperSource PaperSourceField;

        private string PrinterField;

        private int ToPageField;

        private bool UseDefaultPaperSizeField;

        private bool UseDefaultPaperSourceField;

        public ScheduledTaskPrint(System.Collections.ObjectModel.ObservableCollection<string> printers, System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<EvroLix.ScheduledTasks.ScheduledTasksService.PaperSource>> paperSources) {
            this.Initialize();
            this.NumberOfCopies = 1;
            this.FromPage = 1;
            this.ToPage = 1;
            this.DuplexModeProxy = EvroLix.ScheduledTasks.ScheduledTasksService.Duplex.Default;
            this.PageModeProxy = EvroLix.ScheduledTasks.ScheduledTasksService.PageMode.All;
            _printers = printers;
            PaperSourcesPerPrinter = paperSources;
            if (Printers.Count > 0)
            {
                PrinterProxy = Printers[0];
            }
            if (!string.IsNullOrEmpty(Printer))
            {
                SetPaperSourceByPrinter(Printer);
            }
            IsDirty = true;
        }

        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserialized(System.Runtime.Serialization.StreamingContext c) {
            Common.Helpers.Log.Info("Entered ScheduledTaskPrint.OnDeserialized");
            Initialize();
        }

        private void Initialize()
        {
            _validator = new Validators.ScheduledTaskPrintValidator();
            _validator.ErrorsChanged += (s, e) =>
                {
                    if (ErrorsChangedEvent != null)
                    {
                        ErrorsChangedEvent(this, new DataErrorsChangedEventArgs(e.PropertyName));
                    }
                };

            PropertyChanged += (s, e) =>
            {
                if(string.Compare(e.PropertyName, "IsDirty") != 0 && !IsDirty)
                {
                    IsDirty = true;
                }
            };
        }

        /// <summary>
        /// Exposed paper sources for the selected printer
        /// </summary>
        public ObservableCollection<PaperSource> PaperSources {
            get {
                return _paperSources;
            }
            set {
                if (!object.ReferenceEquals(_paperSources, value)) {
                    _paperSources = value;
                    RaisePropertyChanged("PaperSources");
                }
            }
        }

        /// <summary>
        /// Every printer <-> corresponding paper source list are cached here 
        /// so user can switch between printers without losing the chosen paper sources
        /// Key is the printer name, Value the list of paper sources
        /// </summary>
        public Dictionary<string, ObservableCollection<PaperSource>> PaperSourcesPerPrinter { get; set; }

        public bool IsDirty
        {
            get { return _isDirty; }
            protected set
            {
                _isDirty = value;
                RaisePropertyChanged("IsDirty");
            }
        }

        public void ResetDirtyFlag()
        {
            _isDirty = false;
        }

        #region Local Properties

        /// <summary>
        /// From / To page logic
        /// </summary>

        public bool IsPagesModeAll
        {
            get
            {
                return PagesMode == PrintPagesMode.All;
            }
            set
            {
                if (value)
                {
                    PagesMode = PrintPagesMode.All;
                }
            }
        }

        public bool IsPagesModeFromTo
        {
            get
            {
                return PagesMode == PrintPagesMode.FromTo;
            }
            set
            {
                if (value)
                {
                    PagesMode = PrintPagesMode.FromTo;
                }
            }
        }

        /// <summary>
        /// Page mode logic
        /// </summary>
        public bool IsPageModeAll
        {
            get
            {
                return PageMode == PageMode.All;
            }
            set
            {
                if (value)
                {
                    PageMode = PageMode.All;
                }
            }
        }

        public bool IsPageModeOdd
        {
            get
            {
                return PageMode == PageMode.Odd;
            }
            set
            {
                if (value)
                {
                    PageMode = PageMode.Odd;
                }
            }
        }

        public bool IsPageModeEven
        {
            get
            {
                return PageMode == PageMode.Even;
            }
            set
            {
                if (value)
                {
                    PageMode = PageMode.Even;
                }
            }
        }

        #endregion

        #region ViewModel Methods and Properties

        public ObservableCollection<string> Printers
        {
            get
            {
                return _printers;
            }
            set
            {
                _printers = value;
            }
        }

        public string PrinterProxy
        {
            get
            {
                return Printer;
            }
            set
            {
                if (ValidatePrinterProxy(value))
                {
                    Printer = value;
                    SetPaperSourceByPrinter(value);
                    RaisePropertyChanged("PrinterProxy");
                }
            }
        }

        public PaperSource PaperSourceProxy
        {
            get
            {
                return PaperSource;
            }
            set
            {
                if (ValidatePaperSourceProxy(value))
                {
                    PaperSource = value;
                    UseDefaultPaperSource = value.Value == -1; //default paper source is a special one which means "use printer paper"
                    RaisePropertyChanged("PaperSourceProxy");
                }
            }
        }

        public Duplex DuplexModeProxy
        {
            get
            {
                return DuplexMode;
            }
            set
            {
                DuplexMode = value;
            }
        }

        public PageMode PageModeProxy
        {
            get
            {
                return PageMode;
            }
            set
            {
                PageMode = value;
            }
        }

        public void SetPaperSourceByPrinter(string printer)
        {
            if (string.IsNullOrEmpty(printer) || !PaperSourcesPerPrinter.ContainsKey(printer))
            {
                PaperSources = new ObservableCollection<PaperSource>();
                PaperSourceProxy = null;
                UseDefaultPaperSource = false;
            }
            else
            {
                PaperSources = PaperSourcesPerPrinter[printer];
                PaperSource pPaperSource = null;
                if (PaperSource != null)
                {
                    int paperSourceVal = PaperSource.Value;
                    foreach(PaperSource paper in PaperSources)
                    {
                        if(paper.Value == paperSourceVal)
                        {
                            //restore the previous value, when switching back between the printers
                            PaperSourceProxy = paper;
                            pPaperSource = paper;
                            break;
                        }
                    }
                }
                if (pPaperSource == null)
                {
                    foreach (PaperSource paper in PaperSources)
                    {
                        if (paper.Value == -1)
                        {
                            PaperSourceProxy = paper;
                        }
                    }
                    UseDefaultPaperSource = true;
                }
            }
        }

        # endregion

        #region INotifyDataErrorInfo interface

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add { ErrorsChangedEvent += value; }
            remove { ErrorsChangedEvent -= value; }
        }

        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        public bool HasErrors
        {
            get { return _validator.HasErrors; }
        }

        private bool ValidatePrinterProxy(string value)
        {
            return _validator.Required("PrinterProxy", Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_PRINTER, value);
        }

        private bool ValidatePaperSourceProxy(PaperSource value)
        {
            return _validator.Required("PaperSourceProxy", Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_PAPERSOURCE, value);
        }

        public void ClearValidationErrors()
        {
            _validator.Clear();
        }

        public bool Validate()
        {
            _validator.Clear();
            bool valid = ValidatePrinterProxy(PrinterProxy);
            valid &= ValidatePaperSourceProxy(PaperSourceProxy);
            return valid;
        }

        #endregion

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Collate {
            get {
                return this.CollateField;
            }
            set {
                if ((this.CollateField.Equals(value) != true)) {
                    this.CollateField = value;
                    this.RaisePropertyChanged("Collate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.Duplex DuplexMode {
            get {
                return this.DuplexModeField;
            }
            set {
                if ((this.DuplexModeField.Equals(value) != true)) {
                    this.DuplexModeField = value;
                    this.RaisePropertyChanged("DuplexMode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FromPage {
            get {
                return this.FromPageField;
            }
            set {
                if ((this.FromPageField.Equals(value) != true)) {
                    this.FromPageField = value;
                    this.RaisePropertyChanged("FromPage");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfCopies {
            get {
                return this.NumberOfCopiesField;
            }
            set {
                if ((this.NumberOfCopiesField.Equals(value) != true)) {
                    this.NumberOfCopiesField = value;
                    this.RaisePropertyChanged("NumberOfCopies");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.PageMode PageMode {
            get {
                return this.PageModeField;
            }
            set {
                if ((this.PageModeField.Equals(value) != true)) {
                    this.PageModeField = value;
                    this.RaisePropertyChanged("PageMode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.PrintPagesMode PagesMode {
            get {
                return this.PagesModeField;
            }
            set {
                if ((this.PagesModeField.Equals(value) != true)) {
                    this.PagesModeField = value;
                    this.RaisePropertyChanged("PagesMode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.PaperSize PaperSize {
            get {
                return this.PaperSizeField;
            }
            set {
                if ((object.ReferenceEquals(this.PaperSizeField, value) != true)) {
                    this.PaperSizeField = value;
                    this.RaisePropertyChanged("PaperSize");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.PaperSource PaperSource {
            get {
                return this.PaperSourceField;
            }
            set {
                if ((object.ReferenceEquals(this.PaperSourceField, value) != true)) {
                    this.PaperSourceField = value;
                    this.RaisePropertyChanged("PaperSource");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Printer {
            get {
                return this.PrinterField;
            }
            set {
                if ((object.ReferenceEquals(this.PrinterField, value) != true)) {
                    this.PrinterField = value;
                    this.RaisePropertyChanged("Printer");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ToPage {
            get {
                return this.ToPageField;
            }
            set {
                if ((this.ToPageField.Equals(value) != true)) {
                    this.ToPageField = value;
                    this.RaisePropertyChanged("ToPage");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseDefaultPaperSize {
            get {
                return this.UseDefaultPaperSizeField;
            }
            set {
                if ((this.UseDefaultPaperSizeField.Equals(value) != true)) {
                    this.UseDefaultPaperSizeField = value;
                    this.RaisePropertyChanged("UseDefaultPaperSize");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseDefaultPaperSource {
            get {
                return this.UseDefaultPaperSourceField;
            }
            set {
                if ((this.UseDefaultPaperSourceField.Equals(value) != true)) {
                    this.UseDefaultPaperSourceField = value;
                    this.RaisePropertyChanged("UseDefaultPaperSource");
                }
            }
        }
    }
}
