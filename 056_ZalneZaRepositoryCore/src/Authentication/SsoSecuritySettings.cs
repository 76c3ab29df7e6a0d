/*
 * Builds a fixed snapshot of SSO password and login policy from a Hashtable of named values,
 * converting each entry once in the constructor. The values are then only read, either through the
 * properties or by ToUserSecuritySettings, which copies the password and login limits into a new
 * UserSecuritySettings. Nothing changes after construction, so one instance can be read any number
 * of times with the same result.
 */
namespace ZalneZa.Repository.Core.Authentication
{
    using System;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Common.Database.Common;

    /// <summary>
    /// Every field is readonly and set only in the constructor, so an instance never changes after
    /// it is built.
    /// </summary>
    internal class SsoSecuritySettings
    {             
        private readonly ObjectId _id;              
        private readonly string _name;                           
        private readonly string _description;          
        private readonly ObjectId _ssoGuid;            
        private readonly int _ticketTimeout;        
        private readonly int _passwordMinimumLength;            
        private readonly int _passwordMaximumLength;           
        private readonly int _passwordLifeTime;        
        private readonly int _passwordMaximumHistorySize;   
        private readonly int _maximumBadLogins;        
        private readonly int _maximumRepeatedChars;        
        private readonly bool _passwordCaseSensitive;          
        private readonly bool _useLowerChar;           
        private readonly bool _userUpperChar;          
        private readonly bool _useNumberChar;          
        private readonly bool _useSpecialChar;                 
        private readonly bool _allowNameAsPassword;                 
        private readonly bool _disablePasswordPolicy;                

        /// <summary>
        /// Reads each policy value by key. A missing Name key throws NullReferenceException,
        /// because Hashtable returns null and ToString is then called on it. Description becomes
        /// null when its key is missing or its value is not a string. Convert.ToInt32 and
        /// Convert.ToBoolean turn a missing key into 0 and false. String values are parsed, so "12"
        /// gives 12 and "True" gives true. An unparsable string throws FormatException, and a
        /// number out of Int32 range throws OverflowException.
        /// </summary>
        public SsoSecuritySettings(Hashtable settings)
        {
            _id = (ObjectId)settings["ID"];
            _name = settings["Name"].ToString();
            // Description is filled from the Description key.
            _description = settings["Description"] as string;
            _ssoGuid = (ObjectId)settings["SSOGuid"];
            _ticketTimeout = Convert.ToInt32(settings["TicketTimeout"]);
            _passwordMinimumLength = Convert.ToInt32(settings["PasswordMinimumLength"]);
            _passwordMaximumLength = Convert.ToInt32(settings["PasswordMaximumLength"]);
            _passwordLifeTime = Convert.ToInt32(settings["PasswordLifeTime"]);
            _passwordMaximumHistorySize = Convert.ToInt32(settings["PasswordMaximumHistorySize"]);
            _maximumBadLogins = Convert.ToInt32(settings["MaximumBadLogins"]);
            _maximumRepeatedChars = Convert.ToInt32(settings["MaximumRepeatedChars"]);
            _passwordCaseSensitive = Convert.ToBoolean(settings["PasswordCaseSensitive"]);
            _useLowerChar = Convert.ToBoolean(settings["UseLowerChar"]);
            // Reads the key spelled UserUpperChar; a value stored under any other key is not seen
            // here, and this field stays false.
            _userUpperChar = Convert.ToBoolean(settings["UserUpperChar"]);
            _useNumberChar = Convert.ToBoolean(settings["UseNumberChar"]);
            _useSpecialChar = Convert.ToBoolean(settings["UseSpecialChar"]);
            _allowNameAsPassword = Convert.ToBoolean(settings["AllowNameAsPassword"]);
            _disablePasswordPolicy = Convert.ToBoolean(settings["DisablePasswordPolicy"]);            
        }
      
        #region Public Properties
        public ObjectId Id { get { return _id; } }

        public string Name { get { return _name; } }

        public string Description { get { return _description; } }

        public ObjectId SsoId { get { return _ssoGuid; } }

        public int TicketTimeout { get { return _ticketTimeout; } }

        public int PasswordMinimumLength { get { return _passwordMinimumLength; } }

        public int PasswordMaximumLength { get { return _passwordMaximumLength; } }

        public int PasswordLifeTime { get { return _passwordLifeTime; } }

        public int PasswordMaximumHistorySize { get { return _passwordMaximumHistorySize; } }

        public int MaximumBadLogins { get { return _maximumBadLogins; } }

        public int MaximumRepeatedChars { get { return _maximumRepeatedChars; } }

        public bool PasswordCaseSensitive { get { return _passwordCaseSensitive; } }

        public bool UseLowerChar { get { return _useLowerChar; } }

        public bool UserUpperChar { get { return _userUpperChar; } }

        public bool UseNumberChar { get { return _useNumberChar; } }

        public bool UseSpecialChar { get { return _useSpecialChar; } }

        public bool AllowNameAsPassword { get { return _allowNameAsPassword; } }

        public bool DisablePasswordPolicy { get { return _disablePasswordPolicy; } }
        #endregion

        #region Public versions

        /// <summary>
        /// Builds a new UserSecuritySettings on each call, holding only the password and
        /// login-limit values. Id, Name, Description, SsoId, TicketTimeout and
        /// DisablePasswordPolicy are not carried over, so a caller that needs them must read this
        /// object.
        /// </summary>
        public UserSecuritySettings ToUserSecuritySettings()
        {
            // Several targets rename their source: MaximumBadLogins feeds MaximumBadLoginAttemps,
            // PasswordLifeTime feeds MaximumPasswordLifeTime, and each Use...Char flag feeds the
            // matching Request...InPassword flag.
            return new UserSecuritySettings
                {
                    AllowNameAsPassword = AllowNameAsPassword,
                    MaximumBadLoginAttemps = MaximumBadLogins,
                    MaximumNumberOfRepeatedCharacters = MaximumRepeatedChars,
                    MaximumPasswordHistorySize = PasswordMaximumHistorySize,
                    MaximumPasswordLength = PasswordMaximumLength,
                    MaximumPasswordLifeTime = PasswordLifeTime,
                    MinimumPasswordLength = PasswordMinimumLength,
                    RequestLowerCharInPassword = UseLowerChar,
                    RequestNumberInPassword = UseNumberChar,
                    RequestSpecialCharInPassword = UseSpecialChar,
                    RequestUpperCharInPassword = UserUpperChar,
                    UseCaseSensitivePassword = PasswordCaseSensitive
                    
                };            
        }


        #endregion

    }
}
