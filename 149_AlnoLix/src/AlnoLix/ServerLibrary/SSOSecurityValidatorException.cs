/*
 * Defines one exception type per failed account or password check, each derived from
 * SSOSecurityValidatorException. Every constructor passes the base an ErrorCode member cast to int
 * and a message from the Strings_Exceptions resources, so each case carries its own code and text.
 * Code that catches the base type can tell the cases apart by that code. Only the minimum and
 * maximum length types take an argument, a length, which they pass on as a third base argument.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    [Serializable]
    public class AccountDisabledException : SSOSecurityValidatorException
    {
        /// <summary>
        /// Takes no arguments: the code and message are fixed for the type, so every instance of
        /// this class carries the same pair. The classes below follow the same pattern.
        /// </summary>
        public AccountDisabledException() : base((int)ErrorCode.AccountDisabled, Strings_Exceptions.Exp_SsoSecurity_AccountDisabled) { }
    }


    [Serializable]
    public class BadLoginCountException : SSOSecurityValidatorException
    {
        public BadLoginCountException() : base((int)ErrorCode.BadLoginCount, Strings_Exceptions.Exp_SsoSecurity_BadLoginCount) { }
    }


    [Serializable]
    public class ForceNewPasswordException : SSOSecurityValidatorException
    {
        public ForceNewPasswordException() : base((int)ErrorCode.ForceNewPassword, Strings_Exceptions.Exp_SsoSecurity_PasswordForceChange) { }
    }


    [Serializable]
    public class PasswordExpiredException : SSOSecurityValidatorException
    {
        public PasswordExpiredException() : base((int)ErrorCode.PasswordExpired, Strings_Exceptions.Exp_SsoSecurity_PasswordLifeTime) { }
    }


    [Serializable]
    public class PasswordMinimumLenghtException : SSOSecurityValidatorException
    {
        /// <summary>
        /// The length argument goes to the base after the code and message. How it is used depends
        /// on the base constructor.
        /// </summary>
        public PasswordMinimumLenghtException(int length) : base((int)ErrorCode.PasswordMinLenght, Strings_Exceptions.Exp_SsoSecurity_PasswordMinLenght, length) { }
    }


    [Serializable]
    public class PasswordMaximumLenghtException : SSOSecurityValidatorException
    {
        /// <summary>
        /// Same shape as the minimum case. Its code member has an Error suffix, as several others
        /// here do, so code names do not match class names one to one.
        /// </summary>
        public PasswordMaximumLenghtException(int length) : base((int)ErrorCode.PasswordMaxLenghtError, Strings_Exceptions.Exp_SsoSecurity_PasswordMaxLenght, length) { }
    }


    [Serializable]
    public class TooManyRepeatedCharactersException : SSOSecurityValidatorException
    {
        /// <summary>
        /// The class name says TooMany, the code member says TooMuch and the message key says
        /// TooMany again; search for each name separately when tracing this case.
        /// </summary>
        public TooManyRepeatedCharactersException() : base((int)ErrorCode.TooMuchRepeatedCharactersError, Strings_Exceptions.Exp_SsoSecurity_TooManyRepeatedCharacters) { }
    }


    [Serializable]
    public class StrongPasswordLowercaseException : SSOSecurityValidatorException
    {
        /// <summary>
        /// The four StrongPassword types differ only in code and message key, so each character
        /// rule can be reported on its own.
        /// </summary>
        public StrongPasswordLowercaseException() : base((int)ErrorCode.StrongPasswordLowercase, Strings_Exceptions.Exp_SsoSecurity_LowerCaseCharacter) { }
    }


    [Serializable]
    public class StrongPasswordUppercaseException : SSOSecurityValidatorException
    {
        public StrongPasswordUppercaseException() : base((int)ErrorCode.StrongPasswordUppercase, Strings_Exceptions.Exp_SsoSecurity_UpperCaseCharacter) { }
    }


    [Serializable]
    public class StrongPasswordNumericCharacterException : SSOSecurityValidatorException
    {
        public StrongPasswordNumericCharacterException() : base((int)ErrorCode.StrongPasswordNumericCharacter, Strings_Exceptions.Exp_SsoSecurity_NumericCharacter) { }
    }


    [Serializable]
    public class StrongPasswordSpecialCharacterException : SSOSecurityValidatorException
    {
        public StrongPasswordSpecialCharacterException() : base((int)ErrorCode.StrongPasswordSpecialCharacter, Strings_Exceptions.Exp_SsoSecurity_SpecialCharacter) { }
    }


    [Serializable]
    public class PasswordCaseSensitiveException : SSOSecurityValidatorException
    {
        public PasswordCaseSensitiveException() : base((int)ErrorCode.PasswordCaseSensitive, Strings_Exceptions.Exp_SsoSecurity_PasswordCaseSensitive) { }
    }


    [Serializable]
    public class PasswordHistoryException : SSOSecurityValidatorException
    {
        public PasswordHistoryException() : base((int)ErrorCode.PasswordHistoryError, Strings_Exceptions.Exp_SsoSecurity_PasswordHistory) { }
    }


    [Serializable]
    public class PasswordSameAsUserNameException : SSOSecurityValidatorException
    {
        public PasswordSameAsUserNameException() : base((int)ErrorCode.PasswordSameAsUserName, Strings_Exceptions.Exp_SsoSecurity_UserNamePasswordIdentical) { }
    }


    [Serializable]
    public class CannotEditStaticUserException : SSOSecurityValidatorException
    {
        /// <summary>
        /// Unlike the others, its message key has no SsoSecurity prefix, yet the type still derives
        /// from the same base and is caught along with it.
        /// </summary>
        public CannotEditStaticUserException() : base((int)ErrorCode.CannotEditStaticUser, Strings_Exceptions.Exp_CannotEditStaticUserException) { }
    }
}
