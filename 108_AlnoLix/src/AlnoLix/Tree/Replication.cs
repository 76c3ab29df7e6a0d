/*
 * Internal wrapper that forwards import, export and the source and target connection settings to
 * one ObjectReplication instance created in the constructor, returning its results unchanged.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

using AlnoLix.Replication;




namespace AlnoLix.Tree
{
	internal sealed class Replication
	{
		private ObjectReplication m_objRep;


		#region Constructor
		public Replication()
		{
			m_objRep = new ObjectReplication();
		}
		#endregion Constructor


		#region Methods
		public bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile)
		{
			return m_objRep.Import(parentobjectID, parentObjectType, importObjectType, importFile);
		}
		public bool Export(ReplicationInfo RepInfo, string exportFile)
		{
			// Passes the ObjectReplicationInformation held inside ReplicationInfo rather than the
			// wrapper itself, so settings made through ReplicationInfo's setters reach the export.
			return m_objRep.Export(RepInfo.ObjectReplictaionInfo, exportFile);
		}
		public bool Export(string ObjectType, Guid ObjectID, string exportFile)
		{
			return m_objRep.Export(ObjectType, ObjectID, exportFile);
		}
		internal void SetSourceConnection(string connString, AlnoLix.Tools.Configuration.DatabaseProviderType connType)
		{
			m_objRep.SetSourceConnection(connString, connType);
		}
		internal void SetTargetConnection(string connString, AlnoLix.Tools.Configuration.DatabaseProviderType connType)
		{
			m_objRep.SetTargetConnection(connString, connType);
		}
		#endregion Methods

	}
}
