using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
    #region Project Sharemedias Ex

    /// <summary>
    /// Represents information objects that have been uploaded into the Project Library and made 
    /// available to all reports, data providers, parameter providers, formatting functions,
    /// cartographic and scientific functions and server objects.
    /// </summary>
    internal class ProjectSharedMediasEx : ProjectSharedMedias, ISharedMedia
    {
        private Project project;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectSharedMediasEx"/> class.
        /// </summary>
        /// <param name="Parent">The parent.</param>
        public ProjectSharedMediasEx(DataObjectBase Parent)
            : base(Parent, false)
        {
            // The cast throws InvalidCastException if the parent is not a Project, so this
            // collection can only be built under a project.
            project = (Project)Parent;
        }

        /// <summary>
        /// Obtains the shared medium at the specified position.
        /// </summary>
        /// <value></value>
        /// <param name="index">The position.</param>
        public ISharedMedium this[int index]
        {
            // Returns null when the stored item does not implement ISharedMedium. The same holds
            // for the guid and name lookups.
            get { return base[index] as ISharedMedium; }
        }

        /// <summary>
        /// Obtains the shared medium with the specified guid.
        /// </summary>
        /// <value></value>
        /// <param name="guid">The guid.</param>
        public ISharedMedium this[Guid guid]
        {
            get { return base[guid] as ISharedMedium; }
        }

        /// <summary>
        /// Obtains the shared medium with the specified name.
        /// </summary>
        /// <value></value>
        /// <param name="name">The name.</param>
        public ISharedMedium this[string name]
        {
            get { return base[name] as ISharedMedium; }
        }

        /// <summary>
        /// Gets the current permissions for the collection.
        /// </summary>
        /// <value>The permission.</value>
        public CollectionPermissionAccess Permission
        {
            // Permissions are read from the owning project on every call, not cached.
            get { return DWCoreObjectUpdater.GetChildrenPermissions(project); }
        }

        /// <summary>
        /// Refresh the current list of shared media from the server.
        /// </summary>
        /// <returns><see langword="true" /> if refreshed; otherwise, <see langword="false" />.</returns>
        public bool Refresh()
        {
            // Refreshed fires only after the reload, so handlers see the new contents. The result
            // is always true.
            base.Refresh(true);

            // notify
            if (Refreshed != null)
                Refreshed(this, System.EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Adds a new shared medium to the repository.
        /// </summary>
        /// <param name="name">The new medium's name.</param>
        /// <returns>The shared medium that was added, or <see langword="null" /> if addition failed.</returns>
        public ISharedMedium Add(string name)
        {
            return AddInternal(name, null, name, SharedMediumType.Picture, null);
        }

        /// <summary>
        /// Adds a new shared medium to the repository.
        /// </summary>
        /// <param name="name">The new medium's name.</param>
        /// <param name="type">The medium type.</param>
        /// <param name="stream">The medium stream.</param>
        /// <returns>The shared medium that was added, or <see langword="null" /> if addition failed.</returns>
        public ISharedMedium Add(string name, SharedMediumType type, Stream stream)
        {
            // In this and the following overloads, the medium's name doubles as its stored file
            // name.
            return AddInternal(name, null, name, type, ProjectSharedMediumEx.ReadStream(stream));
        }

        /// <summary>
        /// Adds a new shared medium to the repository.
        /// </summary>
        /// <param name="name">The new medium's name.</param>
        /// <param name="description"></param>
        /// <param name="type">The medium type.</param>
        /// <param name="stream">The medium stream.</param>
        /// <returns>The shared medium that was added, or <see langword="null" /> if addition failed.</returns>
        public ISharedMedium Add(string name, string description, SharedMediumType type, Stream stream)
        {
            return AddInternal(name, description, name, type, ProjectSharedMediumEx.ReadStream(stream));
        }

        /// <summary>
        /// Adds a new shared medium to the repository.
        /// </summary>
        /// <param name="name">The new medium's name.</param>
        /// <param name="type">The medium type.</param>
        /// <param name="stream">The medium stream.</param>
        /// <returns>The shared medium that was added, or <see langword="null" /> if addition failed.</returns>
        public ISharedMedium Add(string name, SharedMediumType type, byte[] stream)
        {
            return AddInternal(name, null, name, type, stream);
        }

        /// <summary>
        /// Adds a new shared medium to the repository.
        /// </summary>
        /// <param name="name">The new medium's name.</param>
        /// <param name="description"></param>
        /// <param name="type">The medium type.</param>
        /// <param name="stream">The medium stream.</param>
        /// <returns>The shared medium that was added, or <see langword="null" /> if addition failed.</returns>
        public ISharedMedium Add(string name, string description, SharedMediumType type, byte[] stream)
        {
            return AddInternal(name, description, name, type, stream);
        }

        /// <summary>
        /// Adds a new shared medium to the repository.
        /// </summary>
        /// <param name="name">The new medium's name.</param>
        /// <param name="description">The new medium's description.</param>
        /// <param name="fileName">Name of the file to import.</param>
        /// <param name="type">The medium type.</param>
        /// <returns>The shared medium that was added, or <see langword="null" /> if addition failed.</returns>
        public ISharedMedium Add(string name, string description, string fileName, SharedMediumType type)
        {
            // try and load stream
            byte[] domainData = null;
            // A missing, locked or unreadable file is swallowed here. domainData stays null and
            // AddInternal then throws ArgumentException, so a bad path never reaches the server.
            try
            {
                FileInfo mediumInfo = new FileInfo(fileName);
                if (mediumInfo != null)
                {
                    FileStream stream = mediumInfo.OpenRead();
                    domainData = new byte[stream.Length];
                    stream.Read(domainData, 0, (int)stream.Length);
                    stream.Close();
                    // Only the bare file name is stored. For example, "C:\img\logo.png" becomes
                    // "logo.png". If reading failed, the path as given is passed on.
                    fileName = mediumInfo.Name;
                }
            }
            catch (Exception) { }

            // return result
            return AddInternal(name, description, fileName, type, domainData);
        }

        #region IEnumerable<ISharedMedium> Members

        /// <summary>
        /// Retrieves a strongly-typed enumerator.
        /// </summary>
        /// <returns>An enumerator over the shared media.</returns>
        public IEnumerator<ISharedMedium> GetEnumerator()
        {
            // Unlike the indexers, the cast here throws if any stored value is not an
            // ISharedMedium.
            return Dictionary.Values.Cast<ISharedMedium>().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a new shared medium is added to the project.
        /// </summary>
        public event EventHandler<SharedMediumEventArgs> Added;

        /// <summary>
        /// Occurs then the sharedmedia collection is refreshed.
        /// </summary>
        public event EventHandler<System.EventArgs> Refreshed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the parent project object.
        /// </summary>
        /// <value>The project.</value>
        internal Project Project
        {
            get { return project; }
        }

        #endregion

        #region Private Members

        // adds a new shared medium to the collection
        private ProjectSharedMediumEx AddInternal(string name, string description, string file, SharedMediumType type, byte[] data)
        {
            // data required
            if (data == null || data.Length == 0)
                throw new ArgumentException("Media stream is empty.");

            // Empty or missing data has already failed with a plain ArgumentException before this
            // point, so no transaction was started and nothing needs rolling back.
            try
            {
                // The transaction opens before the child is created, so the rollback in the catch
                // discards the new node together with any properties already set on it.
                Root().BeginTransaction(ProjectSharedMedia.ObjectName());
                ProjectSharedMediumEx medium = base.Add(type.Identification()) as ProjectSharedMediumEx;
                medium.Name = name;
                medium.Description = description;
                medium.Filename = file;
                medium.MediaStream = data;
                // Properties are written to the server while the transaction is still open. Commit
                // follows only if every step above succeeded.
                DWCoreObjectUpdater.Update(medium);
                // Added is raised only after the commit, so listeners always see a medium that has
                // been stored.
                Root().CommitTransaction();

                // notify of addition
                if (Added != null)
                    Added(this, new SharedMediumEventArgs(medium));

                // done!
                return medium;
            }
            catch (Exception ex)
            {
                Root().RollbackTransaction();
                // Any failure inside the try is rethrown as CollectionAddException wrapping the
                // original exception, so the Add overloads never return null.
                throw new CollectionAddException((project as IProject).Parent.Parent.Parent, ex, ProjectSharedMedia.ObjectName());
            }
        }

        #endregion

        #region IRepositoryObjects Members

        /// <summary>
        /// Explicit implementation, so that IRepositoryObjects reports the base collection's count.
        /// </summary>
        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }

        #endregion
    }

    #endregion

    #region Shared Medium Event Args

    /// <summary>
    /// Carries information about a shared medium that is being inserted into a collection.
    /// </summary>
    public sealed class SharedMediumEventArgs : AddedEventArgs<ISharedMedium>
    {
        // constructor
        internal SharedMediumEventArgs(ISharedMedium medium)
            : base(medium)
        {
        }

        //medium is readonly
    }
    #endregion
}
