/*
 * Drives one import of a content package into an existing project. ContentPackageSession registers
 * itself with the user context when created; callers then Initialize it with a package, may
 * Validate and ask for conflicts, Import into the target project, and finish with Commit or
 * Rollback. Close, also reached through Dispose, rolls back any uncommitted import and unregisters
 * the session. The target project found by GetConflicts or Import is kept in a field so Commit can
 * pass it on. ImportConflicts is the conflict list Import hands to the package, looked up by
 * unique name and type.
 */
using System;
using ZalneZa.Common;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Content;
using ZalneZa.Common.Content.Import;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    internal class ContentPackageSession : IContentPackageImport, IDisposable
    {
        /// <summary>
        /// Set by Initialize and cleared by Close; Validate throws while it is still null.
        /// </summary>
        private ProjectContentPackage _package;
        /// <summary>
        /// Looked up from the target in GetConflicts and Import, then reused by Commit.
        /// </summary>
        private Project _project;

        public ContentPackageSession(IRepositoryMetadata metadata)
        {
            ArgumentValidator.IsNotNull("metadata", metadata);
            this.Id = ObjectId.NewId();
            this.Metadata = metadata;
            this.HasUncommitedData = false;

            // This registration is undone only in Close, so each session has to end with Close or
            // Dispose.
            RepositoryLibraryUserContext.RegisterContentPackageSession(this);
        }

        public ObjectId Id { get; private set; }

        public IRepositoryMetadata Metadata { get; private set; }

        /// <summary>
        /// True between a completed Import and the next Commit or Rollback; Close reads it to
        /// decide whether to roll back.
        /// </summary>
        public bool HasUncommitedData { get; private set; }

        public void Initialize(ContentPackage package)
        {
            _package = new ProjectContentPackage(package, this.Metadata);
        }

        public void Validate()
        {
            if (_package == null)
            {
                throw new ImportException(this.GetType(), Strings_Exceptions.Exp_ImportSessionNotInitialized);
            }

            _package.Validate();
        }

        public List<ObjectImportConflict> GetConflicts(ImportTarget target)
        {
            ArgumentValidator.IsNotNull("target", target);
            // Projects is indexed by the target id; the target's name and content id are also
            // handed to the package before conflicts are computed.
            _project = this.Metadata.Projects[target.Id];

            _package.ProjectContentName = target.ContentUniqueName;
            _package.ProjectContentId = target.ContentId;

            return _package.GetImportConflicts(_project).ToList();
        }

        public List<SharedObject> Import(ImportTarget target, List<SharedObject> sharedObjects)
        {
            ArgumentValidator.IsNotNull("target", target);
            return this.Import(target, sharedObjects, null);
        }

        public List<SharedObject> Import(ImportTarget target, List<SharedObject> sharedObjects, List<ObjectImportConflict> resolvedConflicts)
        {
            ArgumentValidator.IsNotNull("target", target);
            _project = this.Metadata.Projects[target.Id];

            // Case-insensitive ordinal comparison: a project named "Sales" accepts a target unique
            // name "SALES", but "Sales2" throws.
            if (!_project.Name.Equals(target.ContentUniqueName, StringComparison.OrdinalIgnoreCase))
            {
                throw new ImportException(this.GetType(), "Name of the target project '{0}' is wrong. Project with name '{1}' was expected.", _project.Name, target.ContentUniqueName);
            }

            _package.ProjectContentName = target.ContentUniqueName;
            _package.ProjectContentId = target.ContentId;
            // resolvedConflicts may be null, as from the two-argument overload; the
            // ImportConflicts constructor passes it through EmptyIfNull.
            _package.Import(_project, new ImportConflicts(resolvedConflicts), null);

            // Set only after the package import returns, so a throwing import leaves the flag
            // unchanged.
            this.HasUncommitedData = true;
            return null;
        }

        public void Commit()
        {
            _package.CommitImport(_project);
            this.HasUncommitedData = false;
        }

        public void Rollback()
        {
            _package.RollbackImport();
            this.HasUncommitedData = false;
        }

        /// <summary>
        /// Rollback runs first, while _package is still set, before the session is unregistered and
        /// the package dropped.
        /// </summary>
        public void Close()
        {
            if (this.HasUncommitedData)
            {
                this.Rollback();
            }

            RepositoryLibraryUserContext.UnregisterContentPackageSession(this);
            _package = null;
        }

        public void Dispose()
        {
            this.Close();
        }
    }

    /// <summary>
    /// Duplicates are filtered only by Add; the list constructor and AddRange copy entries as
    /// given, with AddRange dropping nulls.
    /// </summary>
    internal class ImportConflicts : IEnumerable<ObjectImportConflict>
    {
        private List<ObjectImportConflict> _conflicts;

        public ImportConflicts()
        {
            _conflicts = new List<ObjectImportConflict>();
        }

        public ImportConflicts(ObjectImportConflict conflict)
        {
            _conflicts = new List<ObjectImportConflict>() { conflict };
        }

        public ImportConflicts(IEnumerable<ObjectImportConflict> conflicts)
        {
            _conflicts = new List<ObjectImportConflict>(conflicts.EmptyIfNull());
        }

        public ObjectImportConflict Find(string objectName, ObjectDescriptor objectType)
        {
            return this.Find(objectName, objectType.ClassType);
        }

        public void Add(ObjectImportConflict objectImportConflict)
        {
            if (objectImportConflict == null)
            {
                return;
            }

            // An entry with the same unique name and type already present wins; the new one is
            // discarded without error.
            if (this.Find(objectImportConflict.UniqueName, objectImportConflict.ObjectType) != null)
            {
                return;
            }

            _conflicts.Add(objectImportConflict);
        }

        public void AddRange(IEnumerable<ObjectImportConflict> conflicts)
        {
            _conflicts.AddRange(conflicts.Where((c) => c != null));
        }

        /// <summary>
        /// Both fields are compared with ==, so the match is ordinal and case-sensitive, unlike the
        /// project name check in Import.
        /// </summary>
        private ObjectImportConflict Find(string objectName, string objectType)
        {
            return _conflicts.FirstOrDefault<ObjectImportConflict>((c) => c.ObjectType == objectType && c.UniqueName == objectName);
        }

        #region IEnumerable<ObjectImportConflict> Members

        public IEnumerator<ObjectImportConflict> GetEnumerator()
        {
            return _conflicts.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
