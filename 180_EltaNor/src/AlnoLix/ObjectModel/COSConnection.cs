/*
 * Wraps one repository session for an object store: a Root object does the server work, and most
 * members first check that Root exists and is connected, returning null, false, -1 or an empty
 * string otherwise. The constructor loads the security subsystem from a separate assembly whose
 * version must match the application's long version, then sets Root options. Logout raises the
 * store's logging-out event and logs out Root. Only on success does it drop Root and the subsystem
 * and raise logged-out, so later calls take the not-connected path. History administration and SSO
 * providers are created on first use and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using AlnoLix.Tools;
using AlnoLix.Tools.SSO;
using AlnoLix.Tree;
using AlnoLix.Controls;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using EltaNor.Common;
using System.Linq;


namespace AlnoLix.ObjectModel
{
	internal sealed class COSConnection : ICOSConnection, IRepositoryObjectServiceProvider
	{
		/// <summary>
		/// Applies each history operation to every name an IHistoryService object lists in
		/// HistoryObjectNames. Every method reads parent.root, which Logout sets to null, so it
		/// needs a connection that has not been logged out.
		/// </summary>
		private class HistoryService : IHistoryAdministration
		{
			private COSConnection parent;

			public HistoryService(COSConnection _parent)
			{
				parent = _parent;
			}

			public bool IsHistoryEnabled()
			{
				// Passes null to GetHistoryInformation and is true as soon as any returned entry
				// is enabled; an empty list gives false.
				return ((IDWCoreAdministration)this.parent.root).GetHistoryInformation(null).Any(history => history.Enabled);
			}

			public bool IsHistoryEnabled(object historyObject)
			{
				IHistoryService service = historyObject as IHistoryService;
				if (service == null)
				{
					throw new InvalidOperationException("This object does not support history tracking.");
				}
				IEnumerable<IObjectHistoryInfo> history = ((IDWCoreAdministration)this.parent.root).GetHistoryInformation(null);
				foreach (string objectName in service.HistoryObjectNames)
				{
					// Names match ignoring case; a name with no entry counts as disabled, so one
					// missing or disabled name makes the result false, while an object listing no
					// names gives true.
					IObjectHistoryInfo info = history.FirstOrDefault((IObjectHistoryInfo h) => (string.Equals(h.Name, objectName, StringComparison.InvariantCultureIgnoreCase)));
					if (info == null || !info.Enabled)
					{
						return false;
					}
				}
				return true;
			}

			public void EnableHistory(object historyObject)
			{
				IHistoryService service = historyObject as IHistoryService;
				if (service == null)
				{
					throw new InvalidOperationException("This object does not support history tracking.");
				}
				IDWCoreAdministration root = parent.root;
				foreach (string objectName in service.HistoryObjectNames)
				{
					root.EnableHistory(objectName);
				}
			}

			public void DisableHistory(object historyObject)
			{
				IHistoryService service = historyObject as IHistoryService;
				if (service == null)
				{
					throw new InvalidOperationException("This object does not support history tracking.");
				}
				IDWCoreAdministration root = parent.root;
				foreach (string objectName in service.HistoryObjectNames)
				{
					root.DisableHistory(objectName);
				}
			}

			public void DropHistory(object historyObject, DateTime toDate)
			{
				IHistoryService service = historyObject as IHistoryService;
				if (service == null)
				{
					throw new InvalidOperationException("This object does not support history tracking.");
				}
				IDWCoreAdministration root = parent.root;
				foreach (string objectName in service.HistoryObjectNames)
				{
					// toDate is passed unchanged to each name; Root decides which history entries
					// it removes.
					root.DropHistory(objectName, toDate);
				}
			}
		}

		private CommonObjectStoreEx cos;
		/// <summary>
		/// Null after a successful Logout, which the connected checks treat the same as a
		/// disconnected session.
		/// </summary>
		private Root root;
		private ISubSystem securitySubSystem;
		/// <summary>
		/// Built on first SsoProviders access and kept for the life of this connection.
		/// </summary>
		private SsoProviders providers;
		/// <summary>
		/// Built on the first Service&lt;IHistoryAdministration&gt;() request and reused
		/// afterwards.
		/// </summary>
		private HistoryService history;

		public COSConnection(CommonObjectStoreEx _cos)
		{
			cos = _cos;
			root = new Root();

			try
			{
				// The assembly is bound by strong name with the application's long version, so it
				// must be deployed at the same version as the application.
				Assembly securityOMAssembly = Assembly.Load("EltaNor.SecurityObjectModel, Culture=neutral, PublicKeyToken=b7f40b7c5f6de4a1, Version=" + cos.Parent.ApplicationInfo.LongVersion);
				// The subsystem is constructed with this connection as its only argument; if the
				// created object is not an ISubSystem, the as cast leaves the field null.
				securitySubSystem = securityOMAssembly.CreateInstance("EltaNor.SecurityObjectModel.SecuritySubSystem", false, BindingFlags.CreateInstance, null, new object[] { this }, null, null) as ISubSystem;
			}
			catch (Exception e)
			{
				// Any load or construction failure is recorded on the application's message stack,
				// exception first, and replaced by a generic InvalidOperationException that
				// carries no inner exception.
				cos.Parent.MessageStack.Add(e);
				cos.Parent.MessageStack.Add("Cannot install security subsystem.");
				throw new InvalidOperationException("Error installing security subsystem.");
			}


			root.IndexerThrowsException = false;
			root.CreateUniqueNames = true;
			root.AllowSetterToRefreshMember = true;
		}

		public ICommonObjectStore Parent
		{
			get
			{
				return cos;
			} // get
		}

		public bool Connected
		{
			get
			{
				return ((root != null) && root.Connected);
			} // get
		}

		public string ConnectedUser
		{
			get
			{
				if ((root != null) && root.Connected)
				{
					return root.User().Name;
				} // if
				else
				{
					return null;
				} // else
			} // get
		}

		public ISsoProvider Authentication
		{
			get
			{
				if ((root != null) && root.Connected)
				{
					// The session ticket records which SSO provider authenticated it; its provider
					// type Guid selects the entry, and an unregistered type yields null from the
					// indexer.
					AuthenticationTicket ticket = TicketFormatter.Deserialize(root.Ticket);
					return this.SsoProviders[ticket.SsoProviderType];
				} // if
				else
				{
					return null;
				} // else
			} // get
		}

		public ISsoProviders SsoProviders
		{
			get
			{
				// First access reads the provider list through Root.SsoManagement, so Root must be
				// set then; the cached list is never rebuilt.
				if (providers == null)
				{
					providers = new SsoProviders(this);
				} // if

				return providers;
			} // get
		}

		public bool IsCOSAdministrator
		{
			get
			{
				return ((root != null) && root.Connected && root.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS));
			} // get
		}

		public bool IsSupremeAdministrator
		{
			get
			{
				return ((root != null) && root.Connected && root.GetInheritedPermission(PermissionID.RepositoryPermission.TotalControl));
			} // get
		}

		public string Ticket
		{
			get
			{
				if ((root != null) && root.Connected)
				{
					return root.Ticket;
				} // if
				else
				{
					return null;
				} // else
			} // get
		}

		public string GetCASTicket(string serviceName)
		{
			// Stays empty when not connected or when requesting the proxy ticket throws, so the
			// result alone cannot tell those cases apart.
			string ticket = string.Empty;

			if ((root != null) && root.Connected)
			{
				try
				{
					ticket = root.SsoManagement.CasProxyTicket(serviceName);
				} // try
				catch (Exception)
				{
				} // catch
			} // if

			return ticket;
		}

		public IProjects Projects
		{
			get
			{
				if ((root != null) && root.Connected)
				{
					return root.Projects as IProjects;
				} // if
				else
				{
					return null;
				} // else
			} // get
		}

		public ISubSystem SecuritySubSystem
		{
			get
			{
				return securitySubSystem;
			} // get
		}

		public bool Logout()
		{
			if ((root == null) || (!root.Connected))
			{
				return true;
			} // if

			// The logging-out notification goes out before Root.Logout, so handlers still see a
			// connected session; if Root.Logout fails, no logged-out notification follows and the
			// connection stays usable.
			cos.Parent.ApplicationLog.Info(LogId.ReportingLogout, "Logout from '{0}'.", cos.Name);

			cos.OnLoggingOut(this);

			if (!root.Logout())
			{
				return false;
			} // if

			// Dropping Root and the subsystem sends later member calls down the not-connected
			// path; Service<Root>() and Root then return null.
			root = null;
			securitySubSystem = null;

			cos.OnLoggedOut(this);

			return true;
		}

		public bool ChangePassword(string oldPassword, string newPassword)
		{
			if ((root == null) || (!root.Connected))
			{
				return true;
			} // if

			// Passes the store name and the current user name with both passwords to Root, and
			// returns its result.
			if (!root.LoginAndChangePassword(cos.Name, root.User().Name, oldPassword, newPassword))
			{
				return false;
			} // if

			return true;
		}

		public int GetNumberOfCheckedOutObjects()
		{
			if ((root == null) || (!root.Connected))
			{
				// -1 marks a missing connection, distinct from a real count of zero.
				return -1;
			} // if

			return root.GetNumberOfCheckedOutObjects();
		}

		public int GetTotalNumberOfCheckedOutObjects()
		{
			if ((root == null) || (!root.Connected))
			{
				return -1;
			} // if

			return root.GetTotalNumberOfCheckedOutObjects();
		}

		public bool ExecutePendingOperations(PendingOperationsAction action)
		{
			if ((root == null) || (!root.Connected))
			{
				return false;
			} // if

			// Check-in is done by a force-checkin control created without a parent and initialized
			// with Root, whose non-public CheckinAll method is then invoked by reflection.
			ctlForceCheckin ctl = new ctlForceCheckin(null);
			ctl.Initialize(root);
			Type objectType = ctl.GetType();

			// Only CheckinModified is handled; every other action returns false.
			if (action == PendingOperationsAction.CheckinModified)
			{
				MethodInfo checkinMethod = objectType.GetMethod("CheckinAll", BindingFlags.NonPublic | BindingFlags.Instance);
				if (checkinMethod == null)
				{
					// If reflection cannot find CheckinAll, nothing is checked in and the result
					// is false.
					return false;
				} // if

				checkinMethod.Invoke(ctl, null);

				// Each project is refreshed after check-in, and success then means the total
				// checked-out count is zero, so any object still checked out gives false.
				foreach (Project project in root.Projects)
				{
					project.Refresh();
				} // foreach

				return (GetTotalNumberOfCheckedOutObjects() == 0);
			} // if
			else
			{
				return false;
			} // else
		}

		public void BeginTransaction()
		{
			// Without a connection, the transaction calls do nothing and report nothing.
			if ((root != null) && root.Connected)
			{
				root.BeginTransaction();
			} // if
		}

		public void CommitTransaction()
		{
			if ((root != null) && root.Connected)
			{
				root.CommitTransaction();
			} // if
		}

		public void RollbackTransaction()
		{
			if ((root != null) && root.Connected)
			{
				root.RollbackTransaction();
			} // if
		}

		public T Service<T>() where T : class
		{
			// Only Root and IHistoryAdministration are served, and any other T gets null; the Root
			// branch returns null after Logout.
			if (typeof(T) == typeof(Root))
			{
				return root as T;
			}
			else if (typeof(T) == typeof(IHistoryAdministration))
			{
				if (history == null)
				{
					history = new HistoryService(this);
				}
				return history as T;
			}

			return null;
		}


		public Root Root
		{
			get
			{
				return root;
			}
		}
	} // COSConnection
} // AlnoLix.ObjectModel
