/*
 * Maps one row of a user-setting table onto an object that ties a reporting book, an optional
 * authorization object and a required setting to a string value. Data enters through RefreshMember
 * from a DataRow and is read and changed through properties that call OnAccess, CanChange and
 * SetChanged. It leaves through UpdateMember into an object array ordered by a DataTable's
 * columns. Linked objects are found from their stored ids, first in the root's cache and otherwise
 * by initializing a filtered collection from the root's factory, and an absent authorization user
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
	/// Summary description for ReportingBookUserSetting.
	/// </summary>
    public class ReportingBookUserSetting : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingBookUserSetting";
        /// <summary>
        /// ObjectType and ObjectName report this text rather than CLASSNAME; it is the same literal
        /// that ReportingBookUserSettings.ObjectType returns.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectUserSetting";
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
        /// Object Member IDAuthorizationUser.
        /// </summary>
        internal const string MEMBER_IDAUTHORIZATIONUSER = "IDAuthorizationUser";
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
        /// Object Member m_IDAuthorizationUser.
        /// </summary>
        private Guid m_IDAuthorizationUser;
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
			// These public static properties hand out the internal column-name constants
			// unchanged.
			get { return MEMBER_ID; }
		}
		///<include file='class.xml' path='CLASS/property[@name="Property_IDFolderReport"]/*'/>
		public static string Property_IDFolderReport
		{
			get { return MEMBER_IDFOLDERREPORT; }
		}
		///<include file='class.xml' path='CLASS/property[@name="Property_IDAuthorizationUser"]/*'/>
		public static string Property_IDAuthorizationUser
		{
			get { return MEMBER_IDAUTHORIZATIONUSER; }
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
        /// Builds a new StringCollection on each call with the five column names; they are the same
        /// keys used by RefreshMember and UpdateMember, so all three must agree.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection t_datamember = new StringCollection();
            t_datamember.Add(ReportingBookUserSetting.MEMBER_ID);
            t_datamember.Add(ReportingBookUserSetting.MEMBER_IDFOLDERREPORT);
            t_datamember.Add(ReportingBookUserSetting.MEMBER_IDAUTHORIZATIONUSER);
            t_datamember.Add(ReportingBookUserSetting.MEMBER_IDSETTING);
            t_datamember.Add(ReportingBookUserSetting.MEMBER_VALUE);
            return t_datamember;
        }
		///<include file='class.xml' path='CLASS/metadata[@name="Constructor2"]/*'/>
        protected internal ReportingBookUserSetting(DataCollectionBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}


		///<include file='class.xml' path='CLASS/metadata[@name="Property"]/*'/>
		public Guid ID 
		{ 
			get
			{
				// There is no OnAccess here, so the value is whatever RefreshMember or
				// Identification(Guid) last stored, and Clear keeps it.
				return m_ID;
			}
		}
		///<include file='class.xml' path='CLASS/metadata[@name="Parent"]/*'/>
		public ReportingBookUserSettings Parent
		{ 
			get
			{
				// The cast assumes the owner is a ReportingBookUserSettings;
				// ReportingBookUserSettings.Add passes itself to the factory when it creates a
				// member.
				OnAccess();
				return (ReportingBookUserSettings)m_Parent;
			}
		}
		///<include file='class.xml' path='CLASS/metadata[@name="History"]/*'/>
		public ReportingBookUserSettingHistories History
		{ 
			get
			{
				ReportingBookUserSettingHistories t_members = null; 
                // Each read asks the factory for a new history collection bound to this member and
                // its root; nothing is cached here.
                t_members = this.Root().Factory.CreateReportingBookUserSettingHistories(this.Root(), this);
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
				// OnAccess is called before the write only when the root's
				// AllowSetterToRefreshMember is true; CanChange(true) then decides whether the
				// assignment and SetChanged happen at all, and otherwise the field keeps its
				// value.
				if(Root().AllowSetterToRefreshMember)
					this.OnAccess();

				if(CanChange(true))
				{
                    // The collection's Add sets this to its parent book's Identification right
                    // after InitStatus(Inserted), so a new member points at the owning book from
                    // the start.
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
				OnAccess();
				// The lookup uses the id after OnAccess has loaded it. An empty id means no book
				// and gives null.
				if(m_IDFolderReport != System.Guid.Empty)
				{
					
					ITreeBase t = Root().Cache.GetObject(m_IDFolderReport);
					// Only a cached ReportingBook is used; a miss, or a cached object of another
					// type, leads to loading a ReportingBooks collection.
					if (t is ReportingBook)
					{
                        return ((ReportingBook)t);
					}
					else
					{
                        ReportingBooks objects = Root().Factory.CreateReportingBooks(null, IsReadOnly);
						// The filter quotes the id in upper case, so a guid text beginning "c3d4"
						// becomes "C3D4"; the member returned is whatever the new collection's
						// Guid indexer gives for that id.
						objects.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
						
						return objects[m_IDFolderReport];						
					}
				}
				else
					return null;
			}
        }
        #endregion
        #region Property AuthorizationUserID
		///<include file='class.xml' path='CLASS/metadata[@name="AuthorizationUserID"]/*'/>
		public Guid AuthorizationUserID
		{
			get
			{
                // AuthorizationUserID returns the raw field without OnAccess, and the internal
                // setter skips CanChange and SetChanged, so writes through it are not recorded as
                // changes.
                return m_IDAuthorizationUser;
			}
			internal set
			{
                m_IDAuthorizationUser = value;
			}
		}

		///<include file='class.xml' path='CLASS/metadata[@name="AuthorizationUser"]/*'/>
		public AuthorizationObject AuthorizationUser
		{
			get
			{
				OnAccess();
				// The authorization user is optional: Guid.Empty, which RefreshMember also stores
				// for a DBNull column, returns null rather than throwing.
				if(m_IDAuthorizationUser != System.Guid.Empty)
				{
					
					ITreeBase t = Root().Cache.GetObject(m_IDAuthorizationUser);
					if (t is AuthorizationObject)
					{
						return ((AuthorizationObject)t);
					}
					else
					{
						AuthorizationObjects objects = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
						objects.Init(WC_PREFIX + "ID='" + m_IDAuthorizationUser.ToString().ToUpper() + "'");
						
						return objects[m_IDAuthorizationUser];						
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
						// An authorization object that belongs to another root is not linked; like
						// null, it leaves Guid.Empty, and SetChanged runs anyway, so either case
						// clears an existing link.
						if(Root() == value.Root())
						{
							m_IDAuthorizationUser = value.Identification();
						}
						else
						{
							m_IDAuthorizationUser = System.Guid.Empty;
						}
					}
					else
					{
						m_IDAuthorizationUser = System.Guid.Empty;					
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
				// The setting is mandatory: with an empty id the getter throws
				// EmptyMemberPropertyException naming this object type, its id and "Setting".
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
					// A null value throws DWCoreEmptyArgumentException, and a value from another
					// root throws InconsistentMemberPropertyException carrying the CosID of both
					// roots; both throws come before the field or SetChanged is touched.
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
			// Identification and the ID property share m_ID, and ReportingBookUserSettings uses
			// this value as the key of its members, for example in RummageTrashcan and its int
			// indexer.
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
			// This is the same "ID" literal that the collection's IdentificationColumn returns and
			// that CreateMember reads to build each member's guid.
			return MEMBER_ID;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="IsSsoMember"]/*'/>
		internal override bool IsSsoMember()
		{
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
			// Returns the empty string because the type has no name column; MakeNameUnique
			// returning false is consistent with that.
			return string.Empty;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="ObjectType"]/*'/>
		public override string ObjectType()
		{ 
			return ReportingBookUserSetting.OBJECT_TYPE;
		}
		///<include file='class.xml' path='CLASS/metadata[@name="ObjectName"]/*'/>
		public static string ObjectName()
		{ 
			return ReportingBookUserSetting.OBJECT_TYPE;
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
			// After base.Clear, each data field goes back to its default; m_ID is kept, so a
			// cleared object still answers Identification with its old id.
			base.Clear();
                m_IDFolderReport = System.Guid.Empty;
                m_IDAuthorizationUser = System.Guid.Empty;
                m_IDSetting = System.Guid.Empty;
                m_Value = null;

		}

		///<include file='class.xml' path='CLASS/metadata[@name="SupportLazyLoading"]/*'/>
		internal override bool SupportLazyLoading()
		{ 
			// Lazy loading is reported as unsupported; RefreshMember sets all five fields from the
			// row in one call.
			return false; 
		}

		///<include file='class.xml' path='CLASS/metadata[@name="RefreshProperties"]/*'/>
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDFolderReport and IDSetting are converted without a DBNull test and must hold
			// values; IDAuthorizationUser and Value treat DBNull as Guid.Empty and null.
			m_ID = DWConvertion.ToGuid(dr[ReportingBookUserSetting.MEMBER_ID].ToString());
                m_IDFolderReport = DWConvertion.ToGuid(dr[ReportingBookUserSetting.MEMBER_IDFOLDERREPORT].ToString());
                if(!(dr[ReportingBookUserSetting.MEMBER_IDAUTHORIZATIONUSER] is System.DBNull))
                {
                    m_IDAuthorizationUser = DWConvertion.ToGuid(dr[ReportingBookUserSetting.MEMBER_IDAUTHORIZATIONUSER].ToString());
                }
                else
                {
                    m_IDAuthorizationUser = System.Guid.Empty;
                }
                m_IDSetting = DWConvertion.ToGuid(dr[ReportingBookUserSetting.MEMBER_IDSETTING].ToString());
                if(!(dr[ReportingBookUserSetting.MEMBER_VALUE] is System.DBNull))
                {
                    // A cast is used rather than a conversion, so the column must hold a string or
                    // the cast throws InvalidCastException.
                    m_Value = (string)dr[ReportingBookUserSetting.MEMBER_VALUE];
                }
                else
                {
                    m_Value = null;
                }
		}

		///<include file='class.xml' path='CLASS/metadata[@name="UpdateMember"]/*'/>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Column positions come from dt, so the array order follows the table rather than
			// DataMembers. IndexOf yields -1 for an absent column, and the write then throws
			// IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			// This is the inverse of the DBNull handling in RefreshMember: a row read with a null
			// IDAuthorizationUser becomes Guid.Empty and is written back as DBNull, which keeps
			// the column null.
			if(m_IDAuthorizationUser == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = System.DBNull.Value;

			}
			else
			{
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = m_IDAuthorizationUser;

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
			// Update is called only for a valid object that is checked out or new. Only a false
			// result from Update makes this return false; a skipped or successful save returns
			// true.
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					ret = this.Update(throwException);
					if(!ret)
						return false;
				}
			}
			return true;
		}


        #endregion
    }
}
