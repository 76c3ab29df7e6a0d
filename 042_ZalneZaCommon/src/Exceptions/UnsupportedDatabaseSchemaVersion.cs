using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Database;

namespace ZalneZa.Common.Exceptions
{
    /// <summary>
    /// UnsupportedDatabaseSchemaVersionException thrown when DataDomain schema version is not
    /// up to date.
    /// </summary>
    [Serializable]
    public class UnsupportedDatabaseSchemaVersion : CommonException
    {
        /// <summary>
        /// The message puts the required version before the current one; both are also kept as
        /// properties.
        /// </summary>
        public UnsupportedDatabaseSchemaVersion(
            Type type,
            ApplicationDescriptor app, 
            Version currentVersion, 
            Version requiredVersion,
            ProviderType providerType)
            : base(
                   type,
                   (Int32)EventId.UnsupportedDatabaseSchemaVersion,
                   "Unsupported database schema for {0}. Required schema version: {1}, Current schema version: {2}, Provider = {3}. Update the database to required version.",
                   app.Name,
                   requiredVersion,
                   currentVersion,
                   providerType)
        {
            ApplicationDescriptor = app;
            CurrentVersion = currentVersion;
            RequiredVersion = requiredVersion;
            ProviderType = providerType;
        }

        protected UnsupportedDatabaseSchemaVersion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CurrentVersion = (Version)info.GetValue("CurrentVersion", typeof(Version));
            RequiredVersion = (Version)info.GetValue("RequiredVersion", typeof(Version));
            // Only the application ID is serialized, so deserializing looks the descriptor up
            // again through Applications.Get; the receiving process must know that ID.
            ApplicationDescriptor = Applications.Get((ObjectId)info.GetValue("ApplicationDescriptor", typeof(ObjectId)));
            // The provider travels as an Int32 and is cast back, so enum values must match on both
            // sides.
            ProviderType = (ProviderType)info.GetInt32("ProviderType");
        }

        public ApplicationDescriptor ApplicationDescriptor { get; private set; }

        /// <summary>
        /// The version of the schema that is currently in the database.
        /// </summary>
        public Version CurrentVersion { get; private set; }

        /// <summary>
        /// The minimum allowed version that is supported by the current code version.
        /// </summary>
        public Version RequiredVersion { get; private set; }

        /// <summary>
        /// Provider of the database.
        /// </summary>
        public ProviderType ProviderType { get; private set; }

        /// <summary>
        /// Gets our custom object data.
        /// </summary>
        /// <param name="info">Location to put our data to.</param>
        /// <param name="context">Streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys written here must match those read in the serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("CurrentVersion", CurrentVersion);
            info.AddValue("RequiredVersion", RequiredVersion);
            // Throws if ApplicationDescriptor is null, so this error cannot be serialized without
            // an application.
            info.AddValue("ApplicationDescriptor", ApplicationDescriptor.Id);
            info.AddValue("ProviderType", (Int32)ProviderType);
        }
    }
}
