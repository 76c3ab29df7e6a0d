namespace SolviTix.Common.ImportExport.Format {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Transport {
        
        private DefinitionClass definitionField;
        
        private TargetChecksClass targetChecksField;
        
        private ImportUnitClass[] contentField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DefinitionClass Definition {
            get {
                return this.definitionField;
            }
            set {
                this.definitionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TargetChecksClass TargetChecks {
            get {
                return this.targetChecksField;
            }
            set {
                this.targetChecksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ImportUnit", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ImportUnitClass[] Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DefinitionClass {
        
        private TableClass[] predefinedField;
        
        private TableClass[] tableField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Table", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public TableClass[] Predefined {
            get {
                return this.predefinedField;
            }
            set {
                this.predefinedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Table", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TableClass[] Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableClass {
        
        private DescriptionsClassDescription[] descriptionsField;
        
        private ColumnClass[] columnField;
        
        private TableClassManyToOne[] manyToOneField;
        
        private TableClassSet[] setField;
        
        private string aliasField;
        
        private string nameField;
        
        private bool deletedField;
        
        private string descriptionField;
        
        private LogLevelEnum logLevelField;
        
        private bool logLevelFieldSpecified;
        
        private string recursionTableRefField;
        
        private System.Collections.Generic.List<string> _missingDependentTables;

        private System.Collections.Generic.List<string> _missingColumnsInDatabase;

        private System.Collections.Generic.List<string> _missingColumnsInFile;

        private System.Collections.Generic.Dictionary<System.Data.DataColumn, ColumnClass> _differingColumns;

        private System.Collections.Generic.Dictionary<string, RowClassValue> _missingReferencedTableRows;
        
        private bool _tableExists;

        private string _newName;

        private IdentifierInformation _identifierInfo;
        
        public TableClass() {
            this.deletedField = false;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public DescriptionsClassDescription[] Descriptions {
            get {
                return this.descriptionsField;
            }
            set {
                this.descriptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Column", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColumnClass[] Column {
            get {
                return this.columnField;
            }
            set {
                this.columnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ManyToOne", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TableClassManyToOne[] ManyToOne {
            get {
                return this.manyToOneField;
            }
            set {
                this.manyToOneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Set", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TableClassSet[] Set {
            get {
                return this.setField;
            }
            set {
                this.setField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LogLevelEnum LogLevel {
            get {
                return this.logLevelField;
            }
            set {
                this.logLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LogLevelSpecified {
            get {
                return this.logLevelFieldSpecified;
            }
            set {
                this.logLevelFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RecursionTableRef {
            get {
                return this.recursionTableRefField;
            }
            set {
                this.recursionTableRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal IdentifierInformation IdentifierInfo
        {
            get
            {
                if (_identifierInfo == null)
                {
                    _identifierInfo = TransportTools.GetIdentifierInfo(this);
                }
                return _identifierInfo;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal string NewName
        {
            get { return _newName; }
            set { _newName = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool HasNewName
        {
            get { return !string.IsNullOrEmpty(_newName); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TableExists
        {
            get { return _tableExists; }
            set { _tableExists = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<string> MissingColumnsInDatabase
        {
            get { return _missingColumnsInDatabase; }
            set { _missingColumnsInDatabase = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasMissingColumnsInDatabase
        {
            get { return _missingColumnsInDatabase != null && _missingColumnsInDatabase.Count > 0; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<string> MissingColumnsInFile
        {
            get { return _missingColumnsInFile; }
            set { _missingColumnsInFile = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasMissingColumnsInFile
        {
            get { return _missingColumnsInFile != null &&_missingColumnsInFile.Count > 0; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.Dictionary<System.Data.DataColumn, ColumnClass> DifferingColumns
        {
            get { return _differingColumns; }
            set { _differingColumns = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasDifferingColumns
        {
            get { return _differingColumns != null && _differingColumns.Count > 0; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<string> MissingDependentTables
        {
            get { return _missingDependentTables; }
            set { _missingDependentTables = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasMissingDependentTables
        {
            get { return _missingDependentTables != null && _missingDependentTables.Count > 0; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsIdentical
        {
            get { return TableExists && !HasDifferingColumns && !HasMissingColumnsInDatabase && !HasMissingColumnsInFile && !HasMissingDependentTables; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.Dictionary<string, RowClassValue> MissingReferencedTableRows
        {
            get { return _missingReferencedTableRows; }
            set { _missingReferencedTableRows = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasMissingReferencedTableRows
        {
            get { return _missingReferencedTableRows != null && _missingReferencedTableRows.Count > 0; }
        }

        public void AddDifferingColumns(System.Collections.Generic.Dictionary<System.Data.DataColumn, ColumnClass> columns)
        {
            if (_differingColumns == null)
            {
                _differingColumns = new System.Collections.Generic.Dictionary<System.Data.DataColumn, ColumnClass>();
            }
            foreach (System.Data.DataColumn column in columns.Keys)
            {
                _differingColumns[column] = columns[column];
            }
        }

        public void AddMissingDependentTables(System.Collections.Generic.List<string> tables)
        {
            if (_missingDependentTables == null)
            {
                _missingDependentTables = new System.Collections.Generic.List<string>();
            }
            foreach (string tableName in tables)
            {
                if (!_missingDependentTables.Contains(tableName))
                {
                    _missingDependentTables.Add(tableName);
                }
            }
        }

        public void AddMissingColumnsInDatabase(System.Collections.Generic.List<string> columns)
        {
            if (_missingColumnsInDatabase == null)
            {
                _missingColumnsInDatabase = new System.Collections.Generic.List<string>();
            }
            foreach (string columnName in columns)
            {
                if (!_missingColumnsInDatabase.Contains(columnName))
                {
                    _missingColumnsInDatabase.Add(columnName);
                }
            }
        }

        public void AddMissingColumnsInFile(System.Collections.Generic.List<string> columns)
        {
            if (_missingColumnsInFile == null)
            {
                _missingColumnsInFile = new System.Collections.Generic.List<string>();
            }
            foreach (string columnName in columns)
            {
                if (!_missingColumnsInFile.Contains(columnName))
                {
                    _missingColumnsInFile.Add(columnName);
                }
            }
        }

        public void AddMissingReferencedTableRows(System.Collections.Generic.Dictionary<string, RowClassValue> tableRows)
        {
            if (_missingReferencedTableRows == null)
            {
                _missingReferencedTableRows = new System.Collections.Generic.Dictionary<string, RowClassValue>();
            }
            foreach (string columnName in tableRows.Keys)
            {
                _missingReferencedTableRows[columnName] = tableRows[columnName];
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DescriptionsClassDescription {
        
        private string langField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ImportUnitClass {
        
        private TableContentClass[] tableContentField;
        
        private FileContentClass[] fileContentField;
        
        private System.Collections.Generic.List<TableContentClass> _tableContentsWithIssues;
        
        private System.Collections.Generic.List<FileContentClass> _fileContentsWithIssues;

        [System.Xml.Serialization.XmlElementAttribute("TableContent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TableContentClass[] TableContent {
            get {
                return this.tableContentField;
            }
            set {
                this.tableContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FileContent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FileContentClass[] FileContent {
            get {
                return this.fileContentField;
            }
            set {
                this.fileContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Collections.Generic.List<TableContentClass> TablesContentsWithIssues
        {
            get { return _tableContentsWithIssues; }
            set { _tableContentsWithIssues = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<FileContentClass> FileContentsWithIssues
        {
            get { return _fileContentsWithIssues; }
            set { _fileContentsWithIssues = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasDiscrepancies
        {
            get
            {
                if (_tableContentsWithIssues != null && _tableContentsWithIssues.Count > 0)
                {
                    return true;
                }
                if (_fileContentsWithIssues != null && _fileContentsWithIssues.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableContentClass : ContentBase, System.ICloneable {
        
        private RowClass[] rowField;
        
        private System.Collections.Generic.List<RowClass> _rowsMissingForeignKeys;
        
        private System.Collections.Generic.List<FileContentClass> _invalidFileContents;
        
        [System.Xml.Serialization.XmlElementAttribute("Row", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RowClass[] Row {
            get {
                return this.rowField;
            }
            set {
                this.rowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasRows {
            get {
                return !(Row == null);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<RowClass> RowsMissingForeignKeys
        {
            get { return _rowsMissingForeignKeys; }
            set { _rowsMissingForeignKeys = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasRowsMissingForeignKeys
        {
            get { return _rowsMissingForeignKeys != null && _rowsMissingForeignKeys.Count > 0; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<FileContentClass> InvalidFileContents
        {
            get { return _invalidFileContents; }
            set { _invalidFileContents = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasInvalidFileContents
        {
            get { return _invalidFileContents != null && _invalidFileContents.Count > 0; }
        }
        
        public object Clone()
        {
            TableContentClass retval = new TableContentClass()
            {
                Operation = this.Operation,
                TableRef = this.TableRef,
                OperationSpecified = this.OperationSpecified,
                Description = this.Description,
            };
            return retval;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RowClass : System.ICloneable {
        
        private RowClassValue[] valueField;
        
        private TableContentClass[] tableContentField;
        
        private FileContentClass[] fileContentField;
        
        private bool deletedField;
        
        private string _key;
        
        private string _isIdent;
        
        private System.Collections.Generic.List<RowClassValue> _identifiers;
        
        private System.Collections.Generic.List<RowClassValue> _keyValues;
        
        private System.Collections.Generic.List<RowClassValue> _isIdentValues;
        
        private System.Collections.Generic.List<RowClassValue> _referenceValues;
        
        private bool _isInitialDatabaseContent;
        
        private bool _isInitialized = false;
        
        private RowClass _redirectRow = null;
        
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<RowClassValue>> _missingForeignReferences = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<RowClassValue>>();
        
        private bool _ignoreCannotImportedStatus;

		private SolviTix.Common.ImportExport.ImporterClasses.RowState _rowState;

		private SolviTix.Common.ImportExport.ImporterClasses.RowState _parentRowState;

		private bool _rowStateInitialized = false;
		
		private bool _isUpRefRow = false;
        
        public RowClass() {
            this.deletedField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RowClassValue[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TableContent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TableContentClass[] TableContent {
            get {
                return this.tableContentField;
            }
            set {
                this.tableContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FileContent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FileContentClass[] FileContent {
            get {
                return this.fileContentField;
            }
            set {
                this.fileContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasTableContent {
            get {
                return !(TableContent == null);
            }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool RowStateInitialized
        {
            get { return _rowStateInitialized; }
            set { _rowStateInitialized = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal System.Collections.Generic.List<RowClassValue> IsIdentValues
        {
            get { return _isIdentValues; }
            set { _isIdentValues = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal System.Collections.Generic.List<RowClassValue> ReferenceValues
        {
            get { return _referenceValues; }
            set { _referenceValues = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool IsUpRefRow
        {
            get { return _isUpRefRow; }
            set { _isUpRefRow = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal SolviTix.Common.ImportExport.ImporterClasses.RowState ParentRowState
        {
            get { return _parentRowState; }
            set { _parentRowState = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal SolviTix.Common.ImportExport.ImporterClasses.RowState RowState
        {
            get { return _rowState; }
            set { _rowState = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool IsInitialDatabaseContent
        {
            get { return _isInitialDatabaseContent; }
            set { _isInitialDatabaseContent = value; }
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal string Key
        {
            get { return _key; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal string IsIdentifierKey
        {
            get { return _isIdent; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal System.Collections.Generic.List<RowClassValue> Identifiers
        {
            get { return _identifiers; }
        } 

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal System.Collections.Generic.List<RowClassValue> KeyValues
        {
            get { return _keyValues; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool IdentifiersInitialized
        {
            get { return _isInitialized; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool HasRedirectRow
        {
            get { return _redirectRow != null; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal RowClass RedirectRow
        {
            get { return _redirectRow; }
            set { _redirectRow = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<RowClassValue>> MissingForeignReferences
        {
            get { return _missingForeignReferences; }
            set { _missingForeignReferences = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool IgnoreCannotImportStatus
        {
            get { return _ignoreCannotImportedStatus; }
            set { _ignoreCannotImportedStatus = value; }
        }
        
        internal void SetKeyInformation(string key, string isIdentifierKey, System.Collections.Generic.List<RowClassValue> referenceValues, System.Collections.Generic.List<RowClassValue> isIdentValues, System.Collections.Generic.List<RowClassValue> keyValues)
        {
            _key = key;
            _isIdent = isIdentifierKey;
            _keyValues = keyValues;
            _isIdentValues = isIdentValues;
            _referenceValues = referenceValues;
            _identifiers = new System.Collections.Generic.List<RowClassValue>(keyValues);
            _identifiers.AddRange(isIdentValues);
            _identifiers.AddRange(referenceValues);
            _isInitialized = true;
        }
        
        public object Clone()
        {
            RowClass retval = new RowClass()
            {
                Deleted = this.Deleted,
                FileContent = this.FileContent,
            };
            return retval;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class RowClassValue {
        
        private string nameField;
        
        private bool isCalculatedField;
        
        private bool isCalculatedFieldSpecified;
        
        private string valueField;
        
        private string _oldValue;
        
        public RowClassValue()
            : base()
        {
        }
        
        public RowClassValue(string name, string value)
            : base()
        {
            this.Name = name;
            this.Value = value;
        }
        
        public RowClassValue(string name, string value, bool isCalculated)
            : base()
        {
            this.Name = name;
            this.Value = value;
            this.IsCalculated = isCalculated;
            this.isCalculatedFieldSpecified = isCalculated;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsCalculated {
            get {
                return this.isCalculatedField;
            }
            set {
                this.isCalculatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCalculatedSpecified {
            get {
                return this.isCalculatedFieldSpecified;
            }
            set {
                this.isCalculatedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool HasOldValue
        {
            get { return !string.IsNullOrEmpty(_oldValue); }
        }
        
        internal void SetNewValue(string newValue)
        {
            if(newValue != this.Value)
            {
                this._oldValue = this.Value;
                this.Value = newValue;
            }
        }
        
        internal void SetOldValue(string oldValue)
        {
            this._oldValue = oldValue;
        }
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        internal string OldValue
        {
            get { return _oldValue; }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FileContentClass : ContentBase {
        
        private string fileRefField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileRef
        {
            get
            {
                return this.fileRefField;
            }
            set
            {
                this.fileRefField = value;
            }
        }
    }
}
