/*
 * Renders a security overview of single sign-on users and groups as one XML string of rows and
 * columns, with a header row, a global-settings row, an empty separator row and then one row per
 * account. The constructor and InitializeUserSecurity refresh the SSO settings and the manual-user
 * collection, so the expected order is construct, initialize, then call GetUserSecurityXML.
 * GetUserSecurityXML writes every row through small builder helpers that each return one complete
 * value or column fragment. Every row must keep the same 21 columns in the same order as the
 * header row, because columns are matched only by position. Account names are HTML-encoded before
 * they are inserted, while captions from the string resources are inserted as they are.
 */
namespace AlnoLix.Controls
{
    using QuateTo.Resources;
    using AlnoLix.Resource;
    using AlnoLix.Tools;
    using AlnoLix.Tools.SSO;
    using AlnoLix.Tree;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web;

    /// <summary>
    /// Holds the SSO management instance passed to the constructor and reads its settings and
    /// account collections each time the XML is built.
    /// </summary>
    internal class UserSecurityList
    {
        /// <summary>
        /// Supplies SsoSetting, the four account collections and the Providers lookup; it is
        /// assigned once in the constructor and used without a null check.
        /// </summary>
        SsoManagement m_SsoManagement;
        /// <summary>
        /// Passed as the culture argument to every StringResource lookup; nothing in this class
        /// assigns it after its initializer.
        /// </summary>
        string m_Culture = string.Empty;

        /// <summary>
        /// Markup fragments are joined by plain string appends with no XML writer, so each start
        /// tag here needs its matching stop tag appended later in the same method for the output to
        /// stay well formed.
        /// </summary>
        private const string XML_HEADER = @"<?xml version=""1.0""?>";
        private const string XML_DATASTART = @"<data>";
        private const string XML_DATASTOP = @"</data>";
        private const string XML_HEADLINESTART = @"<header>";
        private const string XML_HEADLINESTOP = @"</header>";
        private const string XML_ROWSSTART = @"<rows>";
        private const string XML_ROWSSTOP = @"</rows>";
        private const string XML_ROWSTART = @"<row><columns>";
        /// <summary>
        /// Marks the first row as the caption row through its header attribute; data rows use
        /// XML_ROWSTART instead.
        /// </summary>
        private const string XML_ROWHEADERSTART = @"<row header=""1""><columns>";
        private const string XML_ROWSTOP = @"</columns></row>";
        private const string XML_COLUMNSTART = @"<column>";
        /// <summary>
        /// The {0} placeholder is filled by string.Replace in CreateMismatchColumn, not by
        /// string.Format, so other braces in the template are left alone.
        /// </summary>
        private const string XML_COLUMNSTARTRED = @"<column color=""red"" message=""{0}"">";
        /// <summary>
        /// Used only for the two leading cells of the header row, which sit above the two
        /// row-header columns of each data row.
        /// </summary>
        private const string XML_COLUMNGREYSTART = @"<column description=""1"">";
        private const string XML_COLUMNSTOP = @"</column>";
        private const string XML_VALUESTART = @"<value>";
        /// <summary>
        /// An empty value flagged with showimage is how a true boolean is rendered; the cell has no
        /// text of its own.
        /// </summary>
        private const string XML_VALUESTARTIMAGE = @"<value showimage=""1"">";
        private const string XML_VALUESTARTBOLD = @"<value bold=""1"">";
        private const string XML_VALUESTOP = @"</value>";
        /// <summary>
        /// The self-closing value element is what every empty cell contains.
        /// </summary>
        private const string XML_VALUEEMPTY = @"<value/>";
        private const string XML_YES = "&#x2713;";
        private const string XML_Question = "&#63;";
        /// <summary>
        /// A single space rather than an empty string, so blank captions and blank row headers
        /// still produce a value element with text.
        /// </summary>
        private const string BLANK = " ";

        /// <summary>
        /// enumeration to describe column type
        /// </summary>
        private enum ColumnHeaderType
        {
            /// <summary>
            /// The values are grouped the way the header row uses them: Security and
            /// PasswordSetting are group captions and Blank fills the group slot of the other
            /// columns in a group.
            /// </summary>
            Unknown, Blank, Security, AccountDisabled, PasswordNeverExpires, UserMustChangePassword, FailedLoginAttemps, PasswordExpiration,
            LastPasswordChange, ValidStartDate, ValidEndDate,
            PasswordSetting, MinPasswordLength, MaxPasswordLength, PasswordPeriod, MaxNumberOfRepeatedChars, MaxNumberOfPasswordHistory,
            PasswordCaseSensitive, AllowUsernameAsPassword, PasswordRequiresLowerCaseChar, PasswordRequiresUpperCaseChar, PasswordRequiresNumberChar, PasswordRequiresSpecialChar
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="management">instance of an SSO management instance</param>
        public UserSecurityList(SsoManagement management)
        {
            // Stored without a null check, so a null argument fails on the next line.
            m_SsoManagement = management;
            // The settings are refreshed only here, so a long-lived instance keeps reporting the
            // global values loaded at construction time.
            m_SsoManagement.SsoSetting.Refresh();
        }

        /// <summary>
        /// Get column header string depends on enumeration type
        /// </summary>
        /// <param name="columnType">column type enumeration</param>
        /// <returns>string of column header name</returns>
        private string GetColumnHeaderName(ColumnHeaderType columnType)
        {
        	// Maps a column type to its caption through a switch; every type except Blank and
        	// Unknown is looked up in StringResource with m_Culture, and a value not handled by
        	// the switch returns the empty string set here.
        	string resultString = string.Empty;
            switch (columnType)
            {
                // Blank yields a single space, which leaves the group slot of a header column
                // visually empty.
                case ColumnHeaderType.Blank:
                    resultString = BLANK;
                    break;
                case ColumnHeaderType.Security:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_Security, m_Culture);
                    break;
                // Unknown yields the empty string, which is the same result a value missing from
                // the switch gets.
                case ColumnHeaderType.Unknown:
                    resultString = string.Empty;
                    break;
                case ColumnHeaderType.AccountDisabled:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_AccountDisabled, m_Culture);
                    break;
                case ColumnHeaderType.PasswordNeverExpires:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordNeverExpires, m_Culture);
                    break;
                case ColumnHeaderType.UserMustChangePassword:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_UserMustChangePassword, m_Culture);
                    break;
                case ColumnHeaderType.FailedLoginAttemps:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_FailedLoginAttemps, m_Culture);
                    break;
                case ColumnHeaderType.PasswordExpiration:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordExpiration, m_Culture);
                    break;
                case ColumnHeaderType.LastPasswordChange:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_LastPasswordChange, m_Culture);
                    break;
                case ColumnHeaderType.ValidStartDate:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_ValidStartDate, m_Culture);
                    break;
                case ColumnHeaderType.ValidEndDate:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_ValidEndDate, m_Culture);
                    break;
                case ColumnHeaderType.PasswordSetting:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordSetting, m_Culture);
                    break;
                case ColumnHeaderType.MinPasswordLength:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_MinPasswordLength, m_Culture);
                    break;
                case ColumnHeaderType.MaxPasswordLength:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_MaxPasswordLength, m_Culture);
                    break;
                case ColumnHeaderType.PasswordPeriod:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordPeriod, m_Culture);
                    break;
                case ColumnHeaderType.MaxNumberOfRepeatedChars:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_MaxNumberOfRepeatedChars, m_Culture);
                    break;
                case ColumnHeaderType.MaxNumberOfPasswordHistory:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_MaxNumberOfPasswordHistory, m_Culture);
                    break;
                case ColumnHeaderType.PasswordCaseSensitive:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordCaseSensitive, m_Culture);
                    break;
                case ColumnHeaderType.AllowUsernameAsPassword:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_AllowUsernameAsPassword, m_Culture);
                    break;
                case ColumnHeaderType.PasswordRequiresLowerCaseChar:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordRequiresLowerCaseChar, m_Culture);
                    break;
                case ColumnHeaderType.PasswordRequiresUpperCaseChar:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordRequiresUpperCaseChar, m_Culture);
                    break;
                case ColumnHeaderType.PasswordRequiresNumberChar:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordRequiresNumberChar, m_Culture);
                    break;
                case ColumnHeaderType.PasswordRequiresSpecialChar:
                    resultString = StringResource.Singleton.GetString(ResourceIDs.Cap_PasswordRequiresSpecialChar, m_Culture);
                    break;
            }
            return resultString;
        }

        /// <summary>
        /// Creates the XML value
        /// </summary>
        /// <param name="Text">String for data</param>
        private string CreateValue(string Text)
        {
            // Wraps Text in a value element without escaping it, so callers must pass text that is
            // already valid markup; account names are sent through HtmlEncode first for this
            // reason.
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_VALUESTART);
            xmlBuilder.Append(Text);
            xmlBuilder.Append(XML_VALUESTOP);
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Same as CreateValue but with the bold attribute set; the text is also inserted without
        /// escaping.
        /// </summary>
        private string CreateBoldValue(string Text)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_VALUESTARTBOLD);
            xmlBuilder.Append(Text);
            xmlBuilder.Append(XML_VALUESTOP);
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Returns the self-closing empty value element that CreateEmptyColumn and
        /// CreateDescriptionColumn place inside a column.
        /// </summary>
        private string CreateEmptyValue()
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_VALUEEMPTY);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Produces a bold value whose content is the character reference stored in XML_Question.
        /// </summary>
        private string CreateMismatchValue()
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_VALUESTARTBOLD);
            xmlBuilder.Append(XML_Question);
            xmlBuilder.Append(XML_VALUESTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Produces an empty value with showimage set; CreateImageColumn wraps it to render a true
        /// boolean.
        /// </summary>
        private string CreateImageValue()
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_VALUESTARTIMAGE);
            xmlBuilder.Append(XML_VALUESTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Wraps one CreateValue result in a plain column; for example "5" becomes a column
        /// containing a value element with 5 in it.
        /// </summary>
        private string CreateColumn(string Text)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNSTART);
            xmlBuilder.Append(CreateValue(Text));
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Builds a description-flagged column holding an empty value; the header row starts with
        /// two of these so it lines up with the two row-header columns of the data rows.
        /// </summary>
        private string CreateDescriptionColumn()
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNGREYSTART);
            xmlBuilder.Append(CreateEmptyValue());
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Builds a column with the caption of columnType and, when stringValue is not null, a
        /// second value element with that text in the same column.
        /// </summary>
        private string CreateColumnHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNSTART);
            xmlBuilder.Append(this.CreateValue(this.GetColumnHeaderName(columnType)));
            // A null stringValue only leaves out the second value; it does not add a blank
            // placeholder.
            if (stringValue != null)
            {
                xmlBuilder.Append(this.CreateValue(stringValue));
            }
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Stacks two captions as two value elements inside one header column, the group caption
        /// first; for example Security over AccountDisabled gives the captions for the Security
        /// group and the account-disabled field in a single column.
        /// </summary>
        private string CreateColumnHeader(ColumnHeaderType columnType1, ColumnHeaderType columnType2)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNSTART);
            xmlBuilder.Append(CreateValue(GetColumnHeaderName(columnType1)));
            xmlBuilder.Append(CreateValue(GetColumnHeaderName(columnType2)));
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Emits two columns: the caption of columnType and then stringValue, where a null
        /// stringValue is replaced with BLANK so the second column is never missing.
        /// </summary>
        private string CreateRowHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNSTART);
            xmlBuilder.Append(CreateValue(GetColumnHeaderName(columnType)));
            xmlBuilder.Append(XML_COLUMNSTOP);

            xmlBuilder.Append(XML_COLUMNSTART);
            // Falling back to BLANK keeps the column count fixed when the text is null.
            if (stringValue != null) { xmlBuilder.Append(CreateValue(stringValue)); }
            else { xmlBuilder.Append(CreateValue(BLANK)); }
            xmlBuilder.Append(XML_COLUMNSTOP);

            return xmlBuilder.ToString();
        }
        /// <summary>
        /// Emits one row-header column; each data row calls it twice so that its first two columns
        /// line up with the two description columns of the header row.
        /// </summary>
        private string CreateRowHeader(string stringValue)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNSTART);
            if (stringValue != null) { xmlBuilder.Append(CreateValue(stringValue)); }
            else { xmlBuilder.Append(CreateValue(BLANK)); }
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Builds a red column whose message attribute receives Message and whose content is the
        /// bold value from CreateMismatchValue.
        /// </summary>
        private string CreateMismatchColumn(string Message)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            // Message is substituted into the attribute text as it is, without any encoding step
            // in this method.
            xmlBuilder.Append(XML_COLUMNSTARTRED.Replace("{0}", Message));
            xmlBuilder.Append(CreateMismatchValue());
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// A column holding the showimage value; this is the true case of CreateBooleanColumn.
        /// </summary>
        private string CreateImageColumn()
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNSTART);
            xmlBuilder.Append(CreateImageValue());
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// A column holding an empty value; used for false booleans, unset dates, non-positive
        /// global numbers and columns that do not apply to a row type.
        /// </summary>
        private string CreateEmptyColumn()
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_COLUMNSTART);
            xmlBuilder.Append(CreateEmptyValue());
            xmlBuilder.Append(XML_COLUMNSTOP);
            return xmlBuilder.ToString();
        }
        /// <summary>
        /// True becomes an image column and false becomes an empty column, so a cleared flag looks
        /// the same as a column that does not apply.
        /// </summary>
        private string CreateBooleanColumn(bool value)
        {
            if (value) { return CreateImageColumn(); }
            else { return CreateEmptyColumn(); }
        }
        /// <summary>
        /// Only positive numbers are shown; zero or a negative setting renders as empty. For
        /// example 8 gives a column with 8 and 0 gives an empty column.
        /// </summary>
        private string CreateIntegerColumn(int global)
        {
            if (global > 0) { return CreateColumn(global.ToString()); }
            else { return CreateEmptyColumn(); }
        }
        /// <summary>
        /// The per-user override wins whenever it has a value, even zero or a negative number, and
        /// only a null override falls back to the global rule. Examples: user 0 and global 8 gives
        /// 0; user null and global 8 gives 8; user null and global 0 gives an empty column.
        /// </summary>
        private string CreateIntegerColumn(int? user, int global)
        {
            // A user value is printed as it is, without the greater-than-zero check that the
            // global fallback gets.
            if (user != null) { return CreateColumn(user.Value.ToString()); }
            if (global > 0) { return CreateColumn(global.ToString()); }
            return CreateEmptyColumn();
        }
        /// <summary>
        /// Same override rule as the integer overload: a non-null user value decides the cell,
        /// otherwise the global flag does. For example user false and global true renders empty,
        /// while user null and global true renders the image.
        /// </summary>
        private string CreateBooleanColumn(Nullable<bool> user, bool global)
        {
            if (user != null) { return CreateBooleanColumn(user.Value); }
            return CreateBooleanColumn(global);
        }


        /// <summary>
        /// Wraps Text in a header element without escaping it.
        /// </summary>
        private string CreateHeadline(string Text)
        {
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(XML_HEADLINESTART);
            xmlBuilder.Append(Text);
            xmlBuilder.Append(XML_HEADLINESTOP);
            return xmlBuilder.ToString();
        }



        #region Public
        /// <summary>
        /// Initialize the data for user security list
        /// </summary>
        public void InitializeUserSecurity()
        {
            // Only the manual-user collection is refreshed here; manual groups, custom users and
            // custom groups are read as they stand when the XML is built.
            m_SsoManagement.ManualUsers.Refresh();
        }
        #endregion


        #region Service methods
        /// <summary>
        /// Method to check whether account is disabled for user
        /// </summary>
        /// <param name="oObject">user or group object</param>
        /// <param name="dbDate">database time right now</param>
        /// <returns>true if the account is disabled or not valid at the given date</returns>
        private bool IsAccountDisabled(object oObject, DateTime dbDate)
        {
            // Starts as false so an object of none of the four SSO account types handled below
            // reports as enabled.
            bool isAccountDisabled = false;

            // Each of the four type checks applies the same rule: an explicit disabled flag wins,
            // otherwise the account counts as disabled when its validity period does not include
            // dbDate.
            if (oObject is SsoManualUser)
            {
                SsoManualUser user = oObject as SsoManualUser;
                // The validity check runs only when the disabled flag is clear; both paths give
                // the same result, so the order only saves the date comparison.
                if (user.AccountDisabled) { isAccountDisabled = true; }
                else if (!user.ValidityDate.IsValidDate(dbDate)) { isAccountDisabled = true; }
            }
            if (oObject is SsoManualGroup)
            {
                SsoManualGroup group = oObject as SsoManualGroup;
                if (group.AccountDisabled) { isAccountDisabled = true; }
                else if (!group.ValidityDate.IsValidDate(dbDate)) { isAccountDisabled = true; }
            }
            if (oObject is SsoCustomUser)
            {
                SsoCustomUser user = oObject as SsoCustomUser;
                if (user.AccountDisabled) { isAccountDisabled = true; }
                else if (!user.ValidityDate.IsValidDate(dbDate)) { isAccountDisabled = true; }
            }
            if (oObject is SsoCustomGroup)
            {
                SsoCustomGroup group = oObject as SsoCustomGroup;
                if (group.AccountDisabled) { isAccountDisabled = true; }
                else if (!group.ValidityDate.IsValidDate(dbDate)) { isAccountDisabled = true; }
            }
            // Any matching branch can only set the flag to true, never reset it.
            return isAccountDisabled;
        }
        
        #endregion

        #region data26 security list
        /// <summary>
        /// Function to get the XML string of the user security list
        /// </summary>
        /// <returns>XML string with global settings, users and groups</returns>
        public string GetUserSecurityXML()
        {
            // Builds the whole document in one pass: header row, global-settings row, an empty
            // separator row and then the account rows in four groups. Every row has 21 columns, 2
            // row headers followed by 19 data columns, and that count must stay equal across all
            // row kinds.
            StringBuilder xmlBuilder = new StringBuilder();

            // The declaration and the outer data element are opened here and closed at the end of
            // the method, after the rows element.
            xmlBuilder.Append(XML_HEADER);
            xmlBuilder.Append(XML_DATASTART);
            {
                #region Header
                // Read as it was loaded by the constructor's refresh; nothing in this method
                // refreshes it again.
                SsoSetting setting = m_SsoManagement.SsoSetting;
                xmlBuilder.Append(XML_ROWSSTART);
                {
                    #region Header
                    // The caption row: 2 description cells followed by 19 stacked captions, one
                    // per data column.
                    xmlBuilder.Append(XML_ROWHEADERSTART);
                    {
                        // These two cells stand above the name and type columns of every data row.
                        xmlBuilder.Append(CreateDescriptionColumn());
                        xmlBuilder.Append(CreateDescriptionColumn());
                        // Only the first column of each group carries the group caption; the
                        // others use Blank so the caption is not repeated.
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Security, ColumnHeaderType.AccountDisabled));
                        // Adding or moving a caption here requires the same change at the same
                        // position in the global row, the separator row and all four account row
                        // loops.
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordNeverExpires));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.UserMustChangePassword));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.FailedLoginAttemps));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordExpiration));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.LastPasswordChange));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.ValidStartDate));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.ValidEndDate));
                        // Starts the password-setting group; these 11 columns are the ones that
                        // read global values in the global row and per-user overrides in
                        // manual-user rows.
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.PasswordSetting, ColumnHeaderType.MinPasswordLength));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.MaxPasswordLength));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordPeriod));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.MaxNumberOfRepeatedChars));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.MaxNumberOfPasswordHistory));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordCaseSensitive));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.AllowUsernameAsPassword));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordRequiresLowerCaseChar));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordRequiresUpperCaseChar));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordRequiresNumberChar));
                        xmlBuilder.Append(CreateColumnHeader(ColumnHeaderType.Blank, ColumnHeaderType.PasswordRequiresSpecialChar));
                    }
                    xmlBuilder.Append(XML_ROWSTOP);
                    #endregion
                    #region Global security setting
                    // The global row leaves the first 8 data columns empty because they describe
                    // individual accounts, and fills the last 11 from the settings.
                    xmlBuilder.Append(XML_ROWSTART);
                    {
                        // The row-header text comes from the resources and is not passed through
                        // HtmlEncode.
                        xmlBuilder.Append(CreateRowHeader(StringResource.Singleton.GetString(ResourceIDs.Cap_GlobalSetting, m_Culture)));
                        xmlBuilder.Append(CreateRowHeader(BLANK));
                        xmlBuilder.Append(CreateEmptyColumn()); // Account disabled
                        xmlBuilder.Append(CreateEmptyColumn()); // Password never expires
                        xmlBuilder.Append(CreateEmptyColumn()); // Must change password
                        xmlBuilder.Append(CreateEmptyColumn()); // Failed login attempts

                        xmlBuilder.Append(CreateEmptyColumn()); // Password expiration
                        xmlBuilder.Append(CreateEmptyColumn()); // Last password change
                        xmlBuilder.Append(CreateEmptyColumn()); // From valid date
                        xmlBuilder.Append(CreateEmptyColumn()); // End valid date

                        // Non-positive global limits render as empty cells through the
                        // single-argument overload.
                        xmlBuilder.Append(CreateIntegerColumn(setting.PasswordMinimumLength));
                        xmlBuilder.Append(CreateIntegerColumn(setting.PasswordMaximumLength));
                        xmlBuilder.Append(CreateIntegerColumn(setting.PasswordLifeTime));
                        xmlBuilder.Append(CreateIntegerColumn(setting.MaximumRepeatedChars));
                        xmlBuilder.Append(CreateIntegerColumn(setting.PasswordMaximumHistorySize));
                        // These six flags render as an image when true and as empty when false.
                        xmlBuilder.Append(CreateBooleanColumn(setting.PasswordCaseSensitive));
                        xmlBuilder.Append(CreateBooleanColumn(setting.AllowNameAsPassword));
                        xmlBuilder.Append(CreateBooleanColumn(setting.UseLowerChar));
                        xmlBuilder.Append(CreateBooleanColumn(setting.UserUpperChar));
                        xmlBuilder.Append(CreateBooleanColumn(setting.UseNumberChar));
                        xmlBuilder.Append(CreateBooleanColumn(setting.UseSpecialChar));
                    }
                    xmlBuilder.Append(XML_ROWSTOP);
                    #endregion
                }
                // An all-empty separator row of the same 21 columns, written between the global
                // row and the account rows.
                xmlBuilder.Append(XML_ROWSTART);
                {
                    
                    xmlBuilder.Append(CreateRowHeader(BLANK));
                    xmlBuilder.Append(CreateRowHeader(BLANK));
                    xmlBuilder.Append(CreateEmptyColumn()); // Account disabled
                    xmlBuilder.Append(CreateEmptyColumn()); // Password never expires
                    xmlBuilder.Append(CreateEmptyColumn()); // Must change password
                    xmlBuilder.Append(CreateEmptyColumn()); // Failed login attempts

                    xmlBuilder.Append(CreateEmptyColumn()); // Password expiration
                    xmlBuilder.Append(CreateEmptyColumn()); // Last password change
                    xmlBuilder.Append(CreateEmptyColumn()); // From valid date
                    xmlBuilder.Append(CreateEmptyColumn()); // End valid date

                    xmlBuilder.Append(CreateEmptyColumn()); // Min password length
                    xmlBuilder.Append(CreateEmptyColumn()); // Max password length
                    xmlBuilder.Append(CreateEmptyColumn()); // Password Period
                    xmlBuilder.Append(CreateEmptyColumn()); // Maximum number of repated chars
                    xmlBuilder.Append(CreateEmptyColumn()); // Max password history size

                    xmlBuilder.Append(CreateEmptyColumn()); // Passwords are case sensitive
                    xmlBuilder.Append(CreateEmptyColumn()); // Allow authorisation name as password
                    xmlBuilder.Append(CreateEmptyColumn()); // Passwords require lower case char
                    xmlBuilder.Append(CreateEmptyColumn()); // Passwords require upper case char
                    xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one number
                    xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one special char
                }
                xmlBuilder.Append(XML_ROWSTOP);
                #endregion
                #region Detail
                {
                    // A SortedList orders manual users by name; Add throws on a duplicate key, so
                    // two manual users with the same name stop the build with an exception.
                    SortedList<string, SsoManualUser> localUsers = new SortedList<string, SsoManualUser>();
                    // Presizing to the known count plus 10 avoids regrowing the list while it is
                    // filled.
                    localUsers.Capacity = m_SsoManagement.ManualUsers.Count + 10;
                    // DateTime.Now is only the fallback; it stays in use for every validity check
                    // when there are no manual users.
                    DateTime dbDate = DateTime.Now;
                    bool dbDateRequested = false;

                    for (int i = 0; i < m_SsoManagement.ManualUsers.Count; i++) 
                    { 
                        // Filling the sorted list first and writing rows in a second loop is what
                        // makes the output order alphabetical rather than collection order.
                        localUsers.Add(m_SsoManagement.ManualUsers[i].Name, m_SsoManagement.ManualUsers[i]);
                        // The database time is fetched only once, from the first manual user's
                        // root, and then reused for all users and groups, so every row is judged
                        // against the same moment.
                        if(!dbDateRequested) 
                        { 
                            dbDate = m_SsoManagement.ManualUsers[i].Root().GetDatabaseTime(); 
                            dbDateRequested = true;
                        }
                    }
                    // Values[i] walks the sorted list in key order.
                    for (int i = 0; i < localUsers.Count; i++)
                    {
                        SsoManualUser oUser = localUsers.Values[i];

                        xmlBuilder.Append(XML_ROWSTART);
                        // Names are HTML-encoded here because CreateValue inserts text without
                        // escaping it.
                        xmlBuilder.Append(CreateRowHeader(HtmlEncode(oUser.Name)));
                        xmlBuilder.Append(CreateRowHeader(StringResource.Singleton.GetString(ResourceIDs.Cap_User, m_Culture)));
                        // The disabled column combines the explicit flag and the validity period
                        // checked against the database time.
                        xmlBuilder.Append(CreateBooleanColumn(IsAccountDisabled(oUser, dbDate)));
                        // Rendered under the password-never-expires caption, matching the header
                        // position.
                        xmlBuilder.Append(CreateBooleanColumn(oUser.PasswordLifetimeCheckDisabled));
                        xmlBuilder.Append(CreateBooleanColumn(oUser.ForcePasswordChange));
                        // The failed-login count is always printed, including 0, unlike integer
                        // settings where non-positive values render empty.
                        xmlBuilder.Append(CreateColumn(oUser.BadLoginCount.ToString()));
                        // An expiration date is shown only when ForcePasswordChange is set;
                        // otherwise the cell is empty.
                        if (oUser.ForcePasswordChange)
                        {
                            DateTime expirationDate = oUser.PasswordDate;
                            // Expiration is the password date plus the global lifetime in days,
                            // not the user's override; for example a lifetime of 90 gives the
                            // password date plus 90 days, and a lifetime of 0 gives the password
                            // date itself.
                            expirationDate = expirationDate.AddDays(Convert.ToDouble(setting.PasswordLifeTime));
                            xmlBuilder.Append(CreateColumn(expirationDate.ToShortDateString()));
                        }
                        else
                        {
                            xmlBuilder.Append(CreateEmptyColumn());
                        }
                        // Dates are formatted with ToShortDateString, so their format follows the
                        // current thread culture rather than m_Culture.
                        xmlBuilder.Append(CreateColumn(oUser.PasswordDate.ToShortDateString()));
                        ValidityDate validDates = oUser.ValidityDate;
                        // Start and end dates are shown only when set, otherwise the cells are
                        // empty, keeping the column count at 21.
                        if (validDates.IsStartSet) { xmlBuilder.Append(CreateColumn(validDates.StartDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }
                        if (validDates.IsEndSet) { xmlBuilder.Append(CreateColumn(validDates.EndDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }
                        UserSecurity userSecurity = oUser.Security;
                        // Each password setting shows the user's override when it is set and
                        // otherwise falls back to the global value with the global display rules.
                        xmlBuilder.Append(CreateIntegerColumn(userSecurity.MinimumPasswordLength, setting.PasswordMinimumLength));
                        xmlBuilder.Append(CreateIntegerColumn(userSecurity.MaximumPasswordLength, setting.PasswordMaximumLength));
                        xmlBuilder.Append(CreateIntegerColumn(userSecurity.MaximumPasswordLifeTime, setting.PasswordLifeTime));
                        xmlBuilder.Append(CreateIntegerColumn(userSecurity.MaximumNumberOfRepeatedCharacters, setting.MaximumRepeatedChars));
                        xmlBuilder.Append(CreateIntegerColumn(userSecurity.MaximumPasswordHistorySize, setting.PasswordMaximumHistorySize));
                        // Boolean overrides follow the same rule: a non-null user value decides
                        // the cell, a null one defers to the global flag.
                        xmlBuilder.Append(CreateBooleanColumn(userSecurity.UseCaseSensitivePassword, setting.PasswordCaseSensitive));
                        xmlBuilder.Append(CreateBooleanColumn(userSecurity.AllowNameAsPassword, setting.AllowNameAsPassword));
                        xmlBuilder.Append(CreateBooleanColumn(userSecurity.RequestLowerCharInPassword, setting.UseLowerChar));
                        xmlBuilder.Append(CreateBooleanColumn(userSecurity.RequestUpperCharInPassword, setting.UserUpperChar));
                        xmlBuilder.Append(CreateBooleanColumn(userSecurity.RequestNumberInPassword, setting.UseNumberChar));
                        xmlBuilder.Append(CreateBooleanColumn(userSecurity.RequestSpecialCharInPassword, setting.UseSpecialChar));
                        xmlBuilder.Append(XML_ROWSTOP);
                    }

                    // Manual groups are ordered by name the same way as users, and a duplicate
                    // group name also makes Add throw.
                    SortedList<string, SsoManualGroup> localGroups = new SortedList<string, SsoManualGroup>();
                    localGroups.Capacity = m_SsoManagement.ManualGroups.Count + 10;
                    // The list is filled completely before any group row is written.
                    for (int i = 0; i < m_SsoManagement.ManualGroups.Count; i++) 
                    { localGroups.Add(m_SsoManagement.ManualGroups[i].Name, m_SsoManagement.ManualGroups[i]); }
                    for (int i = 0; i < localGroups.Count; i++)
                    {
                        SsoManualGroup oGroup = localGroups.Values[i];

                        xmlBuilder.Append(XML_ROWSTART);
                        xmlBuilder.Append(CreateRowHeader(HtmlEncode(oGroup.Name)));
                        xmlBuilder.Append(CreateRowHeader(StringResource.Singleton.GetString(ResourceIDs.Cap_Group, m_Culture)));
                        // Groups share dbDate with users, so when no manual user exists the local
                        // clock is used instead of the database time.
                        xmlBuilder.Append(CreateBooleanColumn(IsAccountDisabled(oGroup, dbDate)));
                        // Groups have no password data, so every password-related column is empty
                        // while validity dates are still shown.
                        xmlBuilder.Append(CreateEmptyColumn()); // Password never expires
                        xmlBuilder.Append(CreateEmptyColumn()); // Must change password
                        xmlBuilder.Append(CreateEmptyColumn()); // Failed login attempts

                        xmlBuilder.Append(CreateEmptyColumn()); // Password expiration
                        xmlBuilder.Append(CreateEmptyColumn()); // Last password change
                        // Validity dates are the only account-specific values besides the disabled
                        // flag shown for a group.
                        ValidityDate validDates = oGroup.ValidityDate;
                        if (validDates.IsStartSet) { xmlBuilder.Append(CreateColumn(validDates.StartDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }
                        if (validDates.IsEndSet) { xmlBuilder.Append(CreateColumn(validDates.EndDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }
						// These 11 empty columns keep the group row aligned with the
						// password-setting captions.
						xmlBuilder.Append(CreateEmptyColumn()); // Min password length
						xmlBuilder.Append(CreateEmptyColumn()); // Max password length
						xmlBuilder.Append(CreateEmptyColumn()); // Password Period
						xmlBuilder.Append(CreateEmptyColumn()); // Maximum number of repated chars
						xmlBuilder.Append(CreateEmptyColumn()); // Max password history size

						xmlBuilder.Append(CreateEmptyColumn()); // Passwords are case sensitive
						xmlBuilder.Append(CreateEmptyColumn()); // Allow authorisation name as password
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require lower case char
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require upper case char
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one number
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one special char
                        xmlBuilder.Append(XML_ROWSTOP);

                    }

                    // Custom users are keyed by the text of their SSO type followed directly by
                    // the name, so rows are ordered by provider type first and then by name; for
                    // example type text "X" and name "bob" give key "Xbob".
                    SortedList<string, SsoCustomUser> oCustomUsers = new SortedList<string, SsoCustomUser>();
                    oCustomUsers.Capacity = m_SsoManagement.CustomUsers.Count + 10;
                    for (int i = 0; i < m_SsoManagement.CustomUsers.Count; i++)
                    {
                        SsoCustomUser user = m_SsoManagement.CustomUsers[i];
                        // Custom users whose provider lookup returns null are left out of the list
                        // and get no row.
                        if (m_SsoManagement.Providers[user.SSOType] != null)
                        {
                            // The key has no separator, so two different type and name pairs that
                            // concatenate to the same text collide and make Add throw.
                            oCustomUsers.Add(user.SSOType.ToString() + user.Name, user);
                        }
                    }
                    for (int i = 0; i < oCustomUsers.Count; i++)
                    {
                        SsoCustomUser oUser = oCustomUsers.Values[i];

                        xmlBuilder.Append(XML_ROWSTART);
                        xmlBuilder.Append(CreateRowHeader(HtmlEncode(oUser.Name)));
                        // The type column joins the provider name and the localized user caption
                        // with a single space.
                        xmlBuilder.Append(CreateRowHeader(oUser.GetProviderName() + " " + StringResource.Singleton.GetString(ResourceIDs.Cap_User, m_Culture)));
                        xmlBuilder.Append(CreateBooleanColumn(IsAccountDisabled(oUser, dbDate)));
                        xmlBuilder.Append(CreateEmptyColumn()); // Password never expires
                        xmlBuilder.Append(CreateEmptyColumn()); // Must change password
                        xmlBuilder.Append(CreateEmptyColumn()); // Failed login attempts
                        xmlBuilder.Append(CreateEmptyColumn()); // Password expiration
                        xmlBuilder.Append(CreateEmptyColumn()); // Last password change
                        ValidityDate validDates = oUser.ValidityDate;
                        if (validDates.IsStartSet) { xmlBuilder.Append(CreateColumn(validDates.StartDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }
                        if (validDates.IsEndSet) { xmlBuilder.Append(CreateColumn(validDates.EndDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }
						xmlBuilder.Append(CreateEmptyColumn()); // Min password length
						xmlBuilder.Append(CreateEmptyColumn()); // Max password length
						xmlBuilder.Append(CreateEmptyColumn()); // Password Period
						xmlBuilder.Append(CreateEmptyColumn()); // Maximum number of repated chars
						xmlBuilder.Append(CreateEmptyColumn()); // Max password history size

						xmlBuilder.Append(CreateEmptyColumn()); // Passwords are case sensitive
						xmlBuilder.Append(CreateEmptyColumn()); // Allow authorisation name as password
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require lower case char
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require upper case char
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one number
						xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one special char
                        xmlBuilder.Append(XML_ROWSTOP);
                    }

                    // Custom groups use the same key, provider filter and ordering as custom
                    // users.
                    SortedList<string, SsoCustomGroup> oCustomGroup = new SortedList<string, SsoCustomGroup>();
                    oCustomGroup.Capacity = m_SsoManagement.CustomGroups.Count + 10;
                    for (int i = 0; i < m_SsoManagement.CustomGroups.Count; i++) 
                    {
                        SsoCustomGroup group = m_SsoManagement.CustomGroups[i];
                        if (m_SsoManagement.Providers[group.SSOType] != null)
                        {
                            // Duplicate concatenated keys make Add throw here as well.
                            oCustomGroup.Add(group.SSOType.ToString() + group.Name, group);
                        }
                    }
                    for (int i = 0; i < oCustomGroup.Count; i++)
                    {
                        SsoCustomGroup oGroup = oCustomGroup.Values[i];

                        xmlBuilder.Append(XML_ROWSTART);
                        xmlBuilder.Append(CreateRowHeader(HtmlEncode(oGroup.Name)));
                        // The type column joins the provider name and the localized group caption
                        // with a single space.
                        xmlBuilder.Append(CreateRowHeader(oGroup.GetProviderName() + " " + StringResource.Singleton.GetString(ResourceIDs.Cap_Group, m_Culture)));
                        xmlBuilder.Append(CreateBooleanColumn(IsAccountDisabled(oGroup, dbDate)));
                        xmlBuilder.Append(CreateEmptyColumn()); // Password never expires
                        xmlBuilder.Append(CreateEmptyColumn()); // Must change password
                        xmlBuilder.Append(CreateEmptyColumn()); // Failed login attempts

                        xmlBuilder.Append(CreateEmptyColumn()); // Password expiration
                        xmlBuilder.Append(CreateEmptyColumn()); // Last password change
                        ValidityDate validDates = oGroup.ValidityDate;
                        if (validDates.IsStartSet) { xmlBuilder.Append(CreateColumn(validDates.StartDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }

                        if (validDates.IsEndSet) { xmlBuilder.Append(CreateColumn(validDates.EndDate.ToShortDateString())); }
                        else { xmlBuilder.Append(CreateEmptyColumn()); }
                        xmlBuilder.Append(CreateEmptyColumn()); // Min password length
                        xmlBuilder.Append(CreateEmptyColumn()); // Max password length
                        xmlBuilder.Append(CreateEmptyColumn()); // Password Period
                        xmlBuilder.Append(CreateEmptyColumn()); // Maximum number of repated chars
                        xmlBuilder.Append(CreateEmptyColumn()); // Max password history size

                        xmlBuilder.Append(CreateEmptyColumn()); // Passwords are case sensitive
                        xmlBuilder.Append(CreateEmptyColumn()); // Allow authorisation name as password
                        xmlBuilder.Append(CreateEmptyColumn()); // Passwords require lower case char
                        xmlBuilder.Append(CreateEmptyColumn()); // Passwords require upper case char
                        xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one number
                        xmlBuilder.Append(CreateEmptyColumn()); // Passwords require at least one special char
                        xmlBuilder.Append(XML_ROWSTOP);
                    }
                }
                
                #endregion
                // Closes the rows element opened before the header row; the separator and all
                // account rows sit inside it.
                xmlBuilder.Append(XML_ROWSSTOP);
            }
            xmlBuilder.Append(XML_DATASTOP);
            // The result is a single string; nothing is cached, so each call rebuilds the XML from
            // the current collections.
            return xmlBuilder.ToString();
        }

        #endregion

        #region Service methodes
        /// <summary>
        /// Makes a string safe for inclusion in an HTML page.
        /// </summary>
        /// <param name="s">The string to encode.</param>
        /// <returns>The encoded version of the string.</returns>
        private string HtmlEncode(string s)
        {
            // Delegates to HttpUtility.HtmlEncode, which escapes characters such as ampersand and
            // angle brackets, so account names cannot break the XML structure that CreateValue
            // builds around them.
            return HttpUtility.HtmlEncode(s);
        }
        #endregion
    }
}
