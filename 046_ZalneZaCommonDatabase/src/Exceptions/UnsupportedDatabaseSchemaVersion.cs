/*
 * Exception reporting that a database schema version differs from the version an application
 * requires. It carries the application, both versions and the provider. The application is
 * serialized as its Id and rebuilt on deserialization through Applications.Get, so the descriptor
 * is looked up again rather than restored from the stream.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Database.Exceptions
{
    [Serializable]
    public class UnsupportedDatabaseSchemaVersion : CommonException
    {
        /// <summary>
        /// Fills the message in this order: application name, required version, current version,
        /// then provider. The code 52 is passed to the base together with the type.
        /// </summary>
        public UnsupportedDatabaseSchemaVersion(Type type, ApplicationDescriptor app, Version currentVersion, Version requiredVersion, ProviderType providerType)
            : base(type, 52,
            "Unsupported database schema for {0}. Required schema version: {1}, Current schema version: {2}, Provider = {3}. Update the database to required version.",
            app.Name, requiredVersion, currentVersion, providerType)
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
            ApplicationDescriptor = Applications.Get((ObjectId)info.GetValue("ApplicationDescriptor", typeof(ObjectId)));
            ProviderType = (ProviderType)info.GetInt32("ProviderType");
        }

        public ApplicationDescriptor ApplicationDescriptor { get; private set; }

        public Version CurrentVersion { get; private set; }

        public Version RequiredVersion { get; private set; }

        public ProviderType ProviderType { get; private set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("CurrentVersion", CurrentVersion);
            info.AddValue("RequiredVersion", RequiredVersion);
            // Only the Id is written, so ApplicationDescriptor must be non-null here or this line
            // throws.
            info.AddValue("ApplicationDescriptor", ApplicationDescriptor.Id);
            info.AddValue("ProviderType", (int)ProviderType);
        }
    }
}
