/*
 * Checks and cleans user-entered object names, then reports the problems as localized warnings.
 * Each validation method records why it failed in the static fields lastError and lastErrorInfo.
 * ShowErrorInvalid and GetErrorString later read those fields to build the message, so they must
 * be called after the matching validation and before any other validation call. Most name types
 * must be non-empty, contain only ASCII letters, digits and underscore, and not begin with a
 * digit. Calculation names only need to be non-empty, and alias names must not contain a backslash
 * or a dash.
 */
namespace EltaNor.Common
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    using QuateTo.Controls;
    using EltaNor.Common.Extenders;
    using ZalneZa.Common.Extenders;
    using EltaNor.Controls.Resources;
    using EltaNor.ObjectModel;


    /// <summary>
    /// A class for determining the validity of names.
    /// </summary>
    public class UniqueNameValidator
    {
        /// <summary>
        /// FormD normalization splits accented letters into a base letter plus a combining mark, so
        /// the base letter is kept and only the mark is dropped. For example, "é-x" becomes "ex"
        /// with invalidCharactersCount 2 (the mark and the dash). A leading digit is not removed,
        /// so the result can still fail IsValid(string).
        /// </summary>
        public static string MakeValid(string s, UniqueNameType type, out int invalidCharactersCount)
        {
            s = s.Normalize(NormalizationForm.FormD);
            StringBuilder builder = new StringBuilder();
            invalidCharactersCount = 0;

            foreach (char c in s)
            {
                if (IsValid(c))
                {
                    builder.Append(c);
                    continue;
                }
                ++invalidCharactersCount;
            }

            return builder.ToString();
        }

        /// <summary>
        /// IsEmpty runs first and resets lastError, so a success here leaves lastError as None.
        /// "1ab" fails with InvalidLeadingCharacter, and "a-b" fails with InvalidCharacter and
        /// lastErrorInfo "-".
        /// </summary>
        public static bool IsValid(string s)
        {
            if (IsEmpty(s))
            {
                return false;
            }

            for (int i = 0; i < s.Length; ++i)
            {
                if ((s[i] >= 'a' && s[i] <= 'z')
                    || (s[i] >= 'A' && s[i] <= 'Z')
                    || (s[i] >= '0' && s[i] <= '9')
                    || s[i] == '_')
                {
                    // Only ASCII characters reach this point, so IsDigit is true here only for '0'
                    // to '9'.
                    if (i == 0 && System.Char.IsDigit(s[i]))
                    {
                        lastError = ErrorType.InvalidLeadingCharacter;
                        return false;
                    }
                    continue;
                }

                lastError = ErrorType.InvalidCharacter;
                lastErrorInfo = s[i].ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// A name made only of whitespace counts as empty, according to IsNullOrEmptyAfterTrim.
        /// This method also resets lastError, so every caller of IsEmpty begins from a clean error
        /// state.
        /// </summary>
        public static bool IsEmpty(string s)
        {
            lastError = ErrorType.None;

            if (s.IsNullOrEmptyAfterTrim())
            {
                lastError = ErrorType.EmptyName;
                return true;
            }

            return false;
        }

        public static bool IsValid(string s, UniqueNameType type, out string errorMessage)
        {
            errorMessage = string.Empty;

            // The message is built only on failure. On success errorMessage stays the empty
            // string.
            bool valid = IsValid(s, type);

            if (!valid)
            {
                errorMessage = GetErrorString(type);
            }

            return valid;
        }

        /// <summary>
        /// Any UniqueNameType not listed in the switch is accepted without checks and leaves
        /// lastError as it was before the call.
        /// </summary>
        public static bool IsValid(string s, UniqueNameType type)
        {
            bool valid = true;

            switch (type)
            {
                case UniqueNameType.DbTypeName:             //type name in DB
                case UniqueNameType.ReportObjectName:       //report object name
                case UniqueNameType.ReportTechnicalName:    //report technical name
                case UniqueNameType.ListName:               //list name
                case UniqueNameType.VariableName:           //variable name
                case UniqueNameType.CustomListName:         //custom list name
                case UniqueNameType.StringHierarchyName:    //string hierarchy name
                case UniqueNameType.PointOfViewName:        //point of view name
                    valid = IsValid(s);
                    break;

                case UniqueNameType.CalculationName:        //calculation name
                    valid = !IsEmpty(s);
                    break;

                // Alias names allow any characters except a backslash and a dash. The backslash is
                // checked first, so "a\b-c" reports BackslashNotAllowed.
                case UniqueNameType.AliasName:              //alias name
                    if (s.IsNullOrEmptyAfterTrim())
                    {
                        valid = false;
                        lastError = ErrorType.EmptyName;
                    }
                    else if (s.Contains(@"\"))
                    {
                        valid = false;
                        lastError = ErrorType.BackslashNotAllowed;
                    }
                    else if (s.Contains("-"))
                    {
                        valid = false;
                        lastError = ErrorType.DashNotAllowed;
                    }
                    else
                    {
                        valid = true;
                    }
                    break;

            }

            return valid;
        }

        public static bool IsValid(IApplicationMessages messages, string s, UniqueNameType type)
        {
            if (!IsValid(s, type))
            {
                ShowErrorInvalid(messages, type);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Length is checked before characters. With maxLength 10, a 12-character name fails with
        /// InvalidLength and lastErrorInfo "10", even if its characters are valid.
        /// </summary>
        public static bool IsValid(string s, int maxLength)
        {
            lastError = ErrorType.None;

            if (s.Length > maxLength)
            {
                lastError = ErrorType.InvalidLength;
                lastErrorInfo = maxLength.ToString();
            }
            else if (!IsValid(s))
            {
                return false;
            }
            else
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Character rules for the type are checked first. If they fail, the overload it calls has
        /// already shown the warning. If they pass, an over-long name sets InvalidLength and shows
        /// its own warning. At most one warning is shown per call.
        /// </summary>
        public static bool IsValid(IApplicationMessages messages, string s, int maxLength, UniqueNameType type)
        {
            bool valid = false;
            lastError = ErrorType.None;

            if (IsValid(messages, s, type))
            {
                if (s.Length > maxLength)
                {
                    lastError = ErrorType.InvalidLength;
                    lastErrorInfo = maxLength.ToString();
                    ShowErrorInvalid(messages, type);
                }
                else
                {
                    valid = true;
                }
            }

            return valid;
        }

        /// <summary>
        /// Failure overwrites lastError and lastErrorInfo. MakeValid calls this for each character,
        /// so afterwards they describe the last invalid character found.
        /// </summary>
        public static bool IsValid(char c)
        {
            if ((c >= 'a' && c <= 'z') ||
                (c >= 'A' && c <= 'Z') ||
                (c >= '0' && c <= '9') ||
                c == '_')
            {
                return true;
            }
            lastError = ErrorType.InvalidCharacter;
            lastErrorInfo = c.ToString();

            return false;
        }

        /// <summary>
        /// With no recorded error nothing is shown. This stops a successful or unrelated validation
        /// from producing an empty warning.
        /// </summary>
        public static void ShowErrorInvalid(IApplicationMessages messages, UniqueNameType type)
        {
            if (lastError == ErrorType.None)
            {
                return;
            }

            string error = GetErrorString(GetObjectTypeName(type));
            messages.Warning(error);
        }

        public static void ShowErrorInvalid(IApplicationMessages messages, string objectName)
        {
            if (UniqueNameValidator.lastError == ErrorType.None)
            {
                return;
            }

            string error = GetErrorString(objectName);
            messages.Warning(error);
        }

        /// <summary>
        /// This warning does not depend on lastError, so it can be shown after an external
        /// uniqueness check.
        /// </summary>
        public static void ShowErrorUnique(IApplicationMessages messages, string objectName)
        {
            string info = string.Format(Strings.Msg_ObjectNameExists, objectName);
            messages.Warning(info);
        }

        public static void ShowErrorUnique(IApplicationMessages messages, UniqueNameType type)
        {
            string info = string.Format(Strings.Msg_ObjectNameExists, GetObjectTypeName(type));
            messages.Warning(info);
        }

        public static string GetErrorString(UniqueNameType type)
        {
            return GetErrorString(GetObjectTypeName(type));
        }

        /// <summary>
        /// InvalidLength and InvalidCharacter messages include lastErrorInfo (the maximum length or
        /// the offending character). The other messages name only the object type.
        /// </summary>
        private static string GetErrorString(string objectName)
        {
            switch (lastError)
            {
                case ErrorType.InvalidLength:
                    return string.Format(Strings.Msg_InvalidNameLength, objectName, lastErrorInfo);

                case ErrorType.InvalidCharacter:
                    return string.Format(Strings.Msg_InvalidCharInName, objectName, lastErrorInfo);

                case ErrorType.InvalidLeadingCharacter:
                    return string.Format(Strings.Msg_InvalidLeadingChar, objectName);

                case ErrorType.EmptyName:
                    return string.Format(Strings.Msg_EmptyName, objectName);

                case ErrorType.DashNotAllowed:
                    return string.Format(Strings.Msg_DashNotAllowed, objectName);

                case ErrorType.BackslashNotAllowed:
                    return string.Format(Strings.Msg_BackslashNotAllowed, objectName);

                case ErrorType.None:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// DbTypeName, CustomListName and StringHierarchyName have no case here. They get an empty
        /// object name in the message.
        /// </summary>
        private static string GetObjectTypeName(UniqueNameType type)
        {
            switch (type)
            {
                case UniqueNameType.ReportObjectName:
                    return Strings.Error_ObjName_ReportObj;
                case UniqueNameType.ReportTechnicalName:
                    return Strings.Error_ObjName_ReportTechName;
                case UniqueNameType.ListName:
                    return Strings.Error_ObjName_List;
                case UniqueNameType.CalculationName:
                    return Strings.Error_ObjName_Calculation;
                case UniqueNameType.AliasName:
                    return Strings.Error_ObjName_Alias;
                case UniqueNameType.VariableName:
                    return Strings.Error_ObjName_Variable;
                case UniqueNameType.PointOfViewName:
                    return Strings.Error_ObjName_PointOfViewName;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Holds the detail for the last error, such as the bad character or the maximum length. It
        /// is not cleared when lastError is reset, so it is read only for the error kinds that set
        /// it.
        /// </summary>
        private static string lastErrorInfo = "";
        private static ErrorType lastError = ErrorType.None;
    }
}
