/*
 * Maps one row of a role-setting table onto an object that links a reporting book, an optional
 * group and a required setting to a string value. RefreshMember copies a DataRow into the private
 * fields. The public properties read and write those fields through OnAccess, CanChange and
 * SetChanged. UpdateMember writes the fields back into an object array laid out by a DataTable's
 * columns. Related objects are resolved on demand from their ids, first through the root's cache
 * and otherwise by initializing a filtered collection from the root's factory, and a missing group
 * is Guid.Empty in memory and DBNull in the row.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingBookRoleSetting.
	/// </summary>
    public class ReportingBookRoleSetting : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingBookRoleSetting";
        /// <summary>
        /// ObjectType and ObjectName return this text rather than CLASSNAME; it is the same literal
        /// that ReportingBookRoleSettings.ObjectType returns, so a member and its collection report
        /// one type name in their exceptions.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Object Member ID.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// Object Member IDFolderReport.
        /// </summary>
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        /// <summary>
        /// Object Member IDGroup.
        /// </summary>
        internal const string MEMBER_IDGROUP = "IDGroup";
        /// <summary>
        /// Object Member IDSetting.
        /// </summary>
        internal const string MEMBER_IDSETTING = "IDSetting";
        /// <summary>
        /// Object Member Value.
        /// </summary>
        internal const string MEMBER_VALUE = "Value";

        /// <summary>
        /// Object Member m_ID.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Object Member m_IDFolderReport.
        /// </summary>
        private Guid m_IDFolderReport;
        /// <summary>
        /// Object Member m_IDGroup.
        /// </summary>
        private Guid m_IDGroup;
        /// <summary>
        /// Object Member m_IDSetting.
        /// </summary>
        private Guid m_IDSetting;
        /// <summary>
        /// Object Member m_Value.
        /// </summary>
        private string m_Value;

		///<include file='class.xml' path='CLASS/property[@name="Property_ID"]/*'/>
		public static string Property_ID
		{
			// These static accessors hand the internal column-name constants to code outside the
			// assembly unchanged.
			get { return MEMBER_ID; }
		}
		///<include file='class.xml' path='CLASS/property[@name="Property_IDFolderReport"]/*'/>
		public static string Property_IDFolderReport
		{
			get { return MEMBER_IDFOLDERREPORT; }
		}
		///<include file='class.xml' path='CLASS/property[@name="Property_IDGroup"]/*'/>
		public static string Property_IDGroup
		{
			get { return MEMBER_IDGROUP; }
		}
		///<include file='class.xml' path='CLASS/property[@name="Property_IDSetting"]/*'/>
		public static string Property_IDSetting
		{
			get { return MEMBER_IDSETTING; }
		}
		///<include file='class.xml' path='CLASS/property[@name="Property_Value"]/*'/>
		public static string Property_Value
		{
			get { return MEMBER_VALUE; }
		}

        /// <summary>
        /// Returns a new collection on each call holding the five column names in the order ID,
        /// IDFolderReport, IDGroup, IDSetting, Value; the same constants index the DataRow in
        /// RefreshMember and the array in UpdateMember, so a renamed column must change in all
        /// three places together.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection t_datamember = new StringCollection();
            t_datamember.Add(ReportingBookRoleSetting.MEMBER_ID);
            t_datamember.Add(ReportingBookRoleSetting.MEMBER_IDFOLDERREPORT);
            t_datamember.Add(ReportingBookRoleSetting.MEMBER_IDGROUP);
            t_datamember.Add(ReportingBookRoleSetting.MEMBER_IDSETTING);
            t_datamember.Add(ReportingBookRoleSetting.MEMBER_VALUE);
            return t_datamember;
        }
		///<include file='class.xml' path='CLASS/metadata[@name="Constructor2"]/*'/>
        protected internal ReportingBookRoleSetting(DataCollectionBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}


		///<include file='class.xml' path='CLASS/metadata[@name="Property"]/*'/>
		public Guid ID 
		{ 
			get
			{
				// Read straight from the field without OnAccess; the id is set by RefreshMember or
				// Identification(Guid), and Clear leaves it untouched.
				return m_ID;
			}
		}
		///<include file='class.xml' path='CLASS/metadata[@name="Parent"]/*'/>
		public ReportingBookRoleSettings Parent
		{ 
			get
			{
				// OnAccess runs before the cast, and the cast throws InvalidCastException if the
				// owning collection is not a ReportingBookRoleSettings.
				OnAccess();
				return (ReportingBookRoleSettings)m_Parent;
			}
		}
		///<include file='class.xml' path='CLASS/metadata[@name="History"]/*'/>
		public ReportingBookRoleSettingHistories History
		{ 
			get
			{
				ReportingBookRoleSettingHistories t_members = null; 
                // The factory builds a new history collection on every read and nothing is cached
                // here, so callers that need it repeatedly should keep the returned reference.
                t_members = this.Root().Factory.CreateReportingBookRoleSettingHistories(this.Root(), this);
				return t_members;
			}
		}



        #region Property IDFolderReport
		///<include file='class.xml' path='CLASS/metadata[@name="IDFolderReport"]/*'/>
        public Guid IDFolderReport
        {
			get
			{
                OnAccess();
                return m_IDFolderReport;
			}
            set
            {
				// Every setter here follows the same pattern: OnAccess is called before the write
				// only when the root's AllowSetterToRefreshMember is true, and the field changes
				// and SetChanged marks the object only if CanChange(true) returns true; otherwise
				// the field is left as it was.
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if(CanChange(true))
				{
                    m_IDFolderReport = value;
                    SetChanged();
				}
            }
        }

		///<include file='class.xml' path='CLASS/metadata[@name="FolderReport"]/*'/>
        public ReportingBook FolderReport
        {
			get
			{
				// Guid.Empty means no book and gives null; for example, a member created by the
				// collection's Add gets IDFolderReport set to the owning book's id, so this
				// returns that book.
				if(m_IDFolderReport != System.Guid.Empty)
				{
					
					// A cache hit counts only if the cached object is a ReportingBook; nothing
					// found, or an object of another type, falls through to loading a collection.
					ITreeBase t = Root().Cache.GetObject(m_IDFolderReport);
					if (t is ReportingBook)
					{
                        return ((ReportingBook)t);
					}
					else
					{
                        // The new ReportingBooks collection has no parent and this object's
                        // read-only flag, and it is filtered on ID with the id text upper-cased,
                        // so a guid whose text starts "a1b2" is written as "A1B2"; the result is
                        // whatever that collection's Guid indexer returns for the id.
                        ReportingBooks objects = Root().Factory.CreateReportingBooks(null, IsReadOnly);
						objects.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
						
						return objects[m_IDFolderReport];						
					}
				}
				else
					return null;
			}
        }
        #endregion
        #region Property GroupID
		///<include file='class.xml' path='CLASS/metadata[@name="GroupID"]/*'/>
		public Guid GroupID
		{
			get
			{
                // GroupID reads the raw field without OnAccess, and its internal setter writes the
                // field without CanChange or SetChanged, so a change made through it is not
                // flagged as a change.
                return m_IDGroup;
			}
			internal set
			{
                m_IDGroup = value;
			}
		}

		///<include file='class.xml' path='CLASS/metadata[@name="Group"]/*'/>
		public Group Group
		{
			get
			{
				OnAccess();
				// The group is optional: Guid.Empty here, which is also what RefreshMember stores
				// for a DBNull column, returns null instead of throwing.
				if(m_IDGroup != System.Guid.Empty)
				{
					
					ITreeBase t = Root().Cache.GetObject(m_IDGroup);
					if (t is Group)
					{
						return ((Group)t);
					}
					else
					{
						Groups objects = Root().Factory.CreateGroups(null, IsReadOnly);
						objects.Init(WC_PREFIX + "ID='" + m_IDGroup.ToString().ToUpper() + "'");
						
						return objects[m_IDGroup];						
					}
				}
				else
					return null;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if(CanChange(true))
				{
					if(value != null)
					{
						// A group from another root is not linked; the id becomes Guid.Empty
						// exactly as for null, and SetChanged still runs, so assigning a foreign
						// group or null clears any existing link.
						if(Root() == value.Root())
						{
							m_IDGroup = value.Identification();
						}
						else
						{
							m_IDGroup = System.Guid.Empty;
						}
					}
					else
					{
						m_IDGroup = System.Guid.Empty;					
					}
					SetChanged();
				}
			}
		}


        #endregion
        #region Property SettingID
		///<include file='class.xml' path='CLASS/metadata[@name="SettingID"]/*'/>
		public Guid SettingID
		{
			get
			{
                return m_IDSetting;
			}
			internal set
			{
                m_IDSetting = value;
			}
		}

		///<include file='class.xml' path='CLASS/metadata[@name="Setting"]/*'/>
		public Setting Setting
		{
			get
			{
				OnAccess();
				// Unlike Group, Setting is required: an empty id raises
				// EmptyMemberPropertyException with this object type, its id and "Setting" instead
				// of returning null.
				if(m_IDSetting != System.Guid.Empty)
				{
                    ITreeBase t = Root().Cache.GetObject(m_IDSetting);
					if (t is Setting)
					{
						return ((Setting)t);
					}
					else
					{
                        Settings objects = Root().Factory.CreateSettings(null, IsReadOnly);
						objects.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
						
						return objects[m_IDSetting];						
					}
				}
				else
					throw new EmptyMemberPropertyException( this.ObjectType(), Identification(), "Setting");
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if(CanChange(true))
				{
					// A null value throws DWCoreEmptyArgumentException, and a setting from another
					// root throws InconsistentMemberPropertyException carrying the CosID of both
					// roots; both throws come before the assignment and SetChanged, so the field
					// and change state stay as they were.
					if(value != null)
					{
						if(Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),this.Root().CosID,value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}


        #endregion
        #region Property Value
		///<include file='class.xml' path='CLASS/metadata[@name="Value"]/*'/>
		public string Value
		{
			get
			{
                OnAccess();
                return m_Value;
			}
            set
            {
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if(CanChange(true))
				{
                    m_Value = value;
                    SetChanged();
				}
            }
        }
        #endregion
        #region Identification
		///<include file='class.xml' path='CLASS/metadata[@name="Identification_Guid"]/*'/>
        public override Guid Identification()
		{
			// The same m_ID backs the ID property, and IdentificationColumn names the row column
			// it is loaded from.
			return m_ID;
		}

		///<include file='class.xml' path='CLASS/metadata[@name="Identification_SetIdentification"]/*'/>
		internal override void Identification(Guid ID) 
		{
            m_ID = ID;
			
		}

		///<include file='class.xml' path='CLASS/metadata[@name="IdentificationColumn"]/*'/>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="IsSsoMember"]/*'/>
		internal override bool IsSsoMember()
		{
			// These fixed answers to the base class match the collection's own overrides of
			// IsSsoMember and MultipleParentType.
			return false;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="MultipleParentType"]/*'/>
		internal override bool MultipleParentType()
		{
			return true;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="IdentificationName"]/*'/>
		public override string IdentificationName()
		{
			// There is no name column, so the identifying name is always the empty string, and
			// MakeNameUnique below returns false.
			return string.Empty;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="ObjectType"]/*'/>
		public override string ObjectType()
		{ 
			return ReportingBookRoleSetting.OBJECT_TYPE;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="ObjectName"]/*'/>
		public static string ObjectName()
		{ 
			return ReportingBookRoleSetting.OBJECT_TYPE;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="RefreshCollections"]/*'/>
		protected override void RefreshCollections()
		{
			if(this.ID == System.Guid.Empty)
			{
                
			}
		}
		///<include file='class.xml' path='CLASS/metadata[@name="MakeNameUnique"]/*'/>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="Clear"]/*'/>
		protected internal override void Clear()
		{
			// base.Clear runs first; m_ID is not reset, so the object keeps its identity while
			// each data field returns to the default it had after construction.
			base.Clear();
                m_IDFolderReport = System.Guid.Empty;
                m_IDGroup = System.Guid.Empty;
                m_IDSetting = System.Guid.Empty;
                m_Value = null;

		}

		///<include file='class.xml' path='CLASS/metadata[@name="SupportLazyLoading"]/*'/>
		internal override bool SupportLazyLoading()
		{ 
			// Lazy loading is reported as unsupported; RefreshMember reads every column, including
			// Value, in one pass.
			return false; 
		}

		///<include file='class.xml' path='CLASS/metadata[@name="RefreshProperties"]/*'/>
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDFolderReport and IDSetting are converted without a DBNull check, so the row
			// must carry values for them; IDGroup and Value accept DBNull and map it to Guid.Empty
			// and null.
			m_ID = DWConvertion.ToGuid(dr[ReportingBookRoleSetting.MEMBER_ID].ToString());
                m_IDFolderReport = DWConvertion.ToGuid(dr[ReportingBookRoleSetting.MEMBER_IDFOLDERREPORT].ToString());
                if(!(dr[ReportingBookRoleSetting.MEMBER_IDGROUP] is System.DBNull))
                {
                    m_IDGroup = DWConvertion.ToGuid(dr[ReportingBookRoleSetting.MEMBER_IDGROUP].ToString());
                }
                else
                {
                    m_IDGroup = System.Guid.Empty;
                }
                m_IDSetting = DWConvertion.ToGuid(dr[ReportingBookRoleSetting.MEMBER_IDSETTING].ToString());
                if(!(dr[ReportingBookRoleSetting.MEMBER_VALUE] is System.DBNull))
                {
                    // The direct cast requires the Value column to hold a string; any other type
                    // throws InvalidCastException.
                    m_Value = (string)dr[ReportingBookRoleSetting.MEMBER_VALUE];
                }
                else
                {
                    m_Value = null;
                }
		}

		///<include file='class.xml' path='CLASS/metadata[@name="UpdateMember"]/*'/>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the slot given by its column's index in dt.
			// DataColumnCollection.IndexOf returns -1 for a missing column, and the assignment
			// then throws IndexOutOfRangeException, so dt must contain all five columns.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			// This mirrors RefreshMember: Guid.Empty is written as DBNull, so a row loaded with a
			// null group and saved unchanged still has a null group.
			if(m_IDGroup == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDGROUP)] = System.DBNull.Value;

			}
			else
			{
                arr[dt.Columns.IndexOf(MEMBER_IDGROUP)] = m_IDGroup;

			}
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;

		}
		///<include file='class.xml' path='CLASS/metadata[@name="UpdateMemberFinished"]/*'/>
		protected override void UpdateMemberFinished()
		{
		}

		///<include file='class.xml' path='CLASS/metadata[@name="LoadLazy"]/*'/>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid == false)
			{
                
			}
		}
		///<include file='class.xml' path='CLASS/metadata[@name="FreeUnchangedLazyProperties"]/*'/>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}



		///<include file='class.xml' path='CLASS/metadata[@name="UpdateEmbeddedCollections"]/*'/>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			bool ret = false;
			// Only an object that is valid and either checked out or new is saved. A false result
			// from Update is passed back as false, and every other case, including skipping the
			// save, returns true.
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					ret = ((AlnoLix.Tree.ReportingBookRoleSetting) this).Update(throwException);
					if(!ret)
						return false;
				}
			}
			return true;
		}


        #endregion
    }
}
