/*
 * Internal pass-through over one ObjectReplication created in the constructor. Every method
 * forwards its arguments unchanged and returns or applies ObjectReplication's result, including
 * its bool success flag.
 */
using System;
using AlnoLix.Replication;
using AlnoLix.Tools.Configuration;

namespace FendeZo
{
	internal sealed class Replication
	{
		private ObjectReplication m_objRep;

        public Replication()
        {
            m_objRep = new ObjectReplication();
        }

		public bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile)
		{
			return m_objRep.Import(parentobjectID, parentObjectType, importObjectType, importFile);
		}

		public bool Export(ReplicationInfo RepInfo, string exportFile)
		{
			// Unwraps the ObjectReplicationInformation held by RepInfo; a null RepInfo throws
			// NullReferenceException before any export starts.
			return m_objRep.Export(RepInfo.ObjectReplictaionInfo, exportFile);
		}

		public bool Export(string ObjectType, Guid ObjectID, string exportFile)
		{
			return m_objRep.Export(ObjectType, ObjectID, exportFile);
		}

		internal void SetSourceConnection(string connString, DatabaseProviderType connType)
		{
			m_objRep.SetSourceConnection(connString, connType);
		}

		internal void SetTargetConnection(string connString, DatabaseProviderType connType)
		{
			m_objRep.SetTargetConnection(connString, connType);
		}

	}
}
