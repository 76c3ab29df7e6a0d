/*
 * Presents a report's variables as an IReportVariables collection: typed lookups by index, ID and
 * name, enumeration, creation, bulk removal, refresh, copy and paste. Every variable is created by
 * AddInternal in one transaction that writes the variable record and up to two value records, a
 * default value and a user value tied to the current user, then raises Added for non-system
 * variables. The owning ReportBase is taken from the wrapped parent at construction and is used
 * for permissions, the context and error reporting. Copy and Paste hand the XML work to
 * ReportVariableCopyAndOverwriteHelper.
 */
using QuateTo.Tools.Xml;
using System;
using System.Linq;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Variable collection of one report definition.
    /// </summary>
    internal class ReportDefinitionVariables : AlnoLix.Tree.ReportingReportVariables, IReportVariables
    {
        private ReportBase parent;

        public
          ReportDefinitionVariables(AlnoLix.Tree.DataObjectBase _parent)
          : base(_parent, false)
        {
            // The parent must be a ReportEx wrapper; the real report inside it becomes the owner
            // used by the other members.
            parent = (_parent as Internal.ReportEx).RealReport as ReportBase;
        }

        public AlnoLix.ObjectModel.CollectionPermissionAccess Permission {
            get {
                // Starts from Read, and the test below can only add Read again.
                var access = AlnoLix.ObjectModel.CollectionPermissionAccess.Read;
                if ((parent.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Read)
                    == AlnoLix.ObjectModel.ObjectPermissionAccess.Read)
                {
                    access = access | AlnoLix.ObjectModel.CollectionPermissionAccess.Read;
                }

                return access;
            }
        }
        
        #region IReportVariables Members

        System.EventHandler<ReportVariableEventArgs> m_added;

        /// <summary>
        /// Raised only for variables created through AddInternal that are not system variables.
        /// </summary>
        public event System.EventHandler<ReportVariableEventArgs> Added {
            add {
                System.EventHandler<ReportVariableEventArgs> handler = m_added;
                System.EventHandler<ReportVariableEventArgs> assumed;

                do
                {
                    assumed = handler;
                    System.EventHandler<ReportVariableEventArgs> value2 = (System.EventHandler<ReportVariableEventArgs>)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_added, value2, assumed);
                }
                while (handler != assumed) ;
            }
            remove {
                System.EventHandler<ReportVariableEventArgs> handler = m_added;
                System.EventHandler<ReportVariableEventArgs> assumed;

                do {
                    assumed = handler;
                    System.EventHandler<ReportVariableEventArgs> value2 = (System.EventHandler<ReportVariableEventArgs>)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_added, value2, assumed);
                }
                while (handler != assumed) ;
            }
        }
        
        /// <summary>
        /// The three indexers hide the base ones and return null when the stored item is not an
        /// IReportVariable.
        /// </summary>
        public new IReportVariable this[int index] {
            get {
                return base[index] as IReportVariable;
            }
        }
        
        public new IReportVariable this[System.Guid id] {
            get {
                return base[id] as IReportVariable;
            }
        }

        public new IReportVariable this[string name] {
            get {
                return base[name] as IReportVariable;
            }
        }

        /// <summary>
        /// The short Add overloads let AddInternal create a fresh ID and make the variable
        /// persistent.
        /// </summary>
        public IReportVariable Add(string name) {
            return AddInternal(System.Guid.Empty, name, null, null, false, true);
        }

        public IReportVariable Add(string name, string defaultValue) {
            return AddInternal(System.Guid.Empty, name, defaultValue, null, false, true);
        }

        public IReportVariable Add(string name, string defaultValue, string userValue) {
            return AddInternal(System.Guid.Empty, name, defaultValue, userValue, false, true);
        }

        public IReportVariable Add(string name, string defaultValue, string userValue, bool persistent) {
            return AddInternal(System.Guid.Empty, name, defaultValue, userValue, false, persistent);
        }

        System.EventHandler<System.EventArgs> m_refreshing;

        /// <summary>
        /// Refreshing fires before the base reload and Refreshed after it, so subscribers can
        /// bracket the reload.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Refreshing {
            add {
                System.EventHandler<System.EventArgs> handler = m_refreshing;
                System.EventHandler<System.EventArgs> assumed;

                do {
                    assumed = handler;
                    System.EventHandler<System.EventArgs> value2 = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_refreshing, value2, assumed);
                }
                while (handler != assumed) ;
            }
            remove {
                System.EventHandler<System.EventArgs> handler = m_refreshing;
                System.EventHandler<System.EventArgs> assumed;

                do {
                    assumed = handler;
                    System.EventHandler<System.EventArgs> value2 = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_refreshing, value2, assumed);
                }
                while (handler != assumed);
            }
        }

        System.EventHandler<System.EventArgs> m_refreshed;
        
        public event System.EventHandler<System.EventArgs> Refreshed {
            add {
                System.EventHandler<System.EventArgs> handler = m_refreshed;
                System.EventHandler<System.EventArgs> assumed;

                do {
                    assumed = handler;
                    System.EventHandler<System.EventArgs> value2 = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_refreshed, value2, assumed);
                }
                while (handler != assumed);
            }
            remove {
                System.EventHandler<System.EventArgs> handler = m_refreshed;
                System.EventHandler<System.EventArgs> assumed;

                do {
                    assumed = handler;
                    System.EventHandler<System.EventArgs> value2 = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_refreshed, value2, assumed);
                }
                while (handler != assumed);
            }
        }

        public bool Refresh() {
            if (m_refreshing != null) m_refreshing(this, System.EventArgs.Empty);
            base.Refresh();
            if (m_refreshed != null) m_refreshed(this, System.EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Takes a snapshot first so that deleting variables cannot disturb the enumeration of this
        /// collection.
        /// </summary>
        public void RemoveAll() {
            var list = new System.Collections.Generic.List<IReportVariable>();
            foreach(var i in this) { 
                list.Add(i);
            }
            foreach (var i in list) {
                i.Delete();
            }
        }
        
        #region IEnumerable<ReportDefinitionVariable> Members

        /// <summary>
        /// Enumerates only the values that are IReportVariable.
        /// </summary>
        public System.Collections.Generic.IEnumerator<IReportVariable> GetEnumerator() {
            return AlnoLix.ObjectModel.DataCollectionBaseExtender.Values<IReportVariable>(this).GetEnumerator();
        }

        #endregion


        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion
        
        public void Copy(XmlBuilder builder) {
            ReportVariableCopyAndOverwriteHelper.Export(this, builder);
        }
        
        public System.Collections.Generic.IList<IReportVariable> Paste(XmlLoader loader, ContextObjectIDManager coManager, bool createNew) {
            return ReportVariableCopyAndOverwriteHelper.Import(this, loader, coManager, createNew);
        }

        /// <summary>
        /// False for an empty collection or one holding only system variables.
        /// </summary>
        public bool ContainsUserVariable {
            get { return this.Dictionary.Values.Cast<IReportVariable>().Any(variable =>!variable.IsSystemVariable); }
        }
        
        #endregion

        /// <summary>
        /// Passing Guid.Empty here also makes AddInternal create a new ID.
        /// </summary>
        public IReportVariable Add(System.Guid id, string name, string defaultValue, string userValue)
        {
            return AddInternal(id, name, defaultValue, userValue, false, true);
        }

        public IReportVariable Add(System.Guid id, string name, string defaultValue, string userValue, bool persistent)
        {
            return AddInternal(id, name, defaultValue, userValue, false, persistent);
        }
        
        /// <summary>
        /// Persistency becomes 1 only for a persistent non-system variable, otherwise 0; e.g.
        /// systemVariable=false and persistent=true give 1, while systemVariable=true gives 0
        /// whatever persistent says. A non-system variable always gets a default-value record, even
        /// when defaultValue is null. A user value is stored only when it is not null and the
        /// variable is persistent and not a system variable, so for non-persistent variables it is
        /// dropped. Automatic check-in is restored before commit on success and after rollback on
        /// failure, and failures are wrapped in CollectionAddException.
        /// </summary>
        public new ReportDefinitionVariable AddInternal(System.Guid id, 
          string name, string defaultValue, string userValue, bool systemVariable, bool persistent)
        {
            if (id.Equals(System.Guid.Empty)) {
                id = System.Guid.NewGuid();
            }

            try
            {
                Root().BeginTransaction(new string[] { AlnoLix.Tree.ReportingReportVariable.ObjectName(), AlnoLix.Tree.ReportingReportVariableVar.ObjectName() });

                AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = false;
                var variable = base.Add(id) as ReportDefinitionVariable;
                variable.Name = name;
                variable.Persistency = systemVariable ? 0 : persistent ? 1 : 0;
                AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(variable);
                if (!systemVariable) {
                    var var = variable.ReportingReportVariableVars.Add();
                    var.ReportingReportVariable = variable;
                    var.Content = defaultValue;
                    AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(var);
                }
                if (userValue != null) {
                    
                    if (persistent && !systemVariable) {
                        var var = variable.ReportingReportVariableVars.Add();
                        // Binding the record to the current user is what sets the user value apart
                        // from the default value record.
                        var.AuthorizationObject = Root().User();
                        var.ReportingReportVariable = variable;
                        var.Content = userValue;
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(var);
                    }
                }
                AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = true;
                Root().CommitTransaction();

                // Raised after the commit, so handlers see a stored variable.
                if (!systemVariable && m_added != null) m_added(this, new ReportVariableEventArgs(variable));
                return variable;
            }
            catch (System.Exception ex)
            {
                Root().RollbackTransaction();
                AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = true;
                throw new Common.Exceptions.CollectionAddException(parent.Parent.Catalog.Parent.Parent.Parent.Parent, ex, AlnoLix.Tree.ReportingReportVariable.ObjectName());
            }
        }

        public ReportBase ParentReport {
            get {
                return parent;
            }
        }

        /// <summary>
        /// The report's definition context, not the ReportBase itself; ParentReport gives the
        /// latter.
        /// </summary>
        public IReportContext Parent {
            get {
                return parent.ReportDefinitionContext;
            }
        }
        
        /// <summary>
        /// Both variables are created as non-persistent system variables, so they get no value
        /// records and raise no Added event.
        /// </summary>
        public void AddSystemVariables() {
            this.AddInternal(System.Guid.Empty, 
              "_CurrentReportUniqueName", null, null, true, false);
            this.AddInternal(System.Guid.Empty,
              "_CurrentReportID", null, null, true, false);
        }

        #region IRepositoryObjects Members 

        /// <summary>
        /// Explicit interface member that passes through the base count.
        /// </summary>
        int AlnoLix.ObjectModel.IRepositoryObjects.Count {
            get {
                return base.Count;
            }
        }

        #endregion
    }
}
