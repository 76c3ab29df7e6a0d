namespace ZalneZa.Log.Proxy {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Log.Proxy.ILogConfiguration", SessionMode=System.ServiceModel.SessionMode.NotAllowed)]
    internal interface ILogConfiguration {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetInfrastructureVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetInfrastructureVersionResponse")]
        string GetInfrastructureVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetContractVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetContractVersionResponse")]
        string GetContractVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetImplementationVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetImplementationVersionResponse")]
        string GetImplementationVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILogConfiguration/GetFilter", ReplyAction="http://tempuri.org/ILogConfiguration/GetFilterResponse")]
        ZalneZa.Log.DataContracts.LogFilter GetFilter(ZalneZa.Common.ObjectId servicePartId, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILogConfiguration/GetFiltersByService", ReplyAction="http://tempuri.org/ILogConfiguration/GetFiltersByServiceResponse")]
        System.Collections.Generic.List<ZalneZa.Log.DataContracts.LogFilter> GetFiltersByService(ZalneZa.Common.ObjectId servicePartId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Log.Proxy.ILogService", SessionMode=System.ServiceModel.SessionMode.NotAllowed)]
    internal interface ILogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetInfrastructureVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetInfrastructureVersionResponse")]
        string GetInfrastructureVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetContractVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetContractVersionResponse")]
        string GetContractVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetImplementationVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetImplementationVersionResponse")]
        string GetImplementationVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILogService/LogEntries", ReplyAction="http://tempuri.org/ILogService/LogEntriesResponse")]
        void LogEntries(System.Collections.Generic.List<ZalneZa.Log.DataContracts.LogEntry> entries);
    }
}
