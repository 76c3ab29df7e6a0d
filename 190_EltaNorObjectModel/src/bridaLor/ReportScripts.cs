/*
 * Presents a report's scripts as a typed collection on top of the inherited reporting collection,
 * with lookup by position, id or case-insensitive name, enumeration, bulk removal and creation.
 * Creating a script runs inside a transaction on the root: a new item is added, backed by a
 * repository script named after the item's id, then updated, committed and announced through the
 * Added event. Refresh reloads the base collection and then raises Refreshed. Permission offers
 * Insert only when the catalog root grants script editing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.ObjectModel.Internal;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportScripts : ReportingReportScripts, IReportScripts
    {
        private ReportBase parent = null;

        public ReportScripts(DataObjectBase _parent) : base(_parent, false)
        {
            // The owning report is reached through the wrapper's RealReport; Permission and
            // AddInternal both go from it to the catalog.
            parent = (_parent as ReportEx).RealReport as ReportBase;
        }

        #region IReportScripts Members

        public AlnoLix.ObjectModel.CollectionPermissionAccess Permission
        {
            get
            {
                // Starts with no rights; Insert is the only flag this getter can add.
                AlnoLix.ObjectModel.CollectionPermissionAccess access = 0;
                if ((parent.Parent.Catalog as ReportCatalog).DWRoot.GetInheritedPermission(PermissionID.ReportCatalogPermission.EditScript))
                {
                    access |= AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                }
                return access;
            }
        }

        public IReportScript this[int index]
        {
            get
            {
                return base[index] as IReportScript;
            }
        }

        public IReportScript this[Guid id]
        {
            get
            {
                return base[id] as IReportScript;
            }
        }

        public IReportScript this[string name]
        {
            get
            {
                // Linear scan with a case-insensitive compare, so "init" finds "INIT"; the first
                // match in dictionary order wins, and null comes back when nothing matches.
                foreach (ReportScript script in Dictionary.Values)
                {
                    if (String.Compare(script.Name, name, true) == 0)
                    {
                        return script;
                    }
                }

                return null;
            }
        }

        public IReportScript Add(ScriptType type, string name)
        {
            // The two-argument overload defaults the language to VBScript.
            return AddInternal(type, name, ScriptLanguage.VBScript);
        }

        public IReportScript Add(ScriptType type, string name, ScriptLanguage language)
        {
            return AddInternal(type, name, language);
        }


        public event EventHandler<ReportScriptEventArgs> Added;

        public bool Refresh()
        {
            base.Refresh();
            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }
            return true;
        }

        public event EventHandler<EventArgs> Refreshed;
        public ReportBase Parent
        {
            get
            {
                return parent;
            }
        }

        public IEnumerator<IReportScript> GetEnumerator()
        {
            foreach (ReportScript script in Dictionary.Values)
            {
                yield return script;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (ReportScript script in Dictionary.Values)
            {
                yield return script;
            }
        }

        #endregion

        public void RemoveAll()
        {
            if (Count == 0)
            {
                return;
            }
            // The scripts are copied into a list first, so Delete is not called while the live
            // collection is being enumerated.
            List<ReportScript> scripts = new List<ReportScript>();
            foreach (ReportScript script in this)
            {
                scripts.Add(script);
            }

            foreach (ReportScript script in scripts)
            {
                script.Delete();
            }
        }

        private ReportScript AddInternal(ScriptType type, string name, ScriptLanguage language)
        {
            try
            {
                Root().BeginTransaction(new string[] { ReportingReportScript.ObjectName(), ReportingScript.ObjectName() });

                // AutoCheckIn is switched off while the item and its backing script are built, and
                // is set back to true on both the commit path and the catch path.
                AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = false;

                ReportScript item = Add() as ReportScript;

                #region create the wrapper objects

                // The backing repository script is always UserDefined and named by the item's ID
                // string; the requested type is kept on the item itself.
                item.ReportingScript = (parent.Parent.Catalog.Scripts as RepositoryScripts).Add(ScriptType.UserDefined, item.ID.ToString(), language) as ReportingScript;
                item.Type = type;

                #endregion

                AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(item);

                AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = true;
                Root().CommitTransaction();


                // Subscribers are notified only after the commit has succeeded.
                if (Added != null)
                {
                    Added(this, new ReportScriptEventArgs(item));
                }

                return item;

            }
            catch (Exception e)
            {
                // Any failure rolls back both object types, restores AutoCheckIn and rethrows
                // wrapped in a CollectionAddException that keeps the original exception.
                Root().RollbackTransaction();
                AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = true;
                throw new CollectionAddException(this.parent.Parent.Catalog.Parent.Parent.Parent.Parent, e, ReportingReportScript.ObjectName());
            }
        }

        #region IReportScripts Members


        int IReportScripts.Count
        {
            get { return base.Count; }
        }
        #endregion

    }

    /// <summary>
    /// Carries the newly created script to handlers of the Added event.
    /// </summary>
    public class ReportScriptEventArgs : EventArgs
    {

        private IReportScript script = null;

        internal ReportScriptEventArgs(IReportScript _script)
        {
            script = _script;
        }

        public IReportScript Script
        {
            get
            {
                return script;
            }
        }
    }
}
