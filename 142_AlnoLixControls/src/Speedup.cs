/*
 * Preloads groups of authorization-related objects through the Root's fast-load facility before a
 * scope is opened. Each Init method asks the Root to activate fast load and, only when that
 * returns an interface, passes it a list of object names; Close hands deactivation back to the
 * same Root.
 */
using System;

using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Controls
{
	class Speedup
	{
		/// <summary>
		/// Shared by every method; the constructor stores it without checking, so a null Root makes
		/// the first call throw.
		/// </summary>
		private Root m_Root;

		public Speedup(Root objRoot)
		{
			m_Root = objRoot;
		}

		public void Close()
		{
			m_Root.DeactivateFastLoad();
		}

		public void InitRepository()
		{
			IDWCoreFastLoad fLoad = m_Root.ActivateFastLoad();
			// A null result skips the preload entirely and the method returns without any load.
			if (fLoad != null)
			{
				// The repository scope loads five names; the project, reporting, model and Alea
				// methods each load six, the shared AuthorizationObject and Permission followed by
				// that scope's object, role, role-permission and role-authorization names.
				string[] sPreload = { AuthorizationObject.ObjectName(), Permission.ObjectName(), RepositoryRole.ObjectName(), RepositoryRolePermission.ObjectName(), AuthorizationObjectRepositoryRole.ObjectName() };
				fLoad.Load(true, sPreload);
			}
		}
		public void InitProject(Guid ProjectID)
		{
			IDWCoreFastLoad fLoad = m_Root.ActivateFastLoad();
			if (fLoad != null)
			{
				string[] sPreload = { AuthorizationObject.ObjectName(), Permission.ObjectName(), Project.ObjectName(), ProjectRole.ObjectName(), ProjectRolePermission.ObjectName(), ProjectRoleAuthorizationObject.ObjectName() };
				fLoad.Load(true, sPreload);
			}
		}
		public void InitReporting(Guid ReportingID)
		{
			IDWCoreFastLoad fLoad = m_Root.ActivateFastLoad();
			if (fLoad != null)
			{
				string[] sPreload = { AuthorizationObject.ObjectName(), Permission.ObjectName(), Reporting.ObjectName(), ReportingRole.ObjectName(), ReportingRolePermission.ObjectName(), ReportingRoleAuthorizationObject.ObjectName() };
				fLoad.Load(true, sPreload);
			}
		}
		public void InitModel(Guid ModelID)
		{
			IDWCoreFastLoad fLoad = m_Root.ActivateFastLoad();
			if (fLoad != null)
			{
				string[] sPreload = { AuthorizationObject.ObjectName(), Permission.ObjectName(), Model.ObjectName(), ModelRole.ObjectName(), ModelRolePermission.ObjectName(), ModelRoleAuthorizationObject.ObjectName() };
				fLoad.Load(true, sPreload);
			}
		}

		public void InitAlea(Guid AleaID)
		{
			IDWCoreFastLoad fLoad = m_Root.ActivateFastLoad();
			if (fLoad != null)
			{
				string[] sPreload = { AuthorizationObject.ObjectName(), Permission.ObjectName(), Alea.ObjectName(), AleaRole.ObjectName(), AleaRolePermission.ObjectName(), AleaRoleAuthorizationObject.ObjectName() };
				fLoad.Load(true, sPreload);
			}
		}

	}
}
