/*
 * Callbacks through which a caller supplies or corrects passwords. New values come back through
 * ref parameters, and each method returns a bool. The format exception and security settings are
 * passed in to explain the rejection.
 */
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using System;

namespace ZalneZa.Repository.Metadata
{
    public interface IPasswordCallback
    {
        bool OnCreateNewPassword(string user, string message, UserSecuritySettings userSettings, ref string password);

        bool OnCoercePassword(string user, string invalidPassword, PasswordFormatException formatException, UserSecuritySettings userSettings, ref string password);

        bool OnUnknownError(Exception exception);

        /// <summary>
        /// The number of days until expiry is passed in, and any replacement password is returned
        /// through newPassword.
        /// </summary>
        bool OnPasswordExpireSoon(int expireInDays, ref string newPassword);
    }
}
