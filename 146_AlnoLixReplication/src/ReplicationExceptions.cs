/*
 * Defines one exception type for each kind of replication failure. Each type passes a fixed event
 * id, a message from the resources and any details to the DWCoreException base. Callers throw them
 * to show which connection, table, setting or object step failed. None of these types adds any
 * members of its own, so they differ only in their type, their id and the arguments they forward.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    // The exceptions of the replication (AlnoLix.Replication), event ids 2800 on, with their
    // messages from Strings_Exceptions.

    /// <summary>A replication step failed; the message names which.</summary>
    [Serializable]
    public class ReplicationException : DWCoreException
    {
        /// <summary>
        /// This is the only type whose message comes from the caller rather than from the
        /// resources; the inner exception keeps the underlying failure.
        /// </summary>
        public ReplicationException(Exception inner, string message) : base(2800, inner, message) { }
    }

    [Serializable]
    public class SourceConnectionMissingException : DWCoreException
    {
        /// <summary>
        /// Ids 2801 to 2803 separate a missing source connection, a missing target connection and
        /// both missing, and none of them takes arguments.
        /// </summary>
        public SourceConnectionMissingException() : base(2801, Strings_Exceptions.Exp_SourceConnectionMissingException) { }
    }

    [Serializable]
    public class TargetConnectionMissingException : DWCoreException
    {
        public TargetConnectionMissingException() : base(2802, Strings_Exceptions.Exp_TargetConnectionMissingException) { }
    }

    [Serializable]
    public class BothConnectionsMissingException : DWCoreException
    {
        public BothConnectionsMissingException() : base(2803, Strings_Exceptions.Exp_BothConnectionsMissingException) { }
    }

    [Serializable]
    public class SourceUserTableMissingException : DWCoreException
    {
        /// <summary>
        /// The name of the missing table is passed to the base along with the message.
        /// </summary>
        public SourceUserTableMissingException(string tableName) : base(2804, Strings_Exceptions.Exp_SourceTableMissingException, tableName) { }
    }

    [Serializable]
    public class TargetUserTableMissingException : DWCoreException
    {
        public TargetUserTableMissingException(string tableName) : base(2805, Strings_Exceptions.Exp_TargetTableMissingException, tableName) { }
    }

    [Serializable]
    public class CheckoutTableMissingException : DWCoreException
    {
        public CheckoutTableMissingException() : base(2806, Strings_Exceptions.Exp_CheckoutTableMissingException) { }
    }

    /// <summary>The file's content comment is not the one this replication writes.</summary>
    [Serializable]
    public class InvalidImportFileException : DWCoreException
    {
        /// <summary>
        /// Both the comment found in the file and the expected comment are passed on, in that
        /// order.
        /// </summary>
        public InvalidImportFileException(string fileComment, string expectedComment) : base(2807, Strings_Exceptions.Exp_InvalidImportFileException, fileComment, expectedComment) { }
    }

    /// <summary>The import file was written by another version of the content replication.</summary>
    [Serializable]
    public class ContentReplicationVersionMismatchException : DWCoreException
    {
        public ContentReplicationVersionMismatchException() : base(2808, Strings_Exceptions.Exp_ContentReplicationVersionMismatchException2) { }
    }

    [Serializable]
    public class VersionMismatchException : DWCoreException
    {
        /// <summary>
        /// The target version is passed before the source version.
        /// </summary>
        public VersionMismatchException(string objectName, string targetVersion, string sourceVersion) : base(2809, Strings_Exceptions.Exp_VersionMismatchException, objectName, targetVersion, sourceVersion) { }
    }

    [Serializable]
    public class SourceSettingsNotCheckedInException : DWCoreException
    {
        /// <summary>
        /// Source and target settings each have their own id, 2810 and 2811, so the id alone tells
        /// which side the failure concerns.
        /// </summary>
        public SourceSettingsNotCheckedInException() : base(2810, Strings_Exceptions.Exp_SourceSettingsNotCheckedInException) { }
    }

    [Serializable]
    public class TargetSettingsNotCheckedInException : DWCoreException
    {
        public TargetSettingsNotCheckedInException() : base(2811, Strings_Exceptions.Exp_TargetSettingsNotCheckedInException) { }
    }

    [Serializable]
    public class TargetUserNotUpdatedException : DWCoreException
    {
        /// <summary>
        /// Takes the id of the user that was not updated in the target.
        /// </summary>
        public TargetUserNotUpdatedException(string userId) : base(2812, Strings_Exceptions.Exp_TargetUserNotUpdatedException, userId) { }
    }

    [Serializable]
    public class TargetAuthObjNotUpdatedException : DWCoreException
    {
        /// <summary>
        /// Takes the identifier of the object that was not updated in the target.
        /// </summary>
        public TargetAuthObjNotUpdatedException(string identifier) : base(2813, Strings_Exceptions.Exp_TargetAuthObjNotUpdatedException, identifier) { }
    }

    [Serializable]
    public class ObjectExportException : DWCoreException
    {
        /// <summary>
        /// Export and import failures wrap the exception that caused them, which is passed to the
        /// base before the message.
        /// </summary>
        public ObjectExportException(Exception inner) : base(2814, inner, Strings_Exceptions.Exp_ObjectExportException) { }
    }

    [Serializable]
    public class ObjectImportException : DWCoreException
    {
        public ObjectImportException(Exception inner) : base(2815, inner, Strings_Exceptions.Exp_ObjectImportException) { }
    }

    [Serializable]
    public class ObjectAlreadyExistImportException : DWCoreException
    {
        /// <summary>
        /// Raised without details, so the message cannot name which object already existed.
        /// </summary>
        public ObjectAlreadyExistImportException() : base(2816, Strings_Exceptions.Exp_ObjectAlreadyExistImportException) { }
    }

    [Serializable]
    public class UnsupportedProviderTypeException : DWCoreException
    {
        /// <summary>
        /// Carries the provider type that is not supported.
        /// </summary>
        public UnsupportedProviderTypeException(string providerType) : base(2817, Strings_Exceptions.Exp_UnsupportedProviderTypeException, providerType) { }
    }

    [Serializable]
    public class ReplicationConnectNotInitializedException : DWCoreException
    {
        public ReplicationConnectNotInitializedException() : base(2818, Strings_Exceptions.Exp_ReplicationConnectNotInitializedException) { }
    }
}
