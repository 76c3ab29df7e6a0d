/*
 * WCF contract, typed as ILog.LogChangeCallback, that inherits the three version queries and adds
 * one notification carrying a log filter and whether it was added, updated or deleted.
 */
namespace ZalneZa.Log {
    using ZalneZa.Common.Services;
    using ZalneZa.Log.DataContracts;
    using ZalneZa.Log.Enums;
    using System.ServiceModel;

    [ServiceContract]
    public interface ILogChange : IInfrastructureContract {
        [OperationContract]
        void LogChangedFilter(LogFilter filter, NotifyChangeType type);
    }
}
