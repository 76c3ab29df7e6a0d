/*
 * Holds one read-only set of single sign-on settings built from a database table. The internal
 * constructor accepts a DataTable and, only when it has exactly one row, hands that row to
 * Initialize, which copies column values into private fields. Five columns (ID, Name, Description,
 * SSOGuid, TicketTimeout) are read unconditionally. Each password-policy column is read only if
 * the table contains it, so a narrower table still loads and the missing settings keep their field
 * defaults. The public properties just return those fields, and nothing in the class changes them
 * after construction.
 */
using System;
using AlnoLix.Tools;
using System.Security.Cryptography;
using System.Data;
using Torvodex.Dorveren.Security;

namespace AlnoLix.SSO
{
    public class SsoSetting
    {
        #region Database Memeber

        /// <summary>
        /// Column names that Initialize looks up in the row; they are internal so other code in the
        /// assembly can build or query tables with the same names.
        /// </summary>
        internal const string MEMBER_ID = @"ID";
        internal const string MEMBER_NAME = @"Name";
        internal const string MEMBER_DESCRIPTION = @"Description";
        internal const string MEMBER_SSOGUID = @"SSOGuid";
        internal const string MEMBER_TICKETTIMEOUT = @"TicketTimeout";
        internal const string MEMBER_PASSWORDMINIMUMLENGTH = @"PasswordMinimumLength";
        internal const string MEMBER_PASSWORDMAXIMUMLENGTH = @"PasswordMaximumLength";
        internal const string MEMBER_PASSWORDLIFETIME = @"PasswordLifeTime";
        internal const string MEMBER_PASSWORDMAXIMUMHISTORYSIZE = @"PasswordMaximumHistorySize";
        internal const string MEMBER_MAXIMUMBADLOGINS = @"MaximumBadLogins";
        internal const string MEMBER_MAXIMUMREPEATEDCHARS = @"MaximumRepeatedChars";
        internal const string MEMBER_PASSWORDCASESENSITIVE = @"PasswordCaseSensitive";
        internal const string MEMBER_USELOWERCHAR = @"UseLowerChar";
        internal const string MEMBER_USERUPPERCHAR = @"UserUpperChar";
        internal const string MEMBER_USENUMBERCHAR = @"UseNumberChar";
        internal const string MEMBER_USESPECIALCHAR = @"UseSpecialChar";
        internal const string MEMBER_ALLOWNAMEASPASSWORD = @"AllowNameAsPassword";
        internal const string MEMBER_DISABLEPASSWORDPOLICY = @"DisablePasswordPolicy";

        #endregion

        #region Members

        /// <summary>
        /// These defaults are what the properties return when no single row was loaded or a policy
        /// column is absent: Guid.Empty for the Guids, zero for the integers and false for the
        /// flags, except where an initializer below says otherwise.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Starts as an empty string rather than null, so Name returns an empty string, not null,
        /// when no row was loaded.
        /// </summary>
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
        /// Defaults to true, so a table without the PasswordCaseSensitive column, or no loaded row
        /// at all, leaves PasswordCaseSensitive reporting true.
        /// </summary>
        private bool m_PasswordCaseSensitive = true;
        private bool m_UseLowerChar;
        private bool m_UserUpperChar;
        private bool m_UseNumberChar;
        private bool m_UseSpecialChar;
        private bool m_AllowNameAsPassword;
        private bool m_DisablePasswordPolicy;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// A null table, an empty one or one with two or more rows is ignored without an error,
        /// leaving every field at its default; only a table of exactly one row is loaded.
        /// </summary>
        internal SsoSetting(DataTable table)
        {
            if (table != null && table.Rows.Count == 1)
            {
                DataRow row1 = table.Rows[0];
                Initialize(row1);
            }
        }

        #endregion

        #region Methods

        private void Initialize(DataRow dr)
        {
            // The ID value is turned into its string form and passed to DWConvertion.ToGuid;
            // SSOGuid below is read the same way.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // This is a direct cast, so a DBNull Name throws InvalidCastException, unlike
            // Description below, which maps DBNull to null.
            m_Name = (string)dr[MEMBER_NAME];
            if (dr[MEMBER_DESCRIPTION] is System.DBNull)
            {
                m_Description = null;
            }
            else
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            m_SSOGuid = DWConvertion.ToGuid(dr[MEMBER_SSOGUID].ToString());

            // TicketTimeout is required and converted with Convert.ToInt32, which accepts any
            // numeric column type (a stored 30 of type short or long becomes 30), but a DBNull
            // value throws InvalidCastException.
            m_TicketTimeout = Convert.ToInt32(dr[MEMBER_TICKETTIMEOUT]);

            // Each optional column is checked on the row's table before reading, because indexing
            // a DataRow by a missing column name throws. For example, a table with TicketTimeout
            // 30 but no PasswordMinimumLength column yields TicketTimeout 30 and
            // PasswordMinimumLength 0.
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
            // The boolean columns go through DWConvertion.ToBoolean instead of a cast. When a
            // column is absent the field keeps its initializer, which is true only for
            // PasswordCaseSensitive.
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

        #region Properties

        /// <summary>
        /// The properties only expose the fields and none has a setter, so the values are fixed
        /// once the constructor returns.
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        public Guid SSOGuid
        {
            get
            {
                return m_SSOGuid;
            }
        }

        public int TicketTimeout
        {
            get
            {
                return m_TicketTimeout;
            }
        }

        public int PasswordMinimumLength
        {
            get
            {
                return m_PasswordMinimumLength;
            }
        }

        public int PasswordMaximumLength
        {
            get
            {
                return m_PasswordMaximumLength;
            }
        }

        public int PasswordLifeTime
        {
            get
            {
                return m_PasswordLifeTime;
            }
        }

        public int PasswordMaximumHistorySize
        {
            get
            {
                return m_PasswordMaximumHistorySize;
            }
        }

        public int MaximumBadLogins
        {
            get
            {
                return m_MaximumBadLogins;
            }
        }

        public int MaximumRepeatedChars
        {
            get
            {
                return m_MaximumRepeatedChars;
            }
        }

        public bool PasswordCaseSensitive
        {
            get
            {
                return m_PasswordCaseSensitive;
            }
        }

        public bool UseLowerChar
        {
            get
            {
                return m_UseLowerChar;
            }
        }

        public bool UserUpperChar
        {
            get
            {
                return m_UserUpperChar;
            }
        }

        public bool UseNumberChar
        {
            get
            {
                return m_UseNumberChar;
            }
        }

        public bool UseSpecialChar
        {
            get
            {
                return m_UseSpecialChar;
            }
        }

        public bool AllowNameAsPassword
        {
            get
            {
                return m_AllowNameAsPassword;
            }
        }

        public bool DisablePasswordPolicy
        {
            get
            {
                return m_DisablePasswordPolicy;
            }
        }

        #endregion
    }

}
