/*
 * Holds one history record linking a role to an authorization object: its own ID, the role ID and
 * the authorization object ID. RefreshMember fills the three fields from a DataRow. Each getter
 * loads the members through GetMembers on first read, while Loaded is false.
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
	public class VisualFrameworkRoleAuthorizationObjectHistory : HistoryBase
	{

		#region member variables
		
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDAuthorizationObject;
		
		#endregion

				
		#region constructors and related methods

		internal VisualFrameworkRoleAuthorizationObjectHistory(DataObjectBase Parent) : base (Parent){}
		
		#endregion

		#region load related method	
		
		internal override void RefreshMember(DataRow dr)
		{
			// Values go straight to DWConvertion.ToGuid, without a ToString step.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDRole=DWConvertion.ToGuid(dr[ "IDRole"]);
				m_IDAuthorizationObject=DWConvertion.ToGuid(dr[ "IDAuthorizationObject"]);
			
		}

		#endregion

		#region Properties
		
		#region ID
		public Guid ID
		{
			get
			{
				// A property read before loading pulls in all three fields at once.
				if (! Loaded) GetMembers();
				return m_ID;
			}
		}
		#endregion
		#region IDRole
		public Guid IDRole
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_IDRole;
			}
		}
		#endregion
		#region IDAuthorizationObject
		public Guid IDAuthorizationObject
		{
			get
			{
				if (! Loaded) GetMembers();
				return m_IDAuthorizationObject;
			}
		}
		#endregion


		#endregion


	}

}
