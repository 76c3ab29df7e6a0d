namespace ZalneZa.Log.Proxy {
    using ZalneZa.Log.DataContracts;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ServiceModel;

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="Log.Proxy.ILogAdministration", SessionMode=SessionMode.NotAllowed)]
    internal interface ILogAdministration {

        [OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetInfrastructureVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetInfrastructureVersionResponse")]
        string GetInfrastructureVersion();

        [OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetContractVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetContractVersionResponse")]
        string GetContractVersion();

        [OperationContractAttribute(Action="http://tempuri.org/IApplicationContract/GetImplementationVersion", ReplyAction="http://tempuri.org/IApplicationContract/GetImplementationVersionResponse")]
        string GetImplementationVersion();

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/AddFilter", ReplyAction="http://tempuri.org/ILogAdministration/AddFilterResponse")]
        bool AddFilter(LogFilter filter);

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/SaveFilter", ReplyAction="http://tempuri.org/ILogAdministration/SaveFilterResponse")]
        bool SaveFilter(LogFilter filter);

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/DeleteFilter", ReplyAction="http://tempuri.org/ILogAdministration/DeleteFilterResponse")]
        bool DeleteFilter(LogFilter filter);

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/DeleteEntriesByTime", ReplyAction="http://tempuri.org/ILogAdministration/DeleteEntriesByTimeResponse")]
        bool DeleteEntriesByTime(DateTime dateFrom, DateTime dateTo);

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/DeleteEntry", ReplyAction="http://tempuri.org/ILogAdministration/DeleteEntryResponse")]
        bool DeleteEntry(LogEntry entry);

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/GetFilters", ReplyAction="http://tempuri.org/ILogAdministration/GetFiltersResponse")]
        List<LogFilter> GetFilters();

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/GetEntries", ReplyAction="http://tempuri.org/ILogAdministration/GetEntriesResponse")]
        List<LogEntry> GetEntries();

        [OperationContractAttribute(Action="http://tempuri.org/ILogAdministration/GetEntriesFromInterval", ReplyAction="http://tempuri.org/ILogAdministration/GetEntriesFromIntervalResponse")]
        List<LogEntry> GetEntriesFromInterval(DateTime dateFrom, DateTime dateTo);
    }
}
