/*
 * Gathers into one ObjectDatas store, for a single role name, the objects tied to that name, each
 * tagged with a depth level. The public Collect first resolves an SSO group by the role name and
 * walks its roles, manual groups and permissions. It then finds the authorization object whose
 * Description equals that name and whose SSO type is the provider type, and walks its type, its
 * repository roles and every project of the root. Each object type has its own private overload:
 * collection overloads give every item the same level, and item overloads put their children at
 * level + 1. Each walk ANDs the boolean results of the store's add calls into its return value.
 */
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Tools to collect all data
	/// </summary>
	public class CollectObjectData
	{
		/// <summary>
		/// Shared store filled by every overload. It is created once and never cleared here, so a
		/// second public Collect call adds to what the first one gathered.
		/// </summary>
		private ObjectDatas				m_ObjDatas					= new ObjectDatas();
		/// <summary>
		/// Role name compared with role Descriptions in projects, visual frameworks, booking
		/// stores, reportings and aleas. It stays empty until an SSO group is found for the name.
		/// </summary>
		private string m_RoleName;
		/// <summary>
		/// Authorization object whose ID selects data-source settings and other-named roles below
		/// each project.
		/// </summary>
		private AuthorizationObject m_AuthorizationObject;

		public CollectObjectData() {
			m_RoleName = string.Empty;
		}

		/// <summary>
		/// Returns the same store instance the walks write into, not a snapshot.
		/// </summary>
		public ObjectDatas InternalData {
			get {
				return m_ObjDatas;
			}
		}

		/// <summary>
		/// Returns false when root is null or not connected, or when no SSO group is registered
		/// under rolename. Otherwise the result is the SSO walk's result, ANDed with the
		/// authorization walk's result only when a matching authorization object exists; if none
		/// matches, the SSO result alone is returned.
		/// </summary>
		public bool Collect(string rolename, Root root) {
			bool ret = false;
			if(root != null && root.Connected) {
				bool collected = false;
				SsoCustomGroup ssogroup = root.SsoManagement.GetRegisterredDorverenRole(rolename);
				if (ssogroup != null) {
					ret = Collect(ssogroup);
					// An exception thrown by the transfer is swallowed and leaves ret unchanged.
					try {
						root.SsoManagement.TransferAuthenticationObjectsToAuthorization();
					} catch (Exception) {
					}
					collected = true;
					// m_RoleName must be set before the authorization walk below, because the
					// project, reporting, alea, booking-store and visual-framework walks compare
					// role Descriptions with it.
					m_RoleName = rolename;
				}
				if (collected) {
					// Only the first authorization object matching both the description and the
					// provider type is walked; break stops at it.
					for (int i = 0; i < root.AuthorizationObjects.Count; i++) {
						if (root.AuthorizationObjects[i].Description == rolename && root.AuthorizationObjects[i].AuthorizationObjectType.SsoType == ZalneZa.Repository.Sso.SsoDefinition.DorverenSsoProviderType) {
							ret &= Collect(root.AuthorizationObjects[i]);
							break;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// The group is added at level 0, and its custom-group roles and manual groups start at
		/// level 1. Example path: group 0, custom group role 1, SSO role 2, SSO role permission 3,
		/// SSO permission 4.
		/// </summary>
		private bool Collect(SsoCustomGroup ssogroup) {

			bool ret = false;
			if (ssogroup != null) {
				int level = 0;
				ret = m_ObjDatas.AddObject(ssogroup, level);
				ret &= Collect(ssogroup.SsoCustomGroupRoles, level + 1);
				ret &= Collect(ssogroup.SsoCustomGroupManualGroups, level + 1);
			}

			return ret;
		}
		private bool Collect(AuthorizationObject authobj) {
			bool ret = false;
			// Assigned before the projects are walked, because every role and data-source check
			// below a project compares IDs with m_AuthorizationObject.ID.
			m_AuthorizationObject = authobj;
			if (authobj != null) {
				int level = 0;
				ret = m_ObjDatas.AddObject(authobj, level);
				ret &= Collect(authobj.AuthorizationObjectType, level + 1);
				ret &= Collect(authobj.AuthorizationObjectRepositoryRoles(), level + 1);
				// Every project of the root is walked, not only those linked to this authorization
				// object; the filtering by role name and ID happens inside each project. Example
				// levels: authorization object 0, project 1, project role 2, role permission 3,
				// its Permission 4.
				ret &= Collect(authobj.Root().Projects, level + 1);
			}

			return ret;
		}
		private bool Collect(AuthorizationObjectType authobjtype, int level) {
			bool ret = false;
			if (authobjtype != null) {
				ret = m_ObjDatas.AddObject(authobjtype, level);
			}
			return ret;
		}
		private bool Collect(Projects projects, int level) {
			bool ret = true;

			for(int i = 0;i < projects.Count;i++) {
				ret &= Collect(projects[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Adds the project, then its role of the collected name with that role's settings and the
		/// data sources tied to this authorization object, then other-named roles that list this
		/// authorization object, then aleas, reportings, booking stores and visual frameworks at
		/// level + 1.
		/// </summary>
		private bool Collect(Project project, int level) {
			bool ret = false;

			ret = m_ObjDatas.AddObject(project, level);

			// Only the first role whose Description equals m_RoleName is taken. For each data
			// source, only the first setting whose authorization object has this ID adds the data
			// source and that setting, so this loop adds each data source at most once.
			ProjectRole rolefound = null;
			for (int i = 0; i < project.ProjectRoles.Count; i++) {
				if (project.ProjectRoles[i].Description == m_RoleName) {
					rolefound = project.ProjectRoles[i];
					ret &= Collect(rolefound, level + 1);
					ret &= Collect(rolefound.ProjectRoleSettings, level + 1);
					for (int idatasource = 0; idatasource < project.ProjectDataSources.Count; idatasource++) {
						for (int isetting = 0; isetting < project.ProjectDataSources[idatasource].ProjectDataSourceSettings.Count; isetting++) {
							if (project.ProjectDataSources[idatasource].ProjectDataSourceSettings[isetting].AuthorizationObject != null && 
								project.ProjectDataSources[idatasource].ProjectDataSourceSettings[isetting].AuthorizationObject.ID == m_AuthorizationObject.ID) {
								ret &= Collect(project.ProjectDataSources[idatasource], level + 1);
								ret &= Collect(project.ProjectDataSources[idatasource].ProjectDataSourceSettings[isetting], level + 1);
								break;
							}
						}
					}
					break;
				}
			}
			// A role of another name is added once per matching authorization-object entry, so a
			// role that lists the same authorization object ID twice is passed to AddObject twice.
			for (int i = 0; i < project.ProjectRoles.Count; i++) {
				if (project.ProjectRoles[i].Description != m_RoleName) {
					for (int j = 0; j < project.ProjectRoles[i].ProjectRoleAuthorizationObjects.Count; j++) {
						if (project.ProjectRoles[i].ProjectRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID) {
							ret &= Collect(project.ProjectRoles[i], level + 1);
						}
					}
				}
			}
			// The results of these four walks are discarded, so ret reflects only the project, its
			// roles, role settings and data sources.
			Collect(project.Aleas, level + 1);
			Collect(project.Reportings, level + 1);
			Collect(project.ApplicationBookingStores, level + 1);
			Collect(project.VisualFrameworks, level + 1);
			return ret;
		}
		private bool Collect(VisualFrameworks visualframeworks, int level) {
			bool ret = true;

			for (int i = 0; i < visualframeworks.Count; i++) {
				ret &= Collect(visualframeworks[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Same two-pass role selection as for projects, without settings or data sources: first
		/// the role of the collected name, then other-named roles that list the current
		/// authorization object.
		/// </summary>
		private bool Collect(VisualFramework visualframework, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(visualframework, level);

			VisualFrameworkRole rolefound = null;
			for (int i = 0; i < visualframework.VisualFrameworkRoles.Count; i++) {
				if (visualframework.VisualFrameworkRoles[i].Description == m_RoleName) {
					rolefound = visualframework.VisualFrameworkRoles[i];
					ret &= Collect(rolefound, level + 1);
					break;
				}
			}
			for (int i = 0; i < visualframework.VisualFrameworkRoles.Count; i++) {
				if (visualframework.VisualFrameworkRoles[i].Description != m_RoleName) {
					for (int j = 0; j < visualframework.VisualFrameworkRoles[i].VisualFrameworkRoleAuthorizationObjects.Count; j++) {
						if (visualframework.VisualFrameworkRoles[i].VisualFrameworkRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID) {
							ret &= Collect(visualframework.VisualFrameworkRoles[i], level + 1);
						}
					}
				}
			}
			return ret;
		}
		private bool Collect(VisualFrameworkRole role, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(role, level);
			ret &= Collect(role.VisualFrameworkRolePermissions, level + 1);
			return ret;
		}
		private bool Collect(VisualFrameworkRolePermissions permissions, int level) {
			bool ret = true;

			for (int i = 0; i < permissions.Count; i++) {
				ret &= Collect(permissions[i], level);
			}

			return ret;
		}
		private bool Collect(VisualFrameworkRolePermission permission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(permission, level);
			ret &= Collect(permission.Permission, level + 1);
			return ret;
		}
		private bool Collect(ApplicationBookingStores bookingstores, int level) {
			bool ret = true;

			for (int i = 0; i < bookingstores.Count; i++) {
				ret &= Collect(bookingstores[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Role selection matches the visual-framework walk; each chosen booking-store role and its
		/// permissions go one level below the store.
		/// </summary>
		private bool Collect(ApplicationBookingStore bookingstore, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(bookingstore, level);

			ApplicationBookingStoreRole rolefound = null;
			for (int i = 0; i < bookingstore.ApplicationBookingStoreRoles.Count; i++) {
				if (bookingstore.ApplicationBookingStoreRoles[i].Description == m_RoleName) {
					rolefound = bookingstore.ApplicationBookingStoreRoles[i];
					ret &= Collect(rolefound, level + 1);
					break;
				}
			}
			for (int i = 0; i < bookingstore.ApplicationBookingStoreRoles.Count; i++) {
				if (bookingstore.ApplicationBookingStoreRoles[i].Description != m_RoleName) {
					for (int j = 0; j < bookingstore.ApplicationBookingStoreRoles[i].ApplicationBookingStoreRoleAuthorizationObjects.Count; j++) {
						if (bookingstore.ApplicationBookingStoreRoles[i].ApplicationBookingStoreRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID) {
							ret &= Collect(bookingstore.ApplicationBookingStoreRoles[i], level + 1);
						}
					}
				}
			}
			return ret;
		}
		private bool Collect(ApplicationBookingStoreRole role, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(role, level);
			ret &= Collect(role.ApplicationBookingStoreRolePermissions, level + 1);
			return ret;
		}
		private bool Collect(ApplicationBookingStoreRolePermissions permissions, int level) {
			bool ret = true;

			for (int i = 0; i < permissions.Count; i++) {
				ret &= Collect(permissions[i], level);
			}

			return ret;
		}
		private bool Collect(ApplicationBookingStoreRolePermission permission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(permission, level);
			ret &= Collect(permission.Permission, level + 1);
			return ret;
		}
		private bool Collect(Reportings reportings, int level) {
			bool ret = true;

			for (int i = 0; i < reportings.Count; i++) {
				ret &= Collect(reportings[i], level);
			}

			return ret;
		}
		/// <summary>
		/// The role of the collected name is added with its settings. Data sources of the
		/// reporting's project are matched by the ReportingRole ID of their settings rather than by
		/// the authorization object ID.
		/// </summary>
		private bool Collect(Reporting reporting, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(reporting, level);

			ReportingRole rolefound = null;
			for (int i = 0; i < reporting.ReportingRoles.Count; i++) {
				if (reporting.ReportingRoles[i].Description == m_RoleName) {
					rolefound = reporting.ReportingRoles[i];
					ret &= Collect(rolefound, level + 1);
					ret &= Collect(rolefound.ReportingRoleSettings, level + 1);
					Project project = reporting.Project;
					for (int idatasource = 0; idatasource < project.ProjectDataSources.Count; idatasource++) {
						for (int isetting = 0; isetting < project.ProjectDataSources[idatasource].ProjectDataSourceSettings.Count; isetting++) {
							if (project.ProjectDataSources[idatasource].ProjectDataSourceSettings[isetting].ReportingRole != null &&
								project.ProjectDataSources[idatasource].ProjectDataSourceSettings[isetting].ReportingRole.ID == rolefound.ID) {
								ret &= Collect(project.ProjectDataSources[idatasource], level + 1);
								ret &= Collect(project.ProjectDataSources[idatasource].ProjectDataSourceSettings[isetting], level + 1);
								break;
							}
						}
					}
					break;
				}
			}
			// Other-named reporting roles are picked by authorization object ID, as in the project
			// walk.
			for (int i = 0; i < reporting.ReportingRoles.Count; i++) {
				if (reporting.ReportingRoles[i].Description != m_RoleName) {
					for (int j = 0; j < reporting.ReportingRoles[i].ReportingRoleAuthorizationObjects.Count; j++) {
						if (reporting.ReportingRoles[i].ReportingRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID) {
							ret &= Collect(reporting.ReportingRoles[i], level + 1);
						}
					}
				}
			}
			// rolefound is null when no reporting role has the collected name. Folders are still
			// walked, and the folder and report walks then add no role permissions.
			ret &= Collect(rolefound, reporting.ReportingFolders, level + 1);
			return ret;
		}
		private bool Collect(ReportingRole role, ReportingFolders folders, int level) {
			bool ret = true;

			for (int i = 0; i < folders.Count; i++) {
				ret &= Collect(role, folders[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Adds the folder, then, one level deeper, only the folder permissions whose
		/// ReportingRoleID equals the given role's ID, then recurses into subfolders and reports at
		/// level + 1. Example: a folder at level 3 puts its permission at 4, that permission's
		/// Permission at 5, a subfolder at 4 and a report at 4.
		/// </summary>
		private bool Collect(ReportingRole role, ReportingFolder folder, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(folder, level);
			for (int i = 0; i < folder.ReportingFolderRolePermissions.Count; i++) {
				if (role != null && folder.ReportingFolderRolePermissions[i].ReportingRoleID == role.ID) {
					ret &= Collect(folder.ReportingFolderRolePermissions[i], level + 1);
				}
			}
			ret &= Collect(role, folder.ReportingFolders, level + 1);
			ret &= Collect(role, folder.ReportingReports, level + 1);
			return ret;
		}
		private bool Collect(ReportingRole role, ReportingReports reports, int level) {
			bool ret = true;

			for (int i = 0; i < reports.Count; i++) {
				ret &= Collect(role, reports[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Reports go through AddReport instead of AddObject; permissions are filtered the same way
		/// as for folders.
		/// </summary>
		private bool Collect(ReportingRole role, ReportingReport report, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddReport(report, level);
			for (int i = 0; i < report.ReportingReportRolePermissions.Count; i++) {
				if (role != null && report.ReportingReportRolePermissions[i].ReportingRoleID == role.ID) {
					ret &= Collect(report.ReportingReportRolePermissions[i], level + 1);
				}
			}
			return ret;
		}
		private bool Collect(ReportingFolderRolePermission rolepermission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(rolepermission, level);
			ret &= Collect(rolepermission.Permission, level + 1);
			return ret;
		}
		private bool Collect(ReportingReportRolePermission rolepermission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(rolepermission, level);
			ret &= Collect(rolepermission.Permission, level + 1);
			return ret;
		}
		/// <summary>
		/// For each entry the underlying Setting is added before the role-setting record itself,
		/// both at the same level.
		/// </summary>
		private bool Collect(ReportingRoleSettings settings, int level) {
			bool ret = true;

			for (int i = 0; i < settings.Count; i++) {
				ret &= Collect(settings[i].Setting, level);
				ret &= Collect(settings[i], level);
			}

			return ret;
		}
		private bool Collect(Setting setting, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(setting, level);
			return ret;
		}
		private bool Collect(ReportingRoleSetting setting, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(setting, level);
			return ret;
		}
		private bool Collect(ReportingRole role, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(role, level);
			ret &= Collect(role.ReportingRolePermissions, level + 1);
			return ret;
		}
		private bool Collect(ReportingRolePermissions permissions, int level) {
			bool ret = true;

			for (int i = 0; i < permissions.Count; i++) {
				ret &= Collect(permissions[i], level);
			}

			return ret;
		}
		private bool Collect(ReportingRolePermission permission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(permission, level);
			ret &= Collect(permission.Permission, level + 1);
			return ret;
		}
		private bool Collect(Aleas aleas, int level) {
			bool ret = true;

			for(int i = 0;i < aleas.Count;i++) {
				ret &= Collect(aleas[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Alea roles follow the same two passes as visual-framework roles.
		/// </summary>
		private bool Collect(Alea alea, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(alea, level);

			AleaRole rolefound = null;
			for (int i = 0; i < alea.AleaRoles.Count; i++) {
				if (alea.AleaRoles[i].Description == m_RoleName) {
					rolefound = alea.AleaRoles[i];
					ret &= Collect(rolefound, level + 1);
					break;
				}
			}
			for (int i = 0; i < alea.AleaRoles.Count; i++) {
				if (alea.AleaRoles[i].Description != m_RoleName) {
					for (int j = 0; j < alea.AleaRoles[i].AleaRoleAuthorizationObjects.Count; j++) {
						if (alea.AleaRoles[i].AleaRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID) {
							ret &= Collect(alea.AleaRoles[i], level + 1);
						}
					}
				}
			}
			return ret;
		}
		private bool Collect(AleaRole role, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(role, level);
			ret &= Collect(role.AleaRolePermissions, level + 1);
			return ret;
		}
		private bool Collect(AleaRolePermissions permissions, int level) {
			bool ret = true;

			for (int i = 0; i < permissions.Count; i++) {
				ret &= Collect(permissions[i], level);
			}

			return ret;
		}
		private bool Collect(AleaRolePermission permission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(permission, level);
			ret &= Collect(permission.Permission, level + 1);
			return ret;
		}
		private bool Collect(ProjectDataSourceSetting setting, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(setting, level);
			return ret;
		}
		private bool Collect(ProjectDataSource datasource, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(datasource, level);
			return ret;
		}
		/// <summary>
		/// As with reporting role settings, each Setting is added just before its
		/// ProjectRoleSetting at the same level.
		/// </summary>
		private bool Collect(ProjectRoleSettings settings, int level) {
			bool ret = true;

			for(int i = 0;i < settings.Count;i++) {
				ret &= Collect(settings[i].Setting, level);
				ret &= Collect(settings[i], level);
			}

			return ret;
		}
		private bool Collect(ProjectRoleSetting setting, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(setting, level);
			return ret;
		}
		private bool Collect(ProjectRole role, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(role, level);
			ret &= Collect(role.ProjectRolePermissions, level + 1);
			return ret;
		}
		private bool Collect(ProjectRolePermissions permissions, int level) {
			bool ret = true;

			for (int i = 0; i < permissions.Count; i++) {
				ret &= Collect(permissions[i], level);
			}

			return ret;
		}
		private bool Collect(ProjectRolePermission permission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(permission, level);
			ret &= Collect(permission.Permission, level + 1);
			return ret;
		}
		private bool Collect(AuthorizationObjectRepositoryRoles roles, int level) {
			bool ret = true;

			for(int i = 0;i < roles.Count;i++) {
				ret &= Collect(roles[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Repository role chain: link at level, repository role at level + 1, its permissions at
		/// level + 2, each Permission at level + 3.
		/// </summary>
		private bool Collect(AuthorizationObjectRepositoryRole role, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(role, level);
			ret &= Collect(role.RepositoryRole, level + 1);
			return ret;
		}
		private bool Collect(RepositoryRole role, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(role, level);
			ret &= Collect(role.RepositoryRolePermissions, level + 1);
			return ret;
		}
		private bool Collect(RepositoryRolePermissions permissions, int level) {
			bool ret = true;

			for(int i = 0; i < permissions.Count;i++) {
				ret &= Collect(permissions[i], level);
			}

			return ret;
		}
		private bool Collect(RepositoryRolePermission permission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(permission, level);
			ret &= Collect(permission.Permission, level + 1);
			return ret;
		}
		/// <summary>
		/// Leaf of every repository, project, alea, reporting, booking-store and visual-framework
		/// permission chain; nothing is added below it.
		/// </summary>
		private bool Collect(Permission permission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(permission, level);
			return ret;
		}
		private bool Collect(SsoCustomGroupManualGroups ssogroups, int level) {
			bool ret = true;

			for (int i = 0; i < ssogroups.Count; i++) {
				ret &= Collect(ssogroups[i], level);
			}

			return ret;
		}
		/// <summary>
		/// Manual group chain: link at level, manual group at level + 1, its role links at level +
		/// 2, each SSO role at level + 3 with its permissions below.
		/// </summary>
		private bool Collect(SsoCustomGroupManualGroup ssogroup, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(ssogroup, level);
			ret &= Collect(ssogroup.SsoManualGroup, level + 1);
			return ret;
		}
		private bool Collect(SsoManualGroup ssogroup, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(ssogroup, level);
			ret &= Collect(ssogroup.SsoManualGroupRoles, level + 1);
			return ret;
		}
		private bool Collect(SsoManualGroupRoles ssoroles, int level) {
			bool ret = true;

			for (int i = 0; i < ssoroles.Count; i++) {
				ret &= Collect(ssoroles[i], level);
			}

			return ret;
		}
		private bool Collect(SsoManualGroupRole ssorole, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(ssorole, level);
			ret &= Collect(ssorole.SsoRole, level + 1);
			return ret;
		}
		private bool Collect(SsoCustomGroupRoles ssoroles, int level) {
			bool ret = true;

			for (int i = 0; i < ssoroles.Count; i++) {
				ret &= Collect(ssoroles[i], level);
			}

			return ret;
		}
		private bool Collect(SsoCustomGroupRole ssorole, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(ssorole, level);
			ret &= Collect(ssorole.SsoRole, level + 1);
			return ret;
		}
		private bool Collect(SsoRole ssorole, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(ssorole, level);
			ret &= Collect(ssorole.SsoRolePermissions, level + 1);
			return ret;
		}
		private bool Collect(SsoRolePermissions ssopermissions, int level) {
			bool ret = true;

			for (int i = 0; i < ssopermissions.Count; i++) {
				ret &= Collect(ssopermissions[i], level);
			}

			return ret;
		}
		private bool Collect(SsoRolePermission ssopermission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(ssopermission, level);
			ret &= Collect(ssopermission.SsoPermission, level + 1);
			return ret;
		}
		private bool Collect(SsoPermission ssopermission, int level) {
			bool ret = false;
			ret = m_ObjDatas.AddObject(ssopermission, level);
			return ret;
		}
	}
}
