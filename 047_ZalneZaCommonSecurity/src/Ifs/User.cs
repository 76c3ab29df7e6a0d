namespace ZalneZa.Common.Security.Ifs
{
    using System;
    using System.Runtime.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="User", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    public class User : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalFieldAttribute()]
        private string CommonNameField;
        
        [OptionalFieldAttribute()]
        private string EmailAddressField;
        
        [OptionalFieldAttribute()]
        private string Identity2Field;
        
        [OptionalFieldAttribute()]
        private bool IsMobileUserField;
        
        [OptionalFieldAttribute()]
        private string PersonIdentifierField;
        
        [OptionalFieldAttribute()]
        private string UPNField;
        
        [OptionalFieldAttribute()]
        private string UserIdentifierField;
        
        [OptionalFieldAttribute()]
        private string WindowsAccountNameField;
        
        [BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string CommonName {
            get {
                return this.CommonNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CommonNameField, value) != true)) {
                    this.CommonNameField = value;
                    this.RaisePropertyChanged("CommonName");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string EmailAddress {
            get {
                return this.EmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailAddressField, value) != true)) {
                    this.EmailAddressField = value;
                    this.RaisePropertyChanged("EmailAddress");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Identity2 {
            get {
                return this.Identity2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Identity2Field, value) != true)) {
                    this.Identity2Field = value;
                    this.RaisePropertyChanged("Identity2");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool IsMobileUser {
            get {
                return this.IsMobileUserField;
            }
            set {
                if ((this.IsMobileUserField.Equals(value) != true)) {
                    this.IsMobileUserField = value;
                    this.RaisePropertyChanged("IsMobileUser");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string PersonIdentifier {
            get {
                return this.PersonIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.PersonIdentifierField, value) != true)) {
                    this.PersonIdentifierField = value;
                    this.RaisePropertyChanged("PersonIdentifier");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string UPN {
            get {
                return this.UPNField;
            }
            set {
                if ((object.ReferenceEquals(this.UPNField, value) != true)) {
                    this.UPNField = value;
                    this.RaisePropertyChanged("UPN");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string UserIdentifier {
            get {
                return this.UserIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIdentifierField, value) != true)) {
                    this.UserIdentifierField = value;
                    this.RaisePropertyChanged("UserIdentifier");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string WindowsAccountName {
            get {
                return this.WindowsAccountNameField;
            }
            set {
                if ((object.ReferenceEquals(this.WindowsAccountNameField, value) != true)) {
                    this.WindowsAccountNameField = value;
                    this.RaisePropertyChanged("WindowsAccountName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
