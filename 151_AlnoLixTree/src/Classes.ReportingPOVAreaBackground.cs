/*
 * Maps one record with an ID, a reporting ID, a name, a description and a binary stream to the
 * data columns named by the MEMBER_ constants, while DataObjectBase drives loading and saving
 * through the overrides here. RefreshMember fills the eager fields from a row. The stream is read
 * lazily by LoadLazy and may be dropped again by FreeUnchangedLazyProperties when it was not
 * changed. Getters call OnAccess before returning a field, and setters go through CanChange and
 * SetChanged. UpdateMember copies every field into the row array used for saving.
 */
namespace AlnoLix.Tree
{
	using System.Data;
	using System.Collections.Specialized;
	using AlnoLix.ServerAPI.Database;
	using System;
	using System.IO;

	public class ReportingPOVAreaBackground: DataObjectBase
    {
        internal const string CLASSNAME = "ReportingPOVAreaBackground";
		internal const string OBJECT_TYPE = "ReportingPOVAreaBackground";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTING = "IDReporting";
		internal const string MEMBER_NAME = "Name"; 
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_STREAM = "Stream"; 

		// member variables
		private System.Guid m_ID;
		private System.Guid m_IDReporting;
		
		private string m_Name = String.Empty;
		private string m_Description;
		private byte[] m_Stream;
		/// <summary>
		/// True while m_Stream holds loaded or assigned bytes; false means the stream has not been
		/// read yet or was freed.
		/// </summary>
		private bool m_Lazy_Stream;
		/// <summary>
		/// True while the setter's bytes are not yet saved, which keeps FreeUnchangedLazyProperties
		/// from dropping them.
		/// </summary>
		private bool m_Changed_Stream;

		/**************************************
		 * Static Properties for binding to UI
		 **************************************/
		public static string Property_ID
        {
			get
            { 
				return MEMBER_ID ; 
			}
		}
		public static string Property_IDReporting
        {
			get
            { 
				return MEMBER_IDREPORTING ; 
			}
		}
		public static string Property_Name
        {
			get
            { 
				return MEMBER_NAME ; 
			}
		}
		public static string Property_Description
        {
			get
            { 
				return MEMBER_DESCRIPTION ; 
			}
		}
		public static string Property_Stream
        {
			get
            { 
				return MEMBER_STREAM ; 
			}
		}
		
		/// <summary>
		/// Lists the five column names this type reads and writes, in a new collection on each
		/// call.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
        {
			return new StringCollection()
			{
			MEMBER_ID,
			MEMBER_IDREPORTING,
			MEMBER_NAME,
			MEMBER_DESCRIPTION,
			MEMBER_STREAM
			};
		}

		/// <summary>
		/// constructor for ReportingPOVAreaBackground
		/// </summary>
        protected internal ReportingPOVAreaBackground(DataCollectionBase Parent,bool ReadOnly)
			: base(Parent,ReadOnly)
        {
		}
		
		/// <summary>
		/// Identification returns the ID of the record.
		/// </summary> 
		public override System.Guid Identification()
		{
			return m_ID;
		}
		
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;			
		}

		internal override bool MultipleParentType()
		{
			return true;			
		}
		
		public override string IdentificationName()
		{
			OnAccess() ;
			return m_Name ;
		}

		public override string ObjectType() 
		{
			return OBJECT_TYPE ;
		}

		public static string ObjectName() 
		{
			return CLASSNAME ;
		}

		protected override void RefreshCollections()
		{
			bool isNew = ID == System.Guid.Empty;
		}
		
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		protected internal override void Clear()
		{
			
			// The base state is cleared first, then the eager fields are reset; m_ID and the
			// stream fields keep their values.
			base.Clear () ;
			
			m_IDReporting = System.Guid.Empty;			
			m_Name = String.Empty;
			m_Description = null;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReporting = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
			// Name is cast directly, so a DBNull in that column throws InvalidCastException, while
			// a DBNull Description becomes null.
			m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull)) 
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			} 
			else 
			{
				m_Description = null;
			}
		} 
		
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			// Lazy data is loaded before copying, so m_Stream holds the stored or assigned bytes
			// when it is written into the row.
			if (!LazyLoaded())			
			{
				LoadLazyProperties(true);
			}
			// Each value goes into its column's slot by name, so dt must contain all five columns,
			// because IndexOf returns -1 for a missing one.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;		
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;		
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;		
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;		
			arr[dt.Columns.IndexOf(MEMBER_STREAM)] = m_Stream;			
		} 

    	protected override void UpdateMemberFinished()
    	{
			// Clearing the change mark after a save makes an unchanged stream eligible for freeing
			// again.
			m_Changed_Stream = false;			
    	} 

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid) 
			{
				// Reads the column when the stream is not loaded, or reloads it when refresh is
				// true. Otherwise loaded or assigned bytes are kept, so unsaved bytes survive a
				// load that does not refresh.
				if (!m_Lazy_Stream || (m_Lazy_Stream && refresh == true))
				{
					if(!(dr[MEMBER_STREAM] is DBNull)) 
					{
						m_Stream = (byte[]) dr[MEMBER_STREAM];
					} 
					else 
					{
						m_Stream = null;
					}
				    m_Lazy_Stream = true ;
				    m_Changed_Stream = false ;
				}
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a loaded and unchanged stream is released, and the next Stream read loads it
			// again.
			if (m_Lazy_Stream && !m_Changed_Stream)
			{
				   m_Lazy_Stream = false;
				   m_Stream = null;
			} 
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid) 
			{
				// Saves only a valid object that is checked out or new. False comes back only when
				// Update fails; every other case, including no save, returns true.
				if (IsCheckedout || IsNew)
				{
					if(!Update(throwException))
						return false;			
				}
			}
			return true;
		}
		#region Properties

		/// <summary>
		/// ID returns the Transaction identification of
		/// type GUID
		/// </summary> 
		public System.Guid ID
		{
			get
			{
				return m_ID ;
			}
		}

		/// <summary>
		/// Parent is the collection that the object belongs to.
		/// </summary>
		public new ReportingPOVAreaBackgrounds Parent
		{
			get
			{
				OnAccess() ;
				return (ReportingPOVAreaBackgrounds) m_Parent ;
			}
		}

		
		/// <summary>
		/// return the history of the current object
		/// </summary>
		public ReportingPOVAreaBackgroundHistories History
		{
			get
			{
				// A new history collection is requested from the factory on every read, so keep
				// the result when several lookups are needed.
				ReportingPOVAreaBackgroundHistories Coll = Root().Factory.CreateReportingPOVAreaBackgroundHistories(this.Root(),this);
				return Coll;
			}
		}

		/// <summary>
		/// IDReporting Guid property
		/// </summary>

		public System.Guid IDReporting
		{
			get
			{
				OnAccess() ;
				return m_IDReporting ;
			}
			set
			{
				// OnAccess runs first only when the root allows setters to refresh the member; if
				// CanChange refuses, the value is dropped without error.
				if(this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_IDReporting = value ;
					SetChanged() ;
				}
			}
		}

		/// <summary>
		/// Reporting referenced by IDReporting
		/// </summary>
		public Reporting Reporting
		{
			get
			{
				// An empty IDReporting gives null. Otherwise the root cache is tried first, and on
				// a miss or an object of another type, a Reportings collection filtered on this
				// one ID is loaded and indexed by it.
				if (m_IDReporting!=System.Guid.Empty)
				{
					ITreeBase Objbase= Root().Cache.GetObject(m_IDReporting);
		
					if(Objbase is Reporting) 
					{
						return (Reporting) Objbase;
					}
					
					Reportings Obj = Root().Factory.CreateReportings(null,this.IsReadOnly);
					Obj.Init(WC_PREFIX+"ID='"+m_IDReporting.ToString().ToUpper()+"'");
					return Obj[m_IDReporting];				
				}
				return null;
				}
			}

		
		/// <summary>
		/// Name string property
		/// </summary>

		public string Name
		{
			get
			{
				OnAccess() ;
				return m_Name ;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Name = value ;
					SetChanged() ;
				}
			}
		}
		/// <summary>
		/// Description string property
		/// </summary>

		public string Description
		{
			get
			{
				OnAccess() ;
				return m_Description ;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Description = value ;
					SetChanged() ;
				}
			}
		}
		/// <summary>
		/// Stream byte[] property
		/// </summary>

		public byte[] Stream
		{
			get
			{
				OnAccess() ;
				// Loads only when neither this stream's flag nor the base lazy state shows the
				// data as present.
				if(!m_Lazy_Stream&&!LazyLoaded()) 
				{
					LoadLazyProperties(true);
				}
				return m_Stream ;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Stream = value ;
					// Marking the stream loaded and changed stops the getter from reloading over
					// the new bytes and keeps them through FreeUnchangedLazyProperties until they
					// are saved.
					m_Lazy_Stream = true;
					m_Changed_Stream = true ;
					SetChanged() ;
				}
			}
		}



	public Stream GetStreamAsBlobStream(BlobAccess access)
		{ 
			string tableName="coPOVBack";
			string columnName=MEMBER_STREAM;
			string keyName="IDPOVBack";
			// Passes fixed table, column and key names with this object's ID to the base
			// GetBlobStream; m_Stream and its flags are not touched.
			Stream buffer = GetBlobStream(tableName,columnName,keyName,ID,access);
			return buffer;
		}
		#endregion
	}
}
