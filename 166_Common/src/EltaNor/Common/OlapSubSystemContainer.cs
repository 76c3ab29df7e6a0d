/*
 * Keeps a connection's OLAP subsystem wired to this object's event handlers. The constructor
 * subscribes to the list and database alias collections and to every item in them, and Detach
 * removes the same subscriptions. Nothing is wired when the parent application's type is MT, and
 * both places apply that test. Alias collection refreshes are bracketed by the Refreshing and
 * Refreshed handlers, which drop and then restore the per-alias subscriptions. Call Detach before
 * letting go of the container, because the subsystem's event delegates otherwise keep referring to
 * it.
 */
using System;
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;
using EltaNor.OlapObjectModel;

namespace EltaNor.Common
{
	/// <summary>
	/// Summary description for OlapSubSystemContainer.
	/// </summary>
	internal partial class OlapSubSystemContainer : IDisposable 
	{
		public unsafe OlapSubSystemContainer(IApplicationConnection pConnection, CMTBridgeCallbacks* pCallbacks)
		{
			m_pConnection	= pConnection;
			m_pCallbacks	= pCallbacks;

			// Detach tests the same condition, so for MT applications neither side subscribes or
			// unsubscribes and the two stay balanced.
			if (pConnection.Parent.ApplicationInfo.Type != ApplicationType.MT)
			{
				IOlapSubSystem pSubSystem = m_pConnection.OlapSubSystem;

				// Listen for list events
				pSubSystem.Lists.Added		+= OnListAdded;
				pSubSystem.Lists.Refreshed	+= OnListCollectionRefreshed;
					
				// Attach all existing lists
				foreach(IList pList in pSubSystem.Lists)
					SubscribeEvents(pList as IGlobalList);

				// Listen for database alias events
				pSubSystem.DatabaseAliases.Added		+= OnDatabaseAliasAdded;
				pSubSystem.DatabaseAliases.Refreshing	+= OnDatabaseAliasesRefreshing;
				pSubSystem.DatabaseAliases.Refreshed	+= OnDatabaseAliasesRefreshed;

				foreach(IDatabaseAlias pAlias in pSubSystem.DatabaseAliases)
					SubscribeEvents(pAlias);
			}
		}

		#region Private operations

		private void SubscribeEvents(IGlobalList pList)
		{
			pList.Refreshed += OnGlobalListRefreshed;
			pList.Updated	+= OnGlobalListUpdated;
			pList.Deleted	+= OnGlobalListDeleted;
		}

		private void SubscribeEvents(IDatabaseAlias pAlias)
		{
			pAlias.Updated += OnAliasUpdated;
			pAlias.Deleted += OnAliasDeleted;

			// Only aliases whose provider reports ODBO are cast to IOlapDatabaseAlias.
			// UnSubscribeEvents makes the same test, so removal relies on IsODBO giving the same
			// answer it gave at subscription.
			if (pAlias.Provider.IsODBO == true)
				((IOlapDatabaseAlias)pAlias).OlapSettings.SettingsChanged += OnOlapSettingsChanged;
		}


		private void UnSubscribeEvents(IGlobalList pList)	
		{
			pList.Refreshed -= OnGlobalListRefreshed;
			pList.Updated	-= OnGlobalListUpdated;
			pList.Deleted	-= OnGlobalListDeleted;
		}

		private void UnSubscribeEvents(IDatabaseAlias pAlias)
		{
			pAlias.Updated -= OnAliasUpdated;
			pAlias.Deleted -= OnAliasDeleted;

			if (pAlias.Provider.IsODBO == true)
				((IOlapDatabaseAlias)pAlias).OlapSettings.SettingsChanged -= OnOlapSettingsChanged;
		}

		#endregion

		public void Detach()
		{
			if (m_pConnection.Parent.ApplicationInfo.Type != ApplicationType.MT)
			{
				IOlapSubSystem pSubSystem	= m_pConnection.OlapSubSystem;
				pSubSystem.Lists.Added			-= OnListAdded;
				pSubSystem.Lists.Refreshed		-= OnListCollectionRefreshed;

				// First of all detach all event listeners
				foreach(IList pList in pSubSystem.Lists)
					UnSubscribeEvents(pList as IGlobalList);
			
				// Unsubscribe databe alias events
				pSubSystem.DatabaseAliases.Added		-= OnDatabaseAliasAdded;
				pSubSystem.DatabaseAliases.Refreshing	-= OnDatabaseAliasesRefreshing;
				pSubSystem.DatabaseAliases.Refreshed	-= OnDatabaseAliasesRefreshed;
		
				foreach(IDatabaseAlias pAlias in pSubSystem.DatabaseAliases)
					UnSubscribeEvents(pAlias);
			}
		}
		
		// Before refreshing alias collection first of all detach events
		private void OnDatabaseAliasesRefreshing(object sender, System.EventArgs args)
		{
			// Detach all aliases event
			foreach(IDatabaseAlias pAlias in m_pConnection.OlapSubSystem.DatabaseAliases)
				UnSubscribeEvents(pAlias);
		}

		/// <summary>
		/// Runs after the collection is rebuilt. Because the Refreshing handler removed the
		/// handlers first, an alias kept across the refresh ends up with one subscription, not two.
		/// </summary>
		private void OnDatabaseAliasesRefreshed(object sender, System.EventArgs args)
		{
			foreach(IDatabaseAlias pAlias in m_pConnection.OlapSubSystem.DatabaseAliases)
				SubscribeEvents(pAlias);
		}


		#region IDisposable Members

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion

		#region Local members

		/// <summary>
		/// The OlapSubSystem is read from this connection on each call, so Detach and the refresh
		/// handlers act on its current collections.
		/// </summary>
		private IApplicationConnection		m_pConnection;
		private unsafe CMTBridgeCallbacks*	m_pCallbacks;

		#endregion
	}
}
