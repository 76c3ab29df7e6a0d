/*
 * Reports a password that breaks a formatting rule, carrying which rule failed as a
 * PasswordFormatErrorType and always logging under LogId.InvalidPasswordFormat. Callers normally
 * go through Create, which picks the resource message matching the error type and then runs the
 * public constructor, though that constructor also accepts any message directly. For serialization
 * the error type travels as an integer under the key "Error", written by GetObjectData after the
 * base data and read back by the protected constructor.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
	[Serializable]
	public class PasswordFormatException : PasswordException
	{
		public PasswordFormatException(Type type, UserSecuritySettings securitySettings, PasswordFormatErrorType formatError, string message, params object[] args)
			: base(type, LogId.InvalidPasswordFormat, message, args)
		{
			FormatError = formatError;
			SecuritySettings = securitySettings;
		}

		protected PasswordFormatException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The cast back to the enum does not check the integer, so an undefined number is kept
			// as is rather than rejected.
			FormatError = (PasswordFormatErrorType) info.GetInt32("Error");
		}

		public PasswordFormatErrorType FormatError { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Error", (int) FormatError);
		}

		public static PasswordFormatException Create(Type type, UserSecuritySettings securitySettings, PasswordFormatErrorType formatErrorType, params object[] args)
		{
			string message;
			// Each of the ten cases maps one error type to its own resource string; for example
			// PasswordMinimumLength selects the minimum-length message, and args are handed on
			// unchanged.
			switch (formatErrorType)
			{
				case PasswordFormatErrorType.PasswordSameAsUserName:
					message = Strings_Exceptions.Exp_SsoSecurity_UserNamePasswordIdentical;
					break;
				case PasswordFormatErrorType.PasswordHistory:
					message = Strings_Exceptions.Exp_SsoSecurity_PasswordHistory;
					break;
				case PasswordFormatErrorType.PasswordCaseSensitive:
					message = Strings_Exceptions.Exp_SsoSecurity_PasswordCaseSensitive;
					break;
				case PasswordFormatErrorType.StrongPasswordSpecialCharacter:
					message = Strings_Exceptions.Exp_SsoSecurity_SpecialCharacter;
					break;
				case PasswordFormatErrorType.StrongPasswordNumericCharacter:
					message = Strings_Exceptions.Exp_SsoSecurity_NumericCharacter;
					break;
				case PasswordFormatErrorType.StrongPasswordUppercase:
					message = Strings_Exceptions.Exp_SsoSecurity_UpperCaseCharacter;
					break;
				case PasswordFormatErrorType.StrongPasswordLowercase:
					message = Strings_Exceptions.Exp_SsoSecurity_LowerCaseCharacter;
					break;
				case PasswordFormatErrorType.TooManyRepeatedCharacters:
					message = Strings_Exceptions.Exp_SsoSecurity_TooManyRepeatedCharacters;
					break;
				case PasswordFormatErrorType.PasswordMaximumLength:
					message = Strings_Exceptions.Exp_SsoSecurity_PasswordMaxLenght;
					break;
				case PasswordFormatErrorType.PasswordMinimumLength:
					message = Strings_Exceptions.Exp_SsoSecurity_PasswordMinLenght;
					break;
				default:
					// Any error type without a case, including integers cast to the enum, throws
					// here before an exception object is built.
					throw new ArgumentOutOfRangeException("formatErrorType");
			}
			return new PasswordFormatException(type, securitySettings, formatErrorType, message, args);
		}
	}
}
