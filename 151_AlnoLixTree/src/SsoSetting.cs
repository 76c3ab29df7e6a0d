using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// This class is a members class (child class to the class 
    /// <see cref="SsoSettings">SsoSettings</see>.).
    /// The class is used to handle the the BusinessObjects 
    /// <b>SsoSetting</b> and <b>SsoSettings</b> 
    /// (<a href="DWObjectGroups.SSO.html">SSO</a>).
    /// </summary>

    /// <Description Platform='COMMON'>
    /// 	<short>Service Based Password Policy</short>
    /// 	<long>It should be possible to install different ticket timeout etc? per service.<br/>The effect would be that each service that the user logs on to (Intranet, Client application for Work, etc) would comp.. with their own rules for session timeout and password policy.</long>
    /// 	<audiance>Users, Administrators</audiance>
    /// 	<functionalgroup>Security</functionalgroup>
    /// 	<htmlfiles>
    /// 		<htmlfile>DWObjectGroups.SSO.htm</htmlfile>
    /// 	</htmlfiles>
    /// </Description>
    public class SsoSetting : DataObjectBase
    {
        internal const string CLASSNAME = "SsoSetting";
        internal const string OBJECT_TYPE = "SsoSetting";
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// These strings are the data column names. RefreshMember reads rows by them and
        /// UpdateMember looks up columns by them, so each must match its column exactly.
        /// </summary>
        internal const string MEMBER_ID = "ID";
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
        /// <summary>
        /// Keep this spelling exactly as it stands. It is both the column key and the name returned
        /// by Property_UserUpperChar.
        /// </summary>
        internal const string MEMBER_USERUPPERCHAR = "UserUpperChar";
        internal const string MEMBER_USENUMBERCHAR = "UseNumberChar";
        internal const string MEMBER_USESPECIALCHAR = "UseSpecialChar";
        internal const string MEMBER_ALLOWNAMEASPASSWORD = "AllowNameAsPassword";
        internal const string MEMBER_DISABLEPASSWORDPOLICY = "DisablePasswordPolicy";


        private Guid m_ID;
        private string m_Name = string.Empty;
        private string m_Description;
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
        #region Static property accessors
        /// <summary>
        /// Callers get member names through these accessors rather than through the internal
        /// constants. Each value is the column name, for example Property_TicketTimeout returns
        /// "TicketTimeout".
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_SSOGuid { get { return MEMBER_SSOGUID; } }
        public static string Property_TicketTimeout { get { return MEMBER_TICKETTIMEOUT; } }
        public static string Property_PasswordMinimumLength { get { return MEMBER_PASSWORDMINIMUMLENGTH; } }
        public static string Property_PasswordMaximumLength { get { return MEMBER_PASSWORDMAXIMUMLENGTH; } }
        public static string Property_PasswordLifeTime { get { return MEMBER_PASSWORDLIFETIME; } }
        public static string Property_PasswordMaximumHistorySize { get { return MEMBER_PASSWORDMAXIMUMHISTORYSIZE; } }
        public static string Property_MaximumBadLogins { get { return MEMBER_MAXIMUMBADLOGINS; } }
        public static string Property_MaximumRepeatedChars { get { return MEMBER_MAXIMUMREPEATEDCHARS; } }
        public static string Property_PasswordCaseSensitive { get { return MEMBER_PASSWORDCASESENSITIVE; } }
        public static string Property_UseLowerChar { get { return MEMBER_USELOWERCHAR; } }
        public static string Property_UserUpperChar { get { return MEMBER_USERUPPERCHAR; } }
        public static string Property_UseNumberChar { get { return MEMBER_USENUMBERCHAR; } }
        public static string Property_UseSpecialChar { get { return MEMBER_USESPECIALCHAR; } }
        public static string Property_AllowNameAsPassword { get { return MEMBER_ALLOWNAMEASPASSWORD; } }
        public static string Property_DisablePasswordPolicy { get { return MEMBER_DISABLEPASSWORDPOLICY; } }
        #endregion

        internal override StringCollection DataMembers()
        {
            // Every persisted member appears here. A new member also needs a field, a reset in
            // Clear, a read in RefreshMember and a write in UpdateMember, or the four places drift
            // apart.
            return new StringCollection { MEMBER_ID , MEMBER_NAME , MEMBER_DESCRIPTION , MEMBER_SSOGUID , MEMBER_TICKETTIMEOUT , MEMBER_PASSWORDMINIMUMLENGTH , MEMBER_PASSWORDMAXIMUMLENGTH , MEMBER_PASSWORDLIFETIME , MEMBER_PASSWORDMAXIMUMHISTORYSIZE , MEMBER_MAXIMUMBADLOGINS , MEMBER_MAXIMUMREPEATEDCHARS , MEMBER_PASSWORDCASESENSITIVE , MEMBER_USELOWERCHAR , MEMBER_USERUPPERCHAR , MEMBER_USENUMBERCHAR , MEMBER_USESPECIALCHAR , MEMBER_ALLOWNAMEASPASSWORD , MEMBER_DISABLEPASSWORDPOLICY  };
        }

        protected internal SsoSetting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        #region Identification methods

        /// <summary>
        /// Returns the object identification value. That is the <b>ID</b>.
        /// </summary>
        public override Guid Identification()
        {
            // Returns the field directly, without OnAccess, so reading the identification does not
            // load the object.
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        /// <summary>
        /// Returns the name of the identification column "ID".
        /// </summary>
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
        /// Returns the object identification value. That is the <b>Name</b>.
        /// </summary>
        public override string IdentificationName()
        {
            // Unlike Identification, this calls OnAccess first so the name is current before it is
            // returned.
            OnAccess();
            return m_Name;
        }

        #endregion

        #region BusiniessObject methods

        /// <summary>
        /// Returns the name of the object.
        /// </summary>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Returns the internal name of the object.
        /// </summary>
        public static string ObjectName()
        {
            return CLASSNAME;
        }

        #endregion


        #region Delete methods

        /// <summary>
        /// This object owns no child collections, so there is nothing to refresh.
        /// </summary>
        protected override void RefreshCollections()
        { 
        }

        #endregion


        /// <summary>
        /// The name is not made unique.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // Returning false means duplicate names among settings are stored as given.
            return false;
        }


        #region Clear method

        /// <summary>
        /// Clears the member variables and sets to the Empty-state.
        /// </summary>
        protected internal override void Clear()
        { 
            // The base state is reset first. This method does not touch m_ID, so the
            // identification survives a Clear.
            base.Clear();
            // Name goes back to the empty string, matching its field initializer. Description goes
            // back to null, the same value RefreshMember uses for a DBNull column.
            m_Name=String.Empty;
            m_Description=null;
            m_SSOGuid=Guid.Empty;
            m_TicketTimeout=0;
            m_PasswordMinimumLength=0;
            m_PasswordMaximumLength=0;
            m_PasswordLifeTime=0;
            m_PasswordMaximumHistorySize=0;
            m_MaximumBadLogins=0;
            m_MaximumRepeatedChars=0;
            m_PasswordCaseSensitive=false;
            m_UseLowerChar=false;
            m_UserUpperChar=false;
            m_UseNumberChar=false;
            m_UseSpecialChar=false;
            m_AllowNameAsPassword=false;
            m_DisablePasswordPolicy=false;
        }

        #endregion

        #region InsertClone and UpdateClone methods

        /// <summary>
        /// Lazy loading is not supported.
        /// </summary>
        internal override bool SupportLazyLoading()
        { return false; }

        #endregion

        
        #region RefreshRecord methods

        /// <summary>
        /// Refreshes the properties with the datarow value.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Name is cast directly, so the column must hold a string. A DBNull value throws
            // InvalidCastException here.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string) dr[MEMBER_NAME];

            // A DBNull description becomes null rather than an empty string.
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
                m_Description = (string) dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            
            m_SSOGuid = DWConvertion.ToGuid(dr[MEMBER_SSOGUID].ToString());
            // Convert.ToInt32 throws InvalidCastException on DBNull and OverflowException on
            // values outside the int range. These columns must therefore be non-null and fit in 32
            // bits.
            m_TicketTimeout = Convert.ToInt32( dr[MEMBER_TICKETTIMEOUT]);
            m_PasswordMinimumLength = Convert.ToInt32( dr[MEMBER_PASSWORDMINIMUMLENGTH]);
            m_PasswordMaximumLength = Convert.ToInt32( dr[MEMBER_PASSWORDMAXIMUMLENGTH]);
            m_PasswordLifeTime = Convert.ToInt32( dr[MEMBER_PASSWORDLIFETIME]);
            m_PasswordMaximumHistorySize = Convert.ToInt32( dr[MEMBER_PASSWORDMAXIMUMHISTORYSIZE]);
            m_MaximumBadLogins = Convert.ToInt32( dr[MEMBER_MAXIMUMBADLOGINS]);
            m_MaximumRepeatedChars = Convert.ToInt32( dr[MEMBER_MAXIMUMREPEATEDCHARS]);
            m_PasswordCaseSensitive = DWConvertion.ToBoolean(dr[MEMBER_PASSWORDCASESENSITIVE]);
            m_UseLowerChar = DWConvertion.ToBoolean(dr[MEMBER_USELOWERCHAR]);
            m_UserUpperChar = DWConvertion.ToBoolean(dr[MEMBER_USERUPPERCHAR]);
            m_UseNumberChar = DWConvertion.ToBoolean(dr[MEMBER_USENUMBERCHAR]);
            m_UseSpecialChar = DWConvertion.ToBoolean(dr[MEMBER_USESPECIALCHAR]);
            m_AllowNameAsPassword = DWConvertion.ToBoolean(dr[MEMBER_ALLOWNAMEASPASSWORD]);
            m_DisablePasswordPolicy = DWConvertion.ToBoolean(dr[MEMBER_DISABLEPASSWORDPOLICY]);
        }
 

        #endregion
        

        #region UpdateRecord methods

        /// <summary>
        /// Updates the Database record with the properties values.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value is placed by the column's index in dt. If a column is missing, IndexOf
            // returns -1 and the assignment throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_SSOGUID)] = m_SSOGuid;
            arr[dt.Columns.IndexOf(MEMBER_TICKETTIMEOUT)] = m_TicketTimeout;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDMINIMUMLENGTH)] = m_PasswordMinimumLength;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDMAXIMUMLENGTH)] = m_PasswordMaximumLength;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDLIFETIME)] = m_PasswordLifeTime;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDMAXIMUMHISTORYSIZE)] = m_PasswordMaximumHistorySize;
            arr[dt.Columns.IndexOf(MEMBER_MAXIMUMBADLOGINS)] = m_MaximumBadLogins;
            arr[dt.Columns.IndexOf(MEMBER_MAXIMUMREPEATEDCHARS)] = m_MaximumRepeatedChars;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDCASESENSITIVE)] = m_PasswordCaseSensitive;
            arr[dt.Columns.IndexOf(MEMBER_USELOWERCHAR)] = m_UseLowerChar;
            arr[dt.Columns.IndexOf(MEMBER_USERUPPERCHAR)] = m_UserUpperChar;
            arr[dt.Columns.IndexOf(MEMBER_USENUMBERCHAR)] = m_UseNumberChar;
            arr[dt.Columns.IndexOf(MEMBER_USESPECIALCHAR)] = m_UseSpecialChar;
            arr[dt.Columns.IndexOf(MEMBER_ALLOWNAMEASPASSWORD)] = m_AllowNameAsPassword;
            arr[dt.Columns.IndexOf(MEMBER_DISABLEPASSWORDPOLICY)] = m_DisablePasswordPolicy;
        }

        /// <summary>
        /// Additional code after the UpdateMember( DataTable dt, object[] arr) method.
        /// </summary>
        protected override void UpdateMemberFinished()
        { 
        }

        #endregion

 
        #region CheckLazyMembers methods

        /// <summary>
        /// Both branches are empty because SupportLazyLoading returns false, so there are no lazy
        /// members to load.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
            }
            else
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        { 
        }
        #endregion


        #region Old-api methods
        /// <summary>
        /// Updates the object and all New and Checked-out child objects.
        /// </summary>
        /// <returns>true if Update succeeds</returns>
        /// <exception cref="DWException">DWException</exception>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // There are no child collections, so recursive is ignored and only this object is
            // saved. It is saved only when valid and either checked out or new. In every other
            // case nothing is written and the method returns true.
            if (IsValid)
                if (IsCheckedout || IsNew)
                    if (! Update(throwException))
                        return false;

            // False is returned only when Update itself reports failure.
            return true;
        }


        #endregion Old-api methods
        #region Public properties and methods


        /// <summary>
        /// Returns the Identification, which is the <b>ID</b>.
        /// </summary>
        /// <returns>null if <b>IsNew</b> is true</returns>
        public Guid ID
        {
            get
            {
                /* Ingen OnAccess() metode på grund af, at identifikations-
                   værdien IKKE må loade hele objektet fra databasen     */
                return m_ID; 
            }
        }
                
        /// <summary>
        /// Returns an object representing the object collection 
        /// <see cref="SsoSettings">SsoSettings</see> 
        /// that the <b>SsoSetting</b> belongs to.
        /// </summary>
        public SsoSettings Parent
        {
            get 
            {
                OnAccess();
                // The cast throws InvalidCastException when m_Parent is not an SsoSettings.
                return (SsoSettings) m_Parent; 
            }
        }

 
        /// <summary>
        /// Gets a reference of the <see cref="SsoSettingHistories">
        /// SsoSettingHistories</see> associated with the SsoSetting instance.
        /// </summary>
        public SsoSettingHistories History
        { 
            get 
            {
                // The factory is called on every read and nothing is cached here. A caller that
                // uses the histories repeatedly should keep the returned reference.
                SsoSettingHistories tmp = Root().Factory.CreateSsoSettingHistories(Root(), this); 
                return tmp;
            }
        }


        public string Name 
        {
            get 
            {
                OnAccess();
                return m_Name;
            }
            set { 
                // Any refresh done by OnAccess has to happen before the assignment. Run
                // afterwards, it could replace the value just set.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                // When CanChange returns false, the value is not stored and SetChanged is not
                // called. The same pattern applies to every setter below.
                if (CanChange(true))
                {
                    m_Name = value;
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
            set { 
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Private SSO ID for custom (not pre-defined) SSO-services. For XP (default) this property is empty.
        /// </summary>
        public Guid SSOGuid
        {
            get
            {
                OnAccess();
                return m_SSOGuid; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // Guid.Empty is the value Clear assigns, so it is also the value of a freshly
                    // cleared setting.
                    m_SSOGuid = value; SetChanged();
                }
             }
        }


        public int TicketTimeout
        {
            get 
            {
                OnAccess();
                return m_TicketTimeout;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // Any int is accepted, including zero and negative values. No range check is
                    // made here.
                    m_TicketTimeout = value; SetChanged();
                }
            }
        }


        /// <summary>
        /// Denotes the minimum required length for a password, as a number.
        /// </summary>
        public int PasswordMinimumLength
        {
            get
            {
                OnAccess();
                return m_PasswordMinimumLength; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // No check against PasswordMaximumLength is made. For example, a minimum of 12
                    // with a maximum of 8 is stored as given.
                    m_PasswordMinimumLength = value; SetChanged();
                }
             }
        }


        /// <summary>
        /// Denotes the maximum required/allowed password length, as a number.
        /// </summary>
        public int PasswordMaximumLength
        {
            get
            {
                OnAccess();
                return m_PasswordMaximumLength;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_PasswordMaximumLength = value; SetChanged();
                }
             }
        }


        public int PasswordLifeTime
        {
            get 
            {
                OnAccess();
                return m_PasswordLifeTime;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_PasswordLifeTime = value; SetChanged();
                }
            }
        }


        /// <summary>
        /// Defines the number of password renewals, for one user, that are stored in the password history.
        /// </summary>
        public int PasswordMaximumHistorySize
        {
            get
            {
                OnAccess();
                return m_PasswordMaximumHistorySize; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // Zero and negative values are stored unchanged. The setter does not check
                    // them.
                    m_PasswordMaximumHistorySize = value; SetChanged();
                }
             }
        }



        /// <summary>
        /// Denotes the maximum number of bad logins
        /// </summary>
        public int MaximumBadLogins
        {
            get 
            {
                OnAccess();
                return m_MaximumBadLogins;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // Stored without a range check, so 0 or a negative limit is kept as given.
                    m_MaximumBadLogins = value; SetChanged();
                }
            }
        }


        /// <summary>
        /// Denotes the maximum allowed, repeated character sequence
        /// </summary>
        public int MaximumRepeatedChars
        {
            get
            {
                OnAccess();
                return m_MaximumRepeatedChars; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // Stored without a range check, like the other integer policy values.
                    m_MaximumRepeatedChars = value; SetChanged();
                }
             }
        }


        /// <summary>
        /// Denotes if the password uses case sensitivity, can be either uppercase only,
        /// lowercase only, or a mix of upper- and lowercase characters that will
        /// be defined in the password.
        /// </summary>
        public bool PasswordCaseSensitive
        {
            get
            {
                OnAccess();
                return m_PasswordCaseSensitive; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_PasswordCaseSensitive = value; SetChanged();
                }
             }
        }


        /// <summary>
        /// Denotes if the password has to include at least one lowercase character
        /// </summary>
        public bool UseLowerChar
        {
            get 
            {
                OnAccess();
                return m_UseLowerChar;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_UseLowerChar = value; SetChanged();
                }
            }
        }


        /// <summary>
        /// Denotes if the password has to include at least one uppercase character
        /// </summary>
        public bool UserUpperChar
        {
            get
            {
                OnAccess();
                return m_UserUpperChar; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_UserUpperChar = value; SetChanged();
                }
             }
        }


        /// <summary>
        /// Denotes if the password has to include at least one numeric character
        /// </summary>
        public bool UseNumberChar
        {
            get
            {
                OnAccess();
                return m_UseNumberChar; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_UseNumberChar = value; SetChanged();
                }
             }
        }

        /// <summary>
        /// Denotes if the password has to include at least one special, not letter/number, character.
        /// </summary>
        public bool UseSpecialChar
        {
            get
            {
                OnAccess();
                return m_UseSpecialChar; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_UseSpecialChar = value; SetChanged();
                }
             }
        }

        /// <summary>
        /// Denotes if the password is allowed to equal the user name
        /// </summary>
        public bool AllowNameAsPassword
        {
            get 
            {
                OnAccess();
                return m_AllowNameAsPassword;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_AllowNameAsPassword = value; SetChanged();
                }
            }
        }


        /// <summary>
        /// Is the password policy disabled.
        /// </summary>
        public bool DisablePasswordPolicy
        {
            get
            {
                OnAccess();
                return m_DisablePasswordPolicy; 
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    // Setting this does not clear the other policy values. They stay stored and
                    // are saved alongside it.
                    m_DisablePasswordPolicy = value; SetChanged();
                }
             }
        }


        #endregion Public properties and methods
    }
}
