using System;
using System.Data;
using SessionOpenMode = AlnoLix.Tools.SSO.SessionOpenMode;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerAPI.Database
{
    /// <summary>
    /// Login surface of a single sign-on database, plus its password policy and session settings,
    /// for administration tools.
    /// </summary>
    public interface ISsoConnection
    {
        bool LoginSso(String repositoryName, String culture, bool allowUpdateDatabase);
 
        /// <summary>
        /// These overloads take a registration object in place of a name. allowUpdateDatabase is
        /// passed through to the login on every overload.
        /// </summary>
        bool LoginSso(IRepositoryRegistration commonObjectStore, String culture, bool allowUpdateDatabase);

        /// <summary>
        /// The overloads with userName and authobjIDs log in on behalf of an explicit user and set
        /// of authorization objects, not the current user.
        /// </summary>
        bool LoginSso(String repositoryName, String userName, String[] authobjIDs, String culture, bool allowUpdateDatabase);

        bool LoginSso(IRepositoryRegistration commonObjectStore, String userName, String[] authobjIDs, String culture, bool allowUpdateDatabase);

        DataTable GetSsoPermissions();

        bool HasSsoPermission(string permissionId);

        /// <summary>
        /// Typed overload of the string-id check. The numeric value of the enum is part of the
        /// contract.
        /// </summary>
        bool HasSsoPermission(SsoPermissionType permission);
        /// <summary>
        /// The id of the SSO database
        /// </summary>
        String SsoId { get; }
        /// <summary>
        /// The maximum number of idle minutes before a session is closed.
        /// Zero means infinite timeout.
        /// </summary>
        long SsoTimeoutMinutes { get; set; }
        /// <summary>
        /// Name of the SSO database
        /// </summary>
        String SsoName { get; set; }
        /// <summary>
        /// Description of the SSO database
        /// </summary>
        String SsoDescription { get; set; }
        /// <summary>
        /// The minimum length in characters for a password.
        /// If MinLength == MaxLength length is equal as expected
        /// MinLength, MaxLength must be between 0 and 255.
        /// </summary>
        int MinimumPasswordLength { get; set; }
        /// <summary>
        /// The maximum length in characters for a password.
        /// If MinLength == MaxLength length is equal as expected
        /// MinLength, MaxLength must be between 0 and 255.
        /// </summary>
        int MaximumPasswordLength { get; set; }
        /// <summary>
        /// The maximum amount of bad login attemps 
        /// Zero means infinite.
        /// If the limit is exceeded the user loggin will be locked. Only an admin at console can unlock the user.
        /// </summary>
        int MaximumBadLoginAttemps { get; set; }
        /// <summary>
        /// The maximum lifetime of an password in days.
        /// Zero means infinite lifetime.
        /// </summary>
        int MaximumPasswordLifetime { get; set; }
        /// <summary>
        /// The size of the password history.
        /// We store the hash of all passwords up to HistorySize long.
        /// If set to zero, the user password is not stored.
        /// </summary>
        int MaximumPasswordHistorySize { get; set; }
        /// <summary>
        /// If the PasswordCaseSensitive flag is set the case of the password is important. 
        /// However the login initials are always case insensitive. 
        /// If the CaseSensitive flag is cleared passwords "PaSsWorD" and "password" are the same passwords.
        /// </summary>
        bool UseCaseSensitivePassword { get; set; }
        /// <summary>
        /// The maximum number of repeated characters the password is containing
        /// </summary>
        int MaximumNumberOfRepeatedCharacters { get; set; }
        /// <summary>
        /// If set, the password must be containing at least a lower part
        /// </summary>
        bool RequestLowerCharInPassword { get; set; }
        /// <summary>
        /// If set, the password must be containing at least a upper part
        /// </summary>
        bool RequestUpperCharInPassword { get; set; }
        /// <summary>
        /// If set, the password must be containing at least one number
        /// </summary>
        bool RequestNumberInPassword { get; set; }
        /// <summary>
        /// If set, the password must be containing at least one special character
        /// </summary>
        bool RequestSpeacialCharInPassword { get; set; }
        /// <summary>
        /// If set, the password can be identical to the username
        /// </summary>
        bool AllowNameAsPassword { get; set; }
        /// <summary>
        ///  If set, overwrite all password policy settings. Disable all checks.
        /// </summary>
        bool DisablePasswordPolicy { get; set; }

    }
}
