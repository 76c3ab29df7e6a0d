/*
 * Read-only values for log entries: application, instance, session, tenant, user and a queue size.
 */
namespace ZalneZa.Log {
    using ZalneZa.Common;

    public interface ILogContext {
        ObjectId ApplicationId { get; }

        ObjectId InstanceId { get; }

        SessionId SessionId { get; }

        Tenant Tenant { get; }

        string User { get; }

        int QueueSize { get; }
    }
}
