namespace ZalneZa.Common.Security.Ifs
{
    /// <summary>
    /// Represents different state for applications.
    /// </summary>    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationStatusEnum", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web")]
    public enum ApplicationStatusEnum : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pending = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ActiveInIFSandADFS = 3
    }
}
