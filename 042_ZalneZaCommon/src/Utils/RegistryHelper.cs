using System;
using System.Collections.Generic;
using System.Text;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using Microsoft.Win32;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// A static helper class for Windows registry operations.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Build a registry path key by combining the given parts.
        /// Spaces in between are nicely stripped of at each end of each string a and only them combined
        /// together with standard Windows path separator.
        /// </summary>
        /// <param name="parts">Parts of the path that will be combined.</param>
        /// <returns>Combined path.</returns>
        public static string BuildPath(params string[] parts)
        {
            StringBuilder sb = new StringBuilder();
            foreach(string part in parts)
            {
                if(part == null)
                {
                    continue;
                }

                // Only outer whitespace and backslashes are removed, and inner separators stay.
                // For example, (" SOFTWARE\\", null, "\\App\\Sub ") gives "SOFTWARE\\App\\Sub".
                string stripped = part.Trim().Trim(new char[] { '\\' });
                // Null, blank and backslash-only parts are skipped, so they never create empty
                // path segments.
                if(String.IsNullOrWhiteSpace(stripped))
                {
                    continue;
                }

                // A separator is added only between kept parts, so the result never starts or ends
                // with a backslash.
                if(sb.Length > 0)
                {
                    sb.Append("\\");
                }

                sb.Append(stripped);
            }

            return sb.ToString();
        }

        #region Class methods: Write

        /// <summary>
        /// Assure that the given registry key exists in the machine.
        /// </summary>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to check for.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be created.</param>
        public static void AssureKey(RegistryHive hive, string keyPath, bool silent = true)
        {
            AssureKey(RegistryView.Default, hive, keyPath, silent);
        }

        /// <summary>
        /// Assure that the given registry key exists in the machine.
        /// </summary>
        /// <param name="type">Registry view default or 32-bit or 64-bit.</param>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to check for.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be created.</param>
        public static void AssureKey(RegistryView type, RegistryHive hive, string keyPath, bool silent = true)
        {
            try
            {
                // Validation runs inside the try block, so with silent set an empty path is
                // ignored rather than thrown.
                ArgumentValidator.IsNotNullOrEmpty("keyPath", keyPath);

                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, type))
                {
                    // The key is opened writable first. If it is missing, CreateSubKey creates it
                    // along with any missing parent keys.
                    RegistryKey key = baseKey.OpenSubKey(keyPath, true);
                    if (key == null)
                    {
                        key = baseKey.CreateSubKey(keyPath);
                    }

                    // The base key is disposed by the using block, but the subkey is not, so it
                    // has to be closed explicitly.
                    key.Close();
                }
            }
            catch (Exception e)
            {
                if (!silent)
                {
                    throw new RegistryException(typeof(RegistryHelper), e, "Error accessing registry key '{0}'", keyPath);
                }
            }
        }

        /// <summary>
        /// Get a value from the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to return.</typeparam>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="valueName">Name of the value to read.</param>
        /// <param name="defaultValue">Default value to return if reading is unsuccessful.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        /// <returns>The registry value or the default value.</returns>
        public static T GetValue<T>(RegistryHive hive, string keyPath, string valueName, T defaultValue = default(T), bool silent = true)
        {
            return GetValue<T>(RegistryView.Default, hive, keyPath, valueName, defaultValue, silent);
        }

        /// <summary>
        /// Get a value from the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to return.</typeparam>
        /// <param name="type">Registry view default or 32-bit or 64-bit.</param>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="valueName">Name of the value to read.</param>
        /// <param name="defaultValue">Default value to return if reading is unsuccessful.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        /// <returns>The registry value or the default value.</returns>
        public static T GetValue<T>(RegistryView type, RegistryHive hive, string keyPath, string valueName, T defaultValue = default(T), bool silent = true)
        {
            try
            {
                ArgumentValidator.IsNotNullOrEmpty("keyPath", keyPath);
                ArgumentValidator.IsNotNullOrEmpty("valueName", valueName);

                // RegistryView.Default follows the bitness of the process. Pass Registry32 or
                // Registry64 to read a fixed view whatever the process bitness.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, type))
                {
                    using (RegistryKey key = baseKey.OpenSubKey(keyPath))
                    {
                        if (key != null)
                        {
                            object value = key.GetValue(valueName);
                            // A missing key or value falls through and returns defaultValue, even
                            // when silent is false.
                            if (value != null)
                            {
                                // Convert.ChangeType needs an IConvertible value. Binary and
                                // multi-string values are byte[] and string[] and fail here. When
                                // silent is set, that failure also yields defaultValue.
                                return typeof(T).IsEnum && value is string ? (T)Enum.Parse(typeof(T), (string)value) : (T)Convert.ChangeType(value, typeof(T));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (!silent)
                {
                    throw new RegistryException(typeof(RegistryHelper), e, "Error accessing registry value '{0}/{1}'", keyPath, valueName);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Set a value into the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to write.</typeparam>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="valueName">Name of the value to read.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        public static void SetValue<T>(RegistryHive hive, string keyPath, string valueName, T value, bool silent = true)
        {
            SetValue<T>(RegistryView.Default, hive, keyPath, valueName, value, silent);
        }

        /// <summary>
        /// Set a value into the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to write.</typeparam>
        /// <param name="type">Registry view default or 32-bit or 64-bit.</param>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="valueName">Name of the value to read.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        public static void SetValue<T>(RegistryView type, RegistryHive hive, string keyPath, string valueName, T value, bool silent = true)
        {
            // Types not listed below, including enums, bool and floating point, are stored as
            // strings using their text form.
            RegistryValueKind valueType = RegistryValueKind.String;
            if (typeof(T) == typeof(byte))
            {
                // byte, short and int all become a 32-bit DWord. Only long and ulong use a 64-bit
                // QWord.
                valueType = RegistryValueKind.DWord;
            }
            else if (typeof(T) == typeof(short) || typeof(T) == typeof(ushort))
            {
                valueType = RegistryValueKind.DWord;
            }
            else if (typeof(T) == typeof(int) || typeof(T) == typeof(uint))
            {
                valueType = RegistryValueKind.DWord;
            }
            else if (typeof(T) == typeof(long) || typeof(T) == typeof(ulong))
            {
                valueType = RegistryValueKind.QWord;
            }

            SetValue<T>(type, hive, keyPath, valueName, valueType, value, silent);
        }

        /// <summary>
        /// Set a value into the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to write.</typeparam>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="valueName">Name of the value to read.</param>
        /// <param name="valueType">Type of the value to use in the registry.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        public static void SetValue<T>(RegistryHive hive, string keyPath, string valueName, RegistryValueKind valueType, T value, bool silent = true)
        {
            SetValue<T>(RegistryView.Default, hive, keyPath, valueName, valueType, value, silent);
        }

        /// <summary>
        /// Set a value into the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to write.</typeparam>
        /// <param name="type">Registry view default or 32-bit or 64-bit.</param>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="valueName">Name of the value to read.</param>
        /// <param name="valueType">Type of the value to use in the registry.</param>
        /// <param name="value">Value to write.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        public static void SetValue<T>(RegistryView type, RegistryHive hive, string keyPath, string valueName, RegistryValueKind valueType, T value, bool silent = true)
        {
            try
            {
                ArgumentValidator.IsNotNullOrEmpty("keyPath", keyPath);
                ArgumentValidator.IsNotNullOrEmpty("valueName", valueName);

                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, type))
                {
                    // The key is created if it is missing, so a write also creates the key path.
                    RegistryKey key = baseKey.OpenSubKey(keyPath, true);
                    if (key == null)
                    {
                        key = baseKey.CreateSubKey(keyPath);
                    }

                    // RegistryKey.SetValue converts the value to the requested kind. A value that
                    // does not fit, such as an int for QWord or text for DWord, throws
                    // ArgumentException.
                    key.SetValue(valueName, valueType == RegistryValueKind.DWord && value is uint ? unchecked((int)(uint)(object)value) : value, valueType);
                    key.Close();
                }
            }
            catch (Exception e)
            {
                if (!silent)
                {
                    throw new RegistryException(typeof(RegistryHelper), e, "Error setting registry value '{0}/{1}'", keyPath, valueName);
                }
            }
        }

        #endregion

        #region Class methods: Read

        /// <summary>
        /// Get all values from the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to return.</typeparam>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        /// <returns>List of [ name, value ] tuples.</returns>
        public static List<Tuple<string, T>> GetValues<T>(RegistryHive hive, string keyPath, bool silent = true)
        {
            return GetValues<T>(RegistryView.Default, hive, keyPath, silent);
        }

        /// <summary>
        /// Get all values from the registry if possible.
        /// </summary>
        /// <typeparam name="T">Type of the value to return.</typeparam>
        /// <param name="type">Registry view default or 32-bit or 64-bit.</param>
        /// <param name="hive">Hive to use.</param>
        /// <param name="keyPath">Path of the registry key to read.</param>
        /// <param name="silent">If true, does not raise an exception if key cannot be accessed.</param>
        /// <returns>List of [ name, value ] tuples.</returns>
        public static List<Tuple<string, T>> GetValues<T>(RegistryView type, RegistryHive hive, string keyPath, bool silent = true)
        {
            List<Tuple<string, T>> list = new List<Tuple<string, T>>();

            try
            {
                ArgumentValidator.IsNotNullOrEmpty("keyPath", keyPath);

                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, type))
                {
                    using (RegistryKey key = baseKey.OpenSubKey(keyPath))
                    {
                        if (key != null)
                        {
                            // Values are read in the order the registry returns their names. The
                            // empty name refers to the key's default value, if one is set.
                            foreach (string name in key.GetValueNames())
                            {
                                object value = key.GetValue(name);
                                // A single value that cannot be converted ends the loop. When
                                // silent is set, the pairs already added are still returned.
                                list.Add(new Tuple<string, T>(name, (T)Convert.ChangeType(value, typeof(T))));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (!silent)
                {
                    throw new RegistryException(typeof(RegistryHelper), e, "Error accessing registry key '{0}'", keyPath);
                }
            }

            // A missing key, or an error when silent is set, gives an empty list rather than null.
            return list;
        }

        #endregion
    }
}
