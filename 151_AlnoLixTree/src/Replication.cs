/*
 * Wraps one ObjectReplication instance, made in the constructor, and forwards imports, exports and
 * source and target connection settings to it unchanged, returning its boolean results. The Export
 * overload that takes a ReplicationInfo first unwraps its inner information object and passes that
 * on.
 */
using System;
using AlnoLix.Tools;
using DatabaseProviderType = AlnoLix.Tools.Configuration.DatabaseProviderType;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	internal sealed class Replication
	{
		#region private fields =====================================

		/// <summary>
		/// Created once for each instance and used by every call, so connection settings, imports
		/// and exports all reach the same replication object.
		/// </summary>
		private ObjectReplication m_objRep;

		#endregion Private fields ================================================

		#region constructors & destructors =======================================
		public Replication()
		{
			this.m_objRep = new ObjectReplication();
		}
		#endregion constructors & destructors ====================================

		#region methods ==========================================================
		public bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile)
		{
			return this.m_objRep.Import(parentobjectID, parentObjectType, importObjectType, importFile);
		}
		
		public bool Export(ReplicationInfo RepInfo, string exportFile)
		{
			// RepInfo must not be null, because its wrapped ObjectReplicationInformation is read
			// through the internal property before the call is forwarded.
			return this.m_objRep.Export(RepInfo.ObjectReplictaionInfo, exportFile);
		}
		
		public bool Export(string ObjectType, Guid ObjectID, string exportFile)
		{
			return this.m_objRep.Export(ObjectType, ObjectID, exportFile);
		}
		#endregion methods =======================================================

		#region internal functionality ===========================================
		internal void SetSourceConnection(string connString, AlnoLix.Tools.Configuration.DatabaseProviderType connType)
		{
			this.m_objRep.SetSourceConnection(connString, connType);
		}

		internal void SetTargetConnection(string connString, AlnoLix.Tools.Configuration.DatabaseProviderType connType)
		{
			this.m_objRep.SetTargetConnection(connString, connType);
		}
		#endregion internal methods/functionality ================================
	}
}
