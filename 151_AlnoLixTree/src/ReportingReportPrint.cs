using System;
using System.Data.SqlClient;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using System.Collections.Specialized;
using AlnoLix.Tools.Log;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Data object for one report print row. XMLContent loads lazily; the folder print, report and
	/// XML type links are held as Guids and resolved on access.
	/// </summary>
	public class ReportingReportPrint : DataObjectBase
	{
		#region CONSTANTS
			internal const string CLASSNAME                                 = "ReportingReportPrint";
			internal const string OBJECT_TYPE                               = "ReportingReportPrint";
			internal const bool OBJECTGROUP_SSO                             = false; 
		#endregion
			
		#region MEMBER
			internal const string MEMBER_ID                                 = "ID";
			internal const string MEMBER_IDREPORTINGFOLDERPRINT             = "IDReportingFolderPrint";
			internal const string MEMBER_IDREPORTINGREPORT                  = "IDReportingReport";
			internal const string MEMBER_XMLCONTENT                         = "XMLContent";
			internal const string MEMBER_IDXMLCONTENTDEFINITION             = "IDXMLContentDefinition";
		#endregion


		#region COLLECTION PROPERTY NAMES
		#endregion

		#region PROPERTYNAMES

			public static string Property_ID                                {get{return MEMBER_ID;}}
			public static string Property_IDReportingFolderPrint            {get{return MEMBER_IDREPORTINGFOLDERPRINT;}}
			public static string Property_IDReportingReport                 {get{return MEMBER_IDREPORTINGREPORT;}}
			public static string Property_XMLContent                        {get{return MEMBER_XMLCONTENT;}}
			public static string Property_IDXMLContentDefinition            {get{return MEMBER_IDXMLCONTENTDEFINITION;}}
		#endregion
			
		#region Attributes
			private System.Guid m_ID;
			private System.Guid m_IDReportingFolderPrint;
			private System.Guid m_IDReportingReport;
			private System.String m_XMLContent;
			//lazy loading vars of XMLContent
			private bool m_Lazy_XMLContent;
			private bool m_Changed_XMLContent;

			private System.Guid m_IDXMLContentDefinition;
		#endregion

        #region STANDARDMETHODS
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { 
                    MEMBER_ID,
                    MEMBER_IDREPORTINGFOLDERPRINT,
                    MEMBER_IDREPORTINGREPORT,
                    MEMBER_XMLCONTENT,
                    MEMBER_IDXMLCONTENTDEFINITION,
                    };
        }

		//use DataObjectFactory to create DataObjects
		protected internal ReportingReportPrint(DataCollectionBase Parent,bool ReadOnly) : base(Parent,ReadOnly){}
		
			
		public override System.Guid Identification()
		{
			return m_ID;
		}
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		//is this class used for sso?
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
			return "";
		}
		public override string ObjectType()
		{
			return "ReportingReportPrint";
		}
		
		public static string ObjectName()
		{
			return "ReportingReportPrint";
		}

        protected override void RefreshCollections()
        {
        }

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets the links to Guid.Empty and the content to null. m_ID is left as set.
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
		internal override void RefreshMember(DataRow dr)
		{
			


				m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			
	
			
				if (!(dr[MEMBER_IDREPORTINGFOLDERPRINT] is DBNull))
				{
					m_IDReportingFolderPrint = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGFOLDERPRINT].ToString());
				}
				else
				{
					m_IDReportingFolderPrint = System.Guid.Empty;
				}
			
	
			
				// No DBNull check here. The report link is required; the ReportingReport getter
				// throws on Guid.Empty and its setter rejects null.
				m_IDReportingReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());

			
	
			
				if (!(dr[MEMBER_IDXMLCONTENTDEFINITION] is DBNull))
				{
					m_IDXMLContentDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONTENTDEFINITION].ToString());
				}
				else
				{
					m_IDXMLContentDefinition = System.Guid.Empty;
				}
			
	
		}
		

			
		protected override void UpdateMember(DataTable dt, ref object [] arr)
		{
            // Loads XMLContent first if lazy data is not loaded. Otherwise m_XMLContent may still
            // be null and null would be written to the XMLContent column.
            if (!LazyLoaded()) { LoadLazyProperties(true); }
	


				arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;

			
	
			
				// Guid.Empty goes out as DBNull, mirroring RefreshMember, which reads DBNull back
				// as Guid.Empty. The optional links round-trip as null.
				if (this.m_IDReportingFolderPrint == System.Guid.Empty)
				{
					arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDERPRINT)] = System.DBNull.Value;
				}
				else
				{
					arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDERPRINT)] = this.m_IDReportingFolderPrint;
				}
			
	
			
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = this.m_IDReportingReport;

			
	
			
				arr[dt.Columns.IndexOf(MEMBER_XMLCONTENT)] = this.m_XMLContent;
			
	
			
				if (this.m_IDXMLContentDefinition == System.Guid.Empty)
				{
					arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTENTDEFINITION)] = System.DBNull.Value;
				}
				else
				{
					arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTENTDEFINITION)] = this.m_IDXMLContentDefinition;
				}
			
	

		
		}

		protected override void UpdateMemberFinished()
		{
			// Once written, the content counts as unchanged, so FreeUnchangedLazyProperties may
			// drop it again.
			m_Changed_XMLContent = false;
		}
				

		//lazy loading
		//check if data is loaded if not load lazy loaded data
		protected override void LoadLazy(DataRow dr,bool refresh)
		{
			if (IsValid)
			{
				// Reads the column only when not yet loaded or when a refresh is asked for. A
				// locally set value is kept otherwise.
				if (m_Lazy_XMLContent == false || (m_Lazy_XMLContent == true && refresh))
				{
					if (!(dr[MEMBER_XMLCONTENT] is DBNull))
					{
						m_XMLContent = (System.String)dr[MEMBER_XMLCONTENT];
					}
					else
					{
						m_XMLContent = null;
					}
					m_Lazy_XMLContent = true;
				m_Changed_XMLContent = false;
				}
			}
		}

		//free memory
		//do not free changed properties 
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only loaded, unchanged content is freed. Content changed through the setter stays in
			// memory until an update writes it.
			if (m_Lazy_XMLContent && !m_Changed_XMLContent)
			{
				m_Lazy_XMLContent = false;
				m_XMLContent = null;
			}
		}

		
		/// <summary>
		/// Writes only valid objects that are new or checked out. Every other case counts as
		/// success and returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
	                  if(!this.Update(throwException))
	                  {
	                      return false;
	                  }
				}
			}

			return true;
		}
			#endregion
			

		#region Properties
		
	

			public System.Guid ID
			{
				get 
				{
					return m_ID;
				}
			}
		public ReportingReportPrints Parent
		{
			get 
			{
				this.OnAccess();
				return (ReportingReportPrints)m_Parent;
			}
		}
		public ReportingReportPrintHistories History
		{
			get
			{
				// Builds a new history collection on every access.
				ReportingReportPrintHistories h = this.Root().Factory.CreateReportingReportPrintHistories(this.Root(),this);
				return h;
			}
		}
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
	
	
				if (m_IDReportingFolderPrint != System.Guid.Empty)
				{
					//if object exists in cache take from cache
					//otherwise take from DB
					ITreeBase O = this.Root().Cache.GetObject(m_IDReportingFolderPrint);
					// Takes the cached object if one exists. Otherwise it queries a collection
					// filtered by the upper-cased id, with the same read-only mode as this
					// instance.
					if (O is ReportingFolderPrint)
					{
						return (ReportingFolderPrint)O; 
					}
					else
					{
						ReportingFolderPrints T;
						//KOPIE:important use readonlymode from instance
						//because if collection is used by a readonly instance
						//it should not create a instance with writemode
						//see convertNdToZGV
						T = this.Root().Factory.CreateReportingFolderPrints(null,this.IsReadOnly);
						T.Init(WC_PREFIX + Property_ID + "='" + m_IDReportingFolderPrint.ToString().ToUpper() + "'");
						return T[m_IDReportingFolderPrint];
					}
				}
				else
				{
					return null;
				}
			}

			set
			{
				// Refreshes member data before the change only when the root permits setters to do
				// so.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(this.CanChange(true))
				{
					//value may be is not in the same tree than the child object
					//or value may is null
					if(value != null)
					{
						// A value from another root is stored as Guid.Empty, which clears the
						// link, rather than rejected.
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
					this.SetChanged();
				}

			}
			}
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
	
	
				if (m_IDReportingReport != System.Guid.Empty)
				{
					//if object exists in cache take from cache
					//otherwise take from DB
					ITreeBase O = this.Root().Cache.GetObject(m_IDReportingReport);
					if (O is ReportingReport)
					{
						return (ReportingReport)O; 
					}
					else
					{
						ReportingReports T;
						//KOPIE:important use readonlymode from instance
						//because if collection is used by a readonly instance
						//it should not create a instance with writemode
						//see convertNdToZGV
						T = this.Root().Factory.CreateReportingReports(null,this.IsReadOnly);
						T.Init(WC_PREFIX + Property_ID + "='" + m_IDReportingReport.ToString().ToUpper() + "'");
						return T[m_IDReportingReport];
					}
				}
				else
				{
						// The report link is mandatory, so an empty id throws instead of returning
						// null.
						throw new EmptyMemberPropertyException(this.ObjectType(),Identification(),"ReportingReport");
				}
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(this.CanChange(true))
				{
					//value may be is not in the same tree than the child object
					//or value may is null
					if(value != null)
					{
						// Unlike the optional links, a report from another root or a null report
						// throws instead of clearing the id.
						if(this.Root() == value.Root())
						{
							m_IDReportingReport = value.Identification();
						}
						else
						{
							//kann value gar nicht aus einem anderen tree kommen, weil
							//dies in safedataobjecttype nicht zugelassen ist
							throw(new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,this.ObjectType(),this.Root().CosID,value.Root().CosID));
						}
					}
					else
					{
						throw(new DWCoreEmptyArgumentException("ReportingReport"));
					}
					this.SetChanged();
				}

			}
			}
		public System.String XMLContent
		{
			get
			{
				OnAccess();
				// Loads only when XMLContent itself and the lazy data are both not loaded yet.
				if (!m_Lazy_XMLContent && !LazyLoaded()) { LoadLazyProperties(true); }
				return m_XMLContent;
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				//get method is never used by intern functions
				//so we can load memberdata bevor we set the new value
				
				if(this.CanChange(true))
				{
								// Marking the content as loaded stops a later get from loading the
								// stored value over the new one. The changed flag keeps it from
								// being freed before the update.
								m_XMLContent = value;
								//looks like a bug but its ok
								m_Lazy_XMLContent = true;
								m_Changed_XMLContent = true;
					this.SetChanged();
				}

			}
		}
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
	
	
				if (m_IDXMLContentDefinition != System.Guid.Empty)
				{
					//if object exists in cache take from cache
					//otherwise take from DB
					ITreeBase O = this.Root().Cache.GetObject(m_IDXMLContentDefinition);
					if (O is XMLType)
					{
						return (XMLType)O; 
					}
					else
					{
						XMLTypes T;
						//KOPIE:important use readonlymode from instance
						//because if collection is used by a readonly instance
						//it should not create a instance with writemode
						//see convertNdToZGV
						T = this.Root().Factory.CreateXMLTypes(null,this.IsReadOnly);
						T.Init(WC_PREFIX + Property_ID + "='" + m_IDXMLContentDefinition.ToString().ToUpper() + "'");
						return T[m_IDXMLContentDefinition];
					}
				}
				else
				{
					return null;
				}
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(this.CanChange(true))
				{
					//value may be is not in the same tree than the child object
					//or value may is null
					if(value != null)
					{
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
					this.SetChanged();
				}

			}
			}
		#endregion
	}	// class ReportingReportPrint

} // namespace AlnoLix.Tree
