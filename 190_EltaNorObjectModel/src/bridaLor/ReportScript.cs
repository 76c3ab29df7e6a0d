/*
 * Wraps a report-to-script link record and its linked ReportingScript as a repository object with
 * name, type, language, code, permission and history. The properties translate between
 * ScriptType/ScriptLanguage and the reporting enums stored on the linked script. Update, Delete,
 * CheckOut, CheckIn and UndoCheckOut pass both the link and the script to DWCoreObjectUpdater,
 * each in a fixed order. Export and ExportInternal write a Script element, and ImportInternal
 * reads one back and saves it through Update. When the linked script is not loaded,
 * GetReportingScript looks it up in the root's trashcan, which CheckIn and UndoCheckOut rely on.
 */
using QuateTo.Tools.Xml;
using System;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportScript : ReportingReportScript, IReportScript
    {
        /// <summary>
        /// Owning report, set only when the constructor gets a ReportScripts collection; otherwise
        /// it stays null, and Permission and GetReportingScript both read through it.
        /// </summary>
        private ReportBase parent;
        /// <summary>
        /// Built on first read of History and reused afterwards.
        /// </summary>
        private ReportScriptHistoryCollection history = null;
        
        public ReportScript(DataCollectionBase _parent)
            : base(_parent, false)
        {
            // Only a ReportScripts collection can supply the owning report.
            if (_parent is ReportScripts)
            {
                parent = (_parent as ReportScripts).Parent;
            }
        }

        #region IScript Members

        public string Name
        {
            get
            {
                return ReportingScript.Name;
            }
            set
            {
                ReportingScript.Name = value;
            }
        }

        public ScriptType Type
        {
            get
            {
                // Only the two open events map to a script type; every other event reads back as
                // Undefined.
                switch (this.ReportingScript.ReportingScriptEventEnum)
                {
                    case EReportingScriptEvent.OpenReportDesign:
                        return ScriptType.DefinitionView;
                    case EReportingScriptEvent.OpenReportView:
                        return ScriptType.ReportView;
                    default:
                        return ScriptType.Undefined;
                }
            }

            internal set
            {
                // Undefined has no case here, so setting it leaves the stored event unchanged.
                switch (value)
                {
                    case ScriptType.DefinitionView:
                        this.ReportingScript.ReportingScriptEventEnum = EReportingScriptEvent.OpenReportDesign;
                        break;
                    case ScriptType.ReportView:
                        this.ReportingScript.ReportingScriptEventEnum = EReportingScriptEvent.OpenReportView;
                        break;
                }
            }
        }

        public ScriptLanguage Language
        {
            get
            {
                if (ReportingScript.ReportingScriptLanguageEnum == EReportingScriptLanguage.vbScript)
                {
                    return ScriptLanguage.VBScript;
                }
                else if (ReportingScript.ReportingScriptLanguageEnum == EReportingScriptLanguage.jScript)
                {
                    return ScriptLanguage.JScript;
                }
                return ScriptLanguage.Unknown;
            }
            set
            {
                // Unknown matches neither branch and leaves the stored language as it was.
                if (value == ScriptLanguage.VBScript)
                {
                    ReportingScript.ReportingScriptLanguageEnum = EReportingScriptLanguage.vbScript;
                }
                else if (value == ScriptLanguage.JScript)
                {
                    ReportingScript.ReportingScriptLanguageEnum = EReportingScriptLanguage.jScript;
                }
            }
        }

        public string Code
        {
            get
            {
                return ReportingScript.Script;
            }
            set
            {
                ReportingScript.Script = value;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return DWCoreObjectUpdater.IsDeleted(this);
            }
        }

        public ObjectPermissionAccess Permission
        {
            get
            {
                // Starts as 0 (no access); a single inherited EditScript permission on the catalog
                // root grants Modify, Read and Delete together, so the result is either 0 or all
                // three flags.
                ObjectPermissionAccess permission = 0;
                if ((parent.Parent.Catalog as ReportCatalog).DWRoot.GetInheritedPermission(PermissionID.ReportCatalogPermission.EditScript))
                {
                    permission |= ObjectPermissionAccess.Modify | ObjectPermissionAccess.Read | ObjectPermissionAccess.Delete;
                }
                return permission;
            }
        }

        public IReportBase Parent
        {
            get { return parent; }
        }

        #region IHistoryItem Members

        public IHistoryCollection History
        {
            get
            {
                // Lazy creation; the same collection instance is returned on every later read.
                if (history == null)
                {
                    history = new ReportScriptHistoryCollection(this);
                }
                return history;
            }
        }

        #endregion

        #endregion

        public bool Refresh()
        {
            // The linked script is reloaded before this link record, and Refreshed is raised only
            // after both reloads return.
            this.ReportingScript.Refresh();
            base.Refresh(true);
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public bool Update()
        {
            try
            {
                // One transaction covers both table names, so the script update and the link
                // update commit or roll back together.
                base.Root().BeginTransaction(new string[] { ReportingReportScript.ObjectName(), ReportingScript.ObjectName() });
                // Automatic check-in is turned off while both records are written and turned back
                // on after them, both on success and in the failure path.
                DWCoreObjectUpdater.AutoCheckIn = false;

                // 3) Changes in ReportingScript table
                DWCoreObjectUpdater.Update(ReportingScript);
                // 4) Changes in ReportingReportScript table
                DWCoreObjectUpdater.Update(this);

                DWCoreObjectUpdater.AutoCheckIn = true;
                base.Root().CommitTransaction();

                // Subscribers hear of the update only after the commit has gone through.
                if (Updated != null)
                    Updated(this, EventArgs.Empty);
            }
            catch (Exception)
            {
                // The rollback happens before AutoCheckIn is restored, and the bare throw passes
                // the original exception on with its stack trace.
                base.Root().RollbackTransaction();
                DWCoreObjectUpdater.AutoCheckIn = true;
                throw;
            }
            return true;
        }

        #region IRepositoryObject Members
                

        public bool Delete()
        {
            DWCoreObjectUpdater.AutoCheckIn = false;
            // The script reference is taken before the link record is deleted, then the link is
            // deleted first and the script second.
            ReportingScript script = ReportingScript;
            DWCoreObjectUpdater.Delete(this, ReportingReportScript.ObjectName());
            DWCoreObjectUpdater.Delete(script, ReportingScript.ObjectName());
            DWCoreObjectUpdater.AutoCheckIn = true;
            // Deleted is raised only after both deletes have returned.
            if (Deleted != null)
                Deleted(this, EventArgs.Empty);

            return true;
        }

        /// <summary>
        /// Explicit interface member that returns the ID inherited from the base record.
        /// </summary>
        Guid IRepositoryObject.ID
        {
            get
            {
                return ID;
            }
        }

        #endregion

        public string Export()
        {
            // A standalone export: ExportInternal receives a non-null builder, so it opens a
            // nested Script element that carries the ID.
            XmlBuilder formatter = new XmlBuilder("Script", 1);
            this.ExportInternal(formatter);
            return formatter.Result; 
        }

        public override string ToString()
        {
            return string.Format("Type = {0}, Name = {1}", this.Type, this.Name);
        }

        public bool CheckOut()
        {
            // Checkout takes the script first and then the link; CheckIn releases them in reverse
            // order.
            DWCoreObjectUpdater.CheckOut(ReportingScript);
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        public bool CheckIn()
        {
            // GetReportingScript is used so that a script already in the trashcan can still be
            // checked in or have its checkout undone.
            ReportingScript script = GetReportingScript();
            DWCoreObjectUpdater.CheckIn(this);
            DWCoreObjectUpdater.CheckIn(script);
            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(GetReportingScript());
            DWCoreObjectUpdater.UndoCheckOut(this);
            return true;
        }

        #region IRepositoryObjectServiceProvider Members

        public T Service<T>() where T : class
        {
            // Requests for ReportingScript are answered with the linked script; every other
            // service type goes to StandardServices with Project as the context type.
            if (typeof(T) == typeof(ReportingScript))
                return ReportingScript as T;

            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(Project));
        }

        #endregion

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;
        public override bool Equals(object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }

        public override int GetHashCode()
        {
            // The hash depends only on ID, while equality is left to DWCoreObjectUpdater.
            return ID.GetHashCode();
        }

        #region IExport Members

        public XmlBuilder ExportInternal(XmlBuilder builder)
        {
            // With no builder, a new root Script element gets the ID attribute; with a builder, a
            // child Script element is opened. In both cases the element is closed by the
            // EndElement below.
            if (builder == null)
            {
                builder = new XmlBuilder("Script", 1);
                builder.AddAttribute("ID", ID);
            }
            else
            {
                builder.BeginElement("Script", "ID", ID);
            }

            builder.AddAttribute("Name", Name);
            builder.AddAttribute("Type", Type);

            builder.AddElement("Language", Language);
            builder.AddElement("Code", Code);
            builder.EndElement();

            return builder;
        }

        public bool ImportInternal(XmlLoader loader)
        {
            // Returns false without touching the object when the current node is not named exactly
            // Script.
            if (string.Compare(loader.NodeName, "Script") != 0)
                return false;

            ScriptType type;
            if (!loader.ReadAttribute("Type", out type))
                return false;
            // Import only applies to a script of the same type. Any failed read or type mismatch
            // returns false before a single property is changed.
            if (this.Type != type)
                return false;

            string name;
            if (!loader.ReadAttribute("Name", out name))
                return false;

            ScriptLanguage language;
            if (!loader.ReadElement("Language", out language))
                return false;

            string code;
            if (!loader.ReadElement("Code", out code))
                return false;

            // The stored name is this object's ID in text form; the Name attribute read above is
            // only checked for presence.
            Name = ID.ToString();
            Language = language;
            Code = code;

            // The import result is the result of Update, which saves the script and the link in
            // one transaction.
            return Update();
        }

        #endregion

        ReportingScript GetReportingScript()
        {
            // The trashcan lookup runs only when the linked script is null. If the trashcan is
            // also null, the method returns that null script.
            if(this.ReportingScript == null)
            {
                var root = (this.parent.Parent.Catalog as ReportCatalog).DWRoot;
                if (root.ReportingScripts.RummageTrashcan() != null)
                {
                    // The trashcan entry is found by this link's ReportingScriptID.
                    ReportingScript rs = root.ReportingScripts.RummageTrashcan()[this.ReportingScriptID];
                    return rs;
                }
            }
            return this.ReportingScript;
        }
    }
}
