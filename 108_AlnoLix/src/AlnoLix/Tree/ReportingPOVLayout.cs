/*
 * Represents a named POV layout of a Reporting, with a description, a lazily loaded binary Stream
 * and a child ReportingPOVLayoutMedias collection. RefreshMember fills the scalar columns, and
 * LoadLazy fills Stream. The flags m_Lazy_Stream and m_Changed_Stream track whether the stream is
 * loaded and whether it holds unsaved edits. The media collection is created on the first read
 * once the layout has an ID. Refresh, unload and save then pass down to it. Save order is the
 * layout first, then its media when recursive.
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
	public class ReportingPOVLayout : DataObjectBase
	{
		#region SSO
		#region Constructor
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected internal ReportingPOVLayout(DataCollectionBase<ReportingPOVLayout> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
			if (ID == Guid.Empty) 
			{
				return;
			}
		    // Only a media collection that has already been created is refreshed. A layout whose
		    // media were never read queries nothing here.
		    if (m_ReportingPOVLayoutMedias != null)
		    {
		        m_ReportingPOVLayoutMedias.ForceRefresh();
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
			// Clear resets the scalar fields after the base class clears, and drops the media
			// collection. The next read of ReportingPOVLayoutMedias then builds a fresh one.
			base.Clear();

            m_Name = "";
			m_Description = null;
			m_IDReporting = Guid.Empty;
	
			m_ReportingPOVLayoutMedias = null;

		}
        #endregion
        #region Variables
		private ObjectId _id;
			
		/// <summary>
		/// Backing fields for the data columns. m_Name, the stream fields and the media collection
		/// are declared next to their properties.
		/// </summary>
		private Guid m_ID;		
		private String m_Description;
		private Guid m_IDReporting;
		#endregion
        #region PropertyStrings
		public static String Property_ID
		{
			get
			{
				return MEMBER_ID;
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

		public static String Property_IDReporting
		{
			get
			{
				return MEMBER_IDREPORTING;
			}
		}

		/// <summary>
		/// Stream is listed among the columns but RefreshMember never reads it. It arrives only
		/// through LoadLazy or the Stream setter.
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
		internal const string CLASSNAME = "ReportingPOVLayout";
		internal const String OBJECT_TYPE = "ReportingPOVLayout";
		internal const Boolean OBJECTGROUP_SSO = false;
				
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDREPORTING = "IDReporting";
		internal const string MEMBER_STREAM = "Stream";
		#endregion

		/// <summary>
		/// A new StringCollection is built on each call. UpdateMember places values by column name,
		/// not by this order.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection {
					MEMBER_ID,
					MEMBER_NAME,
					MEMBER_DESCRIPTION,
					MEMBER_IDREPORTING,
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
		public ReportingPOVLayoutHistories History 
		{
			get 
			{
                // Each read asks the factory for a new history collection for this layout.
                ReportingPOVLayoutHistories Histories = Root().Factory.CreateReportingPOVLayoutHistories(Root(), this);
				return Histories;
			}
		}
		#endregion

        #region MemberProperty Name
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
				// OnAccess runs in a setter only when the root's AllowSetterToRefreshMember flag
				// is set. When CanChange(true) is false, nothing is assigned.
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
                        // If the resolved Reporting's layout collection differs from the current
                        // Parent, the layout moves into it and a debug entry is logged. An ID that
                        // resolves to nothing leaves Parent unchanged.
                        if (!Parent.Equals(Reporting.ReportingPOVLayouts))
                        {
                            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ReportingPOVLayout {0} is changing Parent to {1}",
                                                                Identification(), Reporting.Identification());
                            Parent = Reporting.ReportingPOVLayouts;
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
				// A first read with nothing loaded calls LoadLazyProperties(true). After that, the
				// bytes in memory are returned.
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
					// Setting the stream marks it loaded and changed, which keeps the new bytes
					// until UpdateMemberFinished clears the edit flag.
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
			// Name is cast directly, so a DBNull Name throws. Description becomes null when
			// DBNull.
			m_Name = (String)dr[MEMBER_NAME];
			m_Description = !(dr[MEMBER_DESCRIPTION] is DBNull) ? (String)dr[MEMBER_DESCRIPTION] : null;
			m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString()); 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void UpdateMember(DataTable  dt, ref object[] arr)
		{
			// The stream is loaded before the row is filled, so a never-read stream is not written
			// back as null.
			if (!LazyLoaded()) LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
			arr[dt.Columns.IndexOf(MEMBER_STREAM)] = m_Stream;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void UpdateMemberFinished()
		{
			m_Changed_Stream = false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		    // The condition reduces to IsValid and (not loaded or refresh). A loaded stream is
		    // reloaded from the row only when refresh is true, and that discards local edits.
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
            // An unedited loaded stream is released. With recursive set, the media collection also
            // unloads its lazy properties, but only if it has been created.
            if (m_Lazy_Stream && !m_Changed_Stream)
            {
                m_Lazy_Stream = false;
                m_Stream = null;
            }
            if (recursive && m_ReportingPOVLayoutMedias != null)
            {
                m_ReportingPOVLayoutMedias.UnloadLazyProperties(true);
            }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
		    if (IsValid)
		    {
		        if (IsCheckedout || IsNew)
		        {
		            // The layout's own row is written first, and only when it is valid and either
		            // checked out or new. A failure stops the call before any media are saved.
		            if (!Update(throwException)) return false;
		        }
		        // Media are saved only on a recursive call with an existing collection. A false
		        // result from UpdateChilds returns false.
		        if (recursive && m_ReportingPOVLayoutMedias!=null && !m_ReportingPOVLayoutMedias.UpdateChilds(recursive, throwException))
		            return false;
            }
            return true;
		}

		#endregion

        #region Collections
        /// <summary>
        /// Stays null until first read, and is reset to null by Clear.
        /// </summary>
        private ReportingPOVLayoutMedias m_ReportingPOVLayoutMedias;
        #region MemberProperty ReportingPOVLayoutMedias
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public ReportingPOVLayoutMedias ReportingPOVLayoutMedias
		{
			get
			{
                // A layout with an empty ID gets null here instead of a collection.
                if (m_ReportingPOVLayoutMedias == null && Identification() != Guid.Empty)
				{
                    m_ReportingPOVLayoutMedias = Root().Factory.CreateReportingPOVLayoutMedias(this, IsReadOnly);
                    // The media are filtered on IDReportingPOVLayout equal to this layout's
                    // uppercase Guid text. The second argument is !IsNew, so it is false for a
                    // layout that has not been saved yet.
                    m_ReportingPOVLayoutMedias.Init(DataObjectBase.WC_PREFIX + "IDReportingPOVLayout='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingPOVLayoutMedias;
			}
		}		
		#endregion
		#endregion
    }
}
