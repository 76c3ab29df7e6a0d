/*
 * Wraps a reporting script as a repository object, turning repository calls into calls on a static
 * updater and raising an event after refresh, update and delete succeed. Update is the only
 * operation that runs inside a transaction on the root object: it commits on success and rolls
 * back and rethrows on failure. The Name, Language and Code setters check the object out before
 * changing it. Script kind and language are stored in the base class as enums and translated on
 * each read and write.
 */
using System;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class RepositoryScript : ReportingScript, IRepositoryScript
    {
        /// <summary>
        /// Report catalog that owns the script collection; it is set once in the constructor and is
        /// used for permission checks and as Parent.
        /// </summary>
        private ReportCatalog parent;

        /// <summary>
        /// The argument must be a RepositoryScripts; any other type makes the as-cast yield null,
        /// and reading Parent then throws NullReferenceException.
        /// </summary>
        public RepositoryScript(DataCollectionBase _parent)
            : base(_parent, false)
        {
            parent = (_parent as RepositoryScripts).Parent;
        }

        #region IRepositoryObject Members

        public event EventHandler<EventArgs> Refreshed;

        public event EventHandler<EventArgs> Updated;

        public event EventHandler<EventArgs> Deleted;

        /// <summary>
        /// Hides the base Refresh, so the Refreshed event is raised only when the call is made
        /// through this type. It returns true once the base refresh returns without throwing.
        /// </summary>
        public new bool Refresh()
        {
            base.Refresh(true);

            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        public bool Update()
        {
            try
            {
                // Opening the transaction before the updater runs means a failing update can be
                // undone by the rollback in the catch block.
                Root().BeginTransaction(ReportingScript.ObjectName());

                DWCoreObjectUpdater.Update(this);

                Root().CommitTransaction();

                if (Updated != null)
                    Updated(this, EventArgs.Empty);
            }
            catch (Exception)
            {
                Root().RollbackTransaction();

                throw;
            }

            return true;
        }

        public bool Delete()
        {
            // Deletion does not open a transaction here. The Deleted event is raised only if this
            // call returns without throwing.
            DWCoreObjectUpdater.Delete(this, ReportingScript.ObjectName());

            if (Deleted != null)
                Deleted(this, EventArgs.Empty);

            return true;
        }

        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);

            return true;
        }

        public bool CheckIn()
        {
            DWCoreObjectUpdater.CheckIn(this);

            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);

            return true;
        }

        public bool IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(this); }
        }

        public ObjectPermissionAccess Permission
        {
            get
            {
                // The value starts with no flags set. If the inherited EditScript permission is
                // not granted, the result stays empty.
                ObjectPermissionAccess right = default(ObjectPermissionAccess);

                if (parent.DWRoot.GetInheritedPermission(PermissionID.ReportCatalogPermission.EditScript))
                {
                    right |= ObjectPermissionAccess.Read | ObjectPermissionAccess.Modify | ObjectPermissionAccess.Delete;
                }

                return right;
            }
        }

        #endregion

        #region IRepositoryObjectServiceProvider Members

        public T Service<T>() where T : class
        {
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(RepositoryScript));
        }

        #endregion

        #region IRepositoryScript Members

        public string Name
        {
            get { return base.Name; }

            set
            {
                // Checking out first means the rename happens on a checked-out object; an
                // exception from CheckOut leaves the name unchanged.
                CheckOut();
                
                base.Name = value;
            }
        }

        public ScriptType Type
        {
            get 
            {
                // Any event value outside the three script kinds reads as Undefined.
                switch (ReportingScriptEventEnum)
                {
                    case EReportingScriptEvent.OpenReporting:
                        return ScriptType.Application;
                    case EReportingScriptEvent.CloseReporting:
                        return ScriptType.TLBScript;
                    case EReportingScriptEvent.NamedScript:
                        return ScriptType.UserDefined;
                    default:
                        return ScriptType.Undefined;
                }
            }

            internal set
            {
                // Undefined, or any value not listed, leaves the stored event unchanged. Unlike
                // the public setters, this one does not call CheckOut.
                switch (value)
                {
                    case ScriptType.Application :
                        this.ReportingScriptEventEnum = EReportingScriptEvent.OpenReporting;
                        break;

                    case ScriptType.TLBScript:
                        this.ReportingScriptEventEnum = EReportingScriptEvent.CloseReporting;
                        break;

                    case ScriptType.UserDefined:
                        this.ReportingScriptEventEnum = EReportingScriptEvent.NamedScript;
                        break;
                }                  
            }
        }

        public ScriptLanguage Language
        {
            get 
            {
                if (ReportingScriptLanguageEnum == EReportingScriptLanguage.vbScript)
                    return ScriptLanguage.VBScript;
                else if (ReportingScriptLanguageEnum == EReportingScriptLanguage.jScript)
                    return ScriptLanguage.JScript;
                else
                    return ScriptLanguage.Unknown;                   
            }

            set
            {
                // The check-out happens even for Unknown, which then leaves the stored language as
                // it was.
                CheckOut();

                if (value == ScriptLanguage.VBScript)
                    ReportingScriptLanguageEnum = EReportingScriptLanguage.vbScript;
                else if (value == ScriptLanguage.JScript)
                    ReportingScriptLanguageEnum = EReportingScriptLanguage.jScript;                
            }
        }

        public string Code
        {
            get { return base.Script; }

            set
            {
                CheckOut();

                base.Script = value;                
            }
        }

        public IReportCatalog Parent
        {
            get { return parent; }
        }

        #endregion

        /// <summary>
        /// For example, an OpenReporting script named Init prints "Type = Application, Name =
        /// Init".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Type = {0}, Name = {1}", Type, Name);
        }

        public override bool Equals(object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }

        public override int GetHashCode()
        {
            // The hash depends on ID alone.
            return ID.GetHashCode();
        }

        #region IRepositoryObject Members

        Guid IRepositoryObject.ID
        {
            get { return ID; }
        }

        #endregion

        /// <summary>
        /// Looks up the language entry whose ID matches the given ID. An entry that matches but is
        /// neither jScript nor vbScript does not stop the loop, so the scan goes on to the
        /// remaining entries. If no entry maps to a known language, the result is Unknown.
        /// </summary>
        public ScriptLanguage TransformScriptLanguage(Guid id)
        {
            foreach (ReportingScriptLanguage l in this.Root().TypeInfo.ReportingScriptLanguages)
            {
                if (l.ID == id)
                {
                    if (l.Enum == (int)EReportingScriptLanguage.jScript)
                        return ScriptLanguage.JScript;
                    else if (l.Enum == (int)EReportingScriptLanguage.vbScript)
                        return ScriptLanguage.VBScript;
                    
                }
            }
            return ScriptLanguage.Unknown;
        }
    }
}
