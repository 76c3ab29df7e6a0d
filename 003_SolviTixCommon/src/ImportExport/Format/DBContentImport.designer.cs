#pragma warning disable 1591

namespace SolviTix.Common.ImportExport.Format
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class TargetChecksClass {
		
		private TargetChecksClassTableCheck[] tableCheckField;
		
		private TargetChecksClassContentCheck[] contentCheckField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("TableCheck", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public TargetChecksClassTableCheck[] TableCheck {
			get {
				return this.tableCheckField;
			}
			set {
				this.tableCheckField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ContentCheck", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public TargetChecksClassContentCheck[] ContentCheck {
			get {
				return this.contentCheckField;
			}
			set {
				this.contentCheckField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class TargetChecksClassTableCheck {
		
		private DescriptionsClassDescription[] descriptionsField;
		
		private string tableField;
		
		private TableCheckTypeEnum checkTypeField;
		
		private bool checkTypeFieldSpecified;
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Table {
			get {
				return this.tableField;
			}
			set {
				this.tableField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public TableCheckTypeEnum CheckType {
			get {
				return this.checkTypeField;
			}
			set {
				this.checkTypeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CheckTypeSpecified {
			get {
				return this.checkTypeFieldSpecified;
			}
			set {
				this.checkTypeFieldSpecified = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class TargetChecksClassContentCheck {
		
		private TargetChecksClassContentCheckCheckSet[] checkSetField;
		
		private string tableRefField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("CheckSet", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public TargetChecksClassContentCheckCheckSet[] CheckSet {
			get {
				return this.checkSetField;
			}
			set {
				this.checkSetField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string TableRef {
			get {
				return this.tableRefField;
			}
			set {
				this.tableRefField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class TargetChecksClassContentCheckCheckSet {
		
		private DescriptionsClassDescription[] descriptionsField;
		
		private RowClass[] rowField;
		
		/// <remarks/>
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
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Row", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public RowClass[] Row {
			get {
				return this.rowField;
			}
			set {
				this.rowField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class TableClassManyToOne {
		
		private TableClassManyToOneKey[] keyField;
		
		private string nameField;
		
		private string tableRefField;
		
		private bool followUpRefField;
		
		private bool followUpRefFieldSpecified;
		
		private string upRefMatchColumnField;
		
		private bool isParentRefField;
		
		private bool isParentRefFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Key", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public TableClassManyToOneKey[] Key {
			get {
				return this.keyField;
			}
			set {
				this.keyField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string TableRef {
			get {
				return this.tableRefField;
			}
			set {
				this.tableRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool FollowUpRef {
			get {
				return this.followUpRefField;
			}
			set {
				this.followUpRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FollowUpRefSpecified {
			get {
				return this.followUpRefFieldSpecified;
			}
			set {
				this.followUpRefFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string UpRefMatchColumn {
			get {
				return this.upRefMatchColumnField;
			}
			set {
				this.upRefMatchColumnField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool IsParentRef {
			get {
				return this.isParentRefField;
			}
			set {
				this.isParentRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsParentRefSpecified {
			get {
				return this.isParentRefFieldSpecified;
			}
			set {
				this.isParentRefFieldSpecified = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class TableClassManyToOneKey {
		
		private string pKColumnField;
		
		private string pKColumn2Field;
		
		private string filterValueField;
		
		private string columnRefField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string PKColumn {
			get {
				return this.pKColumnField;
			}
			set {
				this.pKColumnField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string PKColumn2 {
			get {
				return this.pKColumn2Field;
			}
			set {
				this.pKColumn2Field = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string FilterValue {
			get {
				return this.filterValueField;
			}
			set {
				this.filterValueField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ColumnRef {
			get {
				return this.columnRefField;
			}
			set {
				this.columnRefField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public bool HasFilterValue {
			get { return !string.IsNullOrEmpty(FilterValue); }
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool HasPKColumn {
			get { return !string.IsNullOrEmpty(PKColumn); }
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool HasPKColumn2 {
			get { return !string.IsNullOrEmpty(PKColumn2); }
		}
		[System.Xml.Serialization.XmlIgnore]
		public bool IsFilterPattern {
			get { return HasPKColumn && HasPKColumn2 && HasFilterValue; }
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool HasColumnRef {
			get { return !string.IsNullOrEmpty(ColumnRef); }
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class TableClassSet {
		
		private TableClassSetKey[] keyField;
		
		private string nameField;
		
		private string tableRefField;
		
		private bool cascadeField;
		
		private bool cascadeFieldSpecified;
		
		private bool useTriggerField;
		
		private bool useTriggerFieldSpecified;
		
		private bool followUpRefField;
		
		private bool followUpRefFieldSpecified;
		
		private bool recurseField;
		
		private bool recurseFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Key", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public TableClassSetKey[] Key {
			get {
				return this.keyField;
			}
			set {
				this.keyField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string TableRef {
			get {
				return this.tableRefField;
			}
			set {
				this.tableRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool Cascade {
			get {
				return this.cascadeField;
			}
			set {
				this.cascadeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CascadeSpecified {
			get {
				return this.cascadeFieldSpecified;
			}
			set {
				this.cascadeFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool UseTrigger {
			get {
				return this.useTriggerField;
			}
			set {
				this.useTriggerField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UseTriggerSpecified {
			get {
				return this.useTriggerFieldSpecified;
			}
			set {
				this.useTriggerFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool FollowUpRef {
			get {
				return this.followUpRefField;
			}
			set {
				this.followUpRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FollowUpRefSpecified {
			get {
				return this.followUpRefFieldSpecified;
			}
			set {
				this.followUpRefFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool Recurse {
			get {
				return this.recurseField;
			}
			set {
				this.recurseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RecurseSpecified {
			get {
				return this.recurseFieldSpecified;
			}
			set {
				this.recurseFieldSpecified = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class TableClassSetKey {
		
		private string fKColumnField;
		
		private string columnRefField;
		
		private string filterValueField;
		
		private string columnRef2Field;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string FKColumn {
			get {
				return this.fKColumnField;
			}
			set {
				this.fKColumnField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ColumnRef {
			get {
				return this.columnRefField;
			}
			set {
				this.columnRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string FilterValue {
			get {
				return this.filterValueField;
			}
			set {
				this.filterValueField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ColumnRef2 {
			get {
				return this.columnRef2Field;
			}
			set {
				this.columnRef2Field = value;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool HasFilterValue {
			get { return !string.IsNullOrEmpty(FilterValue); }
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool HasColumnRef {
			get { return !string.IsNullOrEmpty(ColumnRef); }
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool HasColumnRef2 {
			get { return !string.IsNullOrEmpty(ColumnRef2); }
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool IsFilterPattern {
			get { return HasColumnRef && HasColumnRef2 && HasFilterValue; }
		}
		[System.Xml.Serialization.XmlIgnore]
		internal bool HasFKColumn {
			get { return !string.IsNullOrEmpty(FKColumn); }
		}
	}
}

#pragma warning restore 1591
