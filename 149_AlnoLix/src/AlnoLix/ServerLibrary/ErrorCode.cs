/*
 * Gives each password-policy or account failure of the SSO checks a fixed number, so callers can
 * tell the causes apart by value; the explicit values stay stable if members are reordered.
 */
namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Error numbers of the SSO password policy exceptions (SSOSecurityValidatorException).
    /// </summary>
    internal enum ErrorCode
    {
        BadLoginCount = 1801,
        PasswordExpired = 1802,
        PasswordMinLenght = 1804,
        PasswordMaxLenghtError = 1805,
        TooMuchRepeatedCharactersError = 1806,
        StrongPasswordLowercase = 1807,
        StrongPasswordUppercase = 1808,
        StrongPasswordNumericCharacter = 1809,
        StrongPasswordSpecialCharacter = 1810,
        PasswordCaseSensitive = 1811,
        ForceNewPassword = 1812,
        PasswordHistoryError = 1813,
        PasswordSameAsUserName = 1814,
        CannotEditStaticUser = 1815,
        /// <summary>
        /// Stands apart from the 1801 to 1815 run of policy codes.
        /// </summary>
        AccountDisabled = 1890
    }
}
