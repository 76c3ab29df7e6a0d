namespace TordeTix.Web
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name="ApplicationStatusEnum", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web")]
    public enum ApplicationStatusEnum
    {
        [EnumMember]
        Pending = 1,
        [EnumMember]
        Active = 2
    }
}
