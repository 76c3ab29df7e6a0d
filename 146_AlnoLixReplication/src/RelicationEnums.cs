namespace AlnoLix.Replication
{
    /// <summary>
    /// Area of the replication
    /// </summary>
    public enum ReplicationArea
    {
        /// <summary>
        /// Replicate TORVODEX SSO and DWCore server
        /// </summary>
        ReplicateBoth, 
        /// <summary>
        /// The name callers use for ReplicateBoth
        /// </summary>
        ReplicateAll = ReplicateBoth,
        /// <summary>
        /// Replicate TORVODEX SSO server only
        /// </summary>
        ReplicateSSO,
        /// <summary>
        /// Replicate DWCore server only
        /// </summary>
        ReplicateDWCore,
        /// <summary>
        /// Upload All media files to the destination server ignore database
        /// </summary>
        ReplicateMediaFiles,
        /// <summary>
        /// Grant/Scrub Business object security role types 
        /// </summary>
        ReplicateDorverenRoles,
        /// <summary>
        /// Replicate single object (inforole, folder, report, snapshot, document) replcation
        /// </summary>
        ReplicateObject
    }

    /// <summary>
    /// Stage of a copy that a progress report belongs to. Values are implicit, so ExportProgress is
    /// 0 and TransferProgress is 3; reordering or inserting a member renumbers every later one.
    /// </summary>
    public enum ProgressArea
    {
        /// <summary>
        /// Zero, so this is also the value of an unset ProgressArea.
        /// </summary>
        ExportProgress,
        DeleteProgress,
        ImportProgress,
        TransferProgress
    }
}
