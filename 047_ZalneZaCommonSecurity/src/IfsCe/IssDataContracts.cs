namespace ZalneZa.Common.Security.Iss
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A contact group of the attribute service, beside the service's other data types
    /// (042 Security/Iss/TordeTix.Svc.Contracts.proxy.cs).
    /// </summary>
    [DataContract(Name = "ContactGroup", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    public class ContactGroup : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public List<Contact> Contacts { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// An ERP person the attribute service finds for an identity; its fields are kept as received.
    /// </summary>
    [DataContract(Name = "ErpPerson", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    public class ErpPerson : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
