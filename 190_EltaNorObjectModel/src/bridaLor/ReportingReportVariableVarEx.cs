/*
 * Wraps a stored report variable value so that it can be read, edited, refreshed, saved and
 * deleted through the repository-object interfaces. Reads go straight to the base class. Edits,
 * saves and deletes go through DWCoreObjectUpdater and then raise the matching event. Permission
 * and ParentReport both come from the owning variable, which must be a ReportDefinitionVariable,
 * since the `as` cast otherwise gives null.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    using QuateTo.ObjectModel;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using System;

    internal sealed class ReportingReportVariableVarEx : ReportingReportVariableVar, IVariableValue, AlnoLix.ObjectModel.IRepositoryObject, AlnoLix.ObjectModel.IRepositoryObjectServiceProvider
    {
        public ReportingReportVariableVarEx(DataCollectionBase parent) : base(parent, false)
        {
        }

        public event EventHandler<EventArgs> Refreshed;

        public event EventHandler<EventArgs> Updated;

        public event EventHandler<EventArgs> Deleted;

        public ObjectPermissionAccess Permission
        {
            get
            {
                return ParentReport.Permission;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return DWCoreObjectUpdater.IsDeleted(this);
            }
        }

        public ISecurityEntity Owner
        {
            get
            {
                return base.AuthorizationObject as ISecurityEntity;
            }
        }

        public string Value
        {
            get
            {
                return base.Content;
            }
            set
            {
                // The object is checked out before Content changes. After the write, the owning
                // variable is told about the new value with this instance.
                DWCoreObjectUpdater.CheckOut(this);
                base.Content = value;
                (base.ReportingReportVariable as ReportDefinitionVariable).OnValueSet(this);
            }
        }
        public bool IsDefault
        {
            get
            {
                return base.IsDefault;
            }
        }
        Guid AlnoLix.ObjectModel.IRepositoryObject.ID
        {
            get
            {
                return base.ID;
            }
        }

        private ReportBase ParentReport
        {
            get
            {
                return (base.ReportingReportVariable as ReportDefinitionVariable).ParentReport;
            }
        }

        public bool Refresh()
        {
            // Reloads through the base class and raises Refreshed only when handlers are attached.
            // The method always returns true.
            base.Refresh(true);
            if (this.Refreshed != null)
            {
                this.Refreshed(this, EventArgs.Empty);
            }
            return true;
        }

        public bool Update()
        {
            DWCoreObjectUpdater.Update(this);
            if (this.Updated != null)
            {
                this.Updated(this, EventArgs.Empty);
            }
            return true;
        }

        public bool Delete()
        {
            // A default value is never deleted. The method returns false without calling the
            // updater or raising Deleted.
            if (this.IsDefault)
            {
                return false;
            }
            // The delete is made under the object name of ReportingReportVariableVar, not of this
            // subclass.
            DWCoreObjectUpdater.Delete(this, new string[] { ReportingReportVariableVar.ObjectName() });
            if (this.Deleted != null)
            {
                this.Deleted(this, EventArgs.Empty);
            }
            return true;
        }

        public T Service<T>() where T : class
        {
            // Services are looked up against the ReportingReportVariableVar type, not this
            // subclass.
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ReportingReportVariableVar));
        }
    }
}
