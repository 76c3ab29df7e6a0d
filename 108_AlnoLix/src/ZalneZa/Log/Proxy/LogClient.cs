using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ZalneZa.Log.Proxy
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    class LogServiceClient : ClientBase<ILogService>, ILogService
    {
        public LogServiceClient()
        {
        }

        public LogServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public LogServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LogServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LogServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string GetInfrastructureVersion()
        {
            return Channel.GetInfrastructureVersion();
        }

        public string GetContractVersion()
        {
            return Channel.GetContractVersion();
        }

        public string GetImplementationVersion()
        {
            return Channel.GetImplementationVersion();
        }

        public void LogEntries(List<ZalneZa.Log.DataContracts.LogEntry> entries)
        {
            Channel.LogEntries(entries);
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    class LogAdministrationClient : ClientBase<ILogAdministration>, ILogAdministration
    {
        public LogAdministrationClient()
        {
        }

        public LogAdministrationClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public LogAdministrationClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LogAdministrationClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LogAdministrationClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string GetInfrastructureVersion()
        {
            return Channel.GetInfrastructureVersion();
        }

        public string GetContractVersion()
        {
            return Channel.GetContractVersion();
        }

        public string GetImplementationVersion()
        {
            return Channel.GetImplementationVersion();
        }

        public bool AddFilter(ZalneZa.Log.DataContracts.LogFilter filter)
        {
            return Channel.AddFilter(filter);
        }

        public bool SaveFilter(ZalneZa.Log.DataContracts.LogFilter filter)
        {
            return Channel.SaveFilter(filter);
        }

        public bool DeleteFilter(ZalneZa.Log.DataContracts.LogFilter filter)
        {
            return Channel.DeleteFilter(filter);
        }

        public bool DeleteEntriesByTime(DateTime dateFrom, DateTime dateTo)
        {
            return Channel.DeleteEntriesByTime(dateFrom, dateTo);
        }

        public bool DeleteEntry(ZalneZa.Log.DataContracts.LogEntry entry)
        {
            return Channel.DeleteEntry(entry);
        }

        public List<ZalneZa.Log.DataContracts.LogFilter> GetFilters()
        {
            return Channel.GetFilters();
        }

        public List<ZalneZa.Log.DataContracts.LogEntry> GetEntries()
        {
            return Channel.GetEntries();
        }

        public List<ZalneZa.Log.DataContracts.LogEntry> GetEntriesFromInterval(DateTime dateFrom, DateTime dateTo)
        {
            return Channel.GetEntriesFromInterval(dateFrom, dateTo);
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    class LogConfigurationClient : ClientBase<ILogConfiguration>, ILogConfiguration
    {
        public LogConfigurationClient()
        {
        }

        public LogConfigurationClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public LogConfigurationClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LogConfigurationClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LogConfigurationClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string GetInfrastructureVersion()
        {
            return Channel.GetInfrastructureVersion();
        }

        public string GetContractVersion()
        {
            return Channel.GetContractVersion();
        }

        public string GetImplementationVersion()
        {
            return Channel.GetImplementationVersion();
        }

        public ZalneZa.Log.DataContracts.LogFilter GetFilter(ZalneZa.Common.ObjectId servicePartId, string name)
        {
            return Channel.GetFilter(servicePartId, name);
        }

        public System.Collections.Generic.List<ZalneZa.Log.DataContracts.LogFilter> GetFiltersByService(ZalneZa.Common.ObjectId servicePartId)
        {
            return Channel.GetFiltersByService(servicePartId);
        }
    }
}
