namespace TordeTix.Web.ServiceModels {
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="Application", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
public class Application : object, System.Runtime.Serialization.IExtensibleDataObject {
    
    [System.NonSerializedAttribute()]
    private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string ApplicationTypeField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string DescriptionField;

    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string EncryptionCertificatePublicKeyField;

    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string NameField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string RelyingPartyIdentifierField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string SPNameQualifierField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private ApplicationStatusEnum StatusField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string URLField;
    
    [global::System.ComponentModel.BrowsableAttribute(false)]
    public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
        get {
            return this.extensionDataField;
        }
        set {
            this.extensionDataField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string ApplicationType {
        get {
            return this.ApplicationTypeField;
        }
        set {
            this.ApplicationTypeField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Description {
        get {
            return this.DescriptionField;
        }
        set {
            this.DescriptionField = value;
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string EncryptionCertificatePublicKey
    {
        get
        {
            return this.EncryptionCertificatePublicKeyField;
        }
        set
        {
            this.EncryptionCertificatePublicKeyField = value;
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Name {
        get {
            return this.NameField;
        }
        set {
            this.NameField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string RelyingPartyIdentifier {
        get {
            return this.RelyingPartyIdentifierField;
        }
        set {
            this.RelyingPartyIdentifierField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string SPNameQualifier {
        get {
            return this.SPNameQualifierField;
        }
        set {
            this.SPNameQualifierField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public ApplicationStatusEnum Status {
        get {
            return this.StatusField;
        }
        set {
            this.StatusField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string URL {
        get {
            return this.URLField;
        }
        set {
            this.URLField = value;
        }
    }
}
}
