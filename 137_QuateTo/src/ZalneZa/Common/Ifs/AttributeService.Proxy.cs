namespace ZalneZa.Common.Ifs
{
using System.Diagnostics;
using System.Runtime.Serialization;
using System;


[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class AttributeServiceClient : System.ServiceModel.ClientBase<IAttributeService>, IAttributeService {

	public AttributeServiceClient() {
	}

	public AttributeServiceClient(string endpointConfigurationName) : base(endpointConfigurationName) {
	}

	public AttributeServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {
	}

	public AttributeServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress) {
	}

	public AttributeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
	}

	public System.Collections.Generic.List<NodeType> GetMasterDataTypes(SelectionType selection) {
		return base.Channel.GetMasterDataTypes(selection);
	}

	public System.Collections.Generic.List<Node> GetRootNodes(string masterDataType) {
		return base.Channel.GetRootNodes(masterDataType);
	}

	public System.Collections.Generic.List<Node> GetFilteredRootNodes(string masterDataType, string filter) {
		return base.Channel.GetFilteredRootNodes(masterDataType, filter);
	}

	public System.Collections.Generic.List<Node> GetRootNodesWithUsers(string masterDataType) {
		return base.Channel.GetRootNodesWithUsers(masterDataType);
	}

	public System.Collections.Generic.List<Node> GetFilteredRootNodesWithUsers(string masterDataType, string filter) {
		return base.Channel.GetFilteredRootNodesWithUsers(masterDataType, filter);
	}

	public System.Collections.Generic.List<User> GetUsersInNode(string masterDataType, string nodeName, int depth) {
		return base.Channel.GetUsersInNode(masterDataType, nodeName, depth);
	}

	public System.Collections.Generic.List<User> GetUsers() {
		return base.Channel.GetUsers();
	}

	public System.Collections.Generic.List<User> GetFilteredUsers(string filter) {
		return base.Channel.GetFilteredUsers(filter);
	}

	public User GetUserByPersonIdentifier(string personIdentifier) {
		return base.Channel.GetUserByPersonIdentifier(personIdentifier);
	}

	public User GetUserByWindowsAccountName(string windowsAccountName) {
		return base.Channel.GetUserByWindowsAccountName(windowsAccountName);
	}

	public User GetUserByRelationship(string personId, string masterDataType) {
		return base.Channel.GetUserByRelationship(personId, masterDataType);
	}

	public User GetManagerOfUser(string personId) {
		return base.Channel.GetManagerOfUser(personId);
	}

	public System.Collections.Generic.List<Contact> GetContacts(string filter) {
		return base.Channel.GetContacts(filter);
	}

	public Contact GetContactByContactId(string contactId) {
		return base.Channel.GetContactByContactId(contactId);
	}

	public System.Collections.Generic.List<ContactGroup> GetContactGroups(string filter) {
		return base.Channel.GetContactGroups(filter);
	}

	public System.Collections.Generic.List<Contact> GetContactsInContactGroup(string contactGroupName) {
		return base.Channel.GetContactsInContactGroup(contactGroupName);
	}

	public System.DateTime GetTenantLastChanged() {
		return base.Channel.GetTenantLastChanged();
	}

	public string GetVersion() {
		return base.Channel.GetVersion();
	}

	public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims() {
		return base.Channel.GetClaims();
	}

	public User GetUserByExample(User example) {
		return base.Channel.GetUserByExample(example);
	}

	public System.Collections.Generic.List<Node> GetNodesContainingUser(User example) {
		return base.Channel.GetNodesContainingUser(example);
	}

	public System.Collections.Generic.List<User> GetMatchingUsers(User pattern) {
		return base.Channel.GetMatchingUsers(pattern);
	}
}

public class AttributeService : AttributeServiceClient, IDisposable
{
	public AttributeService() : base(new System.ServiceModel.WSHttpBinding(), new System.ServiceModel.EndpointAddress("http://localhost"))
	{

	}

	public AttributeService(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress endpoint) : base(binding, endpoint)
	{
	}

	private System.Version _version;
	public System.Version Version
	{
		get
		{
			if (_version == null)
				_version = new System.Version(this.GetVersion());
			return _version;
		}
	}

	public void Dispose()
	{
		if ((this.State != System.ServiceModel.CommunicationState.Closing) &&
			(this.State != System.ServiceModel.CommunicationState.Closed) &&
			(this.State != System.ServiceModel.CommunicationState.Faulted))
			this.Close();
		else if (this.State == System.ServiceModel.CommunicationState.Faulted)
			this.Abort();
	}
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="NodeType", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
[System.SerializableAttribute()]
public class NodeType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
    
    [System.NonSerializedAttribute()]
    private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string DescriptionField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string NameField;
    
	[System.ComponentModel.Browsable(false)]
	public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
        get {
            return this.extensionDataField;
        }
        set {
            this.extensionDataField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Description {
        get {
            return this.DescriptionField;
        }
        set {
            if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                this.DescriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Name {
        get {
            return this.NameField;
        }
        set {
            if ((object.ReferenceEquals(this.NameField, value) != true)) {
                this.NameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }

	[field:System.NonSerializedAttribute()]
	public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName) {
		System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if ((propertyChanged != null)) {
			propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="Node", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
[System.SerializableAttribute()]
public class Node : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
    
    [System.NonSerializedAttribute()]
    private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string DescriptionField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string NameField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private string TypeField;
    
    [System.Runtime.Serialization.OptionalFieldAttribute()]
    private System.Collections.Generic.List<User> UsersField;
    
	[System.ComponentModel.Browsable(false)]
	public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
        get {
            return this.extensionDataField;
        }
        set {
            this.extensionDataField = value;
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Description {
        get {
            return this.DescriptionField;
        }
        set {
            if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                this.DescriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Name {
        get {
            return this.NameField;
        }
        set {
            if ((object.ReferenceEquals(this.NameField, value) != true)) {
                this.NameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Type {
        get {
            return this.TypeField;
        }
        set {
            if ((object.ReferenceEquals(this.TypeField, value) != true)) {
                this.TypeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
    }
    
    [System.Runtime.Serialization.DataMemberAttribute()]
    public System.Collections.Generic.List<User> Users {
        get {
            return this.UsersField;
        }
        set {
            if ((object.ReferenceEquals(this.UsersField, value) != true)) {
                this.UsersField = value;
                this.RaisePropertyChanged("Users");
            }
        }
    }

	[field:System.NonSerializedAttribute()]
	public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName) {
		System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if ((propertyChanged != null)) {
			propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}
}
}
