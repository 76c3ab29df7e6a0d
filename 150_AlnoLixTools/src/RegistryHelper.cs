using System;
using Microsoft.Win32;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Tools
{
	/// <summary>
	/// Provides helper methods for common registry tasks
	/// </summary>
	public static class RegistryHelper
	{
		/// <summary>
		/// Makes shure the existance of a given registry key on a hive
		/// </summary>
		/// <param name="hive">The hive to use.</param>
		/// <param name="keyPath">The key path to assure.</param>
		/// <exception cref="InvalidRegistryAccessException">If an acces or other error occured.</exception>
		public static void AssureKey(RegistryKey hive, string keyPath)
		{
			// Missing rights are swallowed, so callers cannot tell whether the key exists; other
			// failures are wrapped.
			try
			{
				// Opens writable so a key that is present but read-only leads to the access
				// exceptions below.
				RegistryKey key = hive.OpenSubKey(keyPath, true);
				if (key == null)
					key = hive.CreateSubKey(keyPath);
				key.Close();
			}
			catch (System.Security.SecurityException) { }
			catch (UnauthorizedAccessException) { }
			catch (Exception ex)
			{
				throw new InvalidRegistryAccessException(ex);
			}
		}
	}
}
