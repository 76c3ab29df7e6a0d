/*
 * Maps one row with an ID, an optional folder print ID, a required report ID, XML content and an
 * optional XML content definition ID. RefreshMember reads every column except XMLContent, which is
 * loaded on demand through LoadLazy and tracked by two flags. The XMLContent setter marks the
 * value as loaded and changed, UpdateMemberFinished clears the changed flag after a save, and
 * FreeUnchangedLazyProperties drops content that has not been edited. Each reference property
 * turns its stored GUID into an object by checking the root cache first, then querying a
 * collection for that one ID.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerAPI.Security;
	using AlnoLix.Tools;
	using System.Collections.Specialized;

	/// <summary>
	/// ReportingReportPrint object.
	/// Not described
	/// </summary>
	public class ReportingReportPrint : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingReportPrint";
		internal const string OBJECT_TYPE = "ReportingReportPrint";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGFOLDERPRINT = "IDReportingFolderPrint";
		internal const string MEMBER_IDREPORTINGREPORT = "IDReportingReport";
		internal const string MEMBER_XMLCONTENT = "XMLContent";
		internal const string MEMBER_IDXMLCONTENTDEFINITION = "IDXMLContentDefinition";

		/// <summary>
		/// Built on the first read of Oid from m_ID and then reused.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDReportingFolderPrint;
		private System.Guid m_IDReportingReport;
		private string m_XMLContent;
		/// <summary>
		/// True once m_XMLContent holds a value read by LoadLazy or assigned through the XMLContent
		/// setter; false means the content has not been fetched.
		/// </summary>
		private bool m_Lazy_XMLContent;
		/// <summary>
		/// True only between an assignment through the XMLContent setter and the end of the next
		/// save, so unsaved content is not discarded.
		/// </summary>
		private bool m_Changed_XMLContent;
		private System.Guid m_IDXMLContentDefinition;
		public static string Property_ID { get { return MEMBER_ID; } }
		/// <summary>
		/// Folder that contains the print objects.
		/// </summary>
		public static string Property_IDReportingFolderPrint { get { return MEMBER_IDREPORTINGFOLDERPRINT; } }
		/// <summary>
		/// Reporting report where this object belongs to.
		/// </summary>
		public static string Property_IDReportingReport { get { return MEMBER_IDREPORTINGREPORT; } }
		/// <summary>
		/// XML content of the Reporting print.
		/// </summary>
		public static string Property_XMLContent { get { return MEMBER_XMLCONTENT; } }
		/// <summary>
		/// XML type.
		/// </summary>
		public static string Property_IDXMLContentDefinition { get { return MEMBER_IDXMLCONTENTDEFINITION; } }


		/// <summary>
		/// A new collection is built on every call, in the same order as the constants; XMLContent
		/// is listed even though it is loaded lazily.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection sc = new StringCollection();
			
				sc.Add(MEMBER_ID);
				sc.Add(MEMBER_IDREPORTINGFOLDERPRINT);
				sc.Add(MEMBER_IDREPORTINGREPORT);
				sc.Add(MEMBER_XMLCONTENT);
				sc.Add(MEMBER_IDXMLCONTENTDEFINITION);
				return sc;
		}

		#region Construction
		/// <summary>
		/// Constructs a new instance of this object.
		/// </summary>
		/// <param name="parent">Parent collection.</param>
		/// <param name="readOnly">read only property</param>
		protected internal ReportingReportPrint(DataCollectionBase<ReportingReportPrint> Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
		#endregion

		#region Identification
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
		/// <summary>
		/// Returns the identification of the object.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
		}
		/// <summary>
		/// Returns the type of this object.
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// Returns the type of this object.
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region Save

		protected override void RefreshCollections()
		{
		}

		#endregion 

		#region Internal methods

		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// m_ID is not reset, so the object keeps its identity after being cleared.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDReportingFolderPrint = System.Guid.Empty;
			m_IDReportingReport = System.Guid.Empty;
			m_XMLContent = null;
			m_IDXMLContentDefinition = System.Guid.Empty;
			
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}
		/// <summary>
		/// XMLContent is not read here; LoadLazy reads it. The two nullable references map DBNull
		/// to Guid.Empty, while IDReportingReport is converted without a null check.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
				m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			if (!(dr[MEMBER_IDREPORTINGFOLDERPRINT] is DBNull))
				m_IDReportingFolderPrint = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGFOLDERPRINT].ToString());
			else
				m_IDReportingFolderPrint = System.Guid.Empty;
			m_IDReportingReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());
			if (!(dr[MEMBER_IDXMLCONTENTDEFINITION] is DBNull))
				m_IDXMLContentDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONTENTDEFINITION].ToString());
			else
				m_IDXMLContentDefinition = System.Guid.Empty;
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Lazy properties are loaded first; otherwise an XMLContent that was never fetched would
		/// still be null and would be written over the stored content. Guid.Empty is written as
		/// DBNull for the two optional references, but the report ID is written as it is.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded()) LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			if (m_IDReportingFolderPrint == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDERPRINT)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDERPRINT)] = m_IDReportingFolderPrint;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = m_IDReportingReport;
			arr[dt.Columns.IndexOf(MEMBER_XMLCONTENT)] = m_XMLContent;
			if (m_IDXMLContentDefinition == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTENTDEFINITION)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTENTDEFINITION)] = m_IDXMLContentDefinition;
			
		}
		
		protected override void UpdateMemberFinished()
		{
			m_Changed_XMLContent = false;
		}
		/// <summary>
		/// Runs only for a valid object. Content that is already loaded is kept unless refresh is
		/// true. For example, m_Lazy_XMLContent true with refresh false skips the read, while
		/// refresh true reloads it and resets the changed flag.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid == true) 
			{
				if (m_Lazy_XMLContent == false || (m_Lazy_XMLContent == true && refresh == true)) 
				{
					if (!(dr[MEMBER_XMLCONTENT] is DBNull))
						m_XMLContent = (string)dr[MEMBER_XMLCONTENT];
					else
						m_XMLContent = null;
					m_Lazy_XMLContent = true;
					m_Changed_XMLContent = false;
				}
			}
		}


		/// <summary>
		/// Only content that was loaded and not edited is released, so a pending edit survives. The
		/// next XMLContent read loads it again.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XMLContent == true && m_Changed_XMLContent == false)
			{
				m_Lazy_XMLContent = false;
				m_XMLContent = null;
			}
			
		}
        /// <summary>
        /// This object has no child collections. A row is written only when the object is valid and
        /// either checked out or new; in every other case the method returns true without writing.
        /// It returns false only when Update fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid == true)
			if (IsCheckedout == true || IsNew == true)
			{
				if(!Update(throwException))
                    return false;
			}
			return true;
		}


		#endregion

		#region Members

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ZalneZa.Common.ObjectId Oid
		{
			get
			{
				return _id ?? (_id = new ZalneZa.Common.ObjectId(this.m_ID));
			}
		}


		/// <summary>Returns a collection of history objects.</summary>
		public ReportingReportPrintHistories History
		{
			get
			{
				// A new history collection is created on every read of this property.
				ReportingReportPrintHistories historyObject = Root().Factory.CreateReportingReportPrintHistories(this.Root(), this);
				return historyObject;
			}
		}
		/// <summary>
		/// Folder that contains the print objects.
		/// </summary>
		public System.Guid ReportingFolderPrintID
		{
			get
			{
				return m_IDReportingFolderPrint;
			}
			 
			internal set
			{
				m_IDReportingFolderPrint = value;
			}
		}
		public ReportingFolderPrint ReportingFolderPrint
		{
			get
			{
				// An empty ID means no folder print, so the getter returns null. Otherwise the
				// cached object is returned if present. If not, a collection limited by a where
				// clause on the uppercased ID is loaded, and the object is taken from it by ID.
				if (m_IDReportingFolderPrint != System.Guid.Empty)
				{
					ITreeBase cachedObj = this.Root().Cache.GetObject(m_IDReportingFolderPrint);
					if(cachedObj is ReportingFolderPrint)
                        return (ReportingFolderPrint)cachedObj;                    
					
					ReportingFolderPrints objCollection = this.Root().Factory.CreateReportingFolderPrints(null, IsReadOnly);
					objCollection.Init(WC_PREFIX + "ID='" + m_IDReportingFolderPrint.ToString().ToUpper() + "'");
					return(objCollection[m_IDReportingFolderPrint]);
				}
				return(null);
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();
				if (CanChange(true) == true)
				{
					if (value != null)
					{
						// An object from another root, or null, clears the reference instead of
						// throwing. SetChanged is reached only when CanChange allows the edit.
						if(this.Root() == value.Root())
						{
							m_IDReportingFolderPrint = value.Identification();
						}
						else
						{
							m_IDReportingFolderPrint = System.Guid.Empty;
						}
					}
					else 
					{
						m_IDReportingFolderPrint = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Reporting report where this object belongs to.
		/// </summary>
		public System.Guid ReportingReportID
		{
			get
			{
				return m_IDReportingReport;
			}
			 
			internal set
			{
				m_IDReportingReport = value;
			}
		}
		public ReportingReport ReportingReport
		{
			get
			{
				// The report reference is required. An empty ID makes the getter throw, and the
				// setter throws on null or on an object from another root. This differs from the
				// folder print and XML type references, which fall back to Guid.Empty.
				if (m_IDReportingReport != System.Guid.Empty)
				{
					ITreeBase cachedObj = this.Root().Cache.GetObject(m_IDReportingReport);
					if(cachedObj is ReportingReport)
                        return (ReportingReport)cachedObj;                    
					
					ReportingReports objCollection = this.Root().Factory.CreateReportingReports(null, IsReadOnly);
					objCollection.Init(WC_PREFIX + "ID='" + m_IDReportingReport.ToString().ToUpper() + "'");
					return(objCollection[m_IDReportingReport]);
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();
				if (CanChange(true) == true)
				{
					if (value != null)
					{
						if(this.Root() == value.Root())
						{
							m_IDReportingReport = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else 
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ReportingReport");
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// XML content of the Reporting print.
		/// </summary>
		public string XMLContent
		{
			get
			{
				OnAccess();
				// The load is skipped when the content is already present or the object reports
				// its lazy properties as loaded.
				if (!m_Lazy_XMLContent && !LazyLoaded())
					LoadLazyProperties(true);
				return(m_XMLContent);
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();
				if (CanChange(true) == true)
				{
					m_XMLContent = value;
					// Both flags are set so that a later LoadLazy without refresh does not
					// overwrite the new value, and FreeUnchangedLazyProperties does not drop it
					// before the save.
					m_Lazy_XMLContent = true;
					m_Changed_XMLContent = true;
					SetChanged();
				}				
			}
		}
		/// <summary>
		/// XML type.
		/// </summary>
		public System.Guid XMLTypeID
		{
			get
			{
				return m_IDXMLContentDefinition;
			}
			 
			internal set
			{
				m_IDXMLContentDefinition = value;
			}
		}
		public XMLType XMLType
		{
			get
			{
				// Follows the same lookup as ReportingFolderPrint: null for an empty ID, then the
				// cache, then a one-ID query.
				if (m_IDXMLContentDefinition != System.Guid.Empty)
				{
					ITreeBase cachedObj = this.Root().Cache.GetObject(m_IDXMLContentDefinition);
					if(cachedObj is XMLType)
                        return (XMLType)cachedObj;                    
					
					XMLTypes objCollection = this.Root().Factory.CreateXMLTypes(null, IsReadOnly);
					objCollection.Init(WC_PREFIX + "ID='" + m_IDXMLContentDefinition.ToString().ToUpper() + "'");
					return(objCollection[m_IDXMLContentDefinition]);
				}
				return(null);
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();
				if (CanChange(true) == true)
				{
					if (value != null)
					{
						// As with the folder print, a value from another root, or null, stores
						// Guid.Empty, which UpdateMember writes as DBNull.
						if(this.Root() == value.Root())
						{
							m_IDXMLContentDefinition = value.Identification();
						}
						else
						{
							m_IDXMLContentDefinition = System.Guid.Empty;
						}
					}
					else 
					{
						m_IDXMLContentDefinition = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		#endregion
	}
}
