namespace AlnoLix.ServerLibrary
{
    using System;
    using System.Collections;

    using AlnoLix.Resource;

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class AccountDisabledException :
        SsoSecurityValidatorException
    {
        /// <summary>
        /// Each subclass fixes a numeric error code together with its message resource. Codes run
        /// from 1801 to 1815, plus 1890, and callers may depend on these numbers.
        /// </summary>
        public AccountDisabledException()
            :
            base(1890, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_AccountDisabled)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class BadLoginCountException :
        SsoSecurityValidatorException
    {
        public BadLoginCountException()
            :
            base(1801, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_BadLoginCount)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class ForceNewPasswordException :
        SsoSecurityValidatorException
    {
        public ForceNewPasswordException()
            :
            base(1812, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_PasswordForceChange)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class PasswordExpiredException :
        SsoSecurityValidatorException
    {
        public PasswordExpiredException()
            :
            base(1802, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_PasswordLifeTime)
        {
        }
    }

    /// <summary>
    /// Represents the exception that minimum password length is not enough when creating or changing password.
    /// </summary>
    [Serializable]
    public class PasswordMinimumLenghtException :
        SsoSecurityValidatorException
    {
        /// <summary>
        /// The length is passed to the base class with the message, so it can be shown as the
        /// required minimum.
        /// </summary>
        public PasswordMinimumLenghtException(int length)
            :
            base(1804, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_PasswordMinLenght, length)
        {
        }
    }

    /// <summary>
    /// Represents the exception that more than password length is arriving when creating or changing password.
    /// </summary>
    [Serializable]
    public class PasswordMaximumLenghtException :
        SsoSecurityValidatorException
    {
        /// <summary>
        /// The length is passed on as the allowed maximum.
        /// </summary>
        public PasswordMaximumLenghtException(int length)
            :
            base(1805, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_PasswordMaxLenght, length)
        {
        }
    }

    /// <summary>
    /// Represents the exception that password has too many repeated characters when creating or changing password.
    /// </summary>
    [Serializable]
    public class TooManyRepeatedCharactersException :
        SsoSecurityValidatorException
    {
        public TooManyRepeatedCharactersException()
            :
            base(1806, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_TooManyRepeatedCharacters)
        {
        }
    }

    /// <summary>
    /// Represents the exception that lowercase characters are necessary to violate the password security when creating or changing password.
    /// </summary>
    [Serializable]
    public class StrongPasswordLowercaseException :
        SsoSecurityValidatorException
    {
        public StrongPasswordLowercaseException()
            :
            base(1807, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_LowerCaseCharacter)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class StrongPasswordUppercaseException :
        SsoSecurityValidatorException
    {
        public StrongPasswordUppercaseException()
            :
            base(1808, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_UpperCaseCharacter)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class StrongPasswordNumericCharacterException :
        SsoSecurityValidatorException
    {
        public StrongPasswordNumericCharacterException()
            :
            base(1809, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_NumericCharacter)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class StrongPasswordSpecialCharacterException :
        SsoSecurityValidatorException
    {
        public StrongPasswordSpecialCharacterException()
            :
            base(1810, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_SpecialCharacter)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class PasswordCaseSensitiveException :
        SsoSecurityValidatorException
    {
        public PasswordCaseSensitiveException()
            :
            base(1811, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_PasswordCaseSensitive)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class PasswordHistoryException :
        SsoSecurityValidatorException
    {
        public PasswordHistoryException()
            :
            base(1813, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_PasswordHistory)
        {
        }
    }

    /// <summary>
    /// Represents the exceptions that violate the password security.
    /// </summary>
    [Serializable]
    public class PasswordSameAsUserNameException :
        SsoSecurityValidatorException
    {
        public PasswordSameAsUserNameException()
            :
            base(1814, AlnoLix.Resource.Strings_Exceptions.Exp_SsoSecurity_UserNamePasswordIdentical)
        {
        }
    }


    /// <summary>
    /// exception that not allow edit static user
    /// </summary>
    [Serializable]
    public class CannotEditStaticUserException :
        SsoSecurityValidatorException
    {
        public CannotEditStaticUserException()
            :
            base(1815, AlnoLix.Resource.Strings_Exceptions.Exp_CannotEditStaticUserException)
        {
        }
    }



    /// <summary>
    /// Represents a collection of SSO security exceptions.
    /// </summary>
    public class SsoSecurityValidatorExceptions :
        CollectionBase
    {
        /// <summary>
        /// Creates and adds a permission to the collection.
        /// </summary>
        /// <param name="exception">Exception to be thrown that indicates the security violation.</param>
        public virtual void Add(SsoSecurityValidatorException exception)
        {
            this.List.Add(exception);
        }

        /// <summary>
        /// Represents the indexer in the colleciton.
        /// </summary>
        public virtual SsoSecurityValidatorException this[int index]
        {
            get
            {
                return (SsoSecurityValidatorException)this.List[index];
            }
        }
    }
}
