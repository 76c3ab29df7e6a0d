// Stands in for the BIS data provider's service library (Dorveren.Reporting.DataProvider): the
// services factory and export-service types the BIS driver (037) calls, written from its calls.
// There is no BIS server here: the factory hands out no metadata service.
using System;
using System.Collections.Generic;

namespace Dorveren.Reporting.DataProvider
{
    /// <summary>Receives the provider's errors, warnings and information.</summary>
    public interface IErrorReporter
    {
        void Error(Exception e);
        void Error(string error);
        void Warning(string warning);
        void Information(string information);
    }

    /// <summary>What the services factory starts with: the provider version, Java and provider paths.</summary>
    public class FactoryParameters
    {
        public FactoryParameters(ProviderVersion version, string javaPath, string providerPath)
        {
            Version = version;
            JavaPath = javaPath;
            ProviderPath = providerPath;
        }

        public ProviderVersion Version { get; private set; }
        public string JavaPath { get; private set; }
        public string ProviderPath { get; private set; }
        public int JavaHeapMinimumSize { get; set; }
        public int JavaHeapMaximumSize { get; set; }
    }

    /// <summary>The BIS server and the sign-in a metadata service is asked for.</summary>
    public class ConnectionParameters
    {
        public ConnectionParameters(string server, int port)
        {
            Server = server;
            Port = port;
        }

        public string Server { get; private set; }
        public int Port { get; private set; }
        public string CASServer { get; set; }
        public int CASPort { get; set; }
        public string LDAPServer { get; set; }
        public int LDAPPort { get; set; }
        public string Tenant { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Ticket { get; set; }
    }

    /// <summary>The provider's entry point: one initialization per process.</summary>
    public static class ServicesFactory
    {
        private static FactoryParameters parameters;
        private static IErrorReporter reporter;

        public static bool Initialize(FactoryParameters factoryParameters, IErrorReporter errorReporter)
        {
            parameters = factoryParameters;
            reporter = errorReporter;
            return true;
        }

        /// <summary>No BIS server answers here: the request fails as an unreachable server's does.</summary>
        public static IMetadataService GetMetadataService(ConnectionParameters connection)
        {
            if (parameters == null)
                throw new InvalidOperationException("The services factory is not initialized.");
            throw new InvalidOperationException(string.Format("The BIS server {0}:{1} cannot be reached.", connection.Server, connection.Port));
        }

        public static void Dispose()
        {
            parameters = null;
            reporter = null;
        }
    }

    public enum ColumnSortingOrder
    {
        NotDefined,
        Ascending,
        Descending
    }

    public interface IOutputColumn
    {
        string UniqueName { get; }
        string DisplayName { get; }
        string Description { get; }
        DataType Type { get; }
    }

    public interface IExportServiceParameter
    {
        string UniqueName { get; }
        bool IsMandatory { get; }
        bool HasRangeValue { get; }
        bool HasListValue { get; }
        string DisplayName { get; }
        string Description { get; }
        DataType Type { get; }
        ParameterCondition Condition { get; }
        bool IsFixed { get; }
        bool HasLookups { get; }
        bool HasShortcutValue { get; }
        IDimension LookupDimension { get; }
        ILookupValues LookupValues { get; }
        IParameterValue Value { get; }
        IExportServiceParameters Parameters { get; }
    }

    public interface IExportServiceParameters : IEnumerable<IExportServiceParameter>
    {
        int Count { get; }
        IExportServiceParameter this[string uniqueName] { get; }
    }

    public interface IExportService
    {
        string UniqueName { get; }
        string DisplayName { get; }
        string Description { get; }
        void Refresh();
        IEnumerable<IOutputColumn> Columns { get; }
        IExportServiceParameters Parameters { get; }
        IExportServiceExecutor GetExecutor();
    }

    public interface IExportServiceExecutor
    {
        int PageSize { get; set; }
        int RowLimit { get; set; }
        void AddOutputColumn(string uniqueName);
        void AddAllOutputColumns();
        void SetColumnSorting(IOutputColumn column, ColumnSortingOrder order);
        void SetColumnSorting(string column, ColumnSortingOrder order);
        void SetParameterValueFromString(string parameter, string value);
        void SetParameterValueFromString(string parameter, string lowerValue, string upperValue);
        void SetParameterValueFromString(string parameter, IEnumerable<string> values);
        IResultReader ExecuteNative();
    }
}
