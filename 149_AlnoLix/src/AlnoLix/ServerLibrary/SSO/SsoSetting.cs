using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.ServerLibrary.SSO
{
    /// <summary>
    /// Read-only settings built from a one-row table. The MEMBER_* values must match the column
    /// names exactly, spelling included.
    /// </summary>
    public class SsoSetting
    {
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
        internal const string MEMBER_USERUPPERCHAR = "UserUpperChar";
        internal const string MEMBER_USENUMBERCHAR = "UseNumberChar";
        internal const string MEMBER_USESPECIALCHAR = "UseSpecialChar";
        internal const string MEMBER_ALLOWNAMEASPASSWORD = "AllowNameAsPassword";
        internal const string MEMBER_DISABLEPASSWORDPOLICY = "DisablePasswordPolicy";

        #region .ctor

        /// <summary>
        /// A null table, or one with any row count other than one, leaves every field at its
        /// default: empty name, PasswordCaseSensitive true, and zero, false or Guid.Empty
        /// elsewhere.
        /// </summary>
        public SsoSetting(DataTable table)
        {
            if (table != null && table.Rows.Count == 1)
            {
                DataRow row = table.Rows[0];

                Initialize(row);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// ID, Name, SSOGuid and TicketTimeout columns are required. Each password policy column is
        /// optional: when the column is absent the field keeps its default, so tables without those
        /// columns still load. A column that is present but holds DBNull throws from Convert
        /// instead of being defaulted.
        /// </summary>
        private void Initialize(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // A direct cast, so a DBNull name throws InvalidCastException.
            m_Name = (string)dr[MEMBER_NAME];

            // Description is the only field that maps DBNull to null.
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;

            m_SSOGuid = DWConvertion.ToGuid(dr[MEMBER_SSOGUID].ToString());
            m_TicketTimeout = Convert.ToInt32(dr[MEMBER_TICKETTIMEOUT]);

            if (dr.Table.Columns.Contains(MEMBER_PASSWORDMINIMUMLENGTH))
                m_PasswordMinimumLength = Convert.ToInt32(dr[MEMBER_PASSWORDMINIMUMLENGTH]);

            if (dr.Table.Columns.Contains(MEMBER_PASSWORDMAXIMUMLENGTH))
                m_PasswordMaximumLength = Convert.ToInt32(dr[MEMBER_PASSWORDMAXIMUMLENGTH]);

            if (dr.Table.Columns.Contains(MEMBER_PASSWORDLIFETIME))
                m_PasswordLifeTime = Convert.ToInt32(dr[MEMBER_PASSWORDLIFETIME]);

            if (dr.Table.Columns.Contains(MEMBER_PASSWORDMAXIMUMHISTORYSIZE))
                m_PasswordMaximumHistorySize = Convert.ToInt32(dr[MEMBER_PASSWORDMAXIMUMHISTORYSIZE]);

            if (dr.Table.Columns.Contains(MEMBER_MAXIMUMBADLOGINS))
                m_MaximumBadLogins = Convert.ToInt32(dr[MEMBER_MAXIMUMBADLOGINS]);

            if (dr.Table.Columns.Contains(MEMBER_MAXIMUMREPEATEDCHARS))
                m_MaximumRepeatedChars = Convert.ToInt32(dr[MEMBER_MAXIMUMREPEATEDCHARS]);

            // Case sensitivity defaults to true when the column is absent, unlike the other flags,
            // which default to false.
            if (dr.Table.Columns.Contains(MEMBER_PASSWORDCASESENSITIVE))
                m_PasswordCaseSensitive = DWConvertion.ToBoolean(dr[MEMBER_PASSWORDCASESENSITIVE]);

            if (dr.Table.Columns.Contains(MEMBER_USELOWERCHAR))
                m_UseLowerChar = DWConvertion.ToBoolean(dr[MEMBER_USELOWERCHAR]);

            if (dr.Table.Columns.Contains(MEMBER_USERUPPERCHAR))
                m_UserUpperChar = DWConvertion.ToBoolean(dr[MEMBER_USERUPPERCHAR]);

            if (dr.Table.Columns.Contains(MEMBER_USENUMBERCHAR))
                m_UseNumberChar = DWConvertion.ToBoolean(dr[MEMBER_USENUMBERCHAR]);

            if (dr.Table.Columns.Contains(MEMBER_USESPECIALCHAR))
                m_UseSpecialChar = DWConvertion.ToBoolean(dr[MEMBER_USESPECIALCHAR]);

            if (dr.Table.Columns.Contains(MEMBER_ALLOWNAMEASPASSWORD))
                m_AllowNameAsPassword = DWConvertion.ToBoolean(dr[MEMBER_ALLOWNAMEASPASSWORD]);

            if (dr.Table.Columns.Contains(MEMBER_DISABLEPASSWORDPOLICY))
                m_DisablePasswordPolicy = DWConvertion.ToBoolean(dr[MEMBER_DISABLEPASSWORDPOLICY]);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid ID { get { return m_ID; } }
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return m_Name; } }
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get { return m_Description; } }
        /// <summary>
        /// Gets the SSO GUID.
        /// </summary>
        /// <value>The SSO GUID.</value>
        public Guid SSOGuid { get { return m_SSOGuid; } }
        /// <summary>
        /// Gets the ticket timeout.
        /// </summary>
        /// <value>The ticket timeout.</value>
        public int TicketTimeout { get { return m_TicketTimeout; } }
        /// <summary>
        /// Gets the length of the password minimum.
        /// </summary>
        /// <value>The length of the password minimum.</value>
        public int PasswordMinimumLength { get { return m_PasswordMinimumLength; } }
        /// <summary>
        /// Gets the length of the password maximum.
        /// </summary>
        /// <value>The length of the password maximum.</value>
        public int PasswordMaximumLength { get { return m_PasswordMaximumLength; } }
        /// <summary>
        /// Gets the password life time.
        /// </summary>
        /// <value>The password life time.</value>
        public int PasswordLifeTime { get { return m_PasswordLifeTime; } }
        /// <summary>
        /// Gets the size of the password maximum history.
        /// </summary>
        /// <value>The size of the password maximum history.</value>
        public int PasswordMaximumHistorySize { get { return m_PasswordMaximumHistorySize; } }
        /// <summary>
        /// Gets the maximum bad logins.
        /// </summary>
        /// <value>The maximum bad logins.</value>
        public int MaximumBadLogins { get { return m_MaximumBadLogins; } }
        /// <summary>
        /// Gets the maximum repeated chars.
        /// </summary>
        /// <value>The maximum repeated chars.</value>
        public int MaximumRepeatedChars { get { return m_MaximumRepeatedChars; } }
        /// <summary>
        /// Gets a value indicating whether [password case sensitive].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [password case sensitive]; otherwise, <c>false</c>.
        /// </value>
        public bool PasswordCaseSensitive { get { return m_PasswordCaseSensitive; } }
        /// <summary>
        /// Gets a value indicating whether [use lower char].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [use lower char]; otherwise, <c>false</c>.
        /// </value>
        public bool UseLowerChar { get { return m_UseLowerChar; } }
        /// <summary>
        /// Gets a value indicating whether [user upper char].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [user upper char]; otherwise, <c>false</c>.
        /// </value>
        public bool UserUpperChar { get { return m_UserUpperChar; } }
        /// <summary>
        /// Gets a value indicating whether [use number char].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [use number char]; otherwise, <c>false</c>.
        /// </value>
        public bool UseNumberChar { get { return m_UseNumberChar; } }
        /// <summary>
        /// Gets a value indicating whether [use special char].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [use special char]; otherwise, <c>false</c>.
        /// </value>
        public bool UseSpecialChar { get { return m_UseSpecialChar; } }
        /// <summary>
        /// Gets a value indicating whether [allow name as password].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [allow name as password]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowNameAsPassword { get { return m_AllowNameAsPassword; } }
        /// <summary>
        /// Gets a value indicating whether to [disable password policy].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [disable password policy]; otherwise, <c>false</c>.
        /// </value>
        public bool DisablePasswordPolicy { get { return m_DisablePasswordPolicy; } }
        #endregion

        #region SsoSetting members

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
        /// <summary>
        /// Default stays true when the table has no PasswordCaseSensitive column.
        /// </summary>
        private bool m_PasswordCaseSensitive = true;
        private bool m_UseLowerChar;
        private bool m_UserUpperChar;
        private bool m_UseNumberChar;
        private bool m_UseSpecialChar;
        private bool m_AllowNameAsPassword;
        private bool m_DisablePasswordPolicy;
        #endregion
    }
}
