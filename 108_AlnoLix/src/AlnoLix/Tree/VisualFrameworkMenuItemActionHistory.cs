/*
 * Holds one history record for a menu item's action: its own ID and the IDs of the linked action
 * and menu item. RefreshMember fills the three fields from a DataRow. Each property getter first
 * calls GetMembers when Loaded is false, so reading any property triggers the load.
 */
using System;
using System.Data;


#region Using from FWAdapter

using ZalneZa.Common;
using ZalneZa.Common.Instrumentation;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.VisualObjects;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree
{
	public class VisualFrameworkMenuItemActionHistory : HistoryBase
	{

		#region member variables
		
		private Guid m_ID;
		private Guid m_IDVisualFrameworkAction;
		private Guid m_IDVisualFrameworkMenuItem;
		
		#endregion

				
		#region constructors and related methods

		internal VisualFrameworkMenuItemActionHistory(DataObjectBase Parent) : base (Parent){}
		
		#endregion

		#region load related method	
		
		/// <summary>
		/// Each column goes through DWConvertion.ToGuid directly, without the ToString step that
		/// the tree objects use.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFrameworkAction=DWConvertion.ToGuid(dr[ "IDVisualFrameworkAction"]);
			m_IDVisualFrameworkMenuItem=DWConvertion.ToGuid(dr[ "IDVisualFrameworkMenuItem"]);
			
		}

		#endregion

		#region Properties
		
		#region ID
		public Guid ID
		{
			get
			{
				// The first read of any property loads all members. Later reads return the cached
				// field.
				if (! Loaded) GetMembers();
				return m_ID;
			}
		}
		#endregion
		#region IDVisualFrameworkAction
		public Guid IDVisualFrameworkAction
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_IDVisualFrameworkAction;
			}
		}
		#endregion
		#region IDVisualFrameworkMenuItem
		public Guid IDVisualFrameworkMenuItem
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_IDVisualFrameworkMenuItem;
			}
		}
		#endregion


		#endregion


	}

}
