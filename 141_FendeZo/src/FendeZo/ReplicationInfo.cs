using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Replication;

namespace FendeZo
{
	/// <summary>Represents a ReplicationInfo object for storing informations in the import/export file</summary>
	/// <remarks>All informations like ID, Name, Lasttimestamp, SchemaDB, OST Buildversion, Type of Object</remarks>
	[Guid("B1BEFECC-A10E-4c1c-9AF2-D74EEFF3CEE8")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
	[Description("This class is responsible for replication information.")]
	public sealed class ReplicationInfo
	{
		/// <summary>
		/// Every property reads or writes this object directly. LoadInfo replaces it as a whole, so
		/// earlier settings are dropped.
		/// </summary>
		private ObjectReplicationInformation m_objRepInfo;

        /// <summary>standard constructor</summary>
        public ReplicationInfo()
        {
            m_objRepInfo = new ObjectReplicationInformation();
        }

        /// <summary>additional constructor</summary>
		internal ReplicationInfo(bool ForceUpdate, string ObjectID, string ObjectType, string AdditionalComment)
		{
			// new Guid throws FormatException for a string that is not a valid GUID, and
			// ArgumentNullException for null.
			m_objRepInfo = new ObjectReplicationInformation(ForceUpdate, new Guid(ObjectID), ObjectType, AdditionalComment);
		}

        /// <summary>additional constructor</summary>
		internal ReplicationInfo(bool ForceUpdate, Guid ObjectID, string ObjectType, string ObjectName, string AdditionalComment)
		{
			m_objRepInfo = new ObjectReplicationInformation(ForceUpdate, ObjectID, ObjectType, ObjectName, AdditionalComment);
		}

		/// <summary>try to load replication information from the specific file</summary>
		[DispId(50000)]
		[Description("Loads the stored infomation of the replication file, containing an project definition.")]
		public void LoadInfo(string Filename)
		{
			// Whatever ForceUpdate, ObjectID, ObjectType or AdditionalComment were set before are
			// lost. The values come only from the file.
			m_objRepInfo = ObjectReplicationInformation.LoadInfo(Filename);
		}

		/// <summary>get or set the Force Udpate property</summary>
		[DispId(50001)]
		[Description("get or set the Force Udpate property.")]
		public bool ForceUpdate
		{
			get { return m_objRepInfo.ForceUpdate; }
			set { m_objRepInfo.ForceUpdate = value; }
		}

		/// <summary>get the LastTimestamp property</summary>
		[DispId(50002)]
		[Description("get the LastTimestamp property.")]
		public DateTime LastTimestamp
		{
			get { return m_objRepInfo.LastTimestamp; }
		}

		/// <summary>get the SchemaDB property</summary>
		[DispId(50003)]
		[Description("get the SchemaDB property.")]
		public string SchemaDB
		{
			get { return m_objRepInfo.SchemaDB; }
		}

		/// <summary>get or set the ObjectID property</summary>
		[Description("get or set the ObjectID property.")]
		[DispId(50004)]
		public string ObjectID
		{
			get { return m_objRepInfo.ObjectID.ToString(); }
			// Same parsing rule as the string constructor: a malformed value throws and leaves the
			// stored ID unchanged.
			set { m_objRepInfo.ObjectID = new Guid(value); }
		}

		/// <summary>get or set the ObjectType property</summary>
		[DispId(50005)]
		[Description("get or set the ObjectType property.")]
		public string ObjectType
		{
			get { return m_objRepInfo.ObjectType; }
			set { m_objRepInfo.ObjectType = value; }
		}

		/// <summary>get the COSBuildVersion property</summary>
		[Description("get the COSBuildVersion property.")]
		[DispId(50006)]
		public string COSBuildVersion
		{
			get { return m_objRepInfo.COSBuildVersion; }
		}

		/// <summary>get or set the AdditionalComment property</summary>
		[Description("get the ApplicationVersion property.")]
		[DispId(50007)]
		public string AdditionalComment
		{
			get { return m_objRepInfo.AdditionalComment; }
			set { m_objRepInfo.AdditionalComment = value; }
		}

		/// <summary>shows if there are informations stored in the import file</summary>
		[Description("If a user import a project ContainsInformations show if there are informations stored in the import file.")]
		[DispId(50008)]
		public bool ContainsInformations
		{
			get
			{
				// Check this after LoadInfo before trusting the other values read from an import
				// file.
				return m_objRepInfo.ContainsInformation;
			}
		}

		/// <summary>get the stored infomation object</summary>
		[Description("get the stored infomation object.")]
		[DispId(50009)]
		internal ObjectReplicationInformation ObjectReplictaionInfo
		{
			// Internal, so it is hidden from COM even though it has a DispId. Only
			// Replication.Export uses it.
			get { return m_objRepInfo; }
		}
	}//End public sealed class ReplicationInfo
}
