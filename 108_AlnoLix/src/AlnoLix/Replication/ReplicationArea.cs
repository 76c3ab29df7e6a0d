/*
 * Two enums whose values are implicit, counting from 0 in declaration order: progress phases and
 * replication areas.
 */
namespace AlnoLix.Replication {
    public enum ProgressArea {

        ExportProgress,
        DeleteProgress,
        ImportProgress,
        TransferProgress
    }

    public enum ReplicationArea {

        ReplicateBoth,
        ReplicateSSO,
        ReplicateDWCore,
        ReplicateMediaFiles,
        ReplicateDorverenRoles,
        ReplicateObject
    }
}
