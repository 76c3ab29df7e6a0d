/*
 * Carries a MenuItemType and a PermissionManagementType to event handlers as event data; both
 * values are fixed in the constructor and exposed only through getters.
 */
using System;
using System.Windows.Forms;

using QuaneRaControls;
using QuateTo.Controls;
using QuateTo.Tools;

using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;

namespace AlnoLix.Controls
{
	public class PermissionManagementContextMenuEventArgs : EventArgs
	{
		
        private MenuItemType m_MenuItemType;
        private PermissionManagementType m_PermissionManagementType;

		/// <summary>
		/// No validation is done, so any value passed in, including an undefined enum value, is
		/// returned unchanged by the properties.
		/// </summary>
		public PermissionManagementContextMenuEventArgs(
			MenuItemType menuItemType, 
            PermissionManagementType permissionManagementType)
		{
			// Set the properties based on the parameters
			m_MenuItemType = menuItemType;
			m_PermissionManagementType = permissionManagementType;
		}

		public MenuItemType MenuItemType
		{
			get
			{
				return m_MenuItemType;
			}
		}

		public PermissionManagementType PermissionManagementType
		{
			get
			{
				return m_PermissionManagementType;
			}
		}
	}
}
