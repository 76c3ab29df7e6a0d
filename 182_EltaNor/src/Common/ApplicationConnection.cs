/*
 * Wraps one COS connection and tracks which project and report catalog the application is logged
 * on to, routing every logon and logout through the owning ApplicationContext's hooks, which can
 * veto or observe each change. The public Logon overloads find or verify the project and catalog
 * against the current COS, then hand off to LogonInternal. LogonInternal checks versions, leaves
 * any previous project and stores the new pair; for Viewer and SDK applications it also records a
 * preferred reporting role for the user inside a catalog transaction. Logout releases OLAP
 * database aliases, optionally logs out the COS itself, disposes the project's subsystems and
 * nulls the fields. A null cos field marks the connection closed: after that the Logon methods
 * throw, while Logout just returns true.
 */
using System;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel;
using QuateTo.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls.Resources;
using AlnoLix.Tree;

namespace EltaNor.Common
{
    /// <summary>
    /// IApplicationConnection implementation.
    /// </summary>
    sealed class ApplicationConnection : IApplicationConnection
    {
        /// <summary>
        /// Owning context; supplies the application log, user messages, the message stack and the
        /// OnLoggingIn/OnLoggedIn/OnLoggingOut/OnLoggedOut hooks.
        /// </summary>
        ApplicationContext context;
        /// <summary>
        /// Set to null only by a successful Logout, which is what IsClosed and the Logon guards
        /// test.
        /// </summary>
        ICOSConnection cos;
        /// <summary>
        /// Project and catalog are set and cleared together by LogonInternal and Logout; both are
        /// null until the first successful logon.
        /// </summary>
        IProject project;
        IReportCatalog catalog;
        /// <summary>
        /// When true, Logout also logs out the COS connection itself; otherwise the COS connection
        /// is left logged on.
        /// </summary>
        bool disconnectCOS;

        public ApplicationConnection(ICOSConnection _cos, ApplicationContext _context, bool _disconnectCOS)
        {
            cos = _cos;
            disconnectCOS = _disconnectCOS;

            context = _context;
        }

        #region IApplicationConnection properties
        public string Name
        {
            // Joins the COS parent's name, the project's unique name and the catalog's unique name
            // with " / ", using localized placeholder text for a missing project or catalog.
            get { return string.Format("{0} / {1} / {2}", cos.Parent. Name, project != null ? project.UniqueName : Strings.AppName_NoProject, catalog != null ? catalog.UniqueName : Strings.AppName_NoCatalog); }
        }
        public IApplicationContext Parent
        {
            get { return context; }
        }
        public ICOSConnection Connection
        {
            get { return cos; }
        }
        public IProject Project
        {
            get { return project; }
        }
        public IReportCatalog ReportCatalog
        {
            get { return catalog; }
        }
        public bool IsClosed
        {
            get { return cos == null; }
        }
        public ICommonSubSystem CommonSubSystem
        {
            // The subsystem accessors return null while no project is logged on, and also when the
            // subsystem entry is not of the expected interface type.
            get { return project != null ? project.SubSystems[SubSystemType.Common] as ICommonSubSystem : null; }
        }
        public IOlapSubSystem OlapSubSystem
        {
            get { return project != null ? project.SubSystems[SubSystemType.Olap] as IOlapSubSystem : null; }
        }
        public IReportingSubSystem ReportingSubSystem
        {
            get { return project != null ? project.SubSystems[SubSystemType.Reporting] as IReportingSubSystem : null; }
        }
        #endregion
        #region IApplicationConnection methods
        /// <summary>
        /// Logs on to the specified project and catalog.
        /// Returns true if succesful.
        /// This methods searches for the project and catalog in the current cos before trying to log on.
        /// </summary>
        /// <exception cref="InvalidOperationException">Connection already closed</exception>
        public bool Logon(Guid projectID, Guid catalogID)
        {
            // A closed connection is reported by exception, unlike a lookup failure below, which
            // returns false.
            if (cos == null)
                throw new InvalidOperationException("This application connection is already closed.");

            try
            {
                // Looks the project up by ID in the current COS; a missing project is logged as a
                // warning, reported to the user and gives false.
                IProject _project = cos.Projects[projectID];
                if (_project == null)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to project not existing in the current cos.");
                    context.Messages.Error(Strings.Error_ProjectNotFound, projectID);
                    return false;
                }

                // The catalog is searched only within this project's reporting subsystem, so a
                // catalog ID belonging to another project counts as not found.
                IReportCatalog _catalog = (_project.SubSystems[ SubSystemType.Reporting ] as IReportingSubSystem).ReportCatalogs[catalogID];
                if (_catalog == null)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to catalog not existing in the current project.");
                    context.Messages.Error(Strings.Error_CatalogNotFound, catalogID);
                    return false;
                }

                // Passing true makes LogonInternal refuse a project or catalog whose version
                // differs from ReportingVersion.Current.
                return LogonInternal(_project, _catalog, true);
            }
            catch (Exception ex)
            {
                // Any exception during lookup or logon is pushed onto the context's message stack
                // and turned into a false result.
                context.MessageStack.Add(ex);
            }
            return false;
        }

        /// <summary>
        /// Logs on to the specified project and catalog.
        /// Returns true if succesful.
        /// This methods searches for the project and catalog in the current cos before trying to log on.
        /// </summary>
        /// <exception cref="InvalidOperationException">Connection already closed</exception>
        public bool Logon(string projectName, string catalogName)
        {
            if (cos == null)
                throw new InvalidOperationException("This application connection is already closed.");

            try
            {
                // Same flow as the ID overload, but the lookup is by name, and the name is what
                // appears in the user-facing error.
                IProject _project = cos.Projects[projectName];
                if (_project == null)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to project not existing in the current cos.");
                    context.Messages.Error(Strings.Error_ProjectNotFound, projectName);
                    return false;
                }

                IReportCatalog _catalog = (_project.SubSystems[SubSystemType.Reporting] as IReportingSubSystem).ReportCatalogs[catalogName];
                if (_catalog == null)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to catalog not existing in the current project.");
                    context.Messages.Error(Strings.Error_CatalogNotFound, catalogName);
                    return false;
                }

                return LogonInternal(_project, _catalog, true);
            }
            catch (Exception ex)
            {
                context.MessageStack.Add(ex);
            }
            return false;
            
        }

        /// <summary>
        /// Logs on to the specified project and catalog.
        /// Project and catalog have to be loaded from the current cos.
        /// Returns true if succesful.
        /// </summary>
        /// <exception cref="InvalidOperationException">Connection already closed</exception>
        public bool Logon(IProject _project, IReportCatalog _catalog)
        {
            if (cos == null)
                throw new InvalidOperationException("This application connection is already closed.");

            try
            {
                // The objects must belong to this exact COS instance (reference comparison);
                // unlike the lookup overloads, a mismatch is only logged, with no user message.
                if (_project.Parent != cos)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to project not existing in the current cos.");
                    return false;
                }

                // The catalog's grandparent must be this COS; the catalog is not checked to belong
                // to _project itself.
                if (_catalog.Parent.Parent != cos)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to catalog not existing in the current project.");
                    return false;
                }

                return LogonInternal(_project, _catalog, true);
            }
            catch (Exception ex)
            {
                context.MessageStack.Add(ex);
            }
            return false;
        }

        /// <summary>
        /// Logs on to the specified project and catalog.
        /// Does not check whether the project and catalog versions match the current product version.
        /// Project and catalog have to be loaded from the current cos.
        /// Returns true if succesful.
        /// </summary>
        /// <exception cref="InvalidOperationException">Connection already closed</exception>
        public bool LogonForConversion(IProject _project, IReportCatalog _catalog)
        {
            if (cos == null)
                throw new InvalidOperationException("This application connection is already closed.");

            try
            {
                if (_project.Parent != cos)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to project not existing in the current cos.");
                    return false;
                }

                if (_catalog.Parent.Parent != cos)
                {
                    // This may happen if there is another user (admin) reconfiguring the project
                    context.ApplicationLog.Warning(LogId.ApplicationManager, "Trying to log on to catalog not existing in the current project.");
                    return false;
                }

                // Passing false skips both version checks in LogonInternal; everything else
                // matches the object-based Logon.
                return LogonInternal(_project, _catalog, false);
            }
            catch (Exception ex)
            {
                context.MessageStack.Add(ex);
            }
            return false;
        }

        public bool Logout()
        {
            // Already closed: logging out again does nothing and succeeds.
            if (cos == null)
                return true;

            bool hasProject = project != null;
            // The context may veto only when a project is logged on. hasProject is captured now
            // because project is nulled before the OnLoggedOut call at the end.
            if (hasProject && !context.OnLoggingOut(this))
                return false;

            try
            {
                if (project != null)
                {
                    // Disconnects every connected OLAP database alias before the COS itself is
                    // logged out.
                    foreach (IDatabaseAlias dbAlias in OlapSubSystem.DatabaseAliases)
                        if (dbAlias.Connected)
                            dbAlias.Logout();
                }

                if (disconnectCOS)
                {
                    // If the COS refuses to log out, the method returns false with all fields
                    // still set, so IsClosed stays false.
                    if (!cos.Logout())
                        return false;
                }
            }
            catch (Exception ex)
            {
                // On an exception the fields are likewise left untouched, and the error goes to
                // the message stack.
                context.MessageStack.Add(ex);
                return false;
            }

            if (project != null)
            {
                // Subsystems are disposed only after the earlier steps succeeded; clearing the
                // three fields then marks the connection closed.
                foreach (ISubSystem subSystem in project.SubSystems)
                    subSystem.Dispose();
            }
            cos = null;
            project = null;
            catalog = null;

            // OnLoggedOut is raised only when OnLoggingOut was raised earlier in this call.
            if (hasProject)
                context.OnLoggedOut(this);
            return true;
        }

        public void SetSubSystemCallback(SubSystemType type, ISubSystemCallback callback)
        {
            // Requires a logged-on project; a refusal by the context is reported on the message
            // stack rather than thrown.
            if (project == null)
                throw new InvalidOperationException("Cannot set subsystem callback while not connected.");

            if (!context.SetSubSystemCallback(project, type, callback))
            {
                context.MessageStack.Add(Strings.Error_SubSystemCallbackSet, type);
            }
        }
        #endregion
        #region Utilities
        bool LogonInternal(IProject _project, IReportCatalog _catalog, bool checkVersion)
        {
            // Version checks run before any state change, so a refused logon keeps the previous
            // project and catalog.
            if (checkVersion && _project.Version != ReportingVersion.Current)
            {
                context.MessageStack.Add(Strings.Error_ProjectVersion);
                return false;
            }

            if (checkVersion && _catalog.Version != ReportingVersion.Current)
            {
                context.MessageStack.Add(Strings.Error_CatalogVersion);
                return false;
            }


            // logging off from previous project if any

            if (project != null)
            {
                // When switching projects, the context may veto leaving the current one; otherwise
                // it is cleared and OnLoggedOut raised before the login hooks. If OnLoggingIn then
                // vetoes, the connection is left with no project.
                if (!context.OnLoggingOut(this))
                    return false;

                project = null;
                catalog = null;
                context.OnLoggedOut(this);
            }

            if (!context.OnLoggingIn(this))
                return false;

            // The fields are assigned before OnLoggedIn, so handlers see the new project and
            // catalog through this connection.
            project = _project;
            catalog = _catalog;


            context.OnLoggedIn(this);

            // Only viewer and SDK applications store a preferred reporting role for the current
            // user; other application types return true right away.
            if(Parent.ApplicationInfo.Type == ApplicationType.Viewer || Parent.ApplicationInfo.Type == ApplicationType.SDK)
            {
                AlnoLix.Tree.Reporting treeCatalog = catalog as AlnoLix.Tree.Reporting;
                AuthorizationObject  user = treeCatalog.Root().User();
                // The candidate is the first effective role of the user, or null when the user has
                // no effective roles.
                ReportingRole role = null;
                ReportingRoles roles = treeCatalog.GetEffectiveRoles(user);
                foreach (ReportingRole eff_role in roles)
                {
                    role = eff_role;
                    break;
                }

                     ReportingPreferredRole preferredReportingRole = null;
                     // Finds the user's existing preferred-role entry by authorization object ID;
                     // an entry whose authorization object no longer exists is logged as a
                     // repository inconsistency and skipped.
                     foreach (ReportingPreferredRole prefRole in treeCatalog.ReportingPreferredRoles)
                     {
                         if (prefRole.AuthorizationObject == null)
                             Parent.ApplicationLog.Warning(LogId.ApplicationManager, "Repository inconsistency detected: Authorization object {0} does not exist.", prefRole.AuthorizationObjectID);
                         if (prefRole.AuthorizationObject != null && prefRole.AuthorizationObject.ID == user.ID)
                         {
                             preferredReportingRole = prefRole;
                             break;
                         }
                     }
                     bool preferredRoleUsable = true;
                     if (preferredReportingRole != null)
                     {
                         // If the stored preferred role is still among the user's effective roles,
                         // the flag is cleared and the existing preference is left as is; a
                         // dangling role reference is logged once for each effective role visited.
                         foreach (ReportingRole eff_role in roles)
                         {
                             if (preferredReportingRole.ReportingRole == null)
                                 Parent.ApplicationLog.Warning(LogId.ApplicationManager, "Repository inconsistency detected: Reporting role {0} does not exist.", preferredReportingRole.ReportingRoleID);
                             if (preferredReportingRole.ReportingRole != null && eff_role.ID == preferredReportingRole.ReportingRole.ID)
                             {
                                 preferredRoleUsable = false;
                                 break;
                             }
                         }
                     }
                     // Example: a user with effective roles [A, B] and no stored preference gets a
                     // new entry pointing to A; with stored preference B nothing is written; with
                     // stored preference C the entry is overwritten with A.
                     if (preferredRoleUsable && role != null)
                     {
                         Parent.ApplicationLog.Info(LogId.ApplicationManager, "Setting preffered role '{0}' for user '{1}'", role.Name, user.Name);
                         try
                         {
                             // The transaction covers the preferred-role object type; a new entry
                             // is added for the user, while an existing one is checked out before
                             // it is changed.
                             treeCatalog.Root().BeginTransaction(new string[] { AlnoLix.Tree.ReportingPreferredRole.ObjectName() });
                             if (preferredReportingRole == null)
                             {
                                 preferredReportingRole = treeCatalog.ReportingPreferredRoles.Add();
                                 preferredReportingRole.AuthorizationObject = user;
                             }
                             else
                             {
                                 DWCoreObjectUpdater.CheckOut(preferredReportingRole);
                             }
                             preferredReportingRole.ReportingRole = role;
                             DWCoreObjectUpdater.Update(preferredReportingRole);
                             treeCatalog.Root().CommitTransaction();
                         }
                         catch
                         {
                             // Any failure rolls the transaction back and makes the method return
                             // false; the project and catalog assigned above stay set, and
                             // OnLoggedIn has already been raised.
                             treeCatalog.Root().RollbackTransaction();
                             context.MessageStack.Add(Strings.Error_SettingPrefferedRole);
                             return false;
                         }
                     }
            }

            
            return true;
        }
        #endregion
    }
}
