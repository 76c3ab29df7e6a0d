/*
 * Represents one stored value of a user's setting within a reporting folder. The row holds the
 * setting's own ID, the folder ID, an optional authorization user ID, the setting ID and a
 * nullable string Value. RefreshMember reads these columns from a DataRow and UpdateMember writes
 * them back into an object array in the table's column order. An empty authorization user and a
 * null Value map to DBNull. The navigation properties FolderReport, AuthorizationUser and Setting
 * resolve their IDs through the root's cache first, then by querying one row. Setting
 * IDFolderReport can move the object into the target folder's ReportingFolderUserSettings
 * collection.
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
	public class ReportingFolderUserSetting : DataObjectBase
	{
		#region SSO
		#region Constructor
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected internal ReportingFolderUserSetting(DataCollectionBase<ReportingFolderUserSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
			// IdentificationColumn returns the "ID" column name, which the collection uses to key
			// rows.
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

		/// <summary>
		/// The type has no name column, so its identification name is always the empty string.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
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
			// Clear resets the reference IDs and the Value after the base class has cleared its
			// own state. m_ID is not reset here.
			base.Clear();

			m_IDFolderReport = Guid.Empty;
			m_IDAuthorizationUser = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
	
		}
        #endregion
        #region Variables
		/// <summary>
		/// Holds the ObjectId wrapper, which Oid builds on its first read.
		/// </summary>
		private ObjectId _id;
			
		/// <summary>
		/// Backing fields for the five data columns listed in DataMembers. Together with
		/// RefreshMember and UpdateMember they must stay in step with those columns.
		/// </summary>
		private Guid m_ID;		
		private Guid m_IDFolderReport;
		private Guid m_IDAuthorizationUser;
		private Guid m_IDSetting;
		private String m_Value;
		#endregion
        #region PropertyStrings
		/// <summary>
		/// The Property_* accessors expose the column-name constants, so callers can refer to
		/// columns without using the internal constants.
		/// </summary>
		public static String Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static String Property_IDFolderReport
		{
			get
			{
				return MEMBER_IDFOLDERREPORT;
			}
		}

		public static String Property_IDAuthorizationUser
		{
			get
			{
				return MEMBER_IDAUTHORIZATIONUSER;
			}
		}

		public static String Property_IDSetting
		{
			get
			{
				return MEMBER_IDSETTING;
			}
		}

		public static String Property_Value
		{
			get
			{
				return MEMBER_VALUE;
			}
		}

		#endregion
        #region Named Constants
		internal const string CLASSNAME = "ReportingFolderUserSetting";
		internal const String OBJECT_TYPE = "ReportingObjectUserSetting";
		internal const Boolean OBJECTGROUP_SSO = false;
				
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDAUTHORIZATIONUSER = "IDAuthorizationUser";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		#endregion

		/// <summary>
		/// Builds a new StringCollection on each call. Its order matches the constants but is
		/// independent of the table's column order, which UpdateMember looks up by name.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection {
					MEMBER_ID,
					MEMBER_IDFOLDERREPORT,
					MEMBER_IDAUTHORIZATIONUSER,
					MEMBER_IDSETTING,
					MEMBER_VALUE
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
				// The wrapper is created from m_ID on the first read and reused afterwards. It
				// keeps the ID that was current at that moment.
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
		public ReportingFolderUserSettingHistories History 
		{
			get 
			{
                // Each read asks the factory for a new history collection for this object. It is
                // not cached.
                ReportingFolderUserSettingHistories Histories = Root().Factory.CreateReportingFolderUserSettingHistories(Root(), this);
				return Histories;
			}
		}
		#endregion

        #region MemberProperty IDFolderReport
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Guid IDFolderReport
		{
			get 
			{
				OnAccess();
				return m_IDFolderReport;
			}
			set 
			{	
				// OnAccess runs in a setter only when the root's AllowSetterToRefreshMember flag
				// is set. Otherwise the value is written without that step.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				// When CanChange(true) is false, the field and the changed state are left
				// untouched.
				if (CanChange(true))
				{
					// The field is assigned before FolderReport is read, because that getter
					// resolves from m_IDFolderReport and must see the new folder.
					m_IDFolderReport = value;
                    if (FolderReport != null)
                    {
                        // When the resolved folder's settings collection is not the current
                        // Parent, the object moves into that collection and a debug entry is
                        // logged. An ID that resolves to no folder leaves Parent unchanged.
                        if (!Parent.Equals(FolderReport.ReportingFolderUserSettings))
                        {
                            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ReportingFolderUserSetting {0} is changing Parent to {1}",
                                                                Identification(), FolderReport.Identification());
                            Parent = FolderReport.ReportingFolderUserSettings;
                        }
                    }
					SetChanged();
				}
			}
		}
		#endregion
        #region MemberProperty FolderReport
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public ReportingFolder FolderReport
		{
			get
			{		
				OnAccess();
                // An empty folder ID gives null rather than throwing.
                if (this.m_IDFolderReport != global::System.Guid.Empty)
                {
                    // The root cache is consulted first. A cache miss builds an unparented
                    // collection, filters it on the uppercase Guid text and returns the entry for
                    // that ID from it.
                    Tree.ReportingFolder cached = this.Root().Cache.GetObject(this.m_IDFolderReport) as Tree.ReportingFolder;
                    if (cached != null)
                        return cached;
                    ReportingFolders folders = this.Root().Factory.CreateReportingFolders(null, this.IsReadOnly);
                    // Guid.ToString gives the hyphenated hex form, and ToUpper makes it uppercase.
                    // The resulting filter is WC_PREFIX followed by
                    // ID='XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX'.
                    folders.Init(DataObjectBase.WC_PREFIX+"ID='"+this.m_IDFolderReport.ToString().ToUpper()+"'");
                    return folders[this.m_IDFolderReport];
                }
                return null;
			}
		}		
		#endregion
        #region MemberProperty AuthorizationUserID
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Guid AuthorizationUserID
		{
			get 
			{
				return m_IDAuthorizationUser;
			}
			// The internal setter writes the ID directly. It skips OnAccess, CanChange and
			// SetChanged, so it does not mark the object changed.
			internal set 
			{	
				m_IDAuthorizationUser = value;
			}
		}
		#endregion
        #region MemberProperty AuthorizationUser
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public AuthorizationObject AuthorizationUser
		{
			get
			{		
				OnAccess();
                // As with FolderReport, an empty ID gives null, and the lookup goes first to the
                // cache, then to a one-row query.
                if (this.m_IDAuthorizationUser != global::System.Guid.Empty)
                {
                    Tree.AuthorizationObject cached = this.Root().Cache.GetObject(this.m_IDAuthorizationUser) as Tree.AuthorizationObject;
                    if (cached != null)
                        return cached;
                    AuthorizationObjects objects = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    objects.Init(DataObjectBase.WC_PREFIX+"ID='"+this.m_IDAuthorizationUser.ToString().ToUpper()+"'");
                    return objects[this.m_IDAuthorizationUser];
                }
                return null;
			}
		    set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				if (CanChange(true))
				{
                    // A null value, or an object from another root, stores Guid.Empty.
                    // UpdateMember then writes DBNull for that column.
                    if (value!= null)
                    {
                        if (Root()==value.Root())
                            m_IDAuthorizationUser = (Guid)value.Identification();
                        else
                        {   //do not throw exception here, because implementation of administration is forcing to assign the wrong type for AuthorizationObject
                            m_IDAuthorizationUser = Guid.Empty;
                        }
                    }
                    else
                    {
                         m_IDAuthorizationUser = Guid.Empty;
                    }
					SetChanged();
				}
			}
		}		
		#endregion
        #region MemberProperty SettingID
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Guid SettingID
		{
			get 
			{
				return m_IDSetting;
			}
			// Like AuthorizationUserID, this internal setter bypasses the change checks and the
			// changed flag.
			internal set 
			{	
				m_IDSetting = value;
			}
		}
		#endregion
        #region MemberProperty Setting
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public Setting Setting
		{
			get
			{		
				OnAccess();
                // Unlike the other navigation properties, an empty Setting ID throws
                // EmptyMemberPropertyException instead of returning null.
                if (m_IDSetting != Guid.Empty)
				{
                    Tree.Setting cached = this.Root().Cache.GetObject(m_IDSetting) as Tree.Setting;
                    if (cached != null)
                        return cached;
                    Settings settings = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
                    settings.Init(DataObjectBase.WC_PREFIX+"ID='"+m_IDSetting.ToString().ToUpper()+"'");
                    return settings[m_IDSetting];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(),  "Setting");
				}
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				if (CanChange(true))
				{
				    // A Setting is required. Null throws DWCoreEmptyArgumentException, and a
				    // Setting from a different root throws InconsistentMemberPropertyException
				    // with both roots' CosID. In either case SetChanged is not reached.
				    if (value!= null)
                    {
                        if (Root()==value.Root())
                            m_IDSetting = (Guid)value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Setting");
					SetChanged();
				}
			}
		}		
		#endregion
        #region MemberProperty Value
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		public String Value 
		{
			get 
			{
				OnAccess();
				return m_Value;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}			
				if (CanChange(true))
				{
					// Null is accepted and is later written out unchanged by UpdateMember.
					m_Value = value;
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
			// The type has no lazily loaded columns. Every field comes from RefreshMember.
			return false;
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
			// Guid columns are converted from their string form. Only IDAuthorizationUser and
			// Value may be DBNull, becoming Guid.Empty and null respectively.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString()); 
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString()); 
			m_IDAuthorizationUser = !(dr[MEMBER_IDAUTHORIZATIONUSER] is DBNull) ? DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONUSER].ToString()) : Guid.Empty;
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString()); 
			m_Value = !(dr[MEMBER_VALUE] is DBNull) ? (String)dr[MEMBER_VALUE] : null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void UpdateMember(DataTable  dt, ref object[] arr)
		{
			// Each value is placed at the index of its column name in the table, so the array
			// order follows the DataTable, not the order of these statements.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			// Guid.Empty is written as DBNull, mirroring RefreshMember's mapping of DBNull to
			// Guid.Empty.
			if (m_IDAuthorizationUser == Guid.Empty)
			    arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = DBNull.Value;
			else
			    arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = m_IDAuthorizationUser;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		    // The body inside the IsValid check is empty, because there are no lazy columns to
		    // load.
		    if (IsValid)
		    {
		    }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
		    // The object is written only when it is valid and is either checked out or new. A
		    // failed Update returns false. An invalid object, or one that is unchanged and not
		    // new, returns true without writing.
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
