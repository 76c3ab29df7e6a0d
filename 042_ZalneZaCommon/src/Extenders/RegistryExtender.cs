/*
 * Reads a typed value from a registry subkey, falling back to defaultValue when the subkey or the
 * value is missing or when the read fails.
 */
using System;
using Microsoft.Win32;

using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Extenders
{
	public static class RegistryExtender
	{
		public static T GetValue<T>(this RegistryKey key, string keyPath, string valueName, T defaultValue = default(T), bool silent = true)
		{
			ArgumentValidator.IsNotNull("key", key);
			T value = defaultValue;
			try
			{
				using (RegistryKey subKey = key.OpenSubKey(keyPath))
				{
					if (subKey != null)
					{
						// A missing value name gives defaultValue.
						value = (T)subKey.GetValue(valueName, defaultValue);
					}
				}
			}
			catch (Exception ex)
			{
				// A stored value that cannot be cast to T also ends up here; with silent set, the
				// method returns defaultValue.
				if (!silent)
				{
					throw new RegistryException(typeof(RegistryHelper), ex, "Error accessing registry key '{0}'", keyPath);
				}
			}
			return value;
		}
	}
}
