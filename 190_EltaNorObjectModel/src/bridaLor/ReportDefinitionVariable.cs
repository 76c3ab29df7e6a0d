/*
 * Represents a report variable stored in the repository, whose value comes from the rows in
 * ReportingReportVariableVars. The row marked IsDefault holds the default value. Rows with an
 * authorization object hold user values, and the other rows are treated as role values. Value and
 * DefaultValue each keep a cached string. Setters, clear methods, Refresh and OnValueSet empty or
 * replace these caches, so a later read goes back to the rows. Changes are checked out and then
 * written through DWCoreObjectUpdater. Update and ClearValues run inside a transaction that is
 * rolled back and rethrown on any exception.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using QuateTo.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// A variable of a report definition, stored in the repository with its default (global),
    /// role and user values. The system variables are the ones ReportDefinitionVariables.AddSystemVariables adds.
    /// </summary>
    internal class ReportDefinitionVariable : ReportingReportVariable, IReportDefinitionVariable
    {
        /// <summary>
        /// Created on first use of History and kept from then on.
        /// </summary>
        private ReportVariableHistoryCollection history;
        private ReportVariableContextObject contextObject;
        /// <summary>
        /// After the first read this holds "" rather than null when no row gives a value; null
        /// means it must be read again.
        /// </summary>
        private string cachedValue;
        /// <summary>
        /// Unlike cachedValue, this stays null when there is no default row, so every read queries
        /// the rows again.
        /// </summary>
        private string cachedDefaultValue;

        public ReportDefinitionVariable(DataCollectionBase parent)
            : base(parent, false)
        {
        }

        #region Tree position

        public ReportBase ParentReport
        {
            get
            {
                // A variable in a definition's variable collection takes the report from that
                // collection; otherwise it takes the report behind the ReportEx it belongs to, and
                // gives null if there is none.
                ReportDefinitionVariables variables = base.Parent as ReportDefinitionVariables;
                if (variables != null)
                    return variables.ParentReport;
                Internal.ReportEx report = ReportingReport as Internal.ReportEx;
                return report != null ? report.RealReport as ReportBase : null;
            }
        }

        IReportContext IReportVariable.Parent
        {
            // This uses ParentReport without a null check, so it needs the variable to be attached
            // to a report.
            get { return ParentReport.ReportDefinitionContext; }
        }

        #endregion

        #region INamedObject, IRepositoryObject

        public string UniqueName
        {
            get { return Name; }
            set
            {
                // Renaming and the other property setters check the variable out before changing
                // it.
                CheckOut();
                Name = value;
                OnPropertyChanged(ReportVariableProperty.Name);
            }
        }

        public new string Description
        {
            get { return base.Description; }
            set
            {
                CheckOut();
                base.Description = value;
                OnPropertyChanged(ReportVariableProperty.Description);
            }
        }

        public ObjectPermissionAccess Permission
        {
            // A variable has no permission of its own and uses its report's permission.
            get { return ParentReport.Permission; }
        }

        public bool IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(this); }
        }

        public bool Refresh()
        {
            // The caches are emptied before the base reload, so the next Value or DefaultValue
            // read uses the reloaded rows.
            ClearCachedValues();
            base.Refresh(true);
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public bool Update()
        {
            try
            {
                // Both object names are locked in one transaction, so the variable and its default
                // row are saved together or not at all.
                Root().BeginTransaction(ReportingReportVariable.ObjectName(), ReportingReportVariableVar.ObjectName());
                DWCoreObjectUpdater.Update(this);
                ReportingReportVariableVar global = CurrentGlobalValue();
                if (global != null)
                    DWCoreObjectUpdater.Update(global);
                Root().CommitTransaction();
            }
            catch (Exception)
            {
                Root().RollbackTransaction();
                // The original exception is rethrown after rollback, and Updated is not raised.
                throw;
            }
            if (Updated != null)
                Updated(this, EventArgs.Empty);
            return true;
        }

        public bool Delete()
        {
            DWCoreObjectUpdater.Delete(this, ReportingReportVariable.ObjectName(), ReportingReportVariableVar.ObjectName());
            if (Deleted != null)
                Deleted(this, EventArgs.Empty);
            return true;
        }

        public T Service<T>() where T : class
        {
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ReportingReportVariable));
        }

        #endregion

        #region IVariableBase

        public bool IsSystemVariable
        {
            // The names are compared ignoring case, so "_currentreportid" also counts as a system
            // variable.
            get { return string.Compare(Name, "_CurrentReportUniqueName", true) == 0 || string.Compare(Name, "_CurrentReportID", true) == 0; }
        }

        public bool IsSystemUserVariable
        {
            get { return false; }
        }

        /// <summary>
        /// True when no value of the current user is stored: the value comes from the preferred
        /// role's or the default value.
        /// </summary>
        public bool InheritsValue
        {
            // A role value or a default value alone still counts as inheriting; only a stored row
            // of the current user stops it.
            get { return CurrentUserValue() == null; }
        }

        public bool IsPersistent
        {
            // Only a Persistency of exactly 1 counts as persistent; the setter writes only 1 or 0.
            get { return Persistency == 1; }
            set
            {
                CheckOut();
                Persistency = value ? 1 : 0;
                OnPropertyChanged(ReportVariableProperty.Persistency);
            }
        }

        public string DefaultValue
        {
            get
            {
                // System variables have no default; their Value is computed from the report.
                if (IsSystemVariable)
                    return null;
                if (cachedDefaultValue == null)
                {
                    ReportingReportVariableVar global = CurrentGlobalValue();
                    cachedDefaultValue = global != null ? global.Content : null;
                }
                return cachedDefaultValue;
            }
            set
            {
                // If the value equals the cache, nothing is written. The cache is compared, not
                // the stored row, so before the first read a value equal to the stored row is
                // still written.
                if (IsSystemVariable || cachedDefaultValue == value)
                    return;
                ReportingReportVariableVar global = CurrentGlobalValue();
                if (global == null)
                {
                    // When there is no default row yet, one is created on this variable.
                    global = ReportingReportVariableVars.Add();
                    global.ReportingReportVariable = this;
                }
                else
                {
                    DWCoreObjectUpdater.CheckOut(global);
                }
                global.Content = value;
                DWCoreObjectUpdater.Update(global);
                cachedDefaultValue = value;
                // The resolved value is dropped, since it may have come from the default just
                // changed.
                cachedValue = null;
                OnPropertyChanged(ReportVariableProperty.DefaultValue);
            }
        }

        /// <summary>
        /// The system variables give the unique name and the ID of their report; the others the
        /// current user's value, else the preferred role's, else the default value.
        /// </summary>
        public string Value
        {
            get
            {
                // System variables are worked out from the report on every read and never cached;
                // for example, _CurrentReportID returns the report's ID as text.
                if (string.Compare(Name, "_CurrentReportUniqueName", true) == 0)
                    return ParentReport.UniqueName;
                if (string.Compare(Name, "_CurrentReportID", true) == 0)
                    return ParentReport.ID.ToString();
                if (cachedValue == null)
                {
                    ReportingReportVariableVar value = GetInheritedValue();
                    // If no row is found, the cache becomes "" instead of null, so Value never
                    // returns null for a normal variable and the lookup is not repeated.
                    cachedValue = (value != null ? value.Content : null) ?? "";
                }
                return cachedValue;
            }
            set
            {
                // Writes to system variables are silently ignored, and no events are raised.
                if (IsSystemVariable)
                    return;
                if (ValueChanging != null)
                {
                    ReportVariableCancelEventArgs e = new ReportVariableCancelEventArgs(value);
                    ValueChanging(this, e);
                    // A handler can veto the change; nothing is stored and no further events are
                    // raised.
                    if (e.Cancel)
                        return;
                }
                // A non-persistent variable changes only the cached value for this object; nothing
                // is written to the repository.
                if (IsPersistent)
                {
                    ReportingReportVariableVar userValue = CurrentUserValue();
                    if (userValue == null)
                    {
                        userValue = ReportingReportVariableVars.Add();
                        // A new user row is tied to the repository's current user.
                        userValue.AuthorizationObject = Root().User();
                        userValue.ReportingReportVariable = this;
                    }
                    else
                    {
                        DWCoreObjectUpdater.CheckOut(userValue);
                    }
                    userValue.Content = value;
                    DWCoreObjectUpdater.Update(userValue);
                }
                // The new value is cached whether or not it was stored.
                cachedValue = value;
                if (ValueChanged != null)
                    ValueChanged(this, new ReportVariableEventArgs(this));
                OnPropertyChanged(ReportVariableProperty.Value);
            }
        }

        public IContextObject ContextObject
        {
            get
            {
                if (contextObject == null)
                    contextObject = new ReportVariableContextObject(this);
                return contextObject;
            }
        }

        public IVariableValues Values
        {
            // The cast gives null if the collection does not implement IVariableValues.
            get { return ReportingReportVariableVars as IVariableValues; }
        }

        public bool ClearAllValues()
        {
            // The flags are (role, user): all clears both kinds, and the user and role methods
            // below each clear one.
            return ClearValues(true, true);
        }

        public bool ClearUserValues()
        {
            return ClearValues(false, true);
        }

        public bool ClearRoleValues()
        {
            return ClearValues(true, false);
        }

        public void Copy(XmlBuilder builder)
        {
            ReportVariableCopyAndOverwriteHelper.Export(this, builder);
        }

        public void Overwrite(XmlLoader loader)
        {
            ReportVariableCopyAndOverwriteHelper.Overwrite(this, loader);
        }

        public void ClearCachedValues()
        {
            // Both caches are reset; the next reads query the value rows again.
            cachedValue = null;
            cachedDefaultValue = null;
        }

        #endregion

        #region ICheckable

        public CheckStatus CheckStatus
        {
            get { return DWCoreObjectUpdater.GetCheckStatus(this); }
        }

        public string CheckedOutBy
        {
            get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
        }

        public bool HasNewParent
        {
            get { return false; }
        }

        public bool IsNew
        {
            get { return DWCoreObjectUpdater.IsNew(this, false); }
        }

        public bool CanCheckOut(CheckOutFlag flag)
        {
            // Only the variable itself can be checked out, never its children.
            if ((flag == CheckOutFlag.Children) || (flag == CheckOutFlag.SelfAndChildren))
                return false;
            return !IsCheckedOutByOtherPerson;
        }

        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        public bool CheckIn()
        {
            // The comment passed to the overload below is not used.
            return CheckIn(null);
        }

        public bool CheckIn(string comment)
        {
            DWCoreObjectUpdater.CheckInRecursive(this);
            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOutRecursive(this);
            return true;
        }

        #endregion

        public IHistoryCollection History
        {
            get
            {
                if (history == null)
                    history = new ReportVariableHistoryCollection(this);
                return history;
            }
        }

        /// <summary>
        /// Called by a value row when its content is set: the cache it feeds is read again.
        /// </summary>
        internal void OnValueSet(IVariableValue value)
        {
            // A default row resets only the default cache; any other row resets the resolved
            // value.
            if (value.IsDefault)
                cachedDefaultValue = null;
            else
                cachedValue = null;
        }

        private bool ClearValues(bool role, bool user)
        {
            // System variables have no stored values to clear, so false is returned.
            if (IsSystemVariable)
                return false;
            // Only the resolved value is dropped, because the default row is never deleted here.
            cachedValue = null;
            try
            {
                Root().BeginTransaction(ReportingReportVariableVar.ObjectName());
                // The rows are copied with ToList before the loop, so deleting rows does not
                // affect the enumeration.
                foreach (ReportingReportVariableVar value in ReportingReportVariableVars.Values<ReportingReportVariableVar>().ToList())
                {
                    if (value.IsDefault)
                        continue;
                    bool isUserValue = value.AuthorizationObject != null;
                    if ((isUserValue && user) || (!isUserValue && role))
                        DWCoreObjectUpdater.Delete(value, ReportingReportVariableVar.ObjectName());
                }
                Root().CommitTransaction();
            }
            catch (Exception)
            {
                Root().RollbackTransaction();
                // The exception is rethrown after the rollback, so a failed clear does not return
                // false.
                throw;
            }
            return true;
        }

        private void OnPropertyChanged(ReportVariableProperty property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new ReportVariablePropertyChangedEventArgs(this, property));
        }

        public override bool Equals(object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }

        public override int GetHashCode()
        {
            // The hash code uses only the ID, so equal objects must have the same ID.
            return ID.GetHashCode();
        }

        public override string ToString()
        {
            return UniqueName;
        }

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;
        public event EventHandler<ReportVariableEventArgs> ValueChanged;
        public event EventHandler<ReportVariableCancelEventArgs> ValueChanging;
        public event EventHandler<ReportVariablePropertyChangedEventArgs> PropertyChanged;
    }
}
