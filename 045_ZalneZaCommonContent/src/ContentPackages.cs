/*
 * Keeps the content packages of one application package, at most one per ContentPackageType, and
 * drives their part of the container format. Reading runs in two passes: Load(XmlLoader) creates
 * each package through the parent's factory and binds it to a structure id from the manifest, then
 * Load(BinaryReader) lets each package read its own zip section from the shared stream. Saving
 * mirrors this, with Save(XmlBuilder) writing one Package element per package and
 * Save(BinaryWriter) writing each package's zip in list order. Adding a package registers a new
 * structure in the parent's table and removing one unregisters it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content
{
    /// <summary>
    /// Represents a collection of content packages.
    /// </summary>
    /// <remarks>
    /// Limitations:
    /// - Only one package of each type is allowed.
    /// </remarks>
    public sealed class ContentPackages : IEnumerable<ContentPackage>
    {
        private ApplicationPackage _parent;
        /// <summary>
        /// List order is the order in which packages write their binary sections and Package
        /// elements.
        /// </summary>
        private List<ContentPackage> _packages;

        internal ContentPackages(ApplicationPackage parent)
        {
            _parent = parent;
            _packages = new List<ContentPackage>();
        }

        /// <summary>
        /// Returns the number of packages.
        /// </summary>
        public int Count
        {
            get { return _packages.Count; }
        }

        /// <summary>
        /// Returns the package with the specified type.
        /// </summary>
        /// <param name="type">Content package type.</param>
        /// <returns></returns>
        public ContentPackage this[ContentPackageType type]
        {
            get
            {
                // Compares types by identity; returns null when no package of that type is
                // present.
                return _packages.FirstOrDefault(p => p.Type == type);
            }
        }

        /// <summary>
        /// Adds a new package.
        /// </summary>
        /// <param name="type">Content package type.</param>
        /// <param name="packageFile">Path to the package file to be added.</param>
        /// <returns></returns>
        public ContentPackage Add(ContentPackageType type, string packageFile)
        {
            ArgumentValidator.IsNotNull("type", type);
            ArgumentValidator.IsNotNullOrEmpty("packageFile", packageFile);

            // Checked before any package is created, so a missing path gives this content error
            // instead of the wrapped PackageException from Load.
            if (!File.Exists(packageFile))
                throw new PackageContentException(GetType(), "Package file '{0}' does not exist.", packageFile);

            // Enforces one package per type, compared by identity.
            if (this[type] != null)
                throw new PackageContentException(GetType(), "Package type '{0}' already exists in this application package.", type);

            // The factory is the parent's and may be overridden; a null result is refused.
            var package = _parent.Factory.CreatePackage(_parent, type);
            if (package == null)
                throw new PackageContentException(GetType(), "The factory could not create a content package for this type.");

            package.Load(packageFile);
            // Added only after Load succeeds, so a bad file leaves the collection unchanged; the
            // whole-file Structure set by Load is then replaced by a new one from the parent's
            // table, created with -1, -1, whose positions Save(BinaryWriter) records later.
            _packages.Add(package);
            package.Structure = _parent.Structures.Add(-1, -1);
            return package;
        }

        /// <summary>
        /// Adds a new package.
        /// </summary>
        /// <param name="package">The package to be added</param>
        public ContentPackage Add(ContentPackage package)
        {
            ArgumentValidator.IsNotNull("package", package);

            // Unlike the file overload nothing is loaded; the package is taken with its current
            // entries and gets a new structure the same way.
            if (this[package.Type] != null)
                throw new PackageContentException(GetType(), "Package type '{0}' already exists in this application package.", package.Type);

            _packages.Add(package);
            package.Structure = _parent.Structures.Add(-1, -1);
            return package;
        }

        /// <summary>
        /// Removes the specified package.
        /// </summary>
        /// <param name="package">The package to be removed.</param>
        public void Remove(ContentPackage package)
        {
            ArgumentValidator.IsNotNull("package", package);

            // The structure is unregistered only when the package was actually in the list;
            // removing an unknown package does nothing.
            if (_packages.Remove(package))
                _parent.Structures.Remove(package.Structure);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the package collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<ContentPackage> GetEnumerator()
        {
            return _packages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Load(XmlLoader loader)
        {
            // The manifest must contain a Packages element; the loader moves into it here and back
            // out through UnselectElement at the end.
            if (!loader.SelectElement("Packages"))
                throw new PackageManifestException(GetType(), "Invalid manifest structure. Packages are missing.");

            loader.ForEachChildElement(() =>
            {
                // Every child must be a Package element carrying a Type attribute.
                if (!loader.IsAtNode("Package"))
                    throw new PackageManifestException(GetType(), "Invalid manifest structure.");

                ObjectId typeId;
                if (!loader.ReadAttribute("Type", out typeId))
                    throw new PackageManifestException(GetType(), "No type specified for a package.");

                // Create returns the registered instance for a known identity or a new
                // unregistered type otherwise, so unknown types still reach the factory.
                var type = ContentPackageType.Create(typeId, null);
                var package = _parent.Factory.CreatePackage(_parent, type);
                if (package == null)
                    throw new PackageManifestException(GetType(), "The factory could not create a content package for this type.");

                // Refuses a factory that returns a package of a different type than the manifest
                // names.
                if (package.Type != type)
                    throw new PackageManifestException(GetType(), "The factory created package of type '{0}' while type '{1}' is expected.", package.Type, type);

                package.Load(loader);
                // Added in manifest order; Load(BinaryReader) must run after this so that each
                // package already has its structure.
                _packages.Add(package);
            });

            loader.UnselectElement();
        }

        /// <summary>
        /// Each package seeks to its own structure offset, so this relies on Load(XmlLoader) having
        /// bound the structures first.
        /// </summary>
        internal void Load(BinaryReader reader)
        {
            foreach (var package in _packages)
            {
                package.Load(reader);
            }
        }

        /// <summary>
        /// Writes each package's type and structure id; the positions in the stream are held by the
        /// structures themselves.
        /// </summary>
        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("Packages");
            foreach (var package in _packages)
            {
                package.Save(builder);
            }
            builder.EndElement();
        }

        /// <summary>
        /// Packages write one after another from the writer's current position, each recording its
        /// own start and end in its structure.
        /// </summary>
        internal void Save(BinaryWriter writer)
        {
            foreach (var package in _packages)
            {
                package.Save(writer);
            }
        }
    }
}
