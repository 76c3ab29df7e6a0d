/*
 * Wraps the repository's project collection as IProjects. Indexers and enumeration cast the stored
 * objects to IProject, lookup by unique name ignores case, and Add creates a project inside a
 * transaction. Parent answers with the connection passed in rather than with the tree parent.
 * Added and Refreshed fire only after their underlying step has completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.Tree;
using EltaNor.Common.Exceptions;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// The repository's projects (Root.Projects) as IProjects.
    /// </summary>
    internal sealed class ProjectsEx : Projects, IProjects
    {
        private readonly ICOSConnection connection;

        public ProjectsEx(DataObjectBase parent, ICOSConnection _connection)
            : base(parent, false)
        {
            connection = _connection;
        }

        public new ICOSConnection Parent
        {
            get { return connection; }
        }

        public IProject this[int index]
        {
            // The cast gives null, not an exception, when the stored object is not an IProject.
            get { return base[index] as IProject; }
        }

        public IProject this[Guid guid]
        {
            get { return base[guid] as IProject; }
        }

        public new IProject this[string uniqueName]
        {
            get
            {
                // Scans the projects in order and returns the first whose unique name matches
                // ignoring case, or null when none does; for example "Sales" finds "SALES".
                return Dictionary.Values.Cast<IProject>().FirstOrDefault(project => string.Compare(project.UniqueName, uniqueName, true) == 0);
            }
        }

        public CollectionPermissionAccess Permission
        {
            get
            {
                // Insert is granted only when the inherited InsertProject repository permission
                // holds; otherwise the collection is read-only.
                return Root().GetInheritedPermission(PermissionID.RepositoryPermission.InsertProject)
                    ? CollectionPermissionAccess.Insert : CollectionPermissionAccess.Read;
            }
        }

        public bool Refresh()
        {
            base.Refresh(true);
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public IProject Add(string name)
        {
            try
            {
                // The transaction starts before the project is created, so a failure while naming
                // or storing it can be rolled back as a whole.
                Root().BeginTransaction(new string[] { Project.ObjectName() });
                ProjectEx project = base.Add() as ProjectEx;
                project.Name = name;
                DWCoreObjectUpdater.Update(project);
                Root().CommitTransaction();
                // Listeners hear of the project only once the commit has succeeded.
                if (Added != null)
                    Added(this, new ProjectEventArgs(project));
                return project;
            }
            catch (Exception ex)
            {
                Root().RollbackTransaction();
                // Any failure, including a created object that is not a ProjectEx, surfaces as a
                // CollectionAddException that carries the original exception.
                throw new CollectionAddException(connection.Parent.Parent, ex, Project.ObjectName());
            }
        }

        public IEnumerator<IProject> GetEnumerator()
        {
            return Dictionary.Values.Cast<IProject>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }

        public event EventHandler<ProjectEventArgs> Added;
        public event EventHandler<EventArgs> Refreshed;
    }
}
