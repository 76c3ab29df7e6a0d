/*
 * Provides the base for import and export over a connected repository root, reading its options
 * through an IArgumentProvider. Subclasses implement Export and ProceedMergeOrReplace, and Merge
 * and Replace both call the latter, differing only in the replace flag. The protected helpers
 * queue tree objects, settings and authentication drivers into an ObjectsReplication export. They
 * combine results with a logical AND, so one failure makes the result false, and they add a line
 * to TransferMessages for each object that fails. ReplicaExportBox wraps one export: construction
 * opens a transaction and starts the file named by the filename argument, Finish completes and
 * commits, and Dispose releases the replication object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Logging;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using AlnoLix.Replication;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
    internal abstract class Transfer
    {
        /// <summary>
        /// A single logger is shared by all instances and named after the declaring type, which is
        /// found by reflection on the current method.
        /// </summary>
        private static readonly ILogger _logger = ZalneZa.Common.CommandLine.Logging.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IArgumentProvider _arguments;
        private readonly Root _root;

        /// <summary>
        /// The buffer stays null until the TransferMessages getter first creates it.
        /// </summary>
        private StringBuilder _transferMessages;

        protected Transfer (IArgumentProvider arguments, Root root)
        {
            _arguments = arguments;
            _root = root;
        }

        protected string Filename
        {
            get { return GetValue(FilenameArg.ID); }
        }

        protected bool IsSsoAdmin
        {
            get { return _root.SsoManagement.HasAdminRight(); }
        }

        protected bool IsDbAdmin
        {
            get { return _root.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS); }
        }

        /// <summary>
        /// Returns false when the argument is absent; when it is present, its IsTrue flag decides.
        /// </summary>
        protected bool IsReplaceDriver
        {
            get { return IsPresent(ReplaceDriverArg.ID) && GetArgument<ReplaceDriverArg>().IsTrue; }
        }

        /// <summary>
        /// Returns null when no project argument is given. Otherwise the root's Projects indexer
        /// resolves the name with no extra check here.
        /// </summary>
        protected Project Project
        {
            get
            {
                Project project = null;
                if (IsPresent(ProjectArg.ID))
                {
                    project = _root.Projects[GetValue(ProjectArg.ID)];
                }
                return project;
            }
        }

        protected Root Root
        {
            get { return _root; }
        }

        protected ILogger Logger
        {
            get { return _logger; }
        }

        internal StringBuilder TransferMessages
        {
            get { return _transferMessages ?? (_transferMessages = new StringBuilder()); }
        }

        public abstract bool Export();

        public virtual bool Merge()
        {
            return ProceedMergeOrReplace(false);
        }

        public virtual bool Replace()
        {
            return ProceedMergeOrReplace(true);
        }

        protected abstract bool ProceedMergeOrReplace(bool replace);

        protected T GetArgument<T>() where T : Argument
        {
            return _arguments.GetArgument<T>();
        }

        protected string GetValue(ArgId id)
        {
            return _arguments.GetValue(id);
        }

        private bool IsPresent(ArgId id)
        {
            return _arguments.IsPresent(id);
        }

        /// <summary>
        /// Reads the non-public instance property "Data" of the root's runtime type by reflection.
        /// It returns null when the root is not connected or no such property exists.
        /// </summary>
        protected DWCoreDataObject GetDataDWCoreDataObject()
        {
            DWCoreDataObject dwcore = null;

            if (_root.Connected)
            {
                /* Get the DWCore data-object of the 'Root's datasource connection' */
                PropertyInfo p = _root.GetType().GetProperty("Data",
                                                             BindingFlags.NonPublic | BindingFlags.Instance);
                if (p != null)
                {
                    MethodInfo get = p.GetGetMethod(true);
                    dwcore = (DWCoreDataObject) get.Invoke(_root, null);
                }
            }

            return dwcore;
        }

        /// <summary>
        /// Works like GetDataDWCoreDataObject but reads the non-public "SsoData" property instead.
        /// </summary>
        protected DWCoreDataObject GetSsoDWCoreDataObject()
        {
            DWCoreDataObject dwcore = null;

            if (_root.Connected)
            {
                /* Get the SSO DWCore data-object of the 'Root's SSO datasource connection' */
                PropertyInfo p = _root.GetType().GetProperty("SsoData",
                                                             BindingFlags.NonPublic | BindingFlags.Instance);
                if (p != null)
                {
                    MethodInfo get = p.GetGetMethod(true);
                    dwcore = (DWCoreDataObject) get.Invoke(_root, null);
                }
            }

            return dwcore;
        }

        /// <summary>
        /// Every member is tried even after a failure, so TransferMessages gathers all failures,
        /// not just the first.
        /// </summary>
        protected bool PrepareExport<T>(ref ObjectsReplication objsReplica, IEnumerable<T> members) where T : DataObjectBase
        {
            bool result = true;

            foreach (T o in members)
            {
                bool ok = objsReplica.ExportObject(o.ObjectType(), o.Identification());
                if (!ok)
                {
                    // Each failed object adds one line such as "(Type:T Identification:N)". The
                    // line uses the identification name, not the identification passed to
                    // ExportObject.
                    TransferMessages.AppendFormat("(Type:{0} Identification:{1}){2}",o.ObjectType(),o.IdentificationName(),Environment.NewLine);
                }

                result &= ok;
            }

            return result;
        }

        protected bool PrepareExportAuthenticationDrivers(ref ObjectsReplication objsReplica)
        {
            bool result = true;

            DWCoreDataObject sso = GetSsoDWCoreDataObject();
            // A null table counts as nothing to export and leaves the result true.
            using (DataTable drivers = sso.SelectObjects("SsoProviderEntry", String.Empty, String.Empty, false))
            {
                if (drivers != null)
                {
                    for (int i = 0; i < drivers.Rows.Count; i++)
                    {
                        // The ID column is turned into upper-case text before parsing, and new
                        // Guid throws FormatException if that text is not a GUID.
                        string driverId = drivers.Rows[i]["ID"].ToString().ToUpper();
                        bool ok = objsReplica.ExportObject("SsoProviderEntry", new Guid(driverId));
                        if (!ok)
                        {
                            TransferMessages.AppendFormat("(SsoProviderEntry: '{0}' SsoType: '{1}'){2}", driverId, drivers.Rows[i]["SSOType"], Environment.NewLine);
                        }

                        result &= ok;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Exports settings from the top down. First come the settings whose parent id is
        /// Guid.Empty, then round by round those whose parent was exported earlier, until a round
        /// adds none. For root A with B under A and C under B, the rounds are {A}, {B}, {C}, and an
        /// empty round then ends the loop. A setting whose parent chain never reaches a root is
        /// never exported, and a failed Refresh also makes the result false.
        /// </summary>
        private bool PrepareSettingsExport(ref ObjectsReplication objsReplica)
        {
            bool result = true;
            result &= _root.Settings.Refresh();

            List<Guid> wasParent = new List<Guid>();
            List<Guid> isParent = new List<Guid>();

            for (int i = 0; i < _root.Settings.Count; i++)
            {
                if (_root.Settings[i].IDParentSetting == Guid.Empty)
                {
                    isParent.Add(_root.Settings[i].ID);
                }
            }

            while (isParent.Count > 0)
            {
                for (int i = 0; i < isParent.Count; i++)
                {
                    var setting = _root.Settings[isParent[i]];
                    result &= objsReplica.ExportObject(setting.ObjectType(), setting.Identification());
                    wasParent.Add(setting.ID);
                }

                isParent.Clear();
                for (int i = 0; i < _root.Settings.Count; i++)
                {
                    // The first test stops a setting from being queued twice, and the second picks
                    // children of settings already exported.
                    if (!wasParent.Contains(_root.Settings[i].ID) && wasParent.Contains(_root.Settings[i].IDParentSetting))
                    {
                        isParent.Add(_root.Settings[i].ID);
                    }
                }
            }
            return result;
        }

        protected static bool ExportObject(ref ObjectsReplication objsReplica, DataObjectBase treeobject)
        {
            bool result = true;
            result &= objsReplica.ExportObject(treeobject.ObjectType(), treeobject.Identification());
            return result;
        }

        /// <summary>
        /// Queues all projects, authorization objects and repository roles, trying each group even
        /// when an earlier one failed.
        /// </summary>
        protected bool ExportProjects(ObjectsReplication objsReplica)
        {
            bool result = true;
            result &= PrepareExport(ref objsReplica, _root.Projects);
            result &= PrepareExport(ref objsReplica, _root.AuthorizationObjects); // Authorization-objects must be exported as well
            result &= PrepareExport(ref objsReplica, _root.RepositoryRoles); // Repository-roles must be exported as well

            return result;
        }

        /// <summary>
        /// Queues manual and custom users and groups, user roles and then the authentication
        /// drivers, combining every result.
        /// </summary>
        protected bool ExportSso(ObjectsReplication objsReplica)
        {
            bool result = true;
            result &= PrepareExport(ref objsReplica, _root.SsoManagement.ManualUsers);
            result &= PrepareExport(ref objsReplica, _root.SsoManagement.ManualGroups);
            result &= PrepareExport(ref objsReplica, _root.SsoManagement.CustomUsers);
            result &= PrepareExport(ref objsReplica, _root.SsoManagement.CustomGroups);
            result &= PrepareExport(ref objsReplica, _root.SsoManagement.Roles);  // Users-roles must be exported as well

            result &= PrepareExportAuthenticationDrivers(ref objsReplica); // Authentication-drivers must be exported as well

            return result;
        }

        protected class ReplicaExportBox : IDisposable
        {
            private readonly Transfer _transfer;
            private ObjectsReplication _objsReplica;
            private readonly string _manualIdentifier;

            /// <summary>
            /// The identifier given later to FinishExport is derived from the replication area.
            /// </summary>
            public ReplicaExportBox(Transfer transfer, ReplicationArea area) : this(transfer, ReplicationBase.ScopeIdentifier(area))
            {
            }

            public ReplicaExportBox(Transfer transfer, string manualIdentifier)
            {
                _transfer = transfer;
                _manualIdentifier = manualIdentifier;

                Begin();
            }

            public ObjectsReplication ReplicaObjects
            {
                get { return _objsReplica; }
                set { _objsReplica = value; }
            }

            /// <summary>
            /// Opens the source connection from the root's data object, begins a transaction and
            /// starts writing Filename, in that order. Because this runs in the constructor, a
            /// failure in any step makes the constructor throw.
            /// </summary>
            private void Begin()
            {
                DWCoreDataObject dwcore = _transfer.GetDataDWCoreDataObject();

                _objsReplica = new ObjectsReplication();
                _objsReplica.SetSourceConnection(dwcore.ConnectionString, dwcore.DatabaseType);
                _objsReplica.BeginTransaction();
                _objsReplica.StartExport(_transfer.Filename);
            }

            /// <summary>
            /// The save flag and the identifier go to FinishExport, and the commit follows whether
            /// save is true or false.
            /// </summary>
            public void Finish(bool save)
            {
                _objsReplica.FinishExport(save, _manualIdentifier);
                _objsReplica.CommitTransaction();
            }

            /// <summary>
            /// Disposing without calling Finish releases the replication object without a commit.
            /// Setting the field to null makes a second Dispose do nothing.
            /// </summary>
            public void Dispose()
            {
                if (_objsReplica != null)
                {
                    _objsReplica.Dispose();
                    _objsReplica = null;
                }
            }
        }
    }
}
