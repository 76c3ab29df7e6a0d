using System;

using AlnoLix.Replication;



namespace AlnoLix.Tree
{
	/// <summary>
	/// Public wrapper around ObjectReplicationInformation that exposes its settings and the
	/// metadata read from an export file.
	/// </summary>
	public sealed class ReplicationInfo
	{
		private ObjectReplicationInformation m_objRepInfo;


		#region Constructor
        /// <summary>
        /// Public constructor for replicationinfo, use this to create a new replication info and set the needed parameter afterwards !!!
        /// </summary>
		public ReplicationInfo()
		{
			// Starts empty; ObjectID, ObjectType and the other settable values must be assigned
			// before the object is used for export.
			m_objRepInfo = new ObjectReplicationInformation();
		}

		/// <summary>
		/// Constructor for replicationinfo without name
		/// </summary>
		/// <param name="ForceUpdate"></param>
		/// <param name="ObjectID"></param>
		/// <param name="ObjectType"></param>
		/// <param name="AdditionalComment"></param>
        internal ReplicationInfo(bool ForceUpdate, Guid ObjectID, string ObjectType, string AdditionalComment)
		{
			m_objRepInfo = new ObjectReplicationInformation(ForceUpdate, ObjectID, ObjectType, AdditionalComment);
		}

		/// <summary>
		/// Constructor for replicationinfo with name
		/// </summary>
		/// <param name="ForceUpdate"></param>
		/// <param name="ObjectID"></param>
		/// <param name="ObjectType"></param>
		/// <param name="ObjectName"></param>
		/// <param name="AdditionalComment"></param>
        internal ReplicationInfo(bool ForceUpdate, Guid ObjectID, string ObjectType, string ObjectName, string AdditionalComment)
		{
			m_objRepInfo = new ObjectReplicationInformation(ForceUpdate, ObjectID, ObjectType, ObjectName, AdditionalComment);
		}
		#endregion Constructor


        #region Methods
        /// <summary>
        /// Load replicationinformations from xml-file given by string parameter "FileName"
        /// </summary>
        /// <param name="Filename"></param>
        public void LoadInfo(string Filename)
		{
			// Replaces the wrapped object entirely, so values set before loading are lost and the
			// loaded file's values take their place.
			m_objRepInfo = ObjectReplicationInformation.LoadInfo(Filename);
        }
        #endregion Methods


        #region Properties
        public bool ForceUpdate
		{
			get
			{
				return m_objRepInfo.ForceUpdate;
			}
			set
			{
				m_objRepInfo.ForceUpdate = value;
			}
		}

		/// <summary>
		/// Last replication time stamp - the database's timestamp of the last replication
		/// </summary>
		public DateTime LastTimestamp
		{
			// Read-only, because it is filled from the loaded information rather than set by
			// callers.
			get
			{
				return m_objRepInfo.LastTimestamp;
			}
		}

		/// <summary>
		/// Database schema holder for the current replication
		/// </summary>
		public string SchemaDB
		{
			get
			{
				return m_objRepInfo.SchemaDB;
			}
		}

		/// <summary>
		/// Object ID of the object being replicated
		/// </summary>
		public Guid ObjectID
		{
			get
			{
				return m_objRepInfo.ObjectID;
			}
			set
			{
				m_objRepInfo.ObjectID = value;
			}
		}

		/// <summary>
		/// Object type to be replicated
		/// </summary>
		public string ObjectType
		{
			get
			{
				return m_objRepInfo.ObjectType;
			}
			set
			{
				m_objRepInfo.ObjectType = value;
			}
		}

		/// <summary>
		/// Repository build version at the time of replication
		/// </summary>
		public string COSBuildVersion
		{
			get
			{
				return m_objRepInfo.COSBuildVersion;
			}
		}

		/// <summary>
		/// User's additional comment for the current replication
		/// </summary>
		public string AdditionalComment
		{
			get
			{
				return m_objRepInfo.AdditionalComment;
			}
			set
			{
				m_objRepInfo.AdditionalComment = value;
			}
		}

		/// <summary>
		/// Indicate whether there are replication information available
		/// </summary>
		public bool ContainsInformations
		{
			get
			{
				// Passes the inner ContainsInformation flag through, so callers can tell whether a
				// loaded file held replication data.
				return m_objRepInfo.ContainsInformation;
			}
		}

		/// <summary>
		/// Internal class member to be used inside replication
		/// </summary>
		internal ObjectReplicationInformation ObjectReplictaionInfo
		{
			// Exposes the same instance rather than a copy, so replication reads the values set
			// through this wrapper.
			get
			{
				return m_objRepInfo;
			}
		}
		#endregion Properties
	}
}
