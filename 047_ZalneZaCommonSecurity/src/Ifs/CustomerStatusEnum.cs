namespace ZalneZa.Common.Security.Ifs
{
    /// <summary>
    /// Represents different state for customers.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerStatusEnum", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web")]
    public enum CustomerStatusEnum : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 2,
    }
 
}
