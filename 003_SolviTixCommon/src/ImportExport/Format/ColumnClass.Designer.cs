#pragma warning disable 1591

namespace SolviTix.Common.ImportExport.Format {
    using System;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ComponentModel;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ColumnClass {
        
        private string nameField;
        
        private DataTypeEnum dataTypeField;

        private bool dataTypeFieldSpecified;

        private string lengthField;

        private bool allowNullField;

        private bool allowNullFieldSpecified;

        private bool isKeyField;

        private bool isKeyFieldSpecified;

        private bool isIdentifierField;

        private bool isIdentifierFieldSpecified;

        private bool isTableRefField;

        private bool isTableRefFieldSpecified;

        private bool isColumnRefField;

        private bool isColumnRefFieldSpecified;

        private bool deletedField;

        private bool dontExportField;

        private bool dontExportFieldSpecified;

        private string generatorPatternField;

        private string generatorMinvalField;

        private bool isCalculatedField;
        
        private bool isCalculatedFieldSpecified;

        private string formulaField;
        public ColumnClass() {
            this.deletedField = false;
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
        public DataTypeEnum DataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataTypeSpecified {
            get {
                return this.dataTypeFieldSpecified;
            }
            set {
                this.dataTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowNull {
            get {
                return this.allowNullField;
            }
            set {
                this.allowNullField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowNullSpecified {
            get {
                return this.allowNullFieldSpecified;
            }
            set {
                this.allowNullFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsKey {
            get {
                return this.isKeyField;
            }
            set {
                this.isKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsKeySpecified {
            get {
                return this.isKeyFieldSpecified;
            }
            set {
                this.isKeyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsIdentifier {
            get {
                return this.isIdentifierField;
            }
            set {
                this.isIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsIdentifierSpecified {
            get {
                return this.isIdentifierFieldSpecified;
            }
            set {
                this.isIdentifierFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsTableRef {
            get {
                return this.isTableRefField;
            }
            set {
                this.isTableRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsTableRefSpecified {
            get {
                return this.isTableRefFieldSpecified;
            }
            set {
                this.isTableRefFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsColumnRef {
            get {
                return this.isColumnRefField;
            }
            set {
                this.isColumnRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsColumnRefSpecified {
            get {
                return this.isColumnRefFieldSpecified;
            }
            set {
                this.isColumnRefFieldSpecified = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DontExport {
            get {
                return this.dontExportField;
            }
            set {
                this.dontExportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DontExportSpecified {
            get {
                return this.dontExportFieldSpecified;
            }
            set {
                this.dontExportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GeneratorPattern {
            get {
                return this.generatorPatternField;
            }
            set {
                this.generatorPatternField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string GeneratorMinval {
            get {
                return this.generatorMinvalField;
            }
            set {
                this.generatorMinvalField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Formula {
            get {
                return this.formulaField;
            }
            set {
                this.formulaField = value;
            }
        }
        public bool HasFormula {
            get {
                return !String.IsNullOrEmpty(Formula);
            }
        }
    }

}
#pragma warning restore 1591
