/*
 * Holds one row of SSO settings: a name, a description, a Guid, integer limits and boolean flags
 * for password rules. It also defines a collection of SsoProvider objects and a read-only history
 * record. SsoSetting moves data between a DataRow and its private fields: RefreshMember fills the
 * fields from a row, UpdateMember writes them into an object array placed by the DataTable's
 * column positions, and DataMembers names the same columns. Each public getter calls OnAccess
 * before returning its field, and each setter stores a value only when CanChange allows and then
 * calls SetChanged. SsoProviders creates its members through the root's Factory, either from
 * database rows in CreateMember or new with Add, and RummageTrashcan gathers deleted providers.
 */
using ZalneZa.Common;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary> This is the description for the class SsoSetting.
    /// Read in the method file.
    /// </summary>
    public class SsoSetting : DataObjectBase
    {
    ///The type name of this class.	
        internal const string CLASSNAME = "SsoSetting";
    ///The object type. This is used across the data part of the package.	
        internal const string OBJECT_TYPE = "SsoSetting";
    ///SSO member	
        internal const bool OBJECTGROUP_SSO = true;
    ///Names of the data members.
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// Each MEMBER_ string is used as a column name in RefreshMember, UpdateMember and
        /// DataMembers, so changing a value changes which table column is read and written in all
        /// three places.
        /// </summary>
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_SSOGUID = "SSOGuid";
        internal const string MEMBER_TICKETTIMEOUT = "TicketTimeout";
        internal const string MEMBER_PASSWORDMINIMUMLENGTH = "PasswordMinimumLength";
        internal const string MEMBER_PASSWORDMAXIMUMLENGTH = "PasswordMaximumLength";
        internal const string MEMBER_PASSWORDLIFETIME = "PasswordLifeTime";
        internal const string MEMBER_PASSWORDMAXIMUMHISTORYSIZE = "PasswordMaximumHistorySize";
        internal const string MEMBER_MAXIMUMBADLOGINS = "MaximumBadLogins";
        internal const string MEMBER_MAXIMUMREPEATEDCHARS = "MaximumRepeatedChars";
        internal const string MEMBER_PASSWORDCASESENSITIVE = "PasswordCaseSensitive";
        internal const string MEMBER_USELOWERCHAR = "UseLowerChar";
        internal const string MEMBER_USERUPPERCHAR = "UserUpperChar";
        internal const string MEMBER_USENUMBERCHAR = "UseNumberChar";
        internal const string MEMBER_USESPECIALCHAR = "UseSpecialChar";
        internal const string MEMBER_ALLOWNAMEASPASSWORD = "AllowNameAsPassword";
        internal const string MEMBER_DISABLEPASSWORDPOLICY = "DisablePasswordPolicy";
        /// <summary>
        /// These static properties give callers outside the assembly the column names that the
        /// internal constants hold.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID;}
        }
        public static string Property_Name
        {
            get { return MEMBER_NAME;}
        }
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION;}
        }
        public static string Property_SSOGuid
        {
            get { return MEMBER_SSOGUID;}
        }
        public static string Property_TicketTimeout
        {
            get { return MEMBER_TICKETTIMEOUT;}
        }
        public static string Property_PasswordMinimumLength
        {
            get { return MEMBER_PASSWORDMINIMUMLENGTH;}
        }
        public static string Property_PasswordMaximumLength
        {
            get { return MEMBER_PASSWORDMAXIMUMLENGTH;}
        }
        public static string Property_PasswordLifeTime
        {
            get { return MEMBER_PASSWORDLIFETIME;}
        }
        public static string Property_PasswordMaximumHistorySize
        {
            get { return MEMBER_PASSWORDMAXIMUMHISTORYSIZE;}
        }
        public static string Property_MaximumBadLogins
        {
            get { return MEMBER_MAXIMUMBADLOGINS;}
        }
        public static string Property_MaximumRepeatedChars
        {
            get { return MEMBER_MAXIMUMREPEATEDCHARS;}
        }
        public static string Property_PasswordCaseSensitive
        {
            get { return MEMBER_PASSWORDCASESENSITIVE;}
        }
        public static string Property_UseLowerChar
        {
            get { return MEMBER_USELOWERCHAR;}
        }
        public static string Property_UserUpperChar
        {
            get { return MEMBER_USERUPPERCHAR;}
        }
        public static string Property_UseNumberChar
        {
            get { return MEMBER_USENUMBERCHAR;}
        }
        public static string Property_UseSpecialChar
        {
            get { return MEMBER_USESPECIALCHAR;}
        }
        public static string Property_AllowNameAsPassword
        {
            get { return MEMBER_ALLOWNAMEASPASSWORD;}
        }
        public static string Property_DisablePasswordPolicy
        {
            get { return MEMBER_DISABLEPASSWORDPOLICY;}
        }
        /// <summary>
        /// Builds a new StringCollection on every call, listing all 18 column names in the order of
        /// the constants, so a caller can change the returned list without affecting later calls.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            // DataObject members
            StringCollection result = new StringCollection(){
                    MEMBER_ID, 
                    MEMBER_NAME, 
                    MEMBER_DESCRIPTION, 
                    MEMBER_SSOGUID, 
                    MEMBER_TICKETTIMEOUT, 
                    MEMBER_PASSWORDMINIMUMLENGTH, 
                    MEMBER_PASSWORDMAXIMUMLENGTH, 
                    MEMBER_PASSWORDLIFETIME, 
                    MEMBER_PASSWORDMAXIMUMHISTORYSIZE, 
                    MEMBER_MAXIMUMBADLOGINS, 
                    MEMBER_MAXIMUMREPEATEDCHARS, 
                    MEMBER_PASSWORDCASESENSITIVE, 
                    MEMBER_USELOWERCHAR, 
                    MEMBER_USERUPPERCHAR, 
                    MEMBER_USENUMBERCHAR, 
                    MEMBER_USESPECIALCHAR, 
                    MEMBER_ALLOWNAMEASPASSWORD, 
                    MEMBER_DISABLEPASSWORDPOLICY             
            };

            return result;
        }
    
    // private variables
    private string m_Name = "";
        /// <summary>
        /// Until RefreshMember or a setter runs, these fields hold their type defaults (Guid.Empty,
        /// 0, false), which are the same values Clear restores.
        /// </summary>
        private Guid m_SSOGuid;
        private int m_TicketTimeout;
        private int m_PasswordMinimumLength;
        private int m_PasswordMaximumLength;
        private int m_PasswordLifeTime;
        private int m_PasswordMaximumHistorySize;
        private int m_MaximumBadLogins;
        private int m_MaximumRepeatedChars;
        private bool m_PasswordCaseSensitive;
        private bool m_UseLowerChar;
        private bool m_UserUpperChar;
        private bool m_UseNumberChar;
        private bool m_UseSpecialChar;
        private bool m_AllowNameAsPassword;
        private bool m_DisablePasswordPolicy;
        /// <summary>
        /// Initializes a new instance of the <see cref="SsoSetting"/> class.
        /// </summary>
        /// <param name="Parent">The parent.</param>
        /// <param name="ReadOnly">if set to <c>true</c> [read only].</param>
        protected internal SsoSetting(DataCollectionBase<SsoSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        // Public properties and methods

        /// <summary>
        /// Returns the id of the current object.
        /// </summary>
        /// <returns> the id </returns>
        public override Guid Identification()
        {
            // Reads m_ID directly, without the OnAccess call that the Name getter and
            // IdentificationName make.
            return m_ID;
        }

        /// <summary>
        /// Sets the id of the object.
        /// </summary>
        /// <param name="ID"> the new id</param>
        internal override void Identification(Guid ID)
        {
            // Oid caches an ObjectId built from m_ID on its first read, so an ObjectId created
            // before this call keeps the earlier id.
            this.m_ID = ID;
        }
    
        /// <summary>
        /// Returns the name of the identification column.
        /// </summary>
        /// <returns>column</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
    
        /// <summary>
        /// Returns the OBJECTGROUP_SSO constant, which is true for this class.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        // Mandatory methods implementation
    
        public override string IdentificationName()
        {
            // Goes through OnAccess like the Name getter, so the name used to identify the object
            // follows the same access path as the public property.
            OnAccess();
            return m_Name;
        }
    
        /// <summary>
        /// an object type is use-defined to symbolize the type of the object - since the .Net class can be change from a version to another.
        /// </summary>
        /// <returns>the object type</returns>
        public override string ObjectType()
        {
            // The type string is a constant; here it equals CLASSNAME.
            return OBJECT_TYPE;
        }
    
        /// <summary>
        /// Static, so the type string is available without an instance.
        /// </summary>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
    
        /// <summary>
        /// Left empty because SsoSetting owns no child collections that need reloading.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Clears this instance.
        /// </summary>
        protected internal override void Clear()
        {
            // The base state is cleared first, then every field is reset. Name goes back to an
            // empty string, while Description goes back to null, matching how RefreshMember stores
            // a DBNull description.
            base.Clear();
            m_Name = "";
            m_Description = null;
            m_SSOGuid= Guid.Empty;
            m_TicketTimeout= 0;
            m_PasswordMinimumLength= 0;
            m_PasswordMaximumLength= 0;
            m_PasswordLifeTime= 0;
            m_PasswordMaximumHistorySize= 0;
            m_MaximumBadLogins= 0;
            m_MaximumRepeatedChars= 0;
            m_PasswordCaseSensitive= false;
            m_UseLowerChar= false;
            m_UserUpperChar= false;
            m_UseNumberChar= false;
            m_UseSpecialChar= false;
            m_AllowNameAsPassword= false;
            m_DisablePasswordPolicy= false;
        }
    
        /// <summary>
        /// Supports the lazy loading.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // Returning false tells the base class that RefreshMember loads every column at once;
            // no property is fetched later.
            return false;
        }
        /// <summary>
        /// Refreshes the member.
        /// </summary>
        /// <param name="dr">The dr.</param>
        internal override void RefreshMember(DataRow dr)
        {
            // The ID column is converted through its string form by DWConvertion.ToGuid. Name is
            // cast directly, so a DBNull in that column throws InvalidCastException.
            m_ID= DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string) dr[MEMBER_NAME];
            // Description is the only column here that may be DBNull; that case is stored as null
            // rather than cast.
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = (string) dr["Description"];
            }
            else
                m_Description = null;
            m_SSOGuid= DWConvertion.ToGuid(dr[MEMBER_SSOGUID].ToString());
            // Convert.ToInt32 accepts any numeric column type, for example a long 30 becomes 30,
            // but a DBNull value throws InvalidCastException.
            m_TicketTimeout= Convert.ToInt32(dr[MEMBER_TICKETTIMEOUT]);
            m_PasswordMinimumLength= Convert.ToInt32(dr[MEMBER_PASSWORDMINIMUMLENGTH]);
            m_PasswordMaximumLength= Convert.ToInt32(dr[MEMBER_PASSWORDMAXIMUMLENGTH]);
            m_PasswordLifeTime= Convert.ToInt32(dr[MEMBER_PASSWORDLIFETIME]);
            m_PasswordMaximumHistorySize= Convert.ToInt32(dr[MEMBER_PASSWORDMAXIMUMHISTORYSIZE]);
            m_MaximumBadLogins= Convert.ToInt32(dr[MEMBER_MAXIMUMBADLOGINS]);
            m_MaximumRepeatedChars= Convert.ToInt32(dr[MEMBER_MAXIMUMREPEATEDCHARS]);
            // Flag columns are converted by DWConvertion.ToBoolean rather than cast, so the stored
            // column type need not be bool.
            m_PasswordCaseSensitive= DWConvertion.ToBoolean(dr[MEMBER_PASSWORDCASESENSITIVE]);
            m_UseLowerChar= DWConvertion.ToBoolean(dr[MEMBER_USELOWERCHAR]);
            m_UserUpperChar= DWConvertion.ToBoolean(dr[MEMBER_USERUPPERCHAR]);
            m_UseNumberChar= DWConvertion.ToBoolean(dr[MEMBER_USENUMBERCHAR]);
            m_UseSpecialChar= DWConvertion.ToBoolean(dr[MEMBER_USESPECIALCHAR]);
            m_AllowNameAsPassword= DWConvertion.ToBoolean(dr[MEMBER_ALLOWNAMEASPASSWORD]);
            m_DisablePasswordPolicy= DWConvertion.ToBoolean(dr[MEMBER_DISABLEPASSWORDPOLICY]);
        }
    
        /// <param name="dt">DataTable</param>
        /// <param name="arr">Object[]</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value goes to the index that the DataTable reports for its column name, so arr
            // follows dt's column order, not DataMembers order. For example, if dt has Name as its
            // second column, m_Name lands in arr[1]. A column missing from dt gives IndexOf -1 and
            // an IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)]= this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)]= this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]= this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_SSOGUID)]= this.m_SSOGuid;
            arr[dt.Columns.IndexOf(MEMBER_TICKETTIMEOUT)]= this.m_TicketTimeout;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDMINIMUMLENGTH)]= this.m_PasswordMinimumLength;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDMAXIMUMLENGTH)]= this.m_PasswordMaximumLength;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDLIFETIME)]= this.m_PasswordLifeTime;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDMAXIMUMHISTORYSIZE)]= this.m_PasswordMaximumHistorySize;
            arr[dt.Columns.IndexOf(MEMBER_MAXIMUMBADLOGINS)]= this.m_MaximumBadLogins;
            arr[dt.Columns.IndexOf(MEMBER_MAXIMUMREPEATEDCHARS)]= this.m_MaximumRepeatedChars;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDCASESENSITIVE)]= this.m_PasswordCaseSensitive;
            arr[dt.Columns.IndexOf(MEMBER_USELOWERCHAR)]= this.m_UseLowerChar;
            arr[dt.Columns.IndexOf(MEMBER_USERUPPERCHAR)]= this.m_UserUpperChar;
            arr[dt.Columns.IndexOf(MEMBER_USENUMBERCHAR)]= this.m_UseNumberChar;
            arr[dt.Columns.IndexOf(MEMBER_USESPECIALCHAR)]= this.m_UseSpecialChar;
            arr[dt.Columns.IndexOf(MEMBER_ALLOWNAMEASPASSWORD)]= this.m_AllowNameAsPassword;
            arr[dt.Columns.IndexOf(MEMBER_DISABLEPASSWORDPOLICY)]= this.m_DisablePasswordPolicy;
        }
    
        /// <summary>
        /// Nothing remains to do after the members are written, since this object has no dependent
        /// rows.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }
    
        /// <summary>
        /// Loads the lazy.
        /// </summary>
        /// <param name="dr">The data row.</param>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            System.Boolean x = IsValid;
        }
    
        /// <summary>
        /// With lazy loading off there are no lazily held properties to release.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
    
        /// <param name="recursive">if true, check out also the child collections</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Writes only when the object is valid and is either checked out or new. An invalid or
            // unchanged object returns true without saving, and false comes back only when Update
            // fails. With no child collections, recursive has no effect here.
            if (IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Set to null by Clear and by RefreshMember when the column is DBNull; any other value
        /// comes from the row or the Description setter.
        /// </summary>
        private string m_Description;
    /// <summary>
    /// the Id of the object (the Guid)
    /// </summary>
        public Guid ID 
        {
            // Unlike the other getters, ID skips OnAccess and returns the stored id as it is.
            get { return m_ID; }
        }
        private ZalneZa.Common.ObjectId _id;
        /// <summary>
        /// The ObjectId is built from m_ID on the first read and reused for every later read.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                if (_id == null)
                    _id = new ZalneZa.Common.ObjectId(m_ID );

                return _id;
            }
        }
        private Guid m_ID;
        public SsoSettingHistories History
        {
            get
            { 
                // Asks the root's Factory for a new SsoSettingHistories bound to the root and this
                // object on every read; nothing is cached, so each read of History yields a
                // separate collection.
                SsoSettingHistories hs = this.Root().Factory.CreateSsoSettingHistories(this.Root(), this);
                return hs;
            }
        }
		/// <summary>
		/// Every property below follows this pattern. The getter always calls OnAccess. The setter
		/// calls OnAccess only when the root's AllowSetterToRefreshMember is set, and when
		/// CanChange returns false the value is dropped without an error from this setter.
		/// </summary>
		public string Name
		{
			get 
			{ 
				OnAccess() ;
				return m_Name; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_Name= value;
						SetChanged();
				}
			}
		}
		public string Description
		{
			get
            {
                OnAccess();
                return m_Description;
            }
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
   	                m_Description= value;
					SetChanged();
				}
			}
		}
		public Guid SSOGuid
		{
			get 
			{ 
				OnAccess() ;
				return m_SSOGuid; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_SSOGuid= value;
						SetChanged();
				}
			}
		}
		/// <summary>
		/// No range check is made, so zero or negative values are stored as given.
		/// </summary>
		public int TicketTimeout
		{
			get 
			{ 
				OnAccess() ;
				return m_TicketTimeout; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_TicketTimeout= value;
						SetChanged();
				}
			}
		}
		/// <summary>
		/// Neither length setter compares against the other, so a minimum of 12 with a maximum of 8
		/// is stored as is.
		/// </summary>
		public int PasswordMinimumLength
		{
			get 
			{ 
				OnAccess() ;
				return m_PasswordMinimumLength; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_PasswordMinimumLength= value;
						SetChanged();
				}
			}
		}
		public int PasswordMaximumLength
		{
			get 
			{ 
				OnAccess() ;
				return m_PasswordMaximumLength; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_PasswordMaximumLength= value;
						SetChanged();
				}
			}
		}
		public int PasswordLifeTime
		{
			get 
			{ 
				OnAccess() ;
				return m_PasswordLifeTime; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_PasswordLifeTime= value;
						SetChanged();
				}
			}
		}
		public int PasswordMaximumHistorySize
		{
			get 
			{ 
				OnAccess() ;
				return m_PasswordMaximumHistorySize; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_PasswordMaximumHistorySize= value;
						SetChanged();
				}
			}
		}
		public int MaximumBadLogins
		{
			get 
			{ 
				OnAccess() ;
				return m_MaximumBadLogins; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_MaximumBadLogins= value;
						SetChanged();
				}
			}
		}
		public int MaximumRepeatedChars
		{
			get 
			{ 
				OnAccess() ;
				return m_MaximumRepeatedChars; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_MaximumRepeatedChars= value;
						SetChanged();
				}
			}
		}
		/// <summary>
		/// The boolean properties follow the same get and set pattern as the string, Guid and int
		/// properties above.
		/// </summary>
		public bool PasswordCaseSensitive
		{
			get 
			{ 
				OnAccess() ;
				return m_PasswordCaseSensitive; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_PasswordCaseSensitive= value;
						SetChanged();
				}
			}
		}
		public bool UseLowerChar
		{
			get 
			{ 
				OnAccess() ;
				return m_UseLowerChar; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_UseLowerChar= value;
						SetChanged();
				}
			}
		}
		public bool UserUpperChar
		{
			get 
			{ 
				OnAccess() ;
				return m_UserUpperChar; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_UserUpperChar= value;
						SetChanged();
				}
			}
		}
		public bool UseNumberChar
		{
			get 
			{ 
				OnAccess() ;
				return m_UseNumberChar; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_UseNumberChar= value;
						SetChanged();
				}
			}
		}
		public bool UseSpecialChar
		{
			get 
			{ 
				OnAccess() ;
				return m_UseSpecialChar; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_UseSpecialChar= value;
						SetChanged();
				}
			}
		}
		public bool AllowNameAsPassword
		{
			get 
			{ 
				OnAccess() ;
				return m_AllowNameAsPassword; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_AllowNameAsPassword= value;
						SetChanged();
				}
			}
		}
		/// <summary>
		/// This class stores the flag like the others; nothing here changes the other password
		/// fields when it is set.
		/// </summary>
		public bool DisablePasswordPolicy
		{
			get 
			{ 
				OnAccess() ;
				return m_DisablePasswordPolicy; 
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
                        m_DisablePasswordPolicy= value;
						SetChanged();
				}
			}
		}
	}

    /// <summary>
    /// Members are kept in InnerDictionary keyed by each SsoProvider's Identification Guid.
    /// </summary>
    public class SsoProviders : DataCollectionBase<SsoProvider>
    {
        /// <param name="Parent"></param>
        /// <param name="ReadOnly"></param>
        protected internal SsoProviders(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
      /// <summary>
      /// Returns the deleted providers, or null when there are none; an empty collection is never
      /// returned. The result is a new read-only collection with no parent, marked IsTrash, sharing
      /// this collection's root and WhereClause.
      /// </summary>
      public SsoProviders RummageTrashcan()
      {
         base.CheckTimeStamp();
         OnAccess();
         SsoProviders deletedObjs = new SsoProviders(null, true);
         deletedObjs.IsTrash = true;
         deletedObjs.Root(Root());
         deletedObjs.WhereClause = WhereClause;
         // Entries already held in TrashCan are copied first, and null values are skipped.
         foreach (KeyValuePair<Guid, SsoProvider> pair in TrashCan)
         {
            if (pair.Value != null)
            {
               deletedObjs.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }
         }
         // The store is read only when TrashCan gave nothing. The loaded members are written back
         // into TrashCan by id, so a later call finds them without reloading.
         if (deletedObjs.Count == 0)
         {
            try
            {
               deletedObjs.Refresh(true);
               foreach (SsoProvider obj in deletedObjs)
               {
                  TrashCan[obj.Identification()] = obj;
               }
            }
            catch (Exception ex)
            {
               // A failed load is logged and swallowed, so the caller then gets null, the same as
               // when nothing was deleted.
               ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex);
            }
         }
         if (deletedObjs.Count == 0)
         {
            return null;
         }

         return deletedObjs;
      }
        /// <summary>
        /// The type string, the id column and the flags below are literals here rather than
        /// constants taken from the SsoProvider class.
        /// </summary>
        public override string ObjectType()
        {
            return "SsoProvider";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        internal override bool IsSsoMember()
        {
            return true;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        /// <summary>
        /// new Guid(string) throws FormatException if the id column does not hold a Guid. The
        /// factory may hand back an object that already exists. The row is applied only when that
        /// object is neither valid nor checked out, so a checked-out object keeps its local values.
        /// </summary>
        protected internal override SsoProvider CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            SsoProvider obj = this.Root().Factory.CreateSsoProvider(ID, this, IsReadOnly);
            if (obj != null && !obj.IsValid && !obj.IsCheckedout)
            {
                obj.Refresh(dr);
            }
            try
            {
                // StampStatus is read as an int and cast to EObjectStatus before InitStatus and
                // PostInitialize run. If the column is missing, the catch below skips both calls
                // and the object keeps its earlier status.
                EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(status, false);
                obj.PostInitialize();
            }
            catch (Exception)
            {
                // can occur when executing a request with few columns, used for example when 
                // calling NetAction SelectMany
                // or when doing a join operation
                // or when the object id is the result of a Json Key request return
            }

            return obj;
        }
   
    /// <summary>
    /// create a new object (the collection must no be read only), with a new guid
    /// </summary>
        public SsoProvider Add()
        {
            // Delegates to Add(Guid) with a freshly generated id.
            return Add(Guid.NewGuid());
        }
    /// <summary>
    /// create a new object (the collection must no be read only), with the passed guid
    /// </summary>
    /// <param name="id"></param>
     public SsoProvider Add(Guid id)
        {
            // A read-only collection throws CollectionIsReadOnlyException instead of creating
            // anything. If the factory returns null, null is returned and nothing is added.
            OnAccess();
            SsoProvider result = null;

            if (!IsReadOnly)
            {
                SsoProvider obj = this.Root().Factory.CreateSsoProvider(id, this, IsReadOnly);
                if (obj != null)
                {
                    // The new object is marked Inserted and post-initialized before
                    // AddMemberToCollection, which is the same order CreateMember uses for loaded
                    // rows.
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    obj.PostInitialize();
                    AddMemberToCollection(obj);
                                        result = obj;
                }
            }
            else 
                throw new CollectionIsReadOnlyException(ObjectType()); 
           
            return result;
        }
    
        }
    /// <summary>
    /// A history entry with only getters; its ID, Name and Description come from a row through
    /// RefreshMember.
    /// </summary>
    public class SsoPropertyDefinitionSetHistory : HistoryBase
    {
        private Guid m_ID;
        private string m_Name;
        private string m_Description;
        /// <param name="Parent"></param>
        internal SsoPropertyDefinitionSetHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        /// <summary>
        /// Refreshes the member.
        /// </summary>
        /// <param name="dr">The dr.</param>
        internal override void RefreshMember(DataRow dr)
        {
            // Passes the raw column value to DWConvertion.ToGuid, where SsoSetting passes the
            // value's string form.
            m_ID= DWConvertion.ToGuid(dr["ID"]);
            m_Name = (string) dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string) dr["Description"];
            }
            else
                m_Description = null;
     
        }
    
        public Guid ID
        {
            get
            {
                // Each getter calls GetMembers whenever Loaded is false, so the first read of any
                // of the three properties triggers loading.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }
    
        public string Name
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
        	    return m_Name;
            }
        }
    
        public string Description
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
        	    return m_Description;
            }
        }
    }
}
