using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZalneZa.Common.Console.Arguments
{
    /// <summary>
    /// Value checks shared by the arguments; each fits <see cref="Argument.ValueValidatorPredicate"/>.
    /// The same rules as QuateTo.Tools.CliTools.Common.ArgValueValidator of the older tools.
    /// </summary>
    public static class ArgumentValueValidator
    {
        /// <summary>Not empty and without a space.</summary>
        public static bool IsServerNameValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value) && value.IndexOf(' ') == -1;
        }

        /// <summary>An integer from 1 to 65534.</summary>
        public static bool IsServerPortValid(string value)
        {
            int port;
            return int.TryParse(value, out port) && port > 0 && port < 65535;
        }

        public static bool IsUserNameValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        public static bool IsFileExist(string value)
        {
            return IsFilename(value) && File.Exists(value);
        }

        public static bool IsFileNotExist(string value)
        {
            return !IsFileExist(value);
        }

        public static bool IsDirExist(string value)
        {
            return IsFilename(value) && Directory.Exists(value);
        }

        /// <summary>A path whose directory and file name hold no invalid characters.</summary>
        public static bool IsFilename(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;
            try
            {
                string root = Path.GetPathRoot(value);
                string directory = string.Compare(root, value, true) == 0 ? root : Path.GetDirectoryName(value);
                string filename = Path.GetFileName(value);
                return directory != null && filename != null &&
                       directory.IndexOfAny(Path.GetInvalidPathChars()) == -1 &&
                       filename.IndexOfAny(Path.GetInvalidFileNameChars()) == -1;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public static bool IsOneOf(string value, IEnumerable<string> values, bool ignoreCase = true)
        {
            return values.Any(val => string.Compare(val, value, ignoreCase) == 0);
        }

        /// <summary>A well-formed absolute or relative uri.</summary>
        public static bool IsUriValid(string value)
        {
            return Uri.IsWellFormedUriString(value, UriKind.RelativeOrAbsolute);
        }
    }
}
