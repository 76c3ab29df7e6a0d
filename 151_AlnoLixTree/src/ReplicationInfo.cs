/*
 * Wraps an ObjectReplicationInformation and exposes its values as properties, some of them
 * read-only, so callers can build or load replication information without touching the inner type.
 * The public constructor starts from an empty inner object. The internal constructors fill it from
 * their arguments, and LoadInfo replaces it with one loaded from a file. Replication.Export reads
 * the inner object through the internal ObjectReplictaionInfo property.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	public sealed class ReplicationInfo
	{
		#region private fields ==============================
		/// <summary>
		/// Assigned in each constructor and replaced by LoadInfo, and every property reads or
		/// writes through it.
		/// </summary>
		private ObjectReplicationInformation m_objRepInfo;
		#endregion private fields ===========================

		#region constructors & destructors ==================

		public ReplicationInfo()
		{
			this.m_objRepInfo = new ObjectReplicationInformation();
		}

		internal ReplicationInfo(bool ForceUpdate, Guid ObjectID, string ObjectType, string AdditionalComment)
		{
			this.m_objRepInfo = new ObjectReplicationInformation(ForceUpdate, ObjectID, ObjectType, AdditionalComment);
		}

		internal ReplicationInfo(bool ForceUpdate, Guid ObjectID, string ObjectType, string ObjectName, string AdditionalComment)
		{
			this.m_objRepInfo = new ObjectReplicationInformation(ForceUpdate, ObjectID, ObjectType, ObjectName, AdditionalComment);
		}
		#endregion constructors & destructors ===============

		#region methods =====================================
		public void LoadInfo(string Filename)
		{
			// Replaces the wrapped object instead of filling it, so ForceUpdate, ObjectID,
			// ObjectType or AdditionalComment set before this call are not kept.
			this.m_objRepInfo = ObjectReplicationInformation.LoadInfo(Filename);
		}
		#endregion methods ==================================

		#region properties ==================================================
		public bool ForceUpdate
		{
			get { return this.m_objRepInfo.ForceUpdate; }
			set { this.m_objRepInfo.ForceUpdate = value; }
		}

		/// <summary>
		/// Read-only here, as are SchemaDB, COSBuildVersion and ContainsInformations, so their
		/// values come only from the inner object, for example after LoadInfo.
		/// </summary>
		public DateTime LastTimestamp
		{
			get { return this.m_objRepInfo.LastTimestamp; }
		}

		public string SchemaDB
		{
			get { return this.m_objRepInfo.SchemaDB; }
		}
		
		public Guid ObjectID
		{
			get { return this.m_objRepInfo.ObjectID; }
			set { this.m_objRepInfo.ObjectID = value; }
		}

		public string ObjectType
		{
			get { return this.m_objRepInfo.ObjectType; }
			set { this.m_objRepInfo.ObjectType = value; }
		}

		public string COSBuildVersion
		{
			get { return this.m_objRepInfo.COSBuildVersion; }
		}

		public string AdditionalComment
		{
			get { return this.m_objRepInfo.AdditionalComment; }
			set { this.m_objRepInfo.AdditionalComment = value; }
		}

		public bool ContainsInformations
		{
			get { return this.m_objRepInfo.ContainsInformation; }
		}
		#endregion properties ===============================================

		#region internal functionality / methods ================================
		/// <summary>
		/// Used by Replication.Export to pass the wrapped information on to the replication layer.
		/// </summary>
		internal ObjectReplicationInformation ObjectReplictaionInfo
		{
			get { return this.m_objRepInfo; }
		}
		#endregion internal methods =========================================
	}
}
