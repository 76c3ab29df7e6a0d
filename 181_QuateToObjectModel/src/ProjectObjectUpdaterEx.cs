/*
 * Wraps a project's variable and content-package collections behind the IVariables and
 * IContentPackages interfaces, and builds a rollback history for shared strings. Each add runs
 * inside a Root transaction: it creates the record, stores it through DWCoreObjectUpdater, creates
 * any child records, commits, and only then raises Added. On any exception the transaction is
 * rolled back and the error is rethrown wrapped in a CollectionAddException. Paste reads variables
 * from an XmlLoader and uses a ContextObjectIDManager to map pasted context IDs to newly created
 * variables before each one is overwritten from the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
    #region Project Variables

    /// <summary>
    /// Adapts ProjectVariables to IVariables. Each typed indexer casts the base lookup with "as",
    /// so it yields null both when nothing is found and when the stored entry is not an IVariable.
    /// </summary>
    internal sealed class ProjectVariablesEx : ProjectVariables, IVariables
    {
        public ProjectVariablesEx(DataObjectBase _parent)
            : base(_parent, false)
        {
            // The "as" cast leaves parent null when the given object is not a Project.
            parent = _parent as Project;
        }

        #region Members (fields)

        private Project parent;

        #endregion

        public CollectionPermissionAccess Permission
        {
            // Permission is taken from the owning project's child permissions, not from the
            // collection itself.
            get { return DWCoreObjectUpdater.GetChildrenPermissions(parent); }
        }

        public new IVariable this[int index]
        {
            get { return base[index] as IVariable; }
        }

        public new IVariable this[Guid guid]
        {
            get { return base[guid] as IVariable; }
        }

        public new IVariable this[string name]
        {
            get { return base[name] as IVariable; }
        }

        /// <summary>
        /// Reloads through base.Refresh(true) and then raises Refreshed. The shown code returns
        /// true on every path that does not throw.
        /// </summary>
        public bool Refresh()
        {
            base.Refresh(true);

            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        /// <summary>
        /// Add(name) and Add(name, value) pass a null description. Add(name) also passes a null
        /// value, so AddInternal creates no ProjectVariableValue, although it still creates a role
        /// value with null content.
        /// </summary>
        public IVariable Add(string name)
        {
            return AddInternal(name, null, null, false);
        }

        public IVariable Add(string name, string value)
        {
            return AddInternal(name, null, value, false);
        }

        public IVariable Add(string name, string description, string value)
        {
            return AddInternal(name, description, value, false);
        }

        public new IEnumerator<IVariable> GetEnumerator()
        {
            // Enumerates in the order of the underlying dictionary's values, casting each one to
            // IVariable.
            return Dictionary.Values.Cast<IVariable>().GetEnumerator();
        }

        #region IEnumerable<IVariable> Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IRepositoryObjects Members

        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }

        #endregion

        #region Paste + Copy

        /// <summary>
        /// Accepts either a collection node (ReportVariables/ProjectVariables), processing each
        /// child element, or a single ReportVariable/ProjectVariable node. Any other node name
        /// returns an empty list. Each entry resolves to an existing variable or a newly created
        /// one, is overwritten from the loader, and is returned in processing order.
        /// </summary>
        public IList<IVariable> Paste(QuateTo.Tools.Xml.XmlLoader loader, EltaNor.Common.ContextObjectIDManager coManager, bool createNew)
        {

            IList<IVariable> incomingVariables = new List<IVariable>();
            // Maps an old context ID string to the variable created for it during this call, so a
            // later child carrying the same ID overwrites that same new variable.
            Dictionary<string, IVariable> pastedVariables = new Dictionary<string, IVariable>();

            IVariable variable = null;
            string oldCoID = null;
            if (loader.NodeName.CompareTo("ReportVariables") == 0  || loader.NodeName.CompareTo("ProjectVariables") == 0 )
            {
                loader.ForEachChildElement(delegate()
                {
                    loader.ReadElement<string>("ContextObjectID", out oldCoID);
                    EltaNor.Common.ContextObjectID coID = new EltaNor.Common.ContextObjectID(oldCoID);
                    bool systemVariable;
                    loader.ReadAttribute<bool>("SystemVariable", out systemVariable);
                   
                    // A system variable with a global ID is never created. It is matched by
                    // UniqueName, case-insensitively, against existing system variables. If none
                    // matches, variable stays null and the entry is skipped.
                    if (systemVariable && coID.IsGlobal)
                    {
                        string sysName;
                        loader.ReadAttribute<string>("Name", out sysName);
                        variable = ((IEnumerable<IVariable>)this).FirstOrDefault(existing => existing.IsSystemVariable && string.Compare(existing.UniqueName, sysName, true) == 0);
                    }
                    else
                    {
                        // A new variable is needed when createNew is set or this collection has no
                        // variable with the pasted ID.
                        if (createNew || this[coID.ID] == null)
                        {
                            if (!coManager.Contains(coID))
                            {
                                // The placeholder has empty description and value. Because value
                                // is non-null, AddInternal also creates an empty
                                // ProjectVariableValue. The old-to-new ID mapping is recorded
                                // before Overwrite runs.
                                variable = AddInternal("NewPastedVariable", string.Empty, string.Empty, false);
                                coManager.Add(coID, variable.ContextObject.ID);
                                pastedVariables[oldCoID] = variable;
                            }
                            else
                            {
                                // The manager already knows this ID, for example from an earlier
                                // child in this paste. The variable created here is reused first;
                                // otherwise the code falls back to this[coID.ID], which can be
                                // null, and the entry is then skipped.
                                if (!pastedVariables.TryGetValue(oldCoID, out variable))
                                    variable = this[coID.ID];
                            }
                        }
                        else
                        {
                            // Without createNew, an existing variable with the same ID is
                            // overwritten in place rather than duplicated.
                            variable = this[coID.ID];
                        }
                    }

                    // Entries that resolved to no variable are skipped silently and are not
                    // returned.
                    if (variable != null)
                    {
                        variable.Overwrite(loader);
                        incomingVariables.Add(variable);
                    }
                });
            }

            // single
            else if (loader.NodeName.CompareTo("ReportVariable") == 0 || loader.NodeName.CompareTo("ProjectVariable") == 0)
            {
                // Same resolution as the collection branch, but without the pastedVariables cache.
                loader.ReadElement<string>("ContextObjectID", out oldCoID);
                EltaNor.Common.ContextObjectID coID = new EltaNor.Common.ContextObjectID(oldCoID);

                bool systemVariable;
                loader.ReadAttribute<bool>("SystemVariable", out systemVariable);

                if (systemVariable && coID.IsGlobal)
                {
                    string sysName;
                    loader.ReadAttribute<string>("Name", out sysName);
                    foreach (IVariable existing in this)
                    {
                        // Unlike the collection branch, this name match uses string.CompareTo,
                        // which is case-sensitive.
                        if (existing.IsSystemVariable && existing.UniqueName.CompareTo(sysName) == 0)
                        {
                            variable = existing;
                            break;
                        }
                    }
                }
                else
                {
                    if (createNew || this[coID.ID] == null)
                    {
                        if (!coManager.Contains(coID))
                        {
                            variable = AddInternal("NewPastedVariable", string.Empty, string.Empty, false);
                            coManager.Add(coID, variable.ContextObject.ID);
                        }
                        else
                        {
                            // When the ID is already mapped, this branch goes straight to
                            // this[coID.ID], which can be null.
                            variable = this[coID.ID];
                        }
                    }
                    else
                    {
                        variable = this[coID.ID];
                    }
                }

                if (variable != null)
                {
                    variable.Overwrite(loader);
                    incomingVariables.Add(variable);
                }
            }

            return incomingVariables;
        }

        /// <summary>
        /// Writes a ProjectVariables element holding each variable's own Copy output. Paste accepts
        /// that element name, so Copy output can be pasted back.
        /// </summary>
        public void Copy(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            builder.BeginElement("ProjectVariables");

            foreach (IVariable variable in this)
            {
                variable.Copy(builder);
            }

            builder.EndElement();
        }

        #endregion

        /// <summary>
        /// Checks whether this project contains a non-system variable.
        /// </summary>
        public bool ContainsUserVariable
        {
            // False for an empty collection or one holding only system variables.
            get { return ((IEnumerable<IVariable>)this).Any(variable => !variable.IsSystemVariable); }
        }

        #region IVariables Members

        /// <summary>
        /// Occurs when a variable was added to this project successfully.
        /// </summary>
        public event EventHandler<VariableEventArgs> Added;

        /// <summary>
        /// Occurs when this collection and all contained variables were successfully refreshed.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed;

        #endregion

        #region Private

        /// <summary>
        /// All callers shown pass systemVariable as false. The transaction covers the three object
        /// types written here.
        /// </summary>
        private IVariable AddInternal(string name, string description, string value, bool systemVariable)
        {
            try
            {
                Root().BeginTransaction(ProjectVariable.ObjectName(), ProjectVariableRoleValue.ObjectName(), ProjectVariableValue.ObjectName());
                ProjectVariable returner = Add();
                returner.Name = name;
                returner.Description = description;
                // System variables get Persistency 0 and all others get 1.
                returner.Persistency = systemVariable ? 0 : 1;

                // The variable is stored before its role value and value records are created and
                // linked to it.
                DWCoreObjectUpdater.Update(returner);

                if (!systemVariable)
                {
                    // Only non-system variables get a role value, and its Content is set to value
                    // even when value is null.
                    ProjectVariableRoleValue roleValue = returner.ProjectVariableRoleValues.Add(
                        );
                    roleValue.ProjectVariable = returner;
                    roleValue.Content = value;

                    DWCoreObjectUpdater.Update(roleValue);
                }

                // A ProjectVariableValue owned by the current user is created only for a non-null
                // value. An empty string still counts and creates one.
                if (value != null)
                {
                    ProjectVariableValue variableValue = returner.ProjectVariableValues.Add();
                    variableValue.AuthorizationObject = Root().User();
                    variableValue.ProjectVariable = returner;
                    variableValue.Content = value;

                    DWCoreObjectUpdater.Update(variableValue);
                }
                    

                Root().CommitTransaction();

                // Added fires after the commit and never for system variables.
                if (!systemVariable && Added != null)
                    Added(this, new VariableEventArgs(returner as IVariable));

                return returner as IVariable;
            }
            catch (Exception ex)
            {
                Root().RollbackTransaction();
                // Wraps the original exception together with the variable object name and the
                // object three Parent steps above the project.
                throw new EltaNor.Common.Exceptions.CollectionAddException((parent as IProject).Parent.Parent.Parent, ex, ProjectVariable.ObjectName());
            }
        }

        #endregion
    }

    #region EventArgs

    public sealed class VariableEventArgs : AddedEventArgs<IVariable> 
    {
        /// <summary>
        /// The internal constructor means only this assembly creates these arguments.
        /// </summary>
        internal VariableEventArgs(IVariable variable)
            : base(variable)
        {
        }
    }

    /// <summary>
    /// Carries an IText to event handlers through a read-only property.
    /// </summary>
    public sealed class TextEventArgs : EventArgs
    {
        internal TextEventArgs(IText _text)
        {
            text = _text;
        }

        public IText Text { get { return text; } }

        #region Members (fields)

        private IText text;

        #endregion
    }

    #endregion
    #endregion

    #region SharedStrings

    /// <summary>
    /// Builds the history list for one shared string. The constructor fills it immediately, so the
    /// list reflects the string's history at construction time.
    /// </summary>
    internal class SharedStringHistoryCollection : HistoryCollection
    {
        public SharedStringHistoryCollection(ProjectSharedStringEx _sharedString)
        {
            sharedString = _sharedString;

            FillCollection();
        }

        #region Members (properties)

        public override Root Root
        {
            get { return sharedString.Root(); }
        }

        #endregion

        #region Public

        /// <summary>
        /// Expects Records[0] to be the shared-string history and every later record to be a value
        /// history, which is the layout FillCollection builds. Restores name and description,
        /// restores the content of each value matched by ID, and deletes unmatched values that are
        /// not in the default language.
        /// </summary>
        public override bool Rollback(AlnoLix.ObjectModel.IHistory history)
        {
            History historyObj = history as History;
            ProjectSharedStringHistory ssh = historyObj.Records[0] as ProjectSharedStringHistory;

            // har to 'CheckOut' because 'Update'/'CreateNewVersion' updates the HISTORY
            // HAS to be done before changing the other properties or else they wont'be restored
            sharedString.CheckOut();
            sharedString.Description = ssh.Description;
            sharedString.Name = ssh.Name;
            sharedString.Update();

            // ssvs to be restored
            ProjectSharedStringValueHistory ssvh;
            // Deletions are collected and run after the loop, so ProjectSharedStringValues is not
            // changed while it is being enumerated.
            List<ProjectSharedStringValueEx> valuesForDeletion = new List<ProjectSharedStringValueEx>();

            bool updatedValue;
            ProjectSharedStringValueEx item;
            int j;
            foreach (ProjectSharedStringValue value in sharedString.ProjectSharedStringValues)
            {
                item = (ProjectSharedStringValueEx)value;
                updatedValue = false;

                // j starts at 1 to skip the header record at index 0.
                for (j = 1; j < historyObj.Records.Count; j++)
                {
                    ssvh = historyObj.Records[j] as ProjectSharedStringValueHistory;
                    if (item.ID == ssvh.ID)
                    {
                        item.CheckOut();
                        item.Content = ssvh.Content;
                        item.Update();

                        updatedValue = true;
                        break;
                    }
                }

                // Example: history holds a record for value A. Current values are A (default
                // language), B (another language) and C (default language). A's content is
                // restored, B is deleted, and C is kept unchanged even though nothing matched it.
                if (!updatedValue && item.Language != sharedString.DefaultLanguage)
                    valuesForDeletion.Add(item);
            }

            // delete unused SSVs "not the default language"
            foreach (ProjectSharedStringValueEx value in valuesForDeletion)
            {
                value.Delete();
            }

            // Returns true whenever no exception is thrown.
            return true;
        }

        #endregion

        #region Protected

        /// <summary>
        /// Creates one History per shared-string history record. Each pairs that record with every
        /// current value's version at the record's StampTime, as returned by GetVersion, whenever
        /// that version is non-null. The finished list is sorted with SortByTime.
        /// </summary>
        protected override void FillCollection()
        {
            // Clearing first keeps a repeated fill from duplicating entries.
            records.Clear();

            History history;
            HistoryBase obj;

            DateTime dateTime;
            for (int i = 0; i < ((ProjectSharedString)sharedString).History.Count; i++)
            {
                history = new History(this);
                history.Records.Add(((ProjectSharedString)sharedString).History[i]);

                dateTime = ((ProjectSharedString)sharedString).History[i].StampTime;
                foreach (ProjectSharedStringValue value in sharedString.ProjectSharedStringValues)
                {
                    obj = GetVersion(value.History, dateTime);
                    if (obj != null)
                        history.Records.Add(obj);
                }

                records.Add(history);
            }

            records.Sort(SortByTime);
        }

        #endregion

        #region Members (fields)

        private ProjectSharedStringEx sharedString;

        #endregion
    }

    #endregion

    #region Packages

    /// <summary>
    /// Event arguments for a newly added content package, created only inside this assembly.
    /// </summary>
    public sealed class ContentPackageEventArgs : AddedEventArgs<IContentPackage>
    {
        internal ContentPackageEventArgs(IContentPackage package)
            : base(package)
        {
        }
    }

    /// <summary>
    /// Same adapter pattern as ProjectVariablesEx, applied to ProjectContents: typed indexers,
    /// Refresh with an event, and transactional adds.
    /// </summary>
    internal class ContentPackages : ProjectContents, IContentPackages
    {
        private Project _parent;

        public ContentPackages(DataObjectBase parent)
            : base(parent, false)
        {
            // Left null when the given parent is not a Project.
            _parent = parent as Project;
        }

        #region Events

        public event EventHandler<ContentPackageEventArgs> Added;
        public event EventHandler<EventArgs> Refreshed;

        #endregion

        public CollectionPermissionAccess Permission
        {
            get { return DWCoreObjectUpdater.GetChildrenPermissions(_parent); }
        }

        public new IContentPackage this[int index]
        {
            get { return base[index] as IContentPackage; }
        }

        public new IContentPackage this[Guid guid]
        {
            get { return base[guid] as IContentPackage; }
        }

        public new IContentPackage this[string uniqueName]
        {
            get { return base[uniqueName] as IContentPackage; }
        }

        public bool Refresh()
        {
            base.Refresh(true);

            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        public IContentPackage Add(string name)
        {
            // The name doubles as caption and description, and the version defaults to 0.0.0.0.
            return AddInternal(name, name, name, new Version(0, 0, 0, 0));
        }

        public IContentPackage Add(string name, string caption, string description, Version version)
        {
            return AddInternal(name, caption, description, version);
        }

        public new IEnumerator<IContentPackage> GetEnumerator()
        {
            // Dictionary order, cast to IContentPackage.
            return Dictionary.Values.Cast<IContentPackage>().GetEnumerator();
        }

        #region IEnumerable<IContentPackage> Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IRepositoryObjects Members

        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }

        #endregion

        private IContentPackage AddInternal(string name, string caption, string description, Version version)
        {
            try
            {
                Root().BeginTransaction(ProjectContent.ObjectName(), ProjectContentUpdate.ObjectName());

                ProjectContent package = Add();
                package.Name = name;
                package.Caption = caption;
                package.Description = description;
                package.ContentVersion = version.ToString();

                // The package is stored before the Initial update record is created for it.
                DWCoreObjectUpdater.Update(package);

                (package as ContentPackage).CreateUpdateRecord(ContentUpdate.Initial, version, null);

                Root().CommitTransaction();

                // Added fires only after a successful commit.
                if (Added != null)
                    Added(this, new ContentPackageEventArgs(package as IContentPackage));

                return package as IContentPackage;
            }
            catch (Exception ex)
            {
                // Rolls back both the package and its update record before wrapping the error with
                // the content object name.
                Root().RollbackTransaction();
                throw new EltaNor.Common.Exceptions.CollectionAddException((_parent as IProject).Parent.Parent.Parent, ex, ProjectContent.ObjectName());

            }
        }
    }
    #endregion
}
