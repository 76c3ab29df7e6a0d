/*
 * Wraps the inherited script collection of a report catalog as a typed IRepositoryScripts, adding
 * name lookup, a permission flag, creation inside a transaction, and Added and Refreshed events.
 * The constructor finds the owning ReportCatalog from the given DataObjectBase through
 * ReportingEx.RealReporting. Permission and the error path of AddInternal read through that
 * reference. Lookups and enumeration read the base class's Dictionary and cast each entry to the
 * repository script types.
 */
using System;
using System.Collections.Generic;

using AlnoLix.Tree;
using AlnoLix.ObjectModel;

using EltaNor.Common.Exceptions;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class RepositoryScripts : ReportingScripts, IRepositoryScripts
    {
        /// <summary>
        /// Stays null when constructed with a null parent, or when RealReporting is not a
        /// ReportCatalog.
        /// </summary>
        private ReportCatalog parent = null;

        public RepositoryScripts(DataObjectBase _parent)
            : base(_parent, false)
        {
            if (_parent != null)
            {
                parent = (_parent as Internal.ReportingEx).RealReporting as ReportCatalog;
            }
        }

        #region IRepositoryScripts Members

        #region SecurityAPI

        public CollectionPermissionAccess Permission
        {
            get
            {
                // Read is always granted, and Insert is added only when the catalog root inherits
                // the EditScript permission; without it the result is Read alone.
                CollectionPermissionAccess result = CollectionPermissionAccess.Read;

                if (parent.DWRoot.GetInheritedPermission(PermissionID.ReportCatalogPermission.EditScript))
                {
                    result |= CollectionPermissionAccess.Insert;
                }

                return result;
            }
        }

        #endregion

        int IRepositoryScripts.Count
        {
            get { return base.Count; }
        }

        public IRepositoryScript this[int index]
        {
            get
            {
                // The as-cast yields null when the entry is not an IRepositoryScript.
                return base[index] as IRepositoryScript;
            }
        }

        public IRepositoryScript this[Guid id]
        {
            get
            {
                return base[id] as IRepositoryScript;
            }
        }

        public IRepositoryScript this[string name]
        {
            get
            {
                // Case-insensitive linear scan over the dictionary; the first match is returned,
                // and null when none matches.
                foreach (RepositoryScript script in Dictionary.Values)
                {
                    if (string.Compare(script.Name, name, true) == 0)
                    {
                        return script;
                    }
                }

                return null;
            }
        }

        public IRepositoryScript Add(ScriptType type, string name)
        {
            // Scripts added without a language default to VBScript.
            return AddInternal(type, name, ScriptLanguage.VBScript);
        }

        public IRepositoryScript Add(ScriptType type, string name, ScriptLanguage language)
        {
            return AddInternal(type, name, language);
        }

        /// <summary>
        /// Declared with new, so a call through a base-class reference runs only the base Refresh
        /// and raises no Refreshed event; this version always returns true.
        /// </summary>
        public new bool Refresh()
        {
            base.Refresh();

            if(Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }

            return true;
        }

        public new IEnumerator<IRepositoryScript> GetEnumerator()
        {
            // A lazy iterator, so the dictionary is read as the caller advances.
            foreach (RepositoryScript script in Dictionary.Values)
            {
                yield return script;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (RepositoryScript script in Dictionary.Values)
            {
                yield return script;
            }
        }

        public event EventHandler<RepositoryScriptEventArgs> Added;

        public event EventHandler<EventArgs> Refreshed;

        public ReportCatalog Parent
        {
            get { return parent; }
        }

        #endregion

        private RepositoryScript AddInternal(ScriptType type, string name, ScriptLanguage language)
        {
            try
            {
                // The transaction is named after the script object type and is either committed
                // below or rolled back in the catch.
                Root().BeginTransaction(ReportingScript.ObjectName());

                if(string.IsNullOrEmpty(name))
                {
                    // A null or empty name becomes "NewScript"; names are not checked for
                    // uniqueness here.
                    name = "NewScript";
                }

                RepositoryScript script = base.Add() as RepositoryScript;
                
                script.Name = name;
                script.Type = type;
                script.Language = language;

                // Name, type and language are set first so this update sees the complete script.
                DWCoreObjectUpdater.Update(script);

                Root().CommitTransaction();

                // Added is raised only after the commit, with the new script.
                if (Added != null)
                {
                    Added(this, new RepositoryScriptEventArgs(script));
                }

                return script;
            }
            catch (Exception e)
            {
                // Any failure rolls back the transaction and is rethrown as a
                // CollectionAddException that carries the original exception.
                Root().RollbackTransaction();  
                throw new CollectionAddException(parent.Parent.Parent.Parent.Parent, e, ReportingScript.ObjectName());
            }
        }
    }

    /// <summary>
    /// Event data carrying the repository script created by AddInternal.
    /// </summary>
    public class RepositoryScriptEventArgs : EventArgs
    {
        private IRepositoryScript script;

        internal RepositoryScriptEventArgs(IRepositoryScript _script)
        {
            script = _script;
        }

        public IRepositoryScript Script
        {
            get { return script; }
        }
    }
}
