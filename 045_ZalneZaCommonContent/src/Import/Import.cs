/*
 * Data-contract types that carry import decisions between caller and importer: enums for conflict
 * kinds and resolutions, ImportTarget naming where a package goes, and ObjectImportConflict
 * describing one clash. A conflict's identifying parts are fixed at construction. NewUniqueName,
 * AllowedResolutions and Resolution stay settable, so a caller can fill in its choice and pass the
 * conflicts back to Import as resolved conflicts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content.Import
{
    /// <summary>Defines how to handle conflicts when importing content.</summary>
    [DataContract]
    public enum ImportConflictResolution
    {
        /// <summary>Problems exists when importing the object</summary>
        [EnumMember]
        Unresolved = 0,

        /// <summary>The conflicting object has to be renamed in the package.</summary>
        [EnumMember]
        RenameSourceObject,

        /// <summary>The object as it exists in the target has to be renamed.</summary>
        [EnumMember]
        RenameTargetObject,

        /// <summary>The conflicting object as it exists in the target has to be overwritten.</summary>
        [EnumMember]
        Overwrite,

        /// <summary>The conflicting object from the package has to be skipped in the import.</summary>
        [EnumMember]
        Skip,
    }

    /// <summary>Describes a import conflict type.</summary>
    [DataContract]
    public enum ImportConflictType
    {
        /// <summary>Reports a generic conflict if the target object already exists, but it is not in the content.</summary>
        [EnumMember]
        ObjectExist = 0,

        /// <summary>Reports a conflict if the target object is in the package, but the id is different than the target content item with the same unique name.</summary>
        [EnumMember]
        ContentObjectExist = 1,

        /// <summary>Reports a conflict if the target object is already in the target content.</summary>
        [EnumMember]
        ContentObjectModified = 2,

        /// <summary>Reports a conflict if the target object content is not accessible.</summary>
        [EnumMember]
        ObjectInaccessible = 3,
    }

    /// <summary>Defines a specific import target (object) in a content package.</summary>
    [DataContract]
    public sealed class ImportTarget
    {
        /// <summary>Initializes a new instance of the ImportTarget class.</summary>
        /// <param name="id">The target object id.</param>
        /// <param name="uniqueName">The target object unique name.</param>
        /// <param name="contentId">The target content (parent) object id.</param>
        /// <param name="contentUniqueName">The target content (parent) object unique name.</param>
        /// <exception cref="ArgumentNullException" />
        public ImportTarget(ObjectId id, string uniqueName, ObjectId contentId, string contentUniqueName)
        {
            // All four parts are required; there is no partial target. The content id and name
            // identify the parent, and the other two identify the object itself.
            ArgumentValidator.IsNotNullOrEmpty("id", id);
            ArgumentValidator.IsNotNullOrEmpty("uniqueName", uniqueName);
            ArgumentValidator.IsNotNullOrEmpty("contentId", contentId);
            ArgumentValidator.IsNotNullOrEmpty("contentUniqueName", contentUniqueName);

            Id = id;
            UniqueName = uniqueName;
            ContentId = contentId;
            ContentUniqueName = contentUniqueName;
        }

        /// <summary>Gets the target object id.</summary>
        /// <value>The target object id.</value>
        [DataMember]
        public ObjectId Id { get; private set; }

        /// <summary>Gets the target object unique name.</summary>
        /// <value>The target object unique name.</value>
        [DataMember]
        public string UniqueName { get; private set; }

        /// <summary>Gets the target content (parent) object id.</summary>
        /// <value>The target content object id.</value>
        [DataMember]
        public ObjectId ContentId { get; private set; }

        /// <summary>Gets the target content (parent) object unique name.</summary>
        /// <value>The target content object unique name.</value>
        [DataMember]
        public string ContentUniqueName { get; private set; }
    }

    /// <summary>Defines entities for resolving import conflicts.</summary>
    [DataContract]
    public sealed class ObjectImportConflict
    {
        /// <summary>Initializes a new instance of the ObjectImportConflict class.</summary>
        /// <param name="source">The source of the conflict.</param>
        /// <param name="type">The conflict type.</param>
        /// <param name="uniqueName">Object unique name, it's part of the conflict identification. Must not be null/empty.</param>
        /// <param name="objectType">Object type string, it's part of the conflict identification. Must not be null/empty.</param>
        /// <exception cref="ArgumentException" />
        public ObjectImportConflict(ContentPackageType source, ImportConflictType type, string uniqueName, string objectType) :
            this(source, type, uniqueName, objectType, null)
        { }

        /// <summary>Initializes a new instance of the ObjectImportConflict class.</summary>
        /// <param name="source">The source of the conflict.</param>
        /// <param name="type">The conflict type.</param>
        /// <param name="uniqueName">Object unique name, it's part of the conflict identification. Must not be null/empty.</param>
        /// <param name="objectType">Object type string, it's part of the conflict identification. Must not be null/empty.</param>
        /// <param name="message">Optional conflict message.</param>
        /// <exception cref="ArgumentException" />
        public ObjectImportConflict(ContentPackageType source, ImportConflictType type, string uniqueName, string objectType, string message)
        {
            // The unique name and the object type together identify the conflict, so both must be
            // non-empty. The detail message is optional and may be null.
            ArgumentValidator.IsNotNull("source", source);
            ArgumentValidator.IsNotNullOrEmpty("uniqueName", uniqueName);
            ArgumentValidator.IsNotNullOrEmpty("objectType", objectType);

            // Resolution is not set here, so it starts at the enum default, Unresolved (0).
            // AllowedResolutions and NewUniqueName stay null until a caller assigns them.
            Source = source;
            Type = type;
            UniqueName = uniqueName;
            ObjectType = objectType;
            DetailMessage = message;
        }

        /// <summary>Gets the source of the conflict.</summary>
        [DataMember]
        public ContentPackageType Source { get; private set; }

        /// <summary>Gets the conflict type.</summary>
        [DataMember]
        public ImportConflictType Type { get; private set; }

        /// <summary>Gets the object type.</summary>
        [DataMember]
        public string ObjectType { get; private set; }

        /// <summary>Gets the object unique name.</summary>
        [DataMember]
        public string UniqueName { get; private set; }

        /// <summary>Gets a message describing the conflict in more detail.</summary>
        [DataMember]
        public string DetailMessage { get; private set; }

        /// <summary>Gets or sets the new object unique name to use in case of rename conflict resolution. Must not be null/empty in such case.</summary>
        [DataMember]
        public string NewUniqueName { get; set; }

        /// <summary>Gets or sets allowed resolutions.</summary>
        [DataMember]
        public List<ImportConflictResolution> AllowedResolutions { get; set; }

        /// <summary>Gets or sets the conflict resolution.</summary>
        [DataMember]
        public ImportConflictResolution Resolution { get; set; }
    }
}
