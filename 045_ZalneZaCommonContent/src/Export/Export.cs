/*
 * Value types used by exporters: ContentPackageExportResult pairs the produced package with any
 * shared objects, and ExportTarget names the object to export by id and unique name as a data
 * contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ZalneZa.Common.Content.Import;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content.Export
{
    /// <summary>Represents the result of a packing/exporting operation.</summary>
    public sealed class ContentPackageExportResult
    {
        /// <summary>Initializes a new instance of the ContentPackageExportResult class.</summary>
        /// <param name="package">Package object.</param>
        /// <exception cref="ArgumentNullException"/>
        public ContentPackageExportResult(ContentPackage package)
        {
            // This single-argument form leaves SharedObjects null, so readers of the result must
            // handle a null list.
            ArgumentValidator.IsNotNull("package", package);

            Package = package;
        }

        /// <summary>Initializes a new instance of the ContentPackageExportResult class.</summary>
        /// <param name="package">Package object.</param>
        /// <param name="sharedObjects">Shared objects.</param>
        /// <exception cref="ArgumentNullException"/>
        public ContentPackageExportResult(ContentPackage package, List<SharedObject> sharedObjects)
        {
            // Both the package and the list are required here. Only null is rejected, so an empty
            // list is accepted.
            ArgumentValidator.IsNotNull("package", package);
            ArgumentValidator.IsNotNull("sharedObjects", sharedObjects);

            Package = package;
            SharedObjects = sharedObjects;
        }

        /// <summary>Gets shared objects.</summary>
        public List<SharedObject> SharedObjects { get; private set; }

        /// <summary>Gets the package object.</summary>
        public ContentPackage Package { get; private set; }
    }

    /// <summary>Defines a specific export target in a content package.</summary>
    [DataContract]
    public sealed class ExportTarget
    {
        /// <summary>Initializes a new instance of the ExportTarget class.</summary>
        public ExportTarget(ObjectId id, string uniqueName)
        {
            // Both the id and the unique name must be non-empty. The private setters then keep the
            // target fixed after construction.
            ArgumentValidator.IsNotNullOrEmpty("id", id);
            ArgumentValidator.IsNotNullOrEmpty("uniqueName", uniqueName);

            Id = id;
            UniqueName = uniqueName;
        }

        /// <summary>Gets the ObjectId.</summary>
        [DataMember]
        public ObjectId Id { get; private set; }

        /// <summary>Gets the unique name.</summary>
        [DataMember]
        public string UniqueName { get; private set; }
    }
}
