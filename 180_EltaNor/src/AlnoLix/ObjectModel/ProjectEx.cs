/*
 * Wraps a repository project for the object model. It keeps the connection it was opened through
 * and hands permissions, check-in, check-out, updates and deletion to DWCoreObjectUpdater, raising
 * its own events after a refresh, update or delete. Version compares the project's UpgradeVersion
 * with the version service's supported version and may upgrade the project on the spot. The
 * setters for name and description check the project out first.
 */
using System;
using AlnoLix.Tree;
using EltaNor.Common;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// The repository's project as the object model sees it: its connection, its version and the
    /// subsystems installed for it (created on first use).
    /// </summary>
    internal sealed class ProjectEx : Project, IProject
    {
        private readonly ICOSConnection connection;
        /// <summary>
        /// Created on the first read of SubSystems and reused after that.
        /// </summary>
        private SubSystems subSystems;

        public ProjectEx(DataCollectionBase parent, ICOSConnection _connection)
            : base(parent, false)
        {
            connection = _connection;
        }

        #region IProject Members

        public ReportingVersion Version
        {
            get
            {
                // The version service is reached three Parent steps up from the connection this
                // project holds.
                IVersionService vs = Parent.Parent.Parent.VersionService;
                // An older project reads as Supported only when the service allows an automatic
                // upgrade and Upgrade succeeds. For example, UpgradeVersion 3 against a supported
                // 4 with a failed upgrade gives Older.
                if (UpgradeVersion < vs.SupportedProjectVersion)
                    return vs.CanAutoUpgrade(this) && Upgrade() ? ReportingVersion.Supported : ReportingVersion.Older;
                // A version above the supported one gives Newer; an equal version gives Supported.
                return UpgradeVersion > vs.SupportedProjectVersion ? ReportingVersion.Newer : ReportingVersion.Supported;
            }
        }

        /// <summary>
        /// Hides the base Parent, so through ProjectEx the parent is the connection, not the data
        /// collection passed to the constructor.
        /// </summary>
        public new ICOSConnection Parent
        {
            get { return connection; }
        }

        public ISubSystems SubSystems
        {
            get { return subSystems ?? (subSystems = new SubSystems(this)); }
        }

        public bool Upgrade()
        {
            IVersionService vs = Parent.Parent.Parent.VersionService;
            // Already at the supported version, so there is nothing to change.
            if (UpgradeVersion == vs.SupportedProjectVersion)
                return true;
            if (UpgradeVersion > vs.SupportedProjectVersion)
                return false; // can't downgrade
            // Upgrading requires the Administer permission. Without it the project keeps its
            // version and the method returns false.
            if ((Permission & ObjectPermissionAccess.Administer) != ObjectPermissionAccess.Administer)
                return false;
            // The project is checked out before its version changes. Update then writes it and
            // raises Updated.
            CheckOut();
            UpgradeVersion = vs.SupportedProjectVersion;
            return Update();
        }

        #endregion

        #region INamedObject Members

        /// <summary>
        /// UniqueName is the project's Name, and setting it checks the project out first.
        /// </summary>
        public string UniqueName
        {
            get { return Name; }
            set
            {
                CheckOut();
                Name = value;
            }
        }

        public new string Description
        {
            get { return base.Description; }
            set
            {
                CheckOut();
                base.Description = value;
            }
        }

        #endregion

        #region IRepositoryObject Members

        public ObjectPermissionAccess Permission
        {
            get { return DWCoreObjectUpdater.GetChildPermissions(this); }
        }

        public bool IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(this); }
        }

        public bool Refresh()
        {
            base.Refresh(true);
            // The events are raised after the base refresh and only when handlers exist; the
            // method always returns true.
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public bool Update()
        {
            DWCoreObjectUpdater.Update(this);
            if (Updated != null)
                Updated(this, EventArgs.Empty);
            return true;
        }

        public bool Delete()
        {
            // Deletion goes through DWCoreObjectUpdater with the project's object name. Deleted is
            // raised afterwards and true is returned.
            DWCoreObjectUpdater.Delete(this, new string[] { Project.ObjectName() });
            if (Deleted != null)
                Deleted(this, EventArgs.Empty);
            return true;
        }

        public T Service<T>() where T : class
        {
            // Services are resolved by DWCoreObjectUpdater against the Project type.
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(Project));
        }

        Guid IRepositoryObject.ID
        {
            get { return ID; }
        }

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;

        #endregion

        #region ICheckable Members

        public CheckStatus CheckStatus
        {
            get { return DWCoreObjectUpdater.GetCheckStatus(this); }
        }

        public string CheckedOutBy
        {
            get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
        }

        public bool IsNew
        {
            get { return DWCoreObjectUpdater.IsNew(this, false); }
        }

        public bool HasNewParent
        {
            // A project never reports a new parent.
            get { return false; }
        }

        public bool CanCheckOut(CheckOutFlag flag)
        {
            // Check-out is allowed whenever no other person has the project checked out.
            return !IsCheckedOutByOtherPerson;
        }

        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        public bool CheckIn()
        {
            // Same as CheckIn with a null comment.
            return CheckIn(null);
        }

        public bool CheckIn(string comment)
        {
            DWCoreObjectUpdater.CheckIn(this, comment);
            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);
            return true;
        }

        #endregion

        /// <summary>
        /// Hashing uses the ID, while equality is decided by DWCoreObjectUpdater.Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
