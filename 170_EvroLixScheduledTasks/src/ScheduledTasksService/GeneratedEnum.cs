namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TimeMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum TimeMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OncePerDay = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RepeatEvery = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TextHAlignment", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    public enum TextHAlignment : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Left = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Center = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Right = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValueMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum ValueMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Static = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dynamic = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Both = 2,
    }
}
