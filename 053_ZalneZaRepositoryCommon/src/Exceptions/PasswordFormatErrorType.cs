using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Repository.Common.Exceptions
{
  /// <summary>
  /// Enumeration representing the supported format validations for a password.
  /// </summary>
  [Serializable]
  public enum PasswordFormatErrorType
  {
    /// <summary>
    /// The password cannot contain any part of the username.
    /// </summary>
    [EnumMember]
    PasswordSameAsUserName,
    /// <summary>
    /// The password can not be any of the recenlty used passwords
    /// </summary>
    [EnumMember]
    PasswordHistory,
    /// <summary>
    /// The password is case sensitive
    /// </summary>
    [EnumMember]
    PasswordCaseSensitive,
    /// <summary>
    /// The password must contain a special character.
    /// </summary>
    [EnumMember]
    StrongPasswordSpecialCharacter,
    /// <summary>
    /// The password must contain a numeric character (0-9).
    /// </summary>
    [EnumMember]
    StrongPasswordNumericCharacter,
    /// <summary>
    /// The password must contain an upper case letter
    /// </summary>
    [EnumMember]
    StrongPasswordUppercase,
    /// <summary>
    /// The password must contain a lower case letter
    /// </summary>
    [EnumMember]
    StrongPasswordLowercase,
    /// <summary>
    /// The password cannot contain too many repeated characters
    /// </summary>
    [EnumMember]
    TooManyRepeatedCharacters,
    /// <summary>
    /// The password is above the maximum length
    /// </summary>
    [EnumMember]
    PasswordMaximumLength,
    /// <summary>
    /// The password is below the minimum length
    /// </summary>
    [EnumMember]
    PasswordMinimumLength,

    // Other names the engine (056) gives the same values.
    NameAsPassword = PasswordSameAsUserName,
    InHistory = PasswordHistory,
    MissingSpecialChar = StrongPasswordSpecialCharacter,
    MissingNumber = StrongPasswordNumericCharacter,
    MissingUpperChar = StrongPasswordUppercase,
    MissingLowerChar = StrongPasswordLowercase,
    RepeatedChars = TooManyRepeatedCharacters,
    PasswordTooLarge = PasswordMaximumLength,
    PasswordTooShort = PasswordMinimumLength,
    NoMatch = PasswordCaseSensitive
  }
}
