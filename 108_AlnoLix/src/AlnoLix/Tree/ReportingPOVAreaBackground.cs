/*
 * Represents a named background of a reporting POV area that belongs to a Reporting by
 * IDReporting. Its binary Stream is loaded lazily. RefreshMember reads ID, IDReporting, Name and
 * Description from a row. Stream is filled only by LoadLazy, and the flags m_Lazy_Stream and
 * m_Changed_Stream record whether it is loaded and whether it holds unsaved edits. UpdateMember
 * loads the stream first if needed and then writes all five columns. UpdateMemberFinished clears
 * the edit flag so FreeUnchangedLazyProperties may drop the bytes again. Setting IDReporting may
 * move the object into the Reporting's ReportingPOVAreaBackgrounds collection.
 */
namespace AlnoLix.Tree
{
	#region Using directives
		using System;
        using System.Collections.Specialized; 
		using System.Data;
        using ZalneZa.Common;
        using AlnoLix.Tools;
        using AlnoLix;
        using AlnoLix.ServerAPI;
        using AlnoLix.ServerAPI.Database;

	#endregion
	/// <summary>
	///  
	/// </summary>
	/// <CreationDate>02.07.2013 11:17:48</CreationDate>
	public class ReportingPOVAreaBackground : DataObjectBase
	{
		#region SSO
		#region Constructor
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected internal ReportingPOVAreaBackground(DataCollectionBase<ReportingPOVAreaBackground> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}		 
		#endregion

		#region Identification
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;			
		}

		internal override String IdentificationColumn()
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
	
		#endregion

		public override string IdentificationName()
		{
			// The identification name is the Name field, read after OnAccess.
			OnAccess();
			return m_Name;
		}
        #region Named Constants
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public override string ObjectType()
		{				
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		#endregion

		#endregion

        #region CollectionRefresh
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void RefreshCollections()
		{
			// The type has no child collections. Apart from returning early on an empty ID, the
			// method does nothing.
			if (ID == Guid.Empty) 
			{
				return;
			}				
		}
        #endregion

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>		
	 	protected override bool MakeNameUnique()
		{
		    return false;
		}

        #region Clear
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected internal override void Clear() 
		{						
			// Clear resets the reporting ID, Name and Description after the base class clears.
			// Name goes back to "" and Description to null. The ID and stream fields are not
			// touched here.
			base.Clear();

			m_IDReporting = Guid.Empty;
			m_Name = "";
			m_Description = null;
	
		}
        #endregion
        #region Variables
		private ObjectId _id;
			
		private Guid m_ID;		
		/// <summary>
		/// Backing fields for the data columns listed in DataMembers. m_Name and the stream fields
		/// are declared next to their properties.
		/// </summary>
		private Guid m_IDReporting;
		private String m_Description;
		#endregion
        #region PropertyStrings
		public static String Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static String Property_IDReporting
		{
			get
			{
				return MEMBER_IDREPORTING;
			}
		}

		public static String Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}

		public static String Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}

		/// <summary>
		/// Stream is listed as a data column even though RefreshMember never reads it. Only
		/// LoadLazy and the Stream setter fill it.
		/// </summary>
		public static String Property_Stream
		{
			get
			{
				return MEMBER_STREAM;
			}
		}

		#endregion
        #region Named Constants
		internal const string CLASSNAME = "ReportingPOVAreaBackground";
		internal const String OBJECT_TYPE = "ReportingPOVAreaBackground";
		internal const Boolean OBJECTGROUP_SSO = false;
				
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTING = "IDReporting";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_STREAM = "Stream";
		#endregion

		/// <summary>
		/// A new StringCollection is built on each call. UpdateMember places values by column name,
		/// so this list's order does not decide the written order.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection {
					MEMBER_ID,
					MEMBER_IDREPORTING,
					MEMBER_NAME,
					MEMBER_DESCRIPTION,
					MEMBER_STREAM
			};		
		}

		#region Member Properties	
        #region MemberProperty ID
		#endregion
        #region MemberProperty Oid
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public ObjectId Oid
		{
			get
			{
				// The ObjectId is built from m_ID on the first read and reused afterwards.
				if (_id == null) 	
					_id = new ObjectId(m_ID);
				return _id;
			}
		}
		#endregion
        #region MemberProperty ID
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Guid ID 
		{
			get 
			{ 
				return m_ID;
			}
		}
		#endregion
        #region MemberProperty History
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public ReportingPOVAreaBackgroundHistories History 
		{
			get 
			{
                // Each read asks the factory for a new history collection for this object.
                ReportingPOVAreaBackgroundHistories Histories = Root().Factory.CreateReportingPOVAreaBackgroundHistories(Root(), this);
				return Histories;
			}
		}
		#endregion

        #region MemberProperty IDReporting
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Guid IDReporting
		{
			get 
			{
				OnAccess();
				return m_IDReporting;
			}
			set 
			{	
				// OnAccess runs in a setter only when the root's AllowSetterToRefreshMember flag
				// is set. When CanChange(true) is false, nothing is assigned.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				if (CanChange(true))
				{
					// The ID is stored before Reporting is read, because that getter resolves from
					// this field.
					m_IDReporting = value;
                    if (Reporting != null)
                    {
                        // If the resolved Reporting's background collection differs from the
                        // current Parent, the object moves into it and a debug entry is logged.
                        if (!Parent.Equals(Reporting.ReportingPOVAreaBackgrounds))
                        {
                            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ReportingPOVAreaBackground {0} is changing Parent to {1}",
                                                                Identification(), Reporting.Identification());
                            Parent = Reporting.ReportingPOVAreaBackgrounds;
                        }
                    }
					SetChanged();
				}
			}
		}
		#endregion
        #region MemberProperty Reporting
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Reporting Reporting
		{
			get
			{		
                // An empty ID gives null. Otherwise the cached Reporting is returned, or one is
                // fetched by a single-row query filtered on the uppercase Guid text.
                if (this.m_IDReporting != global::System.Guid.Empty)
                {
                    Tree.Reporting cached = this.Root().Cache.GetObject(this.m_IDReporting) as Tree.Reporting;
                    if (cached != null)
                        return cached;
                    Reportings reportings = this.Root().Factory.CreateReportings(null, this.IsReadOnly);
                    reportings.Init(DataObjectBase.WC_PREFIX+"ID='"+this.m_IDReporting.ToString().ToUpper()+"'");
                    return reportings[this.m_IDReporting];
                }
                return null;
			}
		}		
		#endregion
        #region MemberProperty Name
		/// <summary>
		/// Starts as "" rather than null, matching the value that Clear restores.
		/// </summary>
		private String m_Name = "";
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public String Name 
		{
			get 
			{
				OnAccess();
				return m_Name;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				if (CanChange(true))
				{
                    m_Name = value;
					SetChanged();
				}
			}
		}		
		#endregion
        #region MemberProperty Description
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public String Description 
		{
			get 
			{
				OnAccess();
				return m_Description;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}		
		#endregion
        #region MemberProperty Stream
		private Byte[] m_Stream;
		private Boolean m_Lazy_Stream;
		private Boolean m_Changed_Stream;
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Byte[] Stream 
		{
			get 
			{
				OnAccess();
				// A first read with nothing loaded triggers LoadLazyProperties(true). If the
				// stream was already loaded or set, the bytes in memory are returned.
				if (!m_Lazy_Stream && !LazyLoaded())
				    LoadLazyProperties(true);

				return m_Stream;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				if (CanChange(true))
				{
					// Setting the stream marks it both loaded and changed. That protects the value
					// from FreeUnchangedLazyProperties and from being overwritten by a
					// non-refreshing LoadLazy until it has been saved.
					m_Stream = value;	
					m_Lazy_Stream = true;
					m_Changed_Stream = true;
					SetChanged();
				}
			}
		}		
		#endregion
		#endregion
        #region LazyHandling
		#region LoadLazy
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		internal override bool SupportLazyLoading() 
		{
			// Lazy loading is enabled for this type, which brings the Stream column into LoadLazy.
			return true;
		}

		#endregion
        #endregion
        #region Refresh/Update

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString()); 
			m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString()); 
			// Name is cast directly, so a DBNull Name throws. Description becomes null when
			// DBNull.
			m_Name = (String)dr[MEMBER_NAME];
			m_Description = !(dr[MEMBER_DESCRIPTION] is DBNull) ? (String)dr[MEMBER_DESCRIPTION] : null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void UpdateMember(DataTable  dt, ref object[] arr)
		{
			// The lazy stream is loaded before the row is filled. Otherwise an unloaded m_Stream
			// of null would be written over the stored bytes.
			if (!LazyLoaded()) LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_STREAM)] = m_Stream;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void UpdateMemberFinished()
		{
			// After a successful write the stream no longer counts as an unsaved edit, so it may
			// be freed.
			m_Changed_Stream = false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		    // The condition reduces to IsValid and (not loaded or refresh). For example, a loaded
		    // stream with refresh false is kept as is, while refresh true reloads it from the row
		    // and discards local changes.
		    if (IsValid && (!m_Lazy_Stream || m_Lazy_Stream && refresh != false))
		    {
                m_Stream = !(dr[MEMBER_STREAM] is DBNull) ? (Byte[])dr[MEMBER_STREAM] : null;
                m_Lazy_Stream = true;
		        m_Changed_Stream = false;
		    }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
            // Only a loaded, unedited stream is dropped, so its next read loads it again. Pending
            // edits stay in memory.
            if (m_Lazy_Stream && !m_Changed_Stream)
            {
                m_Lazy_Stream = false;
                m_Stream = null;
            }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
		    // The object is written only when it is valid and is either checked out or new. A
		    // failed Update returns false, and every other path returns true.
		    if (IsValid)
		    {
		        if (IsCheckedout || IsNew)
		        {
		            if (!Update(throwException)) return false;
		        }
            }
            return true;
		}

		#endregion
    }
}
