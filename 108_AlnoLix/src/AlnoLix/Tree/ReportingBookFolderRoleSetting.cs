using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using ZalneZa.Common.Application;
using ZalneZa.Common;


namespace AlnoLix.Tree
{
	#region class ReportingBookFolderRoleSetting
	
	/// <summary>
	/// This class represents an object of type ReportingBookFolderRoleSetting.
	/// 
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class ReportingBookFolderRoleSetting : DataObjectBase
	{
		#region implementing consts

        internal const string CLASSNAME = "ReportingBookFolderRoleSetting";
		internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		#endregion
		#region public properties

		/// <summary>
		/// Gets (no set) an external property for loading and compare services of ID.
		/// </summary>
		/// <remarks>
		/// </remarks>
		public static string Property_ID 
		{
			get 
			{
				return MEMBER_ID;
			}
		}
		
		/// <summary>
		/// Gets (no set) an external property for loading and compare services of IDFolderReport.
		/// </summary>
		/// <remarks>
		/// </remarks>
		public static string Property_IDFolderReport 
		{
			get 
			{
				return MEMBER_IDFOLDERREPORT;
			}
		}
		
		/// <summary>
		/// Gets (no set) an external property for loading and compare services of IDReportingRole.
		/// </summary>
		/// <remarks>
		/// </remarks>
		public static string Property_IDReportingRole 
		{
			get 
			{
				return MEMBER_IDREPORTINGROLE;
			}
		}
		
		/// <summary>
		/// Gets (no set) an external property for loading and compare services of IDSetting.
		/// </summary>
		/// <remarks>
		/// </remarks>
		public static string Property_IDSetting 
		{
			get 
			{
				return MEMBER_IDSETTING;
			}
		}
		
		/// <summary>
		/// Gets (no set) an external property for loading and compare services of Value.
		/// </summary>
		/// <remarks>
		/// </remarks>
		public static string Property_Value 
		{
			get 
			{
				return MEMBER_VALUE;
			}
		}
		#endregion
		#region implementing abstract methods

		internal override StringCollection DataMembers()
		{
			// The names here must match the table columns, because RefreshMember and UpdateMember
			// read and write by these names.
			return new StringCollection() {MEMBER_ID,
MEMBER_IDFOLDERREPORT,
MEMBER_IDREPORTINGROLE,
MEMBER_IDSETTING,MEMBER_VALUE};
		}
		#endregion

		#region constructor

		internal protected ReportingBookFolderRoleSetting(DataCollectionBase<ReportingBookFolderRoleSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#endregion

		#region implementing methods for container Identification, ObjectType and IdentificationColumn

		/// <summary>
		/// The method Identification returns the ID of the current instance. 
		/// </summary>
		/// <remarks>
		/// </remarks>
		public override Guid Identification()
		{
			return m_ID;
		}
		
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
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
		/// The method IdentificationName returns the name of the current instance. 
		/// </summary>
		/// <remarks>
		/// </remarks>
		public override string IdentificationName()
		{
			return "";
		}
		/// <summary>
		/// The method ObjectType returns the type of the current instance. 
		/// </summary>
		/// <remarks>
		/// </remarks>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// The method ObjectName returns the type of the class. This method can be used for 
		/// retrieving the type of an object without having an instantiation. 
		/// </summary>
		/// <remarks>
		/// </remarks>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#endregion
		#region base class overrides

		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets the data fields but leaves m_ID, so the object keeps its identity.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDFolderReport = System.Guid.Empty;
			m_IDReportingRole = System.Guid.Empty;
			m_IDSetting = System.Guid.Empty;
			m_Value = null;
		}

		/// <internalonly/>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <internalonly/>
		internal override void RefreshMember(DataRow dr)
		{
			// Each ID column is read as text. A DBNull turns into an empty string, so the
			// conversion depends on how DWConvertion handles that.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDReportingRole = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if (dr[MEMBER_VALUE] is System.DBNull == false) 
			{
				m_Value = (String)dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
		}


		/// <summary>
		/// Puts each value at the index of its named column, so the order of columns in the table
		/// does not matter.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGROLE)] = m_IDReportingRole;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		protected override void UpdateMemberFinished()
		{
			;// nothing to do
		}
		/// <internalonly/>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Lazy loading is not supported. Reading IsValid only forces a full load.
			if (! IsValid) {} // just enforcing loading, because lazy loading is not supported 
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Writes only when the object is loaded and is either checked out or new. Otherwise it
		/// reports success without writing.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) 
			{
				if (this.IsCheckedout || this.IsNew) 
				{
					return Update(throwException);
				}			
			}
			return true;
		}

		#endregion
		#region data member properties

		/// <summary>
		/// Gets a Property value of ReportingBookFolderRoleSetting.ID
		/// </summary>
		public Guid ID 
		{
			get 
			{
				return m_ID;
			}
		}
        public ObjectId Oid
        {
            // Created on first use from m_ID and then kept. A later change of m_ID through
            // Identification(Guid) does not update it.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }
		
		/// <summary>
		/// Gets a history_object of ReportingBookFolderRoleSetting 
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	ReportingBookFolderRoleSettingHistories History
		{
			get 
			{
                ReportingBookFolderRoleSettingHistories History;
                // Each read creates a new collection through the factory, so there is no shared
                // cached instance.
                History = this.Root().Factory.CreateReportingBookFolderRoleSettingHistories(this.Root(), this);
				return History;
			}
		}
		
		/// <summary>
		/// Gets or sets a Property value of ReportingBookFolderRoleSetting.IDFolderReport
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	Guid IDFolderReport
		{
			get 
			{
				OnAccess();
				return m_IDFolderReport;
			}
			set 
			{
				// The setter loads the current data first only when the root allows it. Otherwise
				// an unloaded object can be overwritten and later reloaded over the new value.
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_IDFolderReport = value;					
					// Changing the folder moves this setting into the
					// ReportingBookFolderRoleSettings collection of the new folder, so that the
					// parent always matches IDFolderReport.
					if ((this.FolderReport != null) && (!this.Parent.Equals(this.FolderReport.ReportingBookFolderRoleSettings)))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ReportingBookFolderRoleSetting {0} is changing Parent to {1}", Identification(), this.FolderReport.Identification());
						this.Parent = FolderReport.ReportingBookFolderRoleSettings;
					}
					SetChanged();
				}
			}
		}
	
	
		/// <summary>
		/// Gets the associated folder of ReportingBookFolderRoleSetting.IDFolderReport
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public ReportingBookFolder FolderReport
		{
			get 
			{
				// An empty folder ID returns null here, while ReportingRole and Setting throw for
				// an empty ID.
				OnAccess();
				if (m_IDFolderReport != Guid.Empty) 
				{
					// The cache is tried first. A miss queries a one-row collection by the
					// upper-cased ID.
					ITreeBase o = this.Root().Cache.GetObject(m_IDFolderReport);

                    if (o is ReportingBookFolder)
					{
                        return (ReportingBookFolder)o;
					}
					else 
					{
                        ReportingBookFolders coll;
						coll = this.Root().Factory.CreateReportingBookFolders(null, IsReadOnly);
                        coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
						return coll[m_IDFolderReport];
					}
				}
				else 
				{
					return null;
				}
			}
		
		}
		
		/// <summary>
		/// Gets a Property value of ReportingBookFolderRoleSetting.IDReportingRole
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public 	Guid ReportingRoleID
		{
			// Reads the field directly, with no OnAccess, so an unloaded object returns
			// Guid.Empty.
			get 
			{
				return this.m_IDReportingRole;
			}
			// The internal setter skips CanChange and SetChanged, so the change is not marked for
			// update.
			internal set 
			{
				this.m_IDReportingRole = value;
			}
		}

		/// <summary>
		/// Gets a associated object reference of ReportingBookFolderRoleSetting
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	ReportingRole ReportingRole
		{
			get 
			{
				OnAccess();
				if (m_IDReportingRole != Guid.Empty) 
				{
					ITreeBase  o = this.Root().Cache.GetObject(m_IDReportingRole);

					if (o is ReportingRole)
					{
						return (ReportingRole)o;
					}
					else 
					{
						ReportingRoles coll;
						coll = this.Root().Factory.CreateReportingRoles(null, IsReadOnly);
						coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingRole.ToString().ToUpper() + "'");
						return coll[m_IDReportingRole];
					}
				}
				else 
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), Identification(), "ReportingRole");
				}
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					if (value != null) 
					{
						// The role must come from the same root as this setting. Otherwise the
						// stored ID would point into another repository.
						if (this.Root() == value.Root())
						{
							m_IDReportingRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new Tools.DWCoreEmptyArgumentException("ReportingRole");
					}

					SetChanged();
				}
			}
		}
	
		
		/// <summary>
		/// Gets a Property value of ReportingBookFolderRoleSetting.IDSetting
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public Guid SettingID
		{
			// Like ReportingRoleID, this reads and writes the raw field without loading or change
			// tracking.
			get 
			{
				return m_IDSetting;
			}
			internal set 
			{
				this.m_IDSetting = value;
			}

		}
		/// <summary>
		/// Gets a associated object reference of ReportingBookFolderRoleSetting
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	Setting Setting
		{
			get 
			{
				OnAccess();
				if (m_IDSetting != Guid.Empty) 
				{
					ITreeBase  o = this.Root().Cache.GetObject(m_IDSetting);

					if (o is Setting)
					{
						return (Setting)o;
					}
					else 
					{
						Settings coll;
						coll = this.Root().Factory.CreateSettings(null, IsReadOnly);
						coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
						return coll[m_IDSetting];
					}
				}
				else 
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), Identification(), "Setting");
				}
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					if (value != null) 
					{
						// The setting must share this object's root, for the same reason as
						// ReportingRole.
						if (this.Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new Tools.DWCoreEmptyArgumentException("Setting");
					}

					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets a Property value of ReportingBookFolderRoleSetting.Value
		/// </summary>
		/// <remarks>
		/// </remarks>
		
		public	String Value
		{
			get 
			{
				OnAccess();
				return m_Value;
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
		
		#endregion
		// member data
		
		private Guid m_ID;

		private Guid m_IDFolderReport;

		private Guid m_IDReportingRole;

		private Guid m_IDSetting;

		private String m_Value;

        private ObjectId _id;
	}
	#endregion
}
